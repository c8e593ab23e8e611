/*
 * Runs a map-select screen where one of five maps (indices 0–4) is chosen, or a store panel (5) or
 * harbor panel (6) is opened, and the chosen map is launched or the player backs out. Update is
 * the per-frame driver: it handles the Escape key, waits for the panel buttons to finish sliding
 * in or out, and once the map info has slid away it either restores the map view or swaps in the
 * map's level. The press and release handlers and Back read and set a shared group of flags
 * (bSelected, bMenu/bStore/bHarbor, checkMenuBack/checkMenuIn, bSelectOut, startUI, bPopup). Those
 * flags decide which branch acts on each input. GlobalData's GameStatus and GuiStatus carry the
 * chosen UI between Back and Update.
 */
using UnityEngine;

public class MapSelectManager : MonoBehaviour
{
	#region Public Variables
	
	/// <summary>
	/// Gets the selected map index through SetSelectMap while a map is being browsed, and
	/// ResetCamera when the selection is left or launched.
	/// </summary>
	public MapSelectCamera cam;
	/// <summary>
	/// Root of this screen's objects. DestroyScene destroys it before another level is loaded, and
	/// Disable/Enable switch the whole hierarchy off and on.
	/// </summary>
	public GameObject sceneRoot;
	/// <summary>
	/// Dim backdrop behind the map info and the panels. Update fades it by 0.01 alpha per frame
	/// while they leave, then hides it and resets alpha to 0.8 so the next show starts from the
	/// same value.
	/// </summary>
	public GameObject uiBack;
	
	public UILayOut layOut;
	public UIMenuButton menuButton;
	public UIMapInfo mapInfoUI;
	
	/// <summary>
	/// Indexed by map (0–4), plus 5 for the store and 6 for the harbor (Back resets entries 5 and
	/// 6), so the array needs at least seven entries.
	/// </summary>
	public MapPointer[] mapPointer;
	
	public GameObject popupPrefab;
	/// <summary>
	/// Set only while bPopup is true. Dismissing the popup destroys the parent object of this
	/// component and sets the field back to null.
	/// </summary>
	private UIPopupMessage popupMsg = null;
	
	public AudioSource backMusic;
	public GameObject loading;
	public FullVersionButton fullVersion;
	
	#endregion
	
	#region Private Variables
	
	/// <summary>
	/// Finger that began the current press. TouchEnded and CheckTouchMenu ignore releases from any
	/// other finger.
	/// </summary>
	private int fingerId;
	
	/// <summary>
	/// Index of the map being browsed. It wraps between 0 and 4 on left/right taps and returns to 0
	/// in SetMapBack.
	/// </summary>
	private int selectedIndex;
	/// <summary>
	/// Panel row highlighted on press. A release over a different row only clears this highlight
	/// and opens nothing.
	/// </summary>
	private int menuSelect;
	
	private bool bSelected;
	private bool bSelectOut;
	private bool bBackSelect;
	/// <summary>
	/// bBackSelect and bMenuSelect record that a press started on the back or menu button, so a
	/// later release over the same button triggers it.
	/// </summary>
	private bool bMenuSelect;
	private bool bMenu;
	private bool bStore;
	private bool bHarbor;
	
	/// <summary>
	/// True while the panel buttons slide out (checkMenuBack) or in (checkMenuIn). Update returns
	/// early in both cases without re-arming bCheckTouch, so presses are ignored until the
	/// animation ends.
	/// </summary>
	private bool checkMenuBack;
	private bool checkMenuIn;
	
	/// <summary>
	/// Set when a panel row opens a full UI screen. Back then prepares that screen instead of
	/// returning to the map view, and Update clears the flag after the slide-out.
	/// </summary>
	private bool startUI;
	
	private bool bPopup;
	
	private bool mapSelectEnable;
	
	/// <summary>
	/// Re-armed only when Update runs to its end. The handlers clear it after acting, so a press
	/// and a release arriving before the next Update are not both handled.
	/// </summary>
	private bool bCheckTouch;
	private bool bLoading;
	
	private AsyncOperation async;
	private GameObject loadingObject;
	
	private TutorialManager tutorial;
	
	/// <summary>
	/// Time of the last accepted Escape press. GetKey reports true on every frame the key is held,
	/// so the 0.5 s gap stops one hold from calling Back on many frames.
	/// </summary>
	private float backBtnTouchTime = 0.0f;
	
	/// <summary>
	/// True only while no map info or panel is open; SetMapSelected, Menu, Store and Harbor clear
	/// it, and the finished slide-out sets it again.
	/// </summary>
	public bool MapSelecting {
		get { return mapSelectEnable; }
	}
	
	#endregion
	
	#region Monobehaviour Functions
	
