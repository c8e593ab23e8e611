/*
 * Lays out a menu frame of atlas sprites: a title bar carrying a menu-name object, a back button,
 * a round menu button, a second round button that starts hidden, and two bobbing arrows. Start
 * places them from the camera half-height. On one device model it widens x positions and the title
 * width by 1.125 and fixes the half-height at 480, and it parks the title bar above the screen at
 * y 600. Show and hide calls only set flags and reset a velocity, and Update then eases the title
 * and menu button toward on-screen or off-screen targets. Press state swaps a sprite's atlas
 * corner, and touches are tested against square boxes around each button's current position.
 */
using UnityEngine;


public class UILayOut : MonoBehaviour
{
	/// <summary>
	/// Screen ids passed straight to menuName.ShowMenuName. Start shows SELECTMAP.
	/// </summary>
	public const int SELECTMAP = 0;
	public const int SELECTMENU = 1;
	public const int INFOMATION = 2;
	public const int INVENTORY = 3;
	public const int FISHINGSTORE = 4;
	public const int SETTING = 5;
	public const int HARBOR = 6;
	public const int QUEST = 7;
	public const int BUCKSSHOP = 8;
	
	public RF_SpriteManager spriteMan;
	public MenuNameManager menuName;
	public FreeBucksIcon tapJoyIcon;
	
	Sprite titleBar;
	Sprite titleText;
	Sprite backButton;
	Sprite menuButton;
	Sprite next;
	Sprite prev;
	
	Sprite peromon;
	
	bool showMenuButton = false;
	bool hideMenuButton = false;
	bool showTitle = false;
	bool hideTitle = false;
	float vel = 0.0f;
	float vel2 = 0.0f;
	
	int buttonDir = 0;
	
	/// <summary>
	/// Horizontal scale for positions and title width. It stays 1 except on the device model
	/// checked in Start.
	/// </summary>
	float xRatio = 1.0f;
	
	// Use this for initialization
	void Start ()
	{
		if(GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPHONE5)
		{		
			xRatio = 1.125f;
		}
		

		float halfScreeHeight = GlobalData.Instance().HalfCamerHeight;
		
		if(GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPHONE5)
		{		
			halfScreeHeight = 960.0f/2.0f;
		}
		
		// title bar
		GameObject temp = new GameObject("TitleBar");
		temp.transform.position = new Vector3(0f, halfScreeHeight - 50f, 0f);
		temp.transform.parent = transform;
		temp.layer = GlobalData.Layer.UI;
		titleBar = spriteMan.AddSprite(temp, 640 * xRatio, 112, 0, 776, 640, 112, false);	
		
		Vector3 titlePos = menuName.transform.position;
		// Puts the menu name 13 units above the title bar's centre, then parents it to the bar so
		// it rides along when the bar slides.
		titlePos.y = titleBar.clientTransform.position.y + 13;
		
		if(GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPHONE5)
		{		
			titlePos.x -= 50;
		}
		
		menuName.transform.position = titlePos;
		menuName.transform.parent = titleBar.clientTransform;
		menuName.ShowMenuName(SELECTMAP);
		
		// back button
		temp = new GameObject("BackButton");
		temp.transform.position = new Vector3(271f * xRatio, halfScreeHeight - 45f, 0f);
		temp.transform.parent = transform;
		temp.layer = GlobalData.Layer.UI;
		backButton = spriteMan.AddSprite(temp, 100, 100, 773, 528, 100, 100, false);	
		
		// button
		temp = new GameObject("MenuButton");
		temp.transform.position = new Vector3(230f * xRatio, -(halfScreeHeight - 80f), 0f);
		temp.transform.parent = transform;
		temp.layer = GlobalData.Layer.UI;
		menuButton = spriteMan.AddSprite(temp, 130, 130, 512, 528, 130, 130, false);		
		
		temp = new GameObject("PeromonButton");
		temp.transform.position = new Vector3(-230f * xRatio, -(halfScreeHeight - 80f), 0f);
		temp.transform.parent = transform;
		temp.layer = GlobalData.Layer.UI;
		peromon = spriteMan.AddSprite(temp, 116, 116, 908, 912, 116, 116, false);	
		peromon.hidden = true;
		
		///////////////////// NEXT BUTTON //////////////////////////////////////

		GameObject tempgo = new GameObject();
		tempgo.name = "UI_Next";
		tempgo.transform.position = new Vector3(280f * xRatio, 0f, 0f);
		tempgo.transform.rotation = Quaternion.identity;
		// The arrows hang under the sprite manager's object rather than under this one.
		tempgo.transform.parent = spriteMan.gameObject.transform; // this should be in ui camera space
		tempgo.layer = GlobalData.Layer.UI;
		next = spriteMan.AddSprite(tempgo, 80f, 140f, 430, 380, 80, 140, false);
		
		//////////////////// PREVIOUS BUTTON ///////////////////////////////////
		
		tempgo = new GameObject();
		tempgo.name = "UI_Prev";
		tempgo.transform.position = new Vector3(-280f * xRatio, 0f, 0f);
		tempgo.transform.rotation = Quaternion.identity;
		tempgo.transform.parent = spriteMan.gameObject.transform; // this should be in ui camera space
		tempgo.layer = GlobalData.Layer.UI;
		prev = spriteMan.AddSprite(tempgo, 80f, 140f, 350, 380, 80, 140, false);
		
		
		// The title bar starts off-screen at y 600. ShowTitle slides it down to half-height minus
		// 50.
		titleBar.clientTransform.position = new Vector3(0f, 600f, 0f);
		titleBar.Transform();
	}
	
