/*
 * Runs the title screen menu. Touches arrive from TouchManager through TouchBegin, TouchMoved and
 * TouchEnded, are converted with TouchManager.TouchPoint, and are hit-tested against the menu, the
 * back button and the icons. nSelectedMenu holds the open screen: 0 for the menu, and 1 to 4 for
 * the pressed button plus one. Escape closes the open screen or, from the menu, opens a yes/no
 * popup whose first button quits. The how-to screen is a horizontal strip dragged with the finger
 * and snapped to page positions.
 */
using UnityEngine;

public class TitleControl : MonoBehaviour {

	public UITitleSprite titleSprite;
	public UILayOut titleLayOut;
	
	public Transform howTo;

	public Camera	mainCam;

	public GameObject loading;

	int nSelectedMenu = 0;
	bool bSelectBack = false;
	bool bBack = false;

	bool bHowToMove;
	int nNextHowtoPos;
	float velocity;

	float firstTouchPos;

	bool bLoading;

	bool bPopup;

	private AsyncOperation async = null; // When assigned, load is in progress.
	GameObject loadingObject;
	PopupManager popupMan;

	private bool pressBackButton;

	float nowTime;
	
	// Use this for initialization
	void Awake () {
		
		howTo.gameObject.SetActive(false);
	}
	
	void Start () 
	{
		bPopup = false;
		titleLayOut.HideTitle();
		titleLayOut.HideMenuButton();
		titleLayOut.HideBack();
		titleLayOut.HideArrow();

		//audio music setup
		audio.volume = GlobalData.Instance().option.musicVolume;

		GlobalData.Instance().BackMusic = audio;

		nowTime = Time.time;

		GlobalData.Instance().DestroyLogo();
		
		pressBackButton = false;
		titleSprite.ShowRENMENEXZoneIcon(true);

		if(GlobalData.freeVersion)
		{
			AddMobManager.instance.ShowAd();
		}
	}
	
	// Update is called once per frame
	void Update () {

	
		// bBack stays set until the title sprite stops reporting IsStart; only then does the menu
		// count as open again, and TouchEnded ignores touches until it does.
		if(bBack && !titleSprite.IsStart)
		{
			nSelectedMenu = 0;
			bBack = false;
		}

		if(nSelectedMenu == 3 && bHowToMove)
		{
			Vector3 pos = howTo.position;
			
			// Glides the strip toward the target page and snaps it exactly into place once it is
			// within one unit.
			pos.x = Mathf.SmoothDamp(pos.x, nNextHowtoPos, ref velocity, 0.2f);
			
			howTo.position = pos;

			if(pos.x > nNextHowtoPos - 1 && pos.x < nNextHowtoPos +1)
			{
				bHowToMove = false;
				pos.x = nNextHowtoPos;
				howTo.position = pos;
			}
		}

		if(!bLoading)
		{
			if(Input.GetKey(KeyCode.Escape))
			{
				// nowTime gates Escape, so a held key acts at most once every half second.
				if(Time.time - nowTime > 0.5f)
				{
					processBackBtn();
					nowTime = Time.time;
				}
			}
		}
		
	}

	void processBackBtn()
	{
		if (nSelectedMenu == 0)
		{
			if(!bPopup)
			{
				popupMan = new PopupManager();
				popupMan.ShowPopup(0,UIPopupMessage.btnYesNo,48, new Vector3(0, -25, -10));
				
				bPopup = true;
				
				titleSprite.ShowRENMENEXZoneIcon(false);
			}
		}
		else
		{
			if(!bBack)
			{
				// In settings, a reel being edited is handled first: an open popup is closed,
				// otherwise the edit ends; only when no reel is being edited does the screen
				// close.
				if(nSelectedMenu == 2)
				{
					UIFrameProcess uiProcess = (UIFrameProcess)FindObjectOfType(typeof(UIFrameProcess));
					
					UI_FrameStatOption frameStatOption = uiProcess.frameStatOption;
					
					
					if(frameStatOption.IsModifyReel)
					{
						
						if(frameStatOption.IsPopup)
						{
							frameStatOption.destoryPopup();
						}
						else
						{
							frameStatOption.ModifyReelEnd();
						}
						
					}
					else
					{
						BackToTitle2();
					}
				}
				else if(nSelectedMenu == 3)
				{
					BackToTitle3();
				}
				else if(nSelectedMenu == 4)
				{
					BackToTitle4();
				}
				
			}
		}
	}
	