	/// <summary>
	/// The music volume is applied before the source is registered with GlobalData. The map-select
	/// tutorial page shows first, and the country-manager and notice pages show only once that page
	/// has ended. Seeding backBtnTouchTime makes Escape wait 0.5 s after start.
	/// </summary>
	void Start()
	{
		uiBack.active = false;
		mapSelectEnable = true;
		
		layOut.HideArrow();
		
		backMusic.volume = GlobalData.Instance().option.musicVolume;
		GlobalData.Instance().BackMusic = backMusic;
		
		layOut.ShowTitle();
		
		// The free version hides the ad on entry; the full version has no use for the upgrade
		// button and hides it.
		if(GlobalData.freeVersion)
		{
			AddMobManager.instance.HideAd();
		}
		else
		{
			fullVersion.HideButton();
		}
		
		tutorial = GlobalData.Instance().tutorial;
		
		if(tutorial.IsEnded(TutorialManager.ePageType.eTP_MapSelect) == false)
		{
			tutorial.ViewTutorial(TutorialManager.ePageType.eTP_MapSelect);
		}
		else if(tutorial.IsEnded(TutorialManager.ePageType.eTP_ContryManager) == false)
		{
			tutorial.ViewTutorial(TutorialManager.ePageType.eTP_ContryManager);
			tutorial.ViewTutorial(TutorialManager.ePageType.eTP_Notice);
		}
		
		GlobalData.Instance().fileIO.DataSave();
		
		backBtnTouchTime = Time.time;
	}
	
	void Update()
	{
		if(bLoading)
		{
			if(loadingObject!= null)
			{
				if(async.isDone)
				{
					Destroy(loadingObject);
					loadingObject = null;
				}
			}
			
			return;
		}

		// In the UI frame's reel-modify mode, Escape closes its popup or ends the mode rather than
		// leaving. Otherwise it acts as Back unless a popup from Launch is open.
		if(Input.GetKey(KeyCode.Escape) && Time.time - backBtnTouchTime > 0.5f) // back key process (keyPad)
		{
			backBtnTouchTime = Time.time;

			UIFrameProcess frame = FindObjectOfType(typeof(UIFrameProcess)) as UIFrameProcess;
			if(frame.frameStatOption.IsModifyReel)
			{
				if(frame.frameStatOption.IsPopup)
				{
					frame.frameStatOption.destoryPopup();
				}
				else
				{
					frame.frameStatOption.ModifyReelEnd();	
				}
			}
			else if(bPopup == false)
			{
				Back();
			
				audio.volume = GlobalData.Instance().option.soundVolume;
                audio.Play();
			}
		}
		
		// A panel is sliding out. The backdrop fades only when returning to eGameIdlle, because a
		// UI opening from the panel keeps it. When MoveOutEnd reports done, the idle case hides
		// and resets the backdrop, and a fish-tank choice loads level 11 additively.
		if(checkMenuBack)
		{
			if(GlobalData.Instance().GameStatus == GameStatusDefine.eGameIdlle)
			{
				Color col = uiBack.renderer.material.color;
				col.a -= 0.01f;
				uiBack.renderer.material.color = col;
			}
			
			if(menuButton.MoveOutEnd)
			{
				checkMenuBack = false;
				
				if(GlobalData.Instance().GameStatus == GameStatusDefine.eGameIdlle)
				{
					uiBack.active = false;
				
					Color col = uiBack.renderer.material.color;
					col.a = 0.8f;
					uiBack.renderer.material.color = col;
				
					mapSelectEnable = true;
				}
				
				if(startUI)
				{
					if(GlobalData.Instance().GuiStatus == GUIStatusDefine.eGUIFishTank) // fish net
					{
						Application.LoadLevelAdditive(11);
					}
					
					startUI = false;
				}
			}
			
			return;
		}
		else if(checkMenuIn)
		{
			if(menuButton.MoveInEnd)
			{
				checkMenuIn = false;
			}
			
			return;
		}
		else if(bSelectOut)
		{
			#region map out
			if(GlobalData.Instance().GameStatus != GameStatusDefine.eGameBoat)
			{
				Color col = uiBack.renderer.material.color;
				col.a -= 0.01f;
				uiBack.renderer.material.color = col;
			}
			
			if(mapInfoUI.InfoOut == false)
			{
				bSelectOut = false;
				
				if(GlobalData.Instance().GameStatus == GameStatusDefine.eGameBoat)
				{
					DestroyScene();
					
					async = Application.LoadLevelAsync(selectedIndex + 4);
					Application.LoadLevelAdditiveAsync(3);
					bLoading = true;
					
					loadingObject = Instantiate(loading) as GameObject;
					
					uiBack.active = false;
					
					GlobalData.Instance().fileIO.DataSave();
				}
				else
				{
					Color col = uiBack.renderer.material.color;
					
					uiBack.gameObject.active = false;
					col.a = 0.8f;
					uiBack.renderer.material.color = col;
					
					mapSelectEnable = true;
				}
			}
			#endregion
		}
		
		// Reached only when no panel animation is running, so presses are accepted from the next
		// input onward.
		bCheckTouch = true;
	}
	
	/// <summary>
	/// Unity's Destroy takes effect at the end of the frame, so the caller's remaining steps
	/// (starting the load, showing the loading object) still run.
	/// </summary>
	private void DestroyScene()
	{
		Destroy(sceneRoot);
		Destroy(gameObject);
	}
	#endregion
	
