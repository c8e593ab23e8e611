/*
 * Runs the heads-up controls of the main map: the back, menu and Peromon buttons, and a four-entry
 * system menu that opens sub-screens. Update copies the state owned by gameState into curState and
 * calls ChangeState once per transition, so the HUD follows the shared state. Touch and mouse
 * handlers work in two steps: a press marks a button, and the release acts only if it is still
 * over that button. Back moves between the open menu, a chosen sub-screen and the map, and Update
 * finishes each menu slide-out. BackToSelect starts an async level load and sets bLoading, after
 * which Update and every handler return at once.
 */
using UnityEngine;

public class UIMainMapLayOut : MonoBehaviour {
	
	public RF_SpriteManager spriteMan;
	public UIMenuButton menuSystem;
	public UILayOut layOut;
	public GameState gameState;
	public RodManager rodManager;
	public lureControl lureControl;
	public LineManager lineManager;
	
	
	public GameObject interfaceBack;
	public GameObject mainCamera;
	public GameObject interfaceCamera;
	public GameObject loading;
	public AudioClip[] audioClip;
	
	/// <summary>
	/// Last game state Update has seen; comparing it with gameState.gameState each frame makes
	/// ChangeState run once per change.
	/// </summary>
	private GameState._State curState;
	
	/// <summary>
	/// Finger that pressed a button; touch releases act only when this same finger ends. The mouse
	/// handlers never set it.
	/// </summary>
	private int fingerId;
	/// <summary>
	/// Index 0 to 3 of the system-menu entry pressed down; a release over a different entry only
	/// deselects this one.
	/// </summary>
	private int menuSelect;
	private bool bBackSelect;
	private bool bMenuSelect;
	private bool bMenu;
	private bool bPeromonSelect;
	private bool startUI;
	/// <summary>
	/// Set by Back after menuSystem.MoveOut; while it is true, Update polls MoveOutEnd to finish
	/// closing the menu.
	/// </summary>
	private bool checkMenuBack;
	private bool bUIState;
	/// <summary>
	/// Set by BackToSelect and never cleared here, so once loading starts, all input and Update
	/// work stop.
	/// </summary>
	private bool bLoading = false;
	
	private AsyncOperation async;
	private GameObject loadingObject;
	/// <summary>
	/// Time Escape was last seen; Escape acts only when more than 0.5 s has passed since then.
	/// </summary>
	private float backBtnTouchTime;
	
	private bool bPeromonEnable;
	
	// Use this for initialization
	void Start () {	
		layOut.HideTitle();
		layOut.HideArrow();
		// A result above zero means the item is held; the same lookup gives the first argument to
		// RemoveItem when the item is used.
		int nPeromonItem = Player.Instance().FindItem(7);
		
		if(nPeromonItem > 0)
		{
			layOut.ShowPeromon();
			bPeromonEnable = true;
		}
		else
		{
			layOut.HidePeromon();
			bPeromonEnable = false;			
		}
		backBtnTouchTime = Time.time;
		
		
		if(GlobalData.freeVersion)
		{
			AddMobManager.instance.HideAd();	
		}
	}
	
