using UnityEngine;

/// <summary>
/// The on-screen reel the player turns while fishing. RotateAngle is the total turn in degrees;
/// ReelState is 0 while the reel is open (line runs free) and 1 while it is closed.
/// </summary>
public class ReelControl : MonoBehaviour {

	public bool enable = false;

	float rotateAngle = 0;
	int reelState = 0;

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
	}

	public void ReelEnable(bool bEnable)
	{
		enable = bEnable;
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
