/*
 * Slides a button vertically between a resting spot 40 units above the bottom of the camera view
 * and a hidden spot 200 units below it, and opens a fixed store link when a tap lands on it.
 * ShowButton and HideButton cancel the opposite slide and zero the shared velocity so SmoothDamp
 * restarts from rest.
 */
using UnityEngine;

public class FullVersionButton : MonoBehaviour
{
	public float velocity;
	public bool bShowMove;
	public bool bHideMove;
	
	string fullMarketURL = "https://play.google.com/store/apps/details?id=com.obsator.realfishingEn";
	
	void Start ()
	{
		ShowButton ();
	}
	
	void Update ()
	{
		float camHeight = GlobalData.Instance().HalfCamerHeight;
		
		if (bShowMove) {
				
				Vector3 pos = transform.position;
			
				pos.y = Mathf.SmoothDamp (pos.y, -(camHeight-40.0f), ref velocity, 0.5f);
				transform.position = pos;
				
				// The slide stops as soon as y is above the resting target, which ends it at once
				// if the button starts higher.
				if (pos.y > -(camHeight-40.0f))
				{
					bShowMove = false;
				}
		}
		else if (bHideMove)
		{
			Vector3 pos = transform.position;
			
			pos.y = Mathf.SmoothDamp (pos.y, -(camHeight+200.0f), ref velocity, 0.3f);
			transform.position = pos;
				
			if (pos.y < -(camHeight+200.0f))
			{
					bHideMove = false;
			}
		}
	}
	
	public void ShowButton()
	{
		if (bHideMove)
		{
			bHideMove = false;
		}
		
		bShowMove = true;
		
		velocity = 0.0f;
	}
	
	public void HideButton()
	{
		if (bShowMove)
		{
			bShowMove = false;
		}
		
		bHideMove = true;
		
		velocity = 0.0f;
	}
	
	public void CheckTouchButton(Touch touch)
	{
		Vector3 touchPos = touch.position;
		Vector3 okPos = transform.position;
		
		// After TouchManager converts the point, a hit is any point within 160 horizontally and 60
		// vertically of the button's centre.
		TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);
		
		if (touchPos.x > okPos.x - 160 && touchPos.x < okPos.x + 160 &&
			touchPos.y > okPos.y - 60 && touchPos.y < okPos.y + 60)
		{	
			Application.OpenURL(fullMarketURL);
		}
	}
	
	public void CheckTouchButton(Vector3 touchPos)
	{
		Vector3 okPos = transform.position;
		
		TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);
		
		if (touchPos.x > okPos.x - 160 && touchPos.x < okPos.x + 160 &&
			touchPos.y > okPos.y - 60 && touchPos.y < okPos.y + 60)
		{	
			Application.OpenURL(fullMarketURL);
		}
	}
}