	/// <summary>
	/// Returns false, leaving settings open, when the UI frame refuses to hide; otherwise restores
	/// the menu and the main camera.
	/// </summary>
	bool BackToTitle2()
	{
		UIFrameProcess uiProcess = (UIFrameProcess)FindObjectOfType(typeof(UIFrameProcess));
		if(!uiProcess.HideUIFrame())
		{
			return false;
		}
		
		titleSprite.ShowMenu();
		titleLayOut.HideTitle();
		titleLayOut.HideBack();
		mainCam.gameObject.SetActive(true);
		bBack = true;
		
		titleSprite.ShowRENMENEXZoneIcon(true);
		
		return true;
	}
	
	void BackToTitle3()
	{
		// Resets the strip to its first page, so the screen reopens there.
		howTo.gameObject.SetActive(false);
		titleLayOut.HideBack();
		titleSprite.ShowMenu();
		nNextHowtoPos = 0;
		Vector3 pos = howTo.position;
		pos.x = 0;
		howTo.position = pos;
		bBack = true;
		
		titleSprite.ShowRENMENEXZoneIcon(true);

	}

	void BackToTitle4()
	{
		FishNetManager fishNetMan = (FishNetManager)FindObjectOfType(typeof(FishNetManager));
		Destroy(fishNetMan.gameObject);
		
		titleLayOut.HideBack();
		titleSprite.ShowMenu();
		
		bBack = true;
		titleSprite.ShowRENMENEXZoneIcon(true);
		
	}

	void TouchBegin(Touch touch)
	{
		if(bLoading)
		{
			return;
		}
		
		Vector2 MousePos;

		MousePos = touch.position;
		
		// While the exit popup is up, only releases are handled, in MouseButtonUp.
		if(bPopup)
		{
			return;
		}
		
		MouseButtonDown(MousePos);

	}
	
	void TouchMoved(Touch touch)
	{
		if(bPopup)
		{
			return;
		}
		
		Vector2 MousePos;
		
		MousePos = touch.position;
		
		MouseMoved(MousePos);
	}
	
	void TouchEnded(Touch touch)
	{
		if(bLoading || bBack)
		{
			return;
		}
		
		Vector2 MousePos;

		MousePos = touch.position;
		
		MouseButtonUp(MousePos);
	}

	void MoveHowTo()
	{
		Vector3 pos = howTo.position;
		
		// Pages are one screen width apart, 640, or 720 on the iPad, with four pages in all.
		int howToScreenWidth = 640;
		
		if(GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPAD)
		{
			howToScreenWidth = 720;
		}
	
		// A target to the right of the strip means the finger dragged left, so the next page to
		// the left is chosen: with width 640, a strip at -100 targets -640, and one at -700
		// targets -1280.
		if(nNextHowtoPos > pos.x)
		{
			if(pos.x > -howToScreenWidth)
			{
				nNextHowtoPos = -howToScreenWidth;
			}
			else if(pos.x > -howToScreenWidth * 2)
			{
				nNextHowtoPos = -howToScreenWidth * 2;
			}
			else
			{
				nNextHowtoPos = -howToScreenWidth * 3;
			}
		}
		else if(nNextHowtoPos < pos.x)
		{

			// A drag to the right picks the next page to the right: a strip at -540 targets 0.
			if(pos.x < -howToScreenWidth * 2)
			{
				nNextHowtoPos = -howToScreenWidth * 2;
			}
			else if(pos.x < -howToScreenWidth)
			{
				nNextHowtoPos = -howToScreenWidth;
			}
			else
			{
				nNextHowtoPos = 0;
			}
		}
		else
		{
			bHowToMove = false;
			return;
		}
	}

	void MouseButtonDown(Vector3 touchPos)
	
	{
		// Keeps the raw screen point, because MouseMoved receives unconverted touch positions and
		// measures its margin from firstTouchPos.
		Vector3 touch = touchPos;

		TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);