	// Update is called once per frame
	void Update () {		
		// Nothing runs once BackToSelect has started the level load.
		if(bLoading)
		{
			return;	
		}
		
		if(curState != gameState.gameState)
		{
			ChangeState(gameState.gameState);
			curState = gameState.gameState;
		}
		
		if(curState == GameState._State.state_Idle)
		{
			if(Input.GetKey(KeyCode.Escape))
			{
				// GetKey is true on every frame the key is held, and the time is refreshed each
				// frame, so a held key fires once. Example: last Escape at 3.0 s, next at 3.6 s
				// gives 0.6 > 0.5 and acts; the next frame at 3.62 s gives 0.02 and does not.
				if(Time.time - backBtnTouchTime > 0.5f)
				{
					BackToSelect();
				}
				backBtnTouchTime = Time.time;
			}
		}
		else if(curState == GameState._State.state_SystemMenu)
		{
			if(Input.GetKey(KeyCode.Escape))
			{
				if(Time.time - backBtnTouchTime > 0.5f)
				{
					// In the system menu, Escape first closes an open reel-modification popup,
					// then ends reel modification, and only otherwise calls Back and plays
					// whatever clip was last assigned.
					UIFrameProcess uiFrameProcess = FindObjectOfType(typeof(UIFrameProcess)) as UIFrameProcess;
				    if(uiFrameProcess.frameStatOption.IsModifyReel)
					{
						 if(uiFrameProcess.frameStatOption.IsPopup)
						 {
							 uiFrameProcess.frameStatOption.destoryPopup();
						 }
						 else
					     {
						     uiFrameProcess.frameStatOption.ModifyReelEnd();
					     }
					}
				    else
					{
						Back();
						audio.volume = GlobalData.Instance().option.soundVolume;
						audio.Play();
					}
				}
				backBtnTouchTime = Time.time;
				// Returning skips the slide-out handling for this frame.
				return;
			}
			
			if(checkMenuBack)
			{
				if(GlobalData.Instance().GameStatus == GameStatusDefine.eGameBoat)
				{
					// On the boat, the background fades by 0.01 alpha per frame while the menu
					// slides out; from 0.8 it reaches zero after 80 frames. Its alpha goes back to
					// 0.8 when the slide-out ends.
					Color color = interfaceBack.renderer.material.color;
					color.a -= 0.01f;
					interfaceBack.renderer.material.color = color;
				}
				if(menuSystem.MoveOutEnd)
				{
					checkMenuBack = false;
					
					// Only on the boat does finishing the slide-out clear the press flags and send
					// the game back to idle.
					if(GlobalData.Instance().GameStatus == GameStatusDefine.eGameBoat)
					{
						interfaceBack.active = false;
						Color color = interfaceBack.renderer.material.color;
						color.a = 0.8f;
						interfaceBack.renderer.material.color = color;
						bBackSelect = false;
						bMenuSelect = false;
						startUI = false;
						checkMenuBack = false;
						gameState.ChangeState(GameState._State.state_Idle);
					}
					// startUI means an entry was chosen. Info hides both cameras, and FishTank
					// loads scene index 11 additively. Main and Option need nothing more here,
					// because Back has already started UIFrameProcess.
					if(startUI)
					{
						startUI = false;
						if(GlobalData.Instance().GuiStatus == GUIStatusDefine.eGUIInfo)
						{
							mainCamera.active = false;
							interfaceCamera.active = false;        
						}
						else if(GlobalData.Instance().GuiStatus == GUIStatusDefine.eGUIFishTank)
						{
							Application.LoadLevelAdditive(11);
						}
					}
				}
			}
		}
		
	}
	
	/// <summary>
	/// The press step for touches. It tests the menu button first, then back, then Peromon. Peromon
	/// can be pressed only while the item is held and not yet used, and pressing disables it until
	/// release.
	/// </summary>
	private void TouchBegin(Touch touch)
	{
		if(bLoading)
		{
			return;	
		}
		Vector3 touchPos = touch.position;
		if(curState == GameState._State.state_Idle)
		{
			
			// Vector3 is a struct, so TouchPoint converts this copy by ref and leaves touchPos
			// unchanged.
			Vector3 hTouchPos = touchPos;
			TouchManager.TouchPoint(ref hTouchPos.x, ref hTouchPos.y, true);
			
			if(layOut.CheckMenuButton(hTouchPos))
			{
				fingerId = touch.fingerId;
				layOut.SetMenuButtonState(true);
				bMenuSelect = true;
			}
			else if(layOut.CheckBackButton(hTouchPos))
			{
				fingerId = touch.fingerId;
				layOut.SetBackButtonState(true);
				bBackSelect = true;
			}
			else if(bPeromonEnable && GameData.Instance().UsePeromon == false && layOut.CheckPeromonButton(hTouchPos))
			{
				fingerId = touch.fingerId;
				layOut.PeromonEnable(false);
				bPeromonSelect = true;
			}
		}
		else if(curState == GameState._State.state_SystemMenu)
		{	
			
			// Menu entries are hit-tested only until an entry has been launched.
			if(!startUI)
			{
				CheckTouchMenu(touch);
			}
			
			// The back button is checked as well, whether or not a menu entry was hit.
			Vector3 hTouchPos = touchPos;
			TouchManager.TouchPoint(ref hTouchPos.x, ref hTouchPos.y, true);
			if(layOut.CheckBackButton(hTouchPos))
			{
				fingerId = touch.fingerId;
				layOut.SetBackButtonState(true);
				bBackSelect = true;
			}
		}
	}
	
