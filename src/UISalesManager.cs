using UnityEngine;

/// <summary>
/// The fish sales screen of the harbor; it slides in from the right and back out.
/// </summary>
public class UISalesManager : MonoBehaviour {

	bool bMoveIn = false;
	bool bMoveOut = false;
	float velocity;

	public bool IsMoveInEnd
	{
		get { return !bMoveIn; }
	}

	public bool IsMoveOutEnd
	{
		get { return !bMoveOut; }
	}

	void Update()
	{
		if(bMoveIn || bMoveOut)
		{
			Vector3 pos = transform.position;
			float target = bMoveIn ? 0f : 750f;

			pos.x = Mathf.SmoothDamp(pos.x, target, ref velocity, 0.2f);

			if(Mathf.Abs(pos.x - target) < 1f)
			{
				pos.x = target;
				bMoveIn = false;
				bMoveOut = false;
			}
			transform.position = pos;
		}
	}

	public void ShowSalesUI()
	{
		Vector3 pos = transform.position;
		pos.x = 750f;
		transform.position = pos;

		velocity = 0;
		bMoveOut = false;
		bMoveIn = true;
	}

	/// <summary>
	/// False while it is still sliding in.
	/// </summary>
	public bool HideSalesUI()
	{
		if(bMoveIn)
			return false;

		velocity = 0;
		bMoveOut = true;
		return true;
	}
}