	#region Touch Processing Functions
	/// <summary>
	/// With a map selected, raw screen pixels are used: the right third is next map and the left
	/// third is previous map, both within ±180 px of mid-height. The middle third within ±150 px
	/// launches. For example, on a 960×640 screen the right zone is x &gt; 640 and y between 140
	/// and 500. Screen.width / 3 is integer division.
	/// </summary>
	private void TouchBegin(Touch touch)
	{
		if(bCheckTouch == false) return;
		
		Vector3 touchPos = touch.position;
		
		if(bSelected)
		{
			if(bPopup)
			{
				// Any popup button result above zero closes the popup and calls Back, so a launch
				// refused by a popup also leads out of the selected map.
				int buttonType = popupMsg.CheckButtonTouch(touchPos);
				if(buttonType > 0)
				{
					popupMsg.DestroyPopup();
					Destroy(popupMsg.gameObject.transform.parent.gameObject);
					popupMsg = null;
					
					bPopup = false;
					
					Back();
				}
				
				return;
			}
			
			float width = Screen.width / 3;
			if(touchPos.x > Screen.width - width && 
				touchPos.y > Screen.height * 0.5f - 180.0f && 
				touchPos.y < Screen.height * 0.5f + 180.0f)
			{
				// The index changes only if mapInfoUI accepts the step. Moving right from 4 wraps
				// to 0, and the pointer animation moves from the old map to the new one.
				if(mapInfoUI.NextMap() == false) return;
				
				mapPointer[selectedIndex].AnimReset();
					
				selectedIndex++;
				if(selectedIndex > 4) selectedIndex = 0;
					
				cam.SetSelectMap(selectedIndex);
				mapPointer[selectedIndex].AnimStart();
			}
			else if(touchPos.x < width &&
				touchPos.y > Screen.height * 0.5f - 180.0f && 
				touchPos.y < Screen.height * 0.5f + 180.0f)
			{
				if(mapInfoUI.PrevMap() == false) return;
				
				mapPointer[selectedIndex].AnimReset();
					
				selectedIndex--;
				if(selectedIndex < 0) selectedIndex = 4;
					
				cam.SetSelectMap(selectedIndex);
				mapPointer[selectedIndex].AnimStart();
			}
			else if( touchPos.x > Screen.width * 0.5f - width * 0.5f && 
				touchPos.x < Screen.width * 0.5f + width * 0.5f && 
				touchPos.y > Screen.height * 0.5f - 150.0f && 
				touchPos.y < Screen.height * 0.5f + 150.0f)
			{
				Launch();
			}
			
			
		}
		else if(bMenu || bStore || bHarbor)
		{
			CheckTouchMenu(touch);
		}
		else if(GlobalData.Instance().GameStatus != GameStatusDefine.eGameUI)
		{
			// Converted in place by TouchManager.TouchPoint into the layout's coordinates. A copy
			// is used so touchPos stays raw until the back-button check converts it.
			Vector3 pos = touchPos;
			TouchManager.TouchPoint(ref pos.x, ref pos.y, true);
			if( layOut.CheckMenuButton(pos) )
			{
				fingerId = touch.fingerId;
				layOut.SetMenuButtonState(true);
				bMenuSelect = true;
			}
		}
		
		// The back button is tested in every state except an open popup, whose branch returned
		// earlier.
		TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);
		if( layOut.CheckBackButton(touchPos) )
		{
			fingerId = touch.fingerId;
			layOut.SetBackButtonState(true);
			bBackSelect = true;
		}
		
