/*
 * Slides an icon sideways in and out with SmoothDamp. Once it has slid in, it spins the icon about
 * y in half turns separated by pauses. MoveIn and MoveOut pick the slide direction, reset the
 * damping velocity and stop the spin. The in-slide ends when x reaches targetPos.x, and the spin
 * starts then.
 */
using UnityEngine;

public class FreeBucksIcon : MonoBehaviour {
	
	public Vector3 targetPos = new Vector3(-227.1f, 280.0f, -80.0f);
	
	private Vector3 orientation;
	
	private bool bStart;
	
	private bool bMoveIn;
	private bool bMoveOut;
	
	private float vel;
	private float angle;
	private float delayTime;
	
	// Use this for initialization
	void Start () {
		
		orientation = transform.eulerAngles;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(bMoveIn)
		{
			Vector3 pos = transform.position;
			
			// x approaches -220, so the in-slide ends only if targetPos.x is at most -220 (default
			// -227.1).
			pos.x = Mathf.SmoothDamp(pos.x, -220.0f, ref vel, 0.2f);
			
			transform.position = pos;
			
			if(pos.x >= targetPos.x)
			{
				bMoveIn =false;
				bStart = true;
			}
		}else if(bMoveOut)
		{
			Vector3 pos = transform.position;
			
			pos.x = Mathf.SmoothDamp(pos.x, -500.0f, ref vel, 0.2f);
			
			transform.position = pos;

			// The stop threshold of -490 sits short of the -500 target, so the damped approach can
			// actually end.
			if(transform.position.x <= -490.0f)
			{
				bMoveOut = false;
			}
		}
		
		if(bStart)
		{
			// delayTime 0 means spinning. At 8 degrees per frame the angle reaches 184 on the 23rd
			// frame and is clamped to 180.
			if(delayTime == 0.0f)
			{
				angle += 8.0f;
				
				if(angle >= 180.0f)
				{
					angle = 180.0f;
					delayTime = Time.time;
				}
				
				Vector3 dir = orientation;
				dir.y += angle;
				
				transform.eulerAngles = dir;
				
			}else if(Time.time - delayTime > 1.5f)
			{
				// After a 1.5 second pause, orientation is rebased on the current angles, so each
				// half turn continues from where the last one stopped.
				delayTime = 0.0f;
				angle = 0.0f;
				
				orientation = transform.eulerAngles;
			}
		}
	}
	
	public void MoveIn()
	{
		if(bMoveOut)
				bMoveOut = false;
		
		bMoveIn = true;
		vel = 0.0f;
		bStart = false;
	}
	
	public void MoveOut()
	{
		if(bMoveIn)
			bMoveIn = false;
		
		bMoveOut = true;
		vel = 0.0f;
		bStart = false;
	}
	
	public Vector3 GetPosition()
	{
		return transform.position;
	}
}