		if(nSelectedMenu != 0)
		{
			if (titleLayOut.CheckBackButton(touchPos))
			{
				titleLayOut.SetBackButtonState(true);
				bSelectBack = true;
			}
			else if(nSelectedMenu == 3)
			{
				firstTouchPos = touch.x;
			}
			
		}
		else
		{
			if(titleSprite.CheckFacebook(touchPos))
			{
				titleSprite.FacebookState(true);
			}
			// A press highlights at most one menu button, the first one hit.
			for(int i=0; i<4; i++)
			{
				if(titleSprite.CheckMenuButton(i, touchPos))
				{
					titleSprite.MenuButtonState(i, true);

					break;
				}
			}
			
		}
		
		

		
	}
	void MouseMoved(Vector3 touchPos)
	{
		if(nSelectedMenu == 3)
		{
			float margin = touchPos.x - firstTouchPos;
			
			Vector3 pos = howTo.position;
			
			// The strip follows the finger from its target page, clamped between 0 and three page
			// widths to the left.
			pos.x = nNextHowtoPos + margin;
			
			int howToMaxLength = 1920;
			
			if(GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPAD)
			{
				howToMaxLength = 2160;
			}
			
			if(pos.x > 0)
			{
				pos.x = 0;
			}
			else if(pos.x < -howToMaxLength)
			{
				pos.x = -howToMaxLength;
			}
			
			howTo.position = pos;
			
		}
	}
	void MouseButtonUp(Vector3 touchPos)
	{
		if(bPopup)
		{
			// Popup button 1 quits the app; button 2 closes the popup and returns to the menu.
			int popupButtonClick = popupMan.CheckTouchButton(touchPos);

			if(popupButtonClick == 1)
			{
				Application.Quit();
			}
			else if(popupButtonClick == 2)
			{
				popupMan.ClosePopup();
				popupMan = null;
				bPopup = false;
				
				titleSprite.ShowRENMENEXZoneIcon(true);
			}
			return;
		}

		if(bSelectBack)
		{
			titleLayOut.SetBackButtonState(false);
		}
		
		if(nSelectedMenu == 2)
		{
			TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);
			if (titleLayOut.CheckBackButton(touchPos))
			{
				BackToTitle2();
			}
		}
		else if(nSelectedMenu == 3)
		{
			
			TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);
			if (titleLayOut.CheckBackButton(touchPos))
			{
				BackToTitle3();
			}
			else
			{
				MoveHowTo();
				// A release away from the back button snaps the strip to a page.
				bHowToMove = true;
			}
		}
		else if(nSelectedMenu == 4)
		{
			TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);
			if (titleLayOut.CheckBackButton(touchPos))
			{
				BackToTitle4();
			}
		}
		else
		{
			TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);
		
			for(int i=0; i<4; i++)
			{
				titleSprite.MenuButtonState(i, false);
				
				if(titleSprite.CheckMenuButton(i, touchPos))
				{
					switch(i)
					{
					case 0:
						// Destroy takes effect only at the end of the frame, so the loading steps
						// below still run.
						Destroy(gameObject);
						titleSprite.ShowRENMENEXZoneIcon(false);
						async =  Application.LoadLevelAsync(2);
						bLoading = true;	
						loadingObject = Instantiate(loading) as GameObject;
						break;
					case 1:
						titleSprite.HideMenu();
						GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIOption;
						UIFrameProcess.Instance().FrameStart();
						titleLayOut.ShowTitle();
						titleLayOut.ShowBack();
						titleLayOut.SetTitleText(UILayOut.SETTING);
						
						mainCam.gameObject.SetActive(false);
						break;
					case 2:
						titleSprite.HideMenu();
						howTo.gameObject.SetActive(true);
						titleLayOut.ShowBack();
						break;
					case 3:
						titleSprite.HideMenu();
						GlobalData.Instance().GuiStatus = 10;
						Application.LoadLevelAdditive(11);
						titleLayOut.ShowBack();
						break;
					
					}
					
					// Button 0 leads to state 1 and loading, button 1 to settings at 2, button 2
					// to how-to at 3, and button 3 to the additively loaded scene at 4.
					nSelectedMenu = i+1;
					
					if(i != 0)
						titleSprite.ShowRENMENEXZoneIcon(false);
					
					break;
				}
			}
			

			titleSprite.FacebookState(false);
				
			if(titleSprite.CheckFacebook(touchPos))
			{
				Support.FacebookLogin();
			}
			
			if(titleSprite.CheckRENMENEXZone(touchPos))
			{
				Support.ShowRENMENEXZone();
			}
		}
		
	}
}
