using UnityEngine;

/// <summary>
/// The on-screen reel the player winds with a finger, at the options' reelPosX/Y. RotateAngle is
/// the total winding in degrees (clockwise adds, backwards takes off). ReelState is 0 while the
/// spool is open: a tap on the reel's hub opens it, and the line then runs out, turning the spool
/// backwards every frame; winding closes it again (1).
/// </summary>
public class ReelControl : MonoBehaviour {

	public bool enable = false;

	// Touches within reelRadius of the centre wind the reel; a tap within hubRadius that did not
	// wind works the spool. An open spool runs back spoolSpeed degrees a frame.
	const float reelRadius = 200.0f;
	const float hubRadius = 60.0f;
	const float spoolSpeed = 15.0f;

	float rotateAngle = 0;
	int reelState = 0;

	bool bTouched = false;
	int fingerId;
	Vector2 prevPos;
	bool bWound;

	public float RotateAngle
	{
		get { return rotateAngle; }
	}

	public int ReelState
	{
		get { return reelState; }
	}

	void Start()
	{
		SetReelPos();
		renderer.enabled = enable;
	}

	void Update()
	{
		if(!enable)
			return;

		for(int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			Vector2 pos = touch.position;
			TouchManager.TouchPoint(ref pos.x, ref pos.y, true);
			pos.x -= transform.position.x;
			pos.y -= transform.position.y;

			if(touch.phase == TouchPhase.Began)
			{
				if(!bTouched && pos.magnitude < reelRadius)
				{
					bTouched = true;
					fingerId = touch.fingerId;
					prevPos = pos;
					bWound = false;
				}
			}
			else if(bTouched && touch.fingerId == fingerId)
			{
				Wind(pos);

				if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					bTouched = false;
					if(!bWound && pos.magnitude < hubRadius)
						reelState = 1 - reelState;
				}
			}
		}

		if(reelState == 0)
			rotateAngle -= spoolSpeed;
	}

	/// <summary>
	/// Adds the angle the finger swept around the centre since its last position; points on the
	/// hub are skipped, as their angle means nothing.
	/// </summary>
	void Wind(Vector2 pos)
	{
		if(pos.magnitude < hubRadius * 0.5f || prevPos.magnitude < hubRadius * 0.5f)
		{
			prevPos = pos;
			return;
		}

		float delta = Mathf.DeltaAngle(Mathf.Atan2(prevPos.y, prevPos.x) * Mathf.Rad2Deg,
			Mathf.Atan2(pos.y, pos.x) * Mathf.Rad2Deg);
		prevPos = pos;
		if(delta == 0)
			return;

		// Clockwise on the screen turns the angle down, so winding in is its negative.
		rotateAngle -= delta;
		reelState = 1;
		bWound = true;
	}

	/// <summary>
	/// Shows the reel for the lure and the fight, with the spool open as the cast left it; hides it
	/// and drops the finger otherwise.
	/// </summary>
	public void ReelEnable(bool bEnable)
	{
		enable = bEnable;
		renderer.enabled = bEnable;
		bTouched = false;
		reelState = 0;
	}

	/// <summary>
	/// Puts the reel where the options keep it.
	/// </summary>
	public void SetReelPos()
	{
		Vector3 pos = transform.position;
		pos.x = GlobalData.Instance().option.reelPosX;
		pos.y = GlobalData.Instance().option.reelPosY;
		transform.position = pos;
	}
}