	// Update is called once per frame
	void Update ()
	{
		float halfScreeHeight = GlobalData.Instance().HalfCamerHeight;
		
		// Recomputed every frame with the same device rule as Start, so the targets match the
		// resting positions set there.
		if(GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPHONE5)
		{		
			halfScreeHeight = 960.0f/2.0f;
		}
		
		if(showMenuButton)
		{
		 	Vector3 newPos = menuButton.clientTransform.position;
		
			// SmoothDamp with a 0.2 s smoothing time eases the button toward its resting y. vel
			// carries over between frames and is zeroed by ShowMenuButton and HideMenuButton.
			newPos.y = Mathf.SmoothDamp(newPos.y, -(halfScreeHeight  - 80f), ref vel, 0.2f);
			menuButton.clientTransform.position = newPos;
			menuButton.Transform();
		}
		else if(hideMenuButton)
		{
		 	Vector3 newPos = menuButton.clientTransform.position;
		
			// The hidden target is a fixed y of -700, whatever the screen height.
			newPos.y = Mathf.SmoothDamp(newPos.y, -(700.0f), ref vel, 0.2f);
			menuButton.clientTransform.position = newPos;
			menuButton.Transform();
		}

		
		// The show and hide flags are never both true. Once a target is reached the flag stays set
		// and damping keeps holding the sprite there. With neither flag set, the title stays at y
		// 600.
		if(showTitle)
		{
		 	Vector3 newPos = titleBar.clientTransform.position;
		
			newPos.y = Mathf.SmoothDamp(newPos.y, (halfScreeHeight  - 50f), ref vel2, 0.2f);
			titleBar.clientTransform.position = newPos;
			titleBar.Transform();	
		}
		else if(hideTitle)
		{
		 	Vector3 newPos = titleBar.clientTransform.position;
		
			newPos.y = Mathf.SmoothDamp(newPos.y, (700.0f), ref vel2, 0.2f);
			titleBar.clientTransform.position = newPos;
			titleBar.Transform();	
		}
		
		// Bobbing runs only while the arrows are visible. prev stands for both because ShowArrow
		// and HideArrow toggle them together.
		if(!prev.hidden)
		{
			// next button
			if(buttonDir == 0)
			{
			 	Vector3 newPos =next.clientTransform.position;
				Vector3 newPos2 = prev.clientTransform.position;
				// The arrows move 1 unit apart per frame until next reaches 10 past its start
				// (280 scaled by xRatio), then move back until it is at its start or less.
				newPos.x = newPos.x + 1f;
				newPos2.x = newPos2.x - 1f;
				next.clientTransform.position = newPos;
				prev.clientTransform.position = newPos2;
				
				if(newPos.x >= (280f * xRatio + 10f))
				{
					buttonDir = 1;
				}
				
				next.Transform();
				prev.Transform();
			}
			else if(buttonDir == 1)
			{
			 	Vector3 newPos =next.clientTransform.position;
				Vector3 newPos2 = prev.clientTransform.position;
				newPos.x = newPos.x - 1f;
				newPos2.x = newPos2.x + 1f;
				next.clientTransform.position = newPos;
				prev.clientTransform.position = newPos2;
			
				// Reverses once next is back at or inside its start. Steps are 1 unit per frame
				// and not scaled by time, so the bob speed follows the frame rate.
				if(newPos.x <= (280f * xRatio))
				{
					buttonDir = 0;
				}
			
				
				next.Transform();
				prev.Transform();
			}
		}
		
		
	}
	