	private void TouchMoved(Touch touch)
	{
		
	}
	
	/// <summary>
	/// The release step. A button acts only when the same finger ends over it; otherwise its
	/// pressed look is cleared.
	/// </summary>
	private void TouchEnded(Touch touch)
	{
		if(bLoading)
		{
			return;	
		}
		if(curState == GameState._State.state_Idle)
		{
			if(fingerId == touch.fingerId && bBackSelect == true)
			{
				layOut.SetBackButtonState(false);
				bBackSelect = false;
				
				Vector3 touchPos = touch.position;
				TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);
				if(layOut.CheckBackButton(touchPos))
				{
					BackToSelect();				
				}
			}
			else if(fingerId == touch.fingerId && bMenuSelect == true)
			{
				layOut.SetMenuButtonState(false);
				bMenuSelect = false;
				
				Vector3 touchPos = touch.position;
				TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);
				if(layOut.CheckMenuButton(touchPos))
				{
					// The state change goes through gameState, and the HUD switch happens in
					// ChangeState on the next Update. bMenu tells Back that the menu is open.
					gameState.ChangeState(GameState._State.state_SystemMenu);
					bMenu = true;
					audio.clip = audioClip[0];
					audio.volume = GlobalData.Instance().option.soundVolume;
					audio.Play();
				}
			}
			else if(fingerId == touch.fingerId && bPeromonSelect == true)
			{
				bPeromonSelect = false;
				
				Vector3 touchPos = touch.position;
				TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);
				if(layOut.CheckPeromonButton(touchPos))
				{
					// Marks the item as used and removes one of it.
					GameData.Instance().UsePeromon = true;
					int nPeromonItem = Player.Instance().FindItem(7);
					Player.Instance().RemoveItem(nPeromonItem, 1);
					
					audio.clip = audioClip[1];
					audio.volume = GlobalData.Instance().option.soundVolume;
					audio.Play();
				}
				else
				{
					// Releasing away from the button cancels the use and re-enables it.
					layOut.PeromonEnable(true);			
				}
			}
			else
			{
				// A release by some other finger clears pressed visuals without acting.
				if(bBackSelect == true)
				{
					layOut.SetBackButtonState(false);
					bBackSelect = false;
				}
				if(bMenuSelect == true)
				{
					layOut.SetMenuButtonState(false);
					bMenuSelect = false;
				}
			}
		}
		else if(curState == GameState._State.state_SystemMenu)
		{
			if(!startUI)
			{
				CheckTouchMenu(touch);
			}
			// fingerId may also have been set by CheckTouchMenu in the same press.
			if(fingerId == touch.fingerId && bBackSelect == true)
			{
				layOut.SetBackButtonState(false);
				bBackSelect = false;
				
				Vector3 touchPos = touch.position;
				TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);
				if(layOut.CheckBackButton(touchPos))
				{
					Back();
				}				
			}	
			else if(bBackSelect == true)
			{
				layOut.SetBackButtonState(false);
				bBackSelect = false;
			}
			
		}
	}
	
	/// <summary>
	/// Sets up the HUD for each state; any state other than these three leaves it unchanged.
	/// </summary>
	private void ChangeState(GameState._State state)
	{
		if(state == GameState._State.state_Idle)
		{
			layOut.ShowBack();
			layOut.ShowMenuButton();
			// The item is checked again on every return to idle because using it removes one. The
			// button stays disabled once UsePeromon is set.
			int nPeromonItem = Player.Instance().FindItem(7);
			if(nPeromonItem > 0)
			{
				layOut.ShowPeromon();
				
				if(GameData.Instance().UsePeromon == false)
				{
					layOut.PeromonEnable(true);		
				}
				else
				{
					layOut.PeromonEnable(false);		
				}
				
				bPeromonEnable = true;
			}
			else
			{
				layOut.HidePeromon();
				bPeromonEnable = false;			
			}
		}
		else if(state == GameState._State.state_Cast)
		{
			layOut.HideBack();
			layOut.HideMenuButton();
			layOut.HidePeromon();
		}
		else if(state == GameState._State.state_SystemMenu)
		{
			// Opening the menu shows the background, builds and slides in the buttons, shows the
			// title and switches to tutorial 4.
			interfaceBack.active = true;
			
			menuSystem.CreateButton(0);
			menuSystem.MoveButton();
			
			layOut.SetTitleText(UILayOut.SELECTMENU);
			layOut.ShowTitle();
		    layOut.HideMenuButton();			
			layOut.HidePeromon();
			GlobalData.Instance().tutorial.HideTutorial();
			GlobalData.Instance().tutorial.ViewTutorial(4);
			
			if(GlobalData.freeVersion)
				AddMobManager.instance.ShowAd();
		}
	}
	
	/// <summary>
	/// Hit-tests four stacked entries in TouchPoint coordinates, with x in (-180,180): y in
	/// (200,300) selects 0/Main, (50,150) selects 1/Info, (-100,0) selects 2/Option, and
	/// (-250,-150) selects 3/FishTank. Points in the gaps hit nothing. Example: a converted point
	/// (0,100) selects entry 1. The method does nothing while GameStatus is eGameUI.
	/// </summary>
	private void CheckTouchMenu(Touch touch)
	{
		if(GlobalData.Instance().GameStatus == GameStatusDefine.eGameUI)
		{
			return;
		}
		
		Vector3 touchPos = touch.position;
		
		if(touch.phase == TouchPhase.Began)
		{
			// TouchBegin may overwrite this right after if the same touch also hits the back
			// button.
			fingerId = touch.fingerId;
			 
			TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);

			
			if(touchPos.x > -180.0f && touchPos.x < 180.0f)
			{
			    if(touchPos.y > 200.0f && touchPos.y < 300.0f)
			    {
				    menuSystem.ButtonSelect(0, true);
					menuSelect = 0;
			    }
			    else if(touchPos.y > 50.0f && touchPos.y < 150.0f)
			    {
				    menuSystem.ButtonSelect(1, true);
					menuSelect = 1;
			    }
			    else if(touchPos.y > -100.0f && touchPos.y < 0.0f)
			    {
				    menuSystem.ButtonSelect(2, true);
					menuSelect = 2;
			    }
			    else if(touchPos.y > -250.0f && touchPos.y < -150.0f)
			    {
				    menuSystem.ButtonSelect(3, true);
					menuSelect = 3;
			    }
			}
		}
		else if(touch.phase == TouchPhase.Ended)
		{
			// Releases by any other finger are ignored.
			if(fingerId != touch.fingerId)
				return;
			
			TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);
			
			    if(touchPos.x > -180.0f && touchPos.x < 180.0f)
			    {
				    if(touchPos.y > 200.0f && touchPos.y < 300.0f)
				    {
						// A release over a different entry than the one pressed cancels it.
						// Example: press entry 1, release at y=250, and ButtonSelect(1,false) is
						// called before returning.
						if(menuSelect != 0)
						{
							menuSystem.ButtonSelect(menuSelect, false);
							return;
						}
					    menuSystem.ButtonSelect(0, false);
					    // Choosing an entry sets the UI status and startUI before Back. Back then
					    // sees bMenu and startUI, slides the menu out and opens the frame.
					    GlobalData.Instance().GameStatus = GameStatusDefine.eGameUI;
					    GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIMain;
					    startUI = true;
					    Back();
				    }
				    else if(touchPos.y > 50.0f && touchPos.y < 150.0f)
				    {
						if(menuSelect != 1)
						{
							menuSystem.ButtonSelect(menuSelect, false);
							return;
						}
					    menuSystem.ButtonSelect(1, false);
						startUI = true;
					    GlobalData.Instance().GameStatus = GameStatusDefine.eGameUI;
					    GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIInfo;
					    Back();
				    }
				    else if(touchPos.y > -100.0f && touchPos.y < 0.0f)
				    {
						if(menuSelect != 2)
						{
							menuSystem.ButtonSelect(menuSelect, false);
							return;
						}
					    menuSystem.ButtonSelect(2, false);
						startUI = true;
					    GlobalData.Instance().GameStatus = GameStatusDefine.eGameUI;
					    GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIOption;
					    Back();
				    }
				    else if(touchPos.y > -250.0f && touchPos.y < -150.0f)
				    {
						if(menuSelect != 3)
						{
							menuSystem.ButtonSelect(menuSelect, false);
							return;
						}
					    menuSystem.ButtonSelect(3, false);
					    GlobalData.Instance().GameStatus = GameStatusDefine.eGameUI;
					    GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIFishTank;
						startUI = true;
					    Back();
				    }
					else
					{
						// A release in a gap or outside the x band only deselects.
						menuSystem.ButtonSelect(menuSelect, false);
					}
			    }
				else
				{
					menuSystem.ButtonSelect(menuSelect, false);
				}
		}
	}
	
	/// <summary>
	/// Has two roles. With the menu open (bMenu), it closes the menu either toward a chosen
	/// sub-screen (startUI) or back to the map. With a sub-screen open (eGameUI), it closes the
	/// sub-screen and reopens the menu.
	/// </summary>
	private void Back()
	{
		GlobalData.Instance().tutorial.HideTutorial();
		if(bMenu)
		{
			bMenu = false;
			if(startUI)
			{
				menuSystem.MoveOut();
				checkMenuBack = true;
				// FishTank skips UIFrameProcess; its scene is loaded in Update after the
				// slide-out.
				if(GlobalData.Instance().GuiStatus == GUIStatusDefine.eGUIFishTank)
				{
					layOut.HideTitle();
				}
				else
				{
					UIFrameProcess.Instance().FrameStart();
	  	            if(GlobalData.Instance().GuiStatus == GUIStatusDefine.eGUIMain)
	  	            {
		  	            layOut.SetTitleText(UILayOut.INFOMATION);	
	  	            }
		  	        else if(GlobalData.Instance().GuiStatus == GUIStatusDefine.eGUIInfo)
		  	        {
			  	        layOut.SetTitleText(UILayOut.INVENTORY);	  
		  	        }
					else if(GlobalData.Instance().GuiStatus == GUIStatusDefine.eGUIOption)
					{
						layOut.SetTitleText(UILayOut.SETTING);
					}	
				}
			}
			else
			{
				// A plain close restores the HUD. Update returns the state to idle after the
				// slide-out only when GameStatus is eGameBoat.
				menuSystem.MoveOut();
				checkMenuBack = true;
				layOut.HideTitle();
				layOut.ShowMenuButton();
				if(GlobalData.freeVersion)
				{
					AddMobManager.instance.HideAd();	
				}
				if(bPeromonEnable)
				{
					layOut.ShowPeromon();
				}
				else
				{
					layOut.HidePeromon();
				}				
			}
		}
		else if(GlobalData.Instance().GameStatus == GameStatusDefine.eGameUI)
		{
			if(GlobalData.Instance().GuiStatus == GUIStatusDefine.eGUIFishTank)
			{
				// Closing the fish tank destroys the object holding FishNetManager, found by type.
				FishNetManager fishNetManager = FindObjectOfType(typeof(FishNetManager)) as FishNetManager;
				Destroy(fishNetManager.gameObject);
				layOut.ShowTitle();
			}
			else
			{
  	            UIFrameProcess frameProcess = FindObjectOfType(typeof(UIFrameProcess)) as UIFrameProcess;
  	            // If the frame is not showing or HideUIFrame returns false, Back stops here and
  	            // the menu is not reopened.
  	            if(frameProcess.FrameShow == false)
  	            {
  	            	return;		
  	            }
                if(frameProcess.HideUIFrame() == false)
	            {
		            return;	
	            }
			}
		    // After the Info screen, the rod, lure and line selected on Player are applied again.
		    if(GlobalData.Instance().GuiStatus == GUIStatusDefine.eGUIInfo)
		    {
			    rodManager.ChangeRod(Player.Instance().GetSelectRodID());
	    	    lureControl.ChangeLure(Player.Instance().GetSelectLureID());
				lineManager.SetLineType(Player.Instance().GetSelectLineID());
				AddMobManager.instance.HideAd();
		    }
		    // Brings back the cameras that Update hid for the Info screen.
		    mainCamera.active = true;
		    interfaceCamera.active = true;	
		    interfaceBack.active = true;
		    menuSystem.CreateButton(0);
		    menuSystem.MoveButton();
		    bMenu = true;
		    layOut.SetTitleText(UILayOut.SELECTMENU);
	        // Restoring the earlier GameStatus lets CheckTouchMenu accept touches again.
	        GlobalData.Instance().GameStatus = GlobalData.Instance().PreGameStatus;
			if(GlobalData.freeVersion)
			{
		  	  AddMobManager.instance.ShowAd();	
			}
		}
	}

	
	/// <summary>
	/// Leaves the map. GameStatus is set first, objects tagged SceneRoot are destroyed, and
	/// bLoading is set before level 2 starts loading so no later input acts. Data is saved once the
	/// loading object is created.
	/// </summary>
	private void BackToSelect()
	{

		GlobalData.Instance().GameStatus = GameStatusDefine.eGameIdlle;
  	    GameObject[] sceneRoot = GameObject.FindGameObjectsWithTag("SceneRoot");
        foreach(GameObject root in sceneRoot)
        {
	        Destroy(root);
        }
		bLoading = true;
		async = Application.LoadLevelAsync(2);
		loadingObject = Instantiate(loading) as GameObject;
		GlobalData.Instance().fileIO.DataSave();

		
	  	GlobalData.Instance().tutorial.HideTutorial();
		audio.clip = audioClip[0];
		audio.volume = GlobalData.Instance().option.soundVolume;
		audio.Play();
	}
	
	/// <summary>
	/// The mouse counterpart of CheckTouchMenu(Touch): bDown picks press or release, with no finger
	/// check. touchPos is passed by value, so the caller's position is not converted.
	/// </summary>
	private void CheckTouchMenu(Vector3 touchPos, bool bDown)
	{
		if(GlobalData.Instance().GameStatus == GameStatusDefine.eGameUI)
		{
			return;
		}
		if(bDown == true)
		{
			TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);

			
			if(touchPos.x > -180.0f && touchPos.x < 180.0f)
			{
			    if(touchPos.y > 200.0f && touchPos.y < 300.0f)
			    {
				    menuSystem.ButtonSelect(0, true);
					menuSelect = 0;
			    }
			    else if(touchPos.y > 50.0f && touchPos.y < 150.0f)
			    {
				    menuSystem.ButtonSelect(1, true);
					menuSelect = 1;
			    }
			    else if(touchPos.y > -100.0f && touchPos.y < 0.0f)
			    {
				    menuSystem.ButtonSelect(2, true);
					menuSelect = 2;
			    }
			    else if(touchPos.y > -250.0f && touchPos.y < -150.0f)
			    {
				    menuSystem.ButtonSelect(3, true);
					menuSelect = 3;
			    }
			}
		}
		else
		{
			TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);
			
			    if(touchPos.x > -180.0f && touchPos.x < 180.0f)
			    {
				    if(touchPos.y > 200.0f && touchPos.y < 300.0f)
				    {
						if(menuSelect != 0)
						{
							menuSystem.ButtonSelect(menuSelect, false);
							return;
						}
					    menuSystem.ButtonSelect(0, false);
					    GlobalData.Instance().GameStatus = GameStatusDefine.eGameUI;
					    GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIMain;
					    startUI = true;
					    Back();
				    }
				    else if(touchPos.y > 50.0f && touchPos.y < 150.0f)
				    {
						if(menuSelect != 1)
						{
							menuSystem.ButtonSelect(menuSelect, false);
							return;
						}
					    menuSystem.ButtonSelect(1, false);
						startUI = true;
					    GlobalData.Instance().GameStatus = GameStatusDefine.eGameUI;
					    GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIInfo;
					    Back();
				    }
				    else if(touchPos.y > -100.0f && touchPos.y < 0.0f)
				    {
						if(menuSelect != 2)
						{
							menuSystem.ButtonSelect(menuSelect, false);
							return;
						}
					    menuSystem.ButtonSelect(2, false);
						startUI = true;
					    GlobalData.Instance().GameStatus = GameStatusDefine.eGameUI;
					    GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIOption;
					    Back();
				    }
				    else if(touchPos.y > -250.0f && touchPos.y < -150.0f)
				    {
						if(menuSelect != 3)
						{
							menuSystem.ButtonSelect(menuSelect, false);
							return;
						}
					    menuSystem.ButtonSelect(3, false);
					    GlobalData.Instance().GameStatus = GameStatusDefine.eGameUI;
					    GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIFishTank;
						startUI = true;
					    Back();
				    }
					else
					{
						menuSystem.ButtonSelect(menuSelect, false);
					}
			    }
				else
				{
					menuSystem.ButtonSelect(menuSelect, false);
				}
		}
	}
	
	/// <summary>
	/// Mirrors TouchBegin for the mouse, without finger ids.
	/// </summary>
	private void MouseButtonDown(Vector3 touchPos)
	{
		if(bLoading)
		{
			return;	
		}
		
		if(curState == GameState._State.state_Idle)
		{
			
			Vector3 hTouchPos = touchPos;
			TouchManager.TouchPoint(ref hTouchPos.x, ref hTouchPos.y, true);
			
			if(layOut.CheckMenuButton(hTouchPos))
			{
				layOut.SetMenuButtonState(true);
				bMenuSelect = true;
			}
			else if(layOut.CheckBackButton(hTouchPos))
			{
				layOut.SetBackButtonState(true);
				bBackSelect = true;
			}
			else if(bPeromonEnable && GameData.Instance().UsePeromon == false && layOut.CheckPeromonButton(hTouchPos))
			{
				layOut.PeromonEnable(false);
				bPeromonSelect = true;
			}
		}
		else if(curState == GameState._State.state_SystemMenu)
		{	
			
			if(!startUI)
			{
				CheckTouchMenu(touchPos, true);
			}
			
			Vector3 hTouchPos = touchPos;
			TouchManager.TouchPoint(ref hTouchPos.x, ref hTouchPos.y, true);
			if(layOut.CheckBackButton(hTouchPos))
			{
				layOut.SetBackButtonState(true);
				bBackSelect = true;
			}
		}
	}
	
	private void MouseMoved(Vector3 pos)
	{
		
	}
	
	/// <summary>
	/// Mirrors TouchEnded for the mouse; it acts on whichever press flag is set, checked in the
	/// order back, menu, Peromon.
	/// </summary>
	private void MouseButtonUp(Vector3 touchPos)
	{
		if(bLoading)
		{
			return;	
		}

		
		if(curState == GameState._State.state_Idle)
		{
			if(bBackSelect)
			{
				layOut.SetBackButtonState(false);
				bBackSelect = false;
				
				TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);
				if(layOut.CheckBackButton(touchPos))
				{
					BackToSelect();				
				}
			}
			else if(bMenuSelect)
			{
				layOut.SetMenuButtonState(false);
				bMenuSelect = false;
				
				TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);
				if(layOut.CheckMenuButton(touchPos))
				{
					gameState.ChangeState(GameState._State.state_SystemMenu);
					bMenu = true;
					audio.clip = audioClip[0];
					audio.volume = GlobalData.Instance().option.soundVolume;
					audio.Play();
				}
			}
			else if(bPeromonSelect)
			{
				bPeromonSelect = false;
				
				TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);
				if(layOut.CheckPeromonButton(touchPos))
				{
					GameData.Instance().UsePeromon = true;
					int nPeromonItem = Player.Instance().FindItem(7);
					Player.Instance().RemoveItem(nPeromonItem, 1);
					
					audio.clip = audioClip[1];
					audio.volume = GlobalData.Instance().option.soundVolume;
					audio.Play();
				}
				else
				{
					layOut.PeromonEnable(true);			
				}
			}
			else
			{
				if(bBackSelect)
				{
					layOut.SetBackButtonState(false);
					bBackSelect = false;
				}
				if(bMenuSelect)
				{
					layOut.SetMenuButtonState(false);
					bMenuSelect = false;
				}
			}
		}
		else if(curState == GameState._State.state_SystemMenu)
		{
			if(!startUI)
			{
				CheckTouchMenu(touchPos, false);
			}
			// In the system menu, the back button calls Back only if the release is still over it.
			if(bBackSelect)
			{
				layOut.SetBackButtonState(false);
				bBackSelect = false;
				
				TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);
				if(layOut.CheckBackButton(touchPos))
				{
					Back();
				}				
			}	
		}
	}
}
