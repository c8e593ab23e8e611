/*
 * Each frame, sends every touch's begin, move and end to all objects tagged TouchObject through
 * SendMessage, with no receiver required, and records the last moved position in static fields.
 * TouchPoint turns a screen point into the 640-wide GUI space.
 */
using UnityEngine;

public class TouchManager : MonoBehaviour {

	public static bool touchMove = false;

	public static float touchX;
	public static float touchY;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{

		Touch touch;
		
		// Tagged objects are looked up once per frame, before the touch loop.
		GameObject[] touchObject = GameObject.FindGameObjectsWithTag("TouchObject");
		
		for(int i =0; i<Input.touches.Length; i++)
		{
			touch = Input.touches[i];
			
			
			if(touch.phase == TouchPhase.Began)
			{
				
				foreach( GameObject obj in touchObject)
				{
					if(obj == null)
						continue;
					
					obj.SendMessage("TouchBegin", touch, SendMessageOptions.DontRequireReceiver);
					
				}
			}
			else if(touch.phase == TouchPhase.Moved)
			{

				foreach( GameObject obj in touchObject)
				{
					if(obj == null)
						continue;
					
					// The static flags keep only the last moved touch, and any ended or canceled
					// touch clears touchMove for every finger.
					touchMove = true;
					touchX = touch.position.x;
					touchY = touch.position.y;
					obj.SendMessage("TouchMoved", touch, SendMessageOptions.DontRequireReceiver);
				}
				
			}
			else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				foreach( GameObject obj in touchObject)
				{
					if(obj == null)
						continue;
					touchMove = false;

					obj.SendMessage("TouchEnded", touch, SendMessageOptions.DontRequireReceiver);
				}
				
			}
			 
			
		}
	}
	
	public static void TouchPoint(ref float x, ref float y, bool half)
	{
		float halfCameraHeight = GlobalData.Instance().HalfCamerHeight;
		float xScale = 640.0f / Screen.width;
		// Width is scaled to 640 and height to twice HalfCamerHeight; with half set, the origin
		// moves to the centre. On a 1280 x 960 screen with HalfCamerHeight 480, the point (1280,
		// 960) becomes (640, 960) and then (320, 480).
		float yScale = halfCameraHeight * 2 / Screen.height;
	
		x = x * xScale;
		y = y * yScale;
		
		if(half)
		{
			x = x - 320;
			y = y - halfCameraHeight;
		}
	}
}