		bCheckTouch = false;
	}
	
	/// <summary>
	/// A release inside an open panel is passed to CheckTouchMenu before the finger check, because
	/// CheckTouchMenu does its own finger matching. The back and menu buttons fire only if the
	/// press began on them and the release lands on them again.
	/// </summary>
	private void TouchEnded(Touch touch)
	{
		if(bCheckTouch == false) return;
		
		if(bMenu || bStore || bHarbor)
		{
			CheckTouchMenu(touch);
		}
		
		if(fingerId != touch.fingerId)
		{
			return;
		}
		
		// Only the free version shows the upgrade button, so only it tests the release against it.
		if(GlobalData.freeVersion)
		{
			fullVersion.CheckTouchButton(touch);
		}
		
		if(bBackSelect)
		{
			layOut.SetBackButtonState(false);
			bBackSelect = false;
			
			Vector3 pos = touch.position;
			
			TouchManager.TouchPoint(ref pos.x, ref pos.y, true);
			if( layOut.CheckBackButton(pos) )
			{
				Back();
				
				audio.volume = GlobalData.Instance().option.soundVolume;
				audio.Play();
			}
		}
		else if(bMenuSelect)
		{
			layOut.SetMenuButtonState(false);
			bMenuSelect = false;
			
			Vector3 pos = touch.position;
			TouchManager.TouchPoint(ref pos.x, ref pos.y, true);
			if( layOut.CheckMenuButton(pos) )
			{
				Menu();
				
				audio.volume = GlobalData.Instance().option.soundVolume;
				audio.Play();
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
		
		bCheckTouch = false;
	}
	
	/// <summary>
	/// Uses converted coordinates. x must lie between -180 and 180, and rows sit at y 200..300 (row
	/// 0), 50..150 (row 1), -100..0 (row 2) and -250..-150 (row 3); the harbor panel has only rows
	/// 0 and 1. Began highlights a row. Ended with the same finger opens it only if it is the same
	/// row, for example a store press and release at y = 100 sets eGUITrade.
	/// </summary>
	private void CheckTouchMenu(Touch t)
	{
		Vector3 pos = t.position;
		
		TouchManager.TouchPoint(ref pos.x, ref pos.y, true);
		
		if( t.phase == TouchPhase.Began )
		{
			fingerId = t.fingerId;
			
			if(pos.x > -180 && pos.x < 180)
			{
				if(pos.y > 200 && pos.y < 300)
				{
					menuButton.ButtonSelect(0, true);
					menuSelect = 0;
				}
				else if(pos.y > 50 && pos.y < 150)
				{
					menuButton.ButtonSelect(1, true);
					menuSelect = 1;
				}
				else if(bHarbor == false && pos.y > -100 && pos.y < 0)
				{
					menuButton.ButtonSelect(2, true);
					menuSelect = 2;
				}
				else if(bHarbor == false && pos.y > -250 && pos.y < -150)
				{
					menuButton.ButtonSelect(3, true);
					menuSelect = 3;
				}
			}
		}
		else if( t.phase == TouchPhase.Ended )
		{
			if(fingerId != t.fingerId)
			{
				return;
			}
			
			if(pos.x > -180 && pos.x < 180)
			{
				if(pos.y > 200 && pos.y < 300)
				{
					if(menuSelect != 0)
					{
						menuButton.ButtonSelect(menuSelect, false);
						return;
					}
					// A matching release sets GuiStatus for the open panel, switches GameStatus to
					// eGameUI and sets startUI before Back. Back reads these to choose the title
					// and start the UI frame while the panel slides out.
					menuButton.ButtonSelect(0, false);
					
					if(bMenu)
					{
						GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIMain;
					}
					else if(bStore)
					{
						GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIStore;	
					}
					else
					{
						GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIHarbor;	
					}
					
					GlobalData.Instance().GameStatus = GameStatusDefine.eGameUI;
					
					startUI = true;
					
					audio.volume = GlobalData.Instance().option.soundVolume;
					
					Back();
					audio.Play();
				}
				else if(pos.y > 50 && pos.y < 150)
				{
					if(menuSelect != 1)
					{
						menuButton.ButtonSelect(menuSelect, false);
						return;
					}
					menuButton.ButtonSelect(1, false);
					
					startUI = true;
					GlobalData.Instance().GameStatus = GameStatusDefine.eGameUI;
					
					if(bMenu)
					{
						GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIInfo;
					}
					else if(bStore)
					{
						GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUITrade;	
					}
					else
					{
						GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIQuest;
					}
					
					Back();
					
					audio.volume = GlobalData.Instance().option.soundVolume;
					audio.Play();
				}
				else if(bHarbor == false && pos.y > -100 && pos.y < 0)
				{
					if(menuSelect != 2)
					{
						menuButton.ButtonSelect(menuSelect, false);
						return;
					}
					menuButton.ButtonSelect(2, false);
					
					startUI = true;
					GlobalData.Instance().GameStatus = GameStatusDefine.eGameUI;
					
					if(bMenu)
					{
						GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIOption;
					}
					else
					{
						GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIHarborOption;
					}
					
					Back();
					
					audio.volume = GlobalData.Instance().option.soundVolume;
					audio.Play();
				}
				else if(bHarbor == false && pos.y > -250 && pos.y < -150)
				{
					if(menuSelect != 3)
					{
						menuButton.ButtonSelect(menuSelect, false);
						return;
					}
					menuButton.ButtonSelect(3, false);
					
					if(bMenu)
					{
						GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIFishTank;
					}
					else
					{
						GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIHarborCredit;	
					}
					
					GlobalData.Instance().GameStatus = GameStatusDefine.eGameUI;
					startUI = true;
					
					Back();
					
					audio.volume = GlobalData.Instance().option.soundVolume;
					audio.Play();
					
				}
				else
				{
					menuButton.ButtonSelect(menuSelect, false);
				}
			}
			else
			{
				menuButton.ButtonSelect(menuSelect, false);
			}
		}
	}
	#endregion
	
	#region Map Select & Launch Functions
	/// <summary>
	/// Ignored while a map or panel is open or the panel buttons are animating. Index 5 opens the
	/// store and 6 the harbor. Other values open the map info, and the next/prev wrap and Launch's
	/// ticket lookup both assume 0–4.
	/// </summary>
	public void SetMapSelected(int index)
	{
		if(bSelected) return;
		if(bMenu || bStore || bHarbor) return;
		
		if(checkMenuBack || checkMenuIn) return;
		
		if(index == 5)
		{
			layOut.HideMenuButton();
			if(GlobalData.freeVersion)
			{
				layOut.HideTapjoy();
				fullVersion.HideButton();
			}
			
			Store();
			return;
		}
		else if(index == 6)
		{
			layOut.HideMenuButton();
			if(GlobalData.freeVersion)
			{
				layOut.HideTapjoy();
				fullVersion.HideButton();
			}
			
			Harbor();
			return;
		}
		
		bSelected = true;
		selectedIndex = index;
		
		cam.SetSelectMap(index);
		
		uiBack.active = true;
		mapInfoUI.SelectMap(index);
		
		layOut.HideMenuButton();
		
		if(GlobalData.freeVersion)
		{
			layOut.HideTapjoy();
			fullVersion.HideButton();
		}
			
		layOut.ShowArrow();
		
		mapSelectEnable = false;
		
		tutorial.HideTutorial();
	}
	
	/// <summary>
	/// Does nothing if no map is selected; otherwise stops the pointer animation, clears the
	/// selection and index, and resets the camera.
	/// </summary>
	public void SetMapBack()
	{
		if(!bSelected) return;
		
		mapPointer[selectedIndex].AnimReset();
		bSelected = false;
		
		selectedIndex = 0;
		
		cam.ResetCamera();
	}
	
	/// <summary>
	/// Runs only once per launch (not already eGameBoat), only with a map selected, and only if the
	/// info panel starts leaving. Checks run in order: a usable lure (popup message 20), rod
	/// duration of at least 1.0 (message 21), then a ticket for every map but 0. On success,
	/// eGameBoat makes Update load the map after the slide-out.
	/// </summary>
	private void Launch()
	{
		if(GlobalData.Instance().GameStatus == GameStatusDefine.eGameBoat) return;
		if(bSelected == false) return;
		if(mapInfoUI.SelectOut() == false) return;
		
		if(Player.Instance().SelectLure < 0 ||
			Player.Instance().GetLureCount() ==  0)
		{
			GameObject obj = Instantiate(popupPrefab) as GameObject;
			popupMsg = obj.transform.GetChild(0).GetComponent<UIPopupMessage>();
			popupMsg.CreatePopup(UIPopupMessage.eType.eTP_OKPopup);
			popupMsg.PopupMessage(20, new Vector3(0, -25, -10) );
			popupMsg.PopupButton(UIPopupMessage.eBTType.eBT_OK);
			bPopup = true;
			
			return;
		}
		
		if(Player.Instance().GetSelectRodData().CurDuration < 1.0f)
		{
			GameObject obj = Instantiate(popupPrefab) as GameObject;
			popupMsg = obj.transform.GetChild(0).GetComponent<UIPopupMessage>();
			popupMsg.CreatePopup(UIPopupMessage.eType.eTP_OKPopup);
			popupMsg.PopupMessage(21, new Vector3(0.5f, 0.5f,-10) );
			popupMsg.PopupButton(UIPopupMessage.eBTType.eBT_OK);
			bPopup = true;
			
			return;
		}
		
		// Item 11 is tried first and serves any map. Otherwise maps 1–2 use item 0 and maps 3–4
		// use item selectedIndex - 2 (for example, map 4 uses item 2, "Icebreaker Ticket"). A
		// FindItem result above zero counts as owned, and one unit of it is removed.
		if(selectedIndex != 0)
		{
			int nItemIndex = 0;
			string strMsg = string.Empty;
			if(selectedIndex == 1 || selectedIndex == 2) // 바닷가
			{
				nItemIndex = 0;
				strMsg = "Sea Boat Ticket";
			}
			else
			{
				nItemIndex = selectedIndex - 2;
				if(selectedIndex == 3)
				{
					strMsg = "Luxury Boat Ticket";
				}
				else
				{
					strMsg = "Icebreaker Ticket";
				}
				
			}
			
			int nTicket = Player.Instance().FindItem(11);
			
			if(nTicket > 0)
			{
				Player.Instance().RemoveItem(nTicket, 1);
			}
			else
			{
				int result = Player.Instance().FindItem(nItemIndex);
				if(result > 0)
				{
					Player.Instance().RemoveItem(result, 1);
				}
				else
				{
					// No ticket is owned, so the popup names the missing ticket and the launch
					// stops; the player keeps the lure and rod state untouched.
					GameObject obj = Instantiate(popupPrefab) as GameObject;
					popupMsg = obj.transform.GetChild(0).GetComponent<UIPopupMessage>();
					popupMsg.CreatePopup(UIPopupMessage.eType.eTP_OKPopup);
					popupMsg.PopupButton(UIPopupMessage.eBTType.eBT_Close);
		
					popupMsg.PopupMessage(4, new Vector3(0.5f, -71.72f, -10) );
		
					popupMsg.PopupMessage01(strMsg, new Vector3(0.5f, 68, -10), Color.blue);
				
					bPopup = true;
			
					return;
				}
			}
		}
		
		layOut.HideArrow();
		
		bSelectOut = true;
		
		cam.ResetCamera();
		
		GlobalData.Instance().GameStatus = GameStatusDefine.eGameBoat;
	}
	#endregion
	
	#region Change Screen Function
	/// <summary>
	/// Ignored while the panel buttons animate. With a map selected, it starts the info slide-out
	/// and restores the menu button. With a panel open, it slides the panel out and either prepares
	/// the UI chosen there (startUI) or returns to the map title. Otherwise it closes the active UI
	/// or leaves for level 1.
	/// </summary>
	public void Back()
	{
		if(checkMenuBack || checkMenuIn) 
		{
			return;
		}
		
		if(bSelected)
		{
			if(mapInfoUI.SelectOut() == false) return;
			
			layOut.HideArrow();
			bSelectOut = true;

			SetMapBack();
			
			layOut.ShowMenuButton();
			
			if(GlobalData.freeVersion)
			{
				layOut.ShowTapjoy();
				fullVersion.ShowButton();
			}
		}
		else if(bMenu)
		{
			menuButton.MoveOut();
			bMenu = false;
			
			checkMenuBack = true;
			
			if(startUI)
			{
				if(GlobalData.Instance().GuiStatus == GUIStatusDefine.eGUIFishTank) // fish net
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
					else if(GlobalData.Instance().GuiStatus == GUIStatusDefine.eGUIOption) // option
					{
						layOut.SetTitleText(UILayOut.SETTING);
					}
				}
			}
			else
			{
				layOut.SetTitleText(UILayOut.SELECTMAP);
				layOut.ShowMenuButton();
				
				if(GlobalData.freeVersion)
				{
					fullVersion.ShowButton();
					
					AddMobManager.instance.HideAd();
				}
			}
		}
		else if(bStore)
		{
			menuButton.MoveOut();
			bStore = false;
			
			checkMenuBack = true;
			
			if(startUI)
			{
				UIFrameProcess.Instance().FrameStart();
				
				if(GlobalData.Instance().GuiStatus == GUIStatusDefine.eGUIStore)
				{
					layOut.SetTitleText(UILayOut.BUCKSSHOP);
				}
				else
				{
					layOut.SetTitleText(UILayOut.FISHINGSTORE);
				}
			}
			else
			{
				mapPointer[5].AnimReset();
				layOut.SetTitleText(UILayOut.SELECTMAP);
				layOut.ShowMenuButton();
				
				if(GlobalData.freeVersion)
				{
					fullVersion.ShowButton();
					
					AddMobManager.instance.HideAd();
				}
			}
		}
		else if(bHarbor)
		{
			menuButton.MoveOut();
			bHarbor = false;
			
			checkMenuBack = true;
			
			if(startUI)
			{
				if(GlobalData.Instance().GuiStatus == GUIStatusDefine.eGUIHarbor)
				{
					UIFrameProcess.Instance().FrameStart();
				}
				else
				{
					Application.LoadLevelAdditiveAsync(12);
					layOut.SetTitleText(UILayOut.QUEST);
				}
			}
			else
			{
				mapPointer[6].AnimReset();
				layOut.SetTitleText(UILayOut.SELECTMAP);
				layOut.ShowMenuButton();
				
				if(GlobalData.freeVersion)
				{
					fullVersion.ShowButton();
					
					AddMobManager.instance.HideAd();
				}
			}
		}
		else
		{
			if(GlobalData.Instance().GameStatus == GameStatusDefine.eGameUI)
			{
				// Each UI closes its own way: the fish net object is destroyed, the quest scene
				// may refuse to close, and the UI frame must be showing and accept hiding. A
				// refusal leaves everything as it is.
				if(GlobalData.Instance().GuiStatus == GUIStatusDefine.eGUIFishTank) // fish net
				{
					FishNetManager fish = FindObjectOfType(typeof(FishNetManager)) as FishNetManager;
					Destroy(fish.gameObject);
					
					layOut.ShowTitle();
				}
				else if(GlobalData.Instance().GuiStatus == GUIStatusDefine.eGUIQuest) // quest
				{
					QuestSceneManager quest = FindObjectOfType(typeof(QuestSceneManager)) as QuestSceneManager;
					if(quest.SceneClose() == false)
					{
						return;
					}
				}
				else
				{
					UIFrameProcess frame = FindObjectOfType(typeof(UIFrameProcess)) as UIFrameProcess;
					if(frame.FrameShow == false) return;
					
					if(frame.HideUIFrame() == false) return;
				}
				
				// Restores the status from before the UI opened and re-enables the scene, then
				// reopens the panel the UI came from so Back again returns to that panel.
				GlobalData.Instance().GameStatus = GlobalData.Instance().PreGameStatus;
				Enable();
				
				if(GlobalData.Instance().GuiStatus == GUIStatusDefine.eGUIQuest ||
					GlobalData.Instance().GuiStatus == GUIStatusDefine.eGUIHarbor) // harbor
				{
					Harbor();
				}
				else if(GlobalData.Instance().GuiStatus != GUIStatusDefine.eGUIStore &&
					GlobalData.Instance().GuiStatus <= GUIStatusDefine.eGUIInfo) // menu
				{
					Menu();
				}
				else // store
				{
					Store();
				}

				GlobalData.Instance().fileIO.DataSave();
			}
			else
			{
				// Leaving the screen entirely loads level 1 asynchronously behind the loading
				// object and hides any tutorial.
				DestroyScene();

				async = Application.LoadLevelAsync(1);
				bLoading = true;
				
				loadingObject = Instantiate(loading) as GameObject;

				GlobalData.Instance().tutorial.HideTutorial();
			}
		}
	}
	/// <summary>
	/// Menu, Store and Harbor share one pattern that differs in the CreateButton argument (0, 1,
	/// 2), the title and the flag set. Each shows the backdrop, slides the buttons in and sets
	/// checkMenuIn so Update waits for MoveInEnd. The free version shows an ad while the panel is
	/// open, and Back hides it again on return.
	/// </summary>
	private void Menu()
	{
		uiBack.active = true;
		
		menuButton.CreateButton(0);
		menuButton.MoveButton();
		
		layOut.SetTitleText(UILayOut.SELECTMENU);
		layOut.HideMenuButton();
		
		if(GlobalData.freeVersion)
		{
			fullVersion.HideButton();
			
			AddMobManager.instance.ShowAd();
		}
		
		bMenu = true;
		checkMenuIn = true;
		
		mapSelectEnable = false;
		
		tutorial.HideTutorial();
	}
	
	private void Store()
	{
		uiBack.active = true;
		
		menuButton.CreateButton(1);
		menuButton.MoveButton();
		
		layOut.SetTitleText(UILayOut.FISHINGSTORE);
		layOut.HideMenuButton();
		
		if(GlobalData.freeVersion)
		{
			fullVersion.HideButton();
			
			AddMobManager.instance.ShowAd();
		}
		
		bStore = true;
		checkMenuIn = true;
		
		mapSelectEnable = false;
		
		tutorial.HideTutorial();
	}
	
	private void Harbor()
	{
		uiBack.active = true;
		
		menuButton.CreateButton(2);
		menuButton.MoveButton();
		
		layOut.SetTitleText(UILayOut.HARBOR);
		layOut.HideMenuButton();
		
		if(GlobalData.freeVersion)
		{
			fullVersion.HideButton();
			
			AddMobManager.instance.ShowAd();
		}
		
		bHarbor = true;
		checkMenuIn = true;
		
		mapSelectEnable = false;
		
		tutorial.HideTutorial();
	}
	#endregion
	
	#region Object Activation Functions
	/// <summary>
	/// Disable and Enable switch the whole scene hierarchy. Back calls Enable when returning from a
	/// UI screen, which also clears the fish name in the info panel.
	/// </summary>
	public void Disable()
	{
		sceneRoot.SetActiveRecursively(false);
	}
	
	public void Enable()
	{
		sceneRoot.SetActiveRecursively(true);
		mapInfoUI.FishNameClear();
	}
	#endregion
	
	#region Sound Processing Functions
	/// <summary>
	/// Applies the music volume to this object's audio source, which the click handlers otherwise
	/// set to the sound volume before each Play.
	/// </summary>
	public void SetSoundVolume()
	{
		audio.volume = GlobalData.Instance().option.musicVolume;
	}
	#endregion
	
	#region Tapjoy Function
	private void ResetTapPoints()
	{
	}
	
	public void SelectTapJoy()
	{
	}
	#endregion
	
	#region TouchProcess
	/// <summary>
	/// Mouse form of CheckTouchMenu, with bDown in place of the touch phase and no finger matching.
	/// It uses the same rows, bounds and resulting GuiStatus values.
	/// </summary>
	void CheckClickMenu(Vector3 touchPos, bool bDown)
	{
		TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);
		
		if(bDown)
		{
			if(touchPos.x > -180 && touchPos.x < 180)
			{
				if(touchPos.y > 200 && touchPos.y < 300)
				{
					menuButton.ButtonSelect(0, true);
					menuSelect = 0;
				}
				else if(touchPos.y > 50 && touchPos.y < 150)
				{
					menuButton.ButtonSelect(1, true);
					menuSelect = 1;
				}
				else if(bHarbor == false && touchPos.y > -100 && touchPos.y < 0)
				{
					menuButton.ButtonSelect(2, true);
					menuSelect = 2;
				}
				else if(bHarbor == false && touchPos.y > -250 && touchPos.y < -150)
				{
					menuButton.ButtonSelect(3, true);
					menuSelect = 3;
				}
			}
		}
		else
		{
			if(touchPos.x > -180 && touchPos.x < 180)
			{
				if(touchPos.y > 200 && touchPos.y < 300)
				{
					if(menuSelect != 0)
					{
						menuButton.ButtonSelect(menuSelect, false);
						return;
					}
					menuButton.ButtonSelect(0, false);
					
					if(bMenu)
					{
						GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIMain;
					}
					else if(bStore)
					{
						GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIStore;	
					}
					else
					{
						GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIHarbor;	
					}
                    GlobalData.Instance().GameStatus = GameStatusDefine.eGameUI;
					
					startUI = true;
					
					audio.volume = GlobalData.Instance().option.soundVolume;
					
					Back();
					audio.Play();
				}
				else if(touchPos.y > 50 && touchPos.y < 150)
				{
					if(menuSelect != 1)
					{
						menuButton.ButtonSelect(menuSelect, false);
						return;
					}
					menuButton.ButtonSelect(1, false);
					
					startUI = true;
					GlobalData.Instance().GameStatus = GameStatusDefine.eGameUI;
					
					if(bMenu)
					{
						GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIInfo;
					}
					else if(bStore)
					{
						GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUITrade;	
					}
					else
					{
						GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIQuest;
					}
					
					Back();
					
					audio.volume = GlobalData.Instance().option.soundVolume;
					audio.Play();
				}
				else if(bHarbor == false && touchPos.y > -100 && touchPos.y < 0)
				{
					if(menuSelect != 2)
					{
						menuButton.ButtonSelect(menuSelect, false);
						return;
					}
					menuButton.ButtonSelect(2, false);
					
					startUI = true;
					GlobalData.Instance().GameStatus = GameStatusDefine.eGameUI;
					
					if(bMenu)
					{
						GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIOption;
					}
					else
					{
						GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIHarborOption;
					}
					
					Back();
					
					audio.volume = GlobalData.Instance().option.soundVolume;
					audio.Play();
				}
				else if(bHarbor == false && touchPos.y > -250 && touchPos.y < -150)
				{
					if(menuSelect != 3)
					{
						menuButton.ButtonSelect(menuSelect, false);
						return;
					}
					menuButton.ButtonSelect(3, false);
					
					if(bMenu)
					{
						GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIFishTank;
					}
					else
					{
						GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIHarborCredit;	
					}
					
					GlobalData.Instance().GameStatus = GameStatusDefine.eGameUI;
					startUI = true;
					
					Back();
					
					audio.volume = GlobalData.Instance().option.soundVolume;
					audio.Play();
				}
				else
				{
					menuButton.ButtonSelect(menuSelect, false);
				}
			}
			else
			{
				menuButton.ButtonSelect(menuSelect, false);
			}
		}
	}
	
	#region Mouse Test Function
	/// <summary>
	/// Mirrors TouchBegin for mouse input, without the bCheckTouch gate or fingerId tracking. Map
	/// zones use raw screen pixels, and the buttons use converted coordinates.
	/// </summary>
	private void MouseButtonDown(Vector3 touchPos)
	{
		if(bSelected)
		{
			if(bPopup)
			{
				int buttonType = popupMsg.CheckButtonTouch(touchPos);
				if(buttonType > 0)
				{
					popupMsg.DestroyPopup();
					Destroy(popupMsg.gameObject.transform.parent.gameObject);
					popupMsg = null;
					
					bPopup = false;
					
					Back();
				}
				
				return;
			}
			
			float width = Screen.width / 3;
			if(touchPos.x > Screen.width - width && 
				touchPos.y > Screen.height * 0.5f - 180.0f && 
				touchPos.y < Screen.height * 0.5f + 180.0f)
			{
				
					if(mapInfoUI.NextMap() == false) return;
					
					mapPointer[selectedIndex].AnimReset();
					
					selectedIndex++;
					if(selectedIndex > 4) selectedIndex = 0;
					
					cam.SetSelectMap(selectedIndex);
					mapPointer[selectedIndex].AnimStart();
				
			}
			else if(touchPos.x < width &&
				touchPos.y > Screen.height * 0.5f - 180.0f && 
				touchPos.y < Screen.height * 0.5f + 180.0f)
			{
				
					if(mapInfoUI.PrevMap() == false) return;
					
					mapPointer[selectedIndex].AnimReset();
					
					selectedIndex--;
					if(selectedIndex < 0) selectedIndex = 4;
					
					cam.SetSelectMap(selectedIndex);
					mapPointer[selectedIndex].AnimStart();
				
			}
			else if( touchPos.x > Screen.width * 0.5f - width * 0.5f && 
				touchPos.x < Screen.width * 0.5f + width * 0.5f && 
				touchPos.y > Screen.height * 0.5f - 150.0f && 
				touchPos.y < Screen.height * 0.5f + 150.0f)
			{
				Launch();
			}
		}
		else if(bMenu || bStore || bHarbor)
		{
			CheckClickMenu(touchPos, true);
		}
		else if(GlobalData.Instance().GameStatus != GameStatusDefine.eGameUI)
		{
			Vector3 pos = touchPos;
			TouchManager.TouchPoint(ref pos.x, ref pos.y, true);
			if( layOut.CheckMenuButton(pos) )
			{
				layOut.SetMenuButtonState(true);
				bMenuSelect = true;
			}
		}
		
		TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);
		if( layOut.CheckBackButton(touchPos) )
		{
			layOut.SetBackButtonState(true);
			bBackSelect = true;
		}
	}
	
	private void MouseMoved(Vector3 pos)
	{
		
	}
	
	/// <summary>
	/// Mirrors TouchEnded for mouse input. Any release goes to the open panel, and the back or menu
	/// button fires only if it was pressed and the release lands on it again.
	/// </summary>
	private void MouseButtonUp(Vector3 touchPos)
	{
		if(bMenu || bStore || bHarbor)
		{
			CheckClickMenu(touchPos, false);
		}
		
		if(GlobalData.freeVersion)
		{
			fullVersion.CheckTouchButton(touchPos);
		}
		
		if(bBackSelect)
		{
			layOut.SetBackButtonState(false);
			bBackSelect = false;
			
			TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);
			if( layOut.CheckBackButton(touchPos) )
			{
				Back();
				
				audio.volume = GlobalData.Instance().option.soundVolume;
				audio.Play();
			}
		}
		else if(bMenuSelect)
		{
			layOut.SetMenuButtonState(false);
			bMenuSelect = false;
			
			TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);
			if( layOut.CheckMenuButton(touchPos) )
			{
				Menu();
				
				audio.volume = GlobalData.Instance().option.soundVolume;
				audio.Play();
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
	#endregion
	#endregion
}