	///////////////////////////
	public void SetTitleText(int title)
	{
		menuName.ShowMenuName(title);
	}
	
	public void SetBackButtonState(bool bPress)
	{
		if(!bPress)
		{
			// Only the lower-left UV moves and the sprite keeps its 100 by 100 size, so the
			// pressed frame is read from the column at 872.
			backButton.lowerLeftUV = spriteMan.PixelCoordToUVCoord(773, 528);
		}
		else
		{
			backButton.lowerLeftUV = spriteMan.PixelCoordToUVCoord(872, 528);
		}
		
		
	}
	
	public void SetMenuButtonState(bool bPress)
	{
		if(!bPress)
		{
			// The pressed frame at 642 lies 130 pixels right of the normal one, exactly one button
			// width.
			menuButton.lowerLeftUV = spriteMan.PixelCoordToUVCoord(512, 528);
		}
		else
		{
			menuButton.lowerLeftUV = spriteMan.PixelCoordToUVCoord(642, 528);
		}
	}
	
	public void ShowMenuButton()
	{
		if(hideMenuButton)
			hideMenuButton = false;
		
		showMenuButton = true;
		
		// Clearing the opposite flag and zeroing vel makes a reversed slide start from rest
		// instead of carrying the old motion.
		vel = 0;
	}
	
	public void HideMenuButton()
	{
		if(showMenuButton)
			showMenuButton = false;
		
		hideMenuButton = true;
		
		vel = 0;
	}
	
	public void ShowPeromon()
	{
		peromon.hidden = false;
	}
	
	public void HidePeromon()
	{
		peromon.hidden = true;
	}
	
	public void PeromonEnable(bool bEnable)
	{
		if(bEnable == true)
		{
			peromon.lowerLeftUV = spriteMan.PixelCoordToUVCoord(908,912);
		}
		else
		{
			// grey button
			peromon.lowerLeftUV = spriteMan.PixelCoordToUVCoord(908,796);
		}
	}
	
	public void ShowTitle()
	{
		if(hideTitle)
			hideTitle = false;
		
		showTitle = true;
		// vel2 is the title's own damping velocity, separate from the menu button's vel.
		vel2 = 0;
	}
	
	public void HideTitle()
	{
		if(showTitle)
			showTitle = false;
		
		hideTitle = true;
		vel2 = 0;
	}

	public void HideArrow()
	{
		next.hidden = true;
		prev.hidden = true;
	}
	
	public void ShowArrow()
	{
		next.hidden = false;
		prev.hidden = false;
	}

	public void HideBack()
	{
		backButton.hidden = true;
	}
	
	public void ShowBack()
	{
		backButton.hidden = false;
	}
	
	public void HideTapjoy()
	{
		// Hiding is handed to the icon's own MoveOut.
		tapJoyIcon.MoveOut();
	}
	
	public void ShowTapjoy()
	{
	}
	
	public bool CheckTapjoyTouch(Vector3 touchPos)
	{
		return false;
	}
	
	public bool CheckMenuButton(Vector3 touchPos)
	{
		// The hit box is a 140-unit square around the button's current position, so it follows the
		// button while it slides. The edges use strict comparisons and do not count as hits.
		Vector3 buttonPos = menuButton.clientTransform.position;
		
		if((buttonPos.x + 70f > touchPos.x) && (buttonPos.x - 70f < touchPos.x) &&
		   (buttonPos.y + 70f > touchPos.y) && (buttonPos.y - 70f < touchPos.y))
		{
			return true;	
		}
		else
		{
			return false;
		}
	}
	
	public bool CheckBackButton(Vector3 touchPos)
	{
		Vector3 buttonPos = backButton.clientTransform.position;
		
		// The back button's box is a 100-unit square, matching the 100-unit sprite.
		if((buttonPos.x + 50f > touchPos.x) && (buttonPos.x - 50f < touchPos.x) &&
		   (buttonPos.y + 50f > touchPos.y) && (buttonPos.y - 50f < touchPos.y))
		{
			return true;	
		}
		else
		{
			return false;
		}
	}
	
	public bool CheckPeromonButton(Vector3 touchPos)
	{
		Vector3 buttonPos = peromon.clientTransform.position;
	
		if((buttonPos.x + 50f > touchPos.x) && (buttonPos.x - 50f < touchPos.x) &&
		   (buttonPos.y + 50f > touchPos.y) && (buttonPos.y - 50f < touchPos.y))
		{
			return true;	
		}
		else
		{
			return false;
		}
	}
	
	public void SetTapjoyButtonState(bool bPress)
	{
		if(!GlobalData.freeVersion)
			return;
	}
}
