/*
 * Drives two panels that slide in and out on one shared root object: a player info panel (name,
 * stats, level icon, experience gauge) and an options panel (music and sound sliders,
 * reel-position editor, and a vibration toggle on iPhone models). Awake builds every sprite hidden
 * and puts the text sprites under the root. A caller then picks a panel with ShowPlayerInfoFrame
 * or ShowOptionFrame, which park the root at x=750, and animates it with MoveIn and later MoveOut;
 * when the move-out ends, Update hides that panel. bSelectInfo, set by the Show methods, decides
 * which panel the touch handlers, DestroyFrame and the move-out end act on. Option changes go into
 * GlobalData's option fields and are saved when the options panel is hidden or destroyed.
 */
using UnityEngine;

public class UI_FrameStatOption : MonoBehaviour {

	public RF_SpriteManager spriteMan;
	public RF_SpriteManager levelIconMan;
	public GUISkin guiSkin;
	public GameObject uiReel;
	public GameObject popupPrefab;
	
	public SpriteText spPlayerName;
	public SpriteText spCoins;
	public SpriteText spBucks;
	public SpriteText spStrength;
	public SpriteText spDuration;
	public SpriteText spTension;
	public SpriteText spDistance;
	public SpriteText spExpPoint;
	
	private Sprite infoFrameBack;
	private Sprite playerNameFrame;
	private Sprite playerLevelgauge;
	private Sprite playerLevelgaugeAlpha;
	private Sprite nameDefault;
	private Sprite playerLevelIcon;
	
	private GameObject rootObject;
	
	private Sprite optionFrameBack1;
	private Sprite optionFrameBack2;
	private Sprite soundGauge;
	private Sprite soundButton;
	private Sprite musicGauge;
	private Sprite musicButton;
	private Sprite modifyButton;
	private Sprite modifyText;
	private Sprite toggleButton;
	
	/// <summary>
	/// Filled by SetText, edited through the OnGUI text field and committed by
	/// setPlayerNameFromTextField.
	/// </summary>
	private string playerName = "Player1";
	
	/// <summary>
	/// SmoothDamp state shared by the move-in and move-out animations; MoveIn and MoveOut reset it
	/// to 0 so speed from one animation does not carry into the next.
	/// </summary>
	private float velocity;
	private float velocity1;
	private bool bMoveIn;
	private bool bMoveOut;
	/// <summary>
	/// Set when the current panel is hidden or destroyed and cleared by either Show method; exposed
	/// as Destroyed.
	/// </summary>
	private bool bDestory;
	/// <summary>
	/// True after ShowPlayerInfoFrame and false after ShowOptionFrame; selects which panel input
	/// and teardown apply to.
	/// </summary>
	private bool bSelectInfo;
	private bool bShowTextField;
	private bool bModifyReel;
	/// <summary>
	/// Together with fingerId, tracks the one finger whose touch began first; other fingers are
	/// ignored until that finger's touch ends.
	/// </summary>
	private bool bTouched;
	private bool bPopup;
	private bool bDoubleTab;
	private int fingerId;
	
	/// <summary>
	/// Also true before MoveIn has ever been called, since bMoveIn starts false.
	/// </summary>
	public bool MoveInEnd { get { return !bMoveIn; } }
	public bool Destroyed { get { return bDestory; } }
	public bool ShowTextField { get { return bShowTextField; } }
	public bool IsModifyReel { get { return bModifyReel; } }
	public bool IsPopup { get { return bPopup; } }
	
	private UIPopupMessage popupMsg;
	
	/// <summary>
	/// Time of the last Escape commit, used to debounce the key in Update.
	/// </summary>
	private float nowTime;
	
	private void Awake()
	{
		// Every panel sprite and text object is parented here, so moving this one transform slides
		// the whole panel.
		rootObject = new GameObject("InfoRootObject");
		rootObject.transform.parent = transform;
		rootObject.layer = GlobalData.Layer.UI;
		
		spPlayerName.gameObject.active = false;
		spCoins.gameObject.active = false;
		spBucks.gameObject.active = false;
		spStrength.gameObject.active = false;
		spDuration.gameObject.active = false;
		spTension.gameObject.active = false;
		spDistance.gameObject.active = false;
		spExpPoint.gameObject.active = false;
		
		spPlayerName.transform.parent = rootObject.transform;
		spCoins.transform.parent = rootObject.transform;
		spBucks.transform.parent = rootObject.transform;
		spStrength.transform.parent = rootObject.transform;
		spDuration.transform.parent = rootObject.transform;
		spTension.transform.parent = rootObject.transform;
		spDistance.transform.parent = rootObject.transform;
		spExpPoint.transform.parent = rootObject.transform;
		
		if(GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPAD)
		{
			uiReel.transform.localScale *= 0.7f;
		}
		uiReel.SetActiveRecursively(false);
		
		// Must run after rootObject exists, because both Create methods parent their sprites to
		// it; all sprites start hidden.
		CreatePlayerInfoFrame();
		CreateOptionFrame();
		
		// The sprite managers stay inactive until a Show method switches them on.
		spriteMan.gameObject.active = false;
		levelIconMan.gameObject.active = false;
	}

	// Use this for initialization
	void Start () {
		nowTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if(bMoveIn)
		{
			Vector3 tempPos = rootObject.transform.position;
			// Eases x toward -1 over about 0.3 s; because the target lies below 0.01, the check
			// below is always crossed and the move-in ends.
			tempPos.x = Mathf.SmoothDamp(tempPos.x, -1, ref velocity, 0.3f);
			rootObject.transform.position = tempPos;
			
			if(tempPos.x < 0.01f)
				bMoveIn = false;
			
			// For the options panel the frame ends here while animating, so only the info panel
			// goes on to the text-field check during a slide.
			if(!bSelectInfo)
				return;
		}
		
		if(bMoveOut)
		{
			Vector3 tempPos = rootObject.transform.position;
			// Slides back toward 750, the x the Show methods start from, and stops once past 748,
			// then hides whichever panel is active.
			tempPos.x = Mathf.SmoothDamp(tempPos.x, 750, ref velocity, 0.2f);
			rootObject.transform.position = tempPos;
			
			if(tempPos.x > 748)
			{
				bMoveOut = false;
				if(bSelectInfo)
				{
					HidePlayerInfoFrame();
				}
				else
				{
					HideOptionFrame();
				}
			}
			
			if(!bSelectInfo)
				return;
		}
		
		if(bShowTextField)
		{
			// GetKey stays true on every frame the key is held, so the 0.5 s gap keeps one press
			// from committing repeatedly.
			if( Input.GetKey(KeyCode.Escape) )
			{
				if(Time.time - nowTime > 0.5f)
				{
					// show UIFrame
					nowTime = Time.time;
					setPlayerNameFromTextField();
				}
			}
		}
	}
	
	void setPlayerNameFromTextField()
	{
		// show UIFrame
		bShowTextField = false;
		// Strips line breaks, then shows the name again on its sprite text and stores it as the
		// player's CallName.
		playerName = playerName.Replace("\n", string.Empty).Replace("\r", string.Empty);
		spPlayerName.gameObject.active = true;
		spPlayerName.Text = playerName;
		Player.Instance().CallName = playerName;
	}
	
	void OnGUI()
	{
		if(bShowTextField)
		{
			Rect rect;
			// The field rectangle is measured from the screen centre and sized per device: iPhone4
			// uses GlobalData.ConvertPointY for its vertical offset, generation 0 gets a small
			// field, screens wider than 768 get a large one, and the rest get the default.
			if( GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPHONE4 )
			{
				rect = new Rect(Screen.width * 0.5f-60, Screen.height*0.5f-GlobalData.ConvertPointY(185), 220, 40 );
			}
			else if( GlobalData.Instance().Generation == 0 )
			{
				rect = new Rect(Screen.width * 0.5f-40, Screen.height*0.5f-92, 140, 30 );
			}
			else if( Screen.width > 768 )
			{
				rect = new Rect(Screen.width * 0.5f-160, Screen.height*0.5f-370, 560, 50 );
			}
			else
			{
				rect = new Rect(Screen.width * 0.5f-80, Screen.height*0.5f-185, 280, 40 );
			}
			// Input is capped at 15 characters and line breaks are removed from the text shown in
			// the field.
			playerName = GUI.TextField( rect, playerName.Replace("\n", string.Empty).Replace("\r", string.Empty), 15, guiSkin.textField );
			playerName.Replace("\n", string.Empty).Replace("\r", string.Empty);
			print("[UI_FrameStatOption OnGUI()] playerName = " + playerName);
			GUI.FocusControl("" + playerName);
			
			// GUI.changed turns true as soon as the text changes, so the first edit commits the
			// name and closes the field.
			if( GUI.changed )
				setPlayerNameFromTextField();
		}
	}
	
	/// <summary>
	/// Only the first finger is tracked; any new tracked touch also dismisses the reel popup
	/// through destoryPopup.
	/// </summary>
	void TouchBegin(Touch touch)
	{
		if(bTouched)
			return;
		
		fingerId = touch.fingerId;
		bTouched = true;
		
		destoryPopup();
	}
	
	void TouchMoved(Touch touch)
	{
		if(!bTouched || touch.fingerId != fingerId)
			return;
		
		// Dragging only does something on the options panel; the info panel reacts to touch ends
		// only.
		if(!bSelectInfo)
		{
			Vector2 pos = touch.position;
			// The touch coordinates are converted in place by TouchManager.TouchPoint before being
			// compared with sprite positions.
			TouchManager.TouchPoint(ref pos.x, ref pos.y, true);
			
			if(bModifyReel)
			{
				// In reel-edit mode the reel follows the finger only while y stays between -400
				// and 400, and each accepted point is written to the saved options.
				if(pos.y < 400 && pos.y > -400)
				{
					GlobalData.Instance().option.reelPosX = pos.x;
					GlobalData.Instance().option.reelPosY = pos.y;
					
					Vector3 tempPos = uiReel.transform.position;
					tempPos.x = GlobalData.Instance().option.reelPosX;
					tempPos.y = GlobalData.Instance().option.reelPosY;
					uiReel.transform.position = tempPos;
				}
				
				return;
			}
			
			Vector3 gaugePos = musicGauge.clientTransform.position;
			// The hit box is 400 units wide and 60 high around each gauge centre; index 0 moves
			// the music slider and index 1 the sound slider.
			if(pos.x > gaugePos.x-200 && pos.x < gaugePos.x+200 && pos.y > gaugePos.y-30 && pos.y < gaugePos.y+30)
			{
				SetSoundSlide(0, pos.x);
			}
			
			gaugePos = soundGauge.clientTransform.position;
			if(pos.x > gaugePos.x-200 && pos.x < gaugePos.x+200 && pos.y > gaugePos.y-30 && pos.y < gaugePos.y+30)
			{
				SetSoundSlide(1, pos.x);
			}
		}
	}
	
	void TouchEnded(Touch touch)
	{
		if(!bTouched || touch.fingerId != fingerId)
			return;
		
		bTouched = false;
		
		if(bSelectInfo)
		{
			// This branch makes the point centre-relative by subtracting half the screen size,
			// instead of using TouchManager.TouchPoint as the options branch does.
			Vector2 pos = new Vector2(touch.position.x-Screen.width*0.5f, touch.position.y-Screen.height*0.5f);
			Vector2 namePos = playerNameFrame.clientTransform.position;
			
			// A lift inside the 300 by 120 box around the name frame opens the name text field.
			if(pos.x > namePos.x-150 && pos.x < namePos.x+150 && pos.y > namePos.y-60 && pos.y < namePos.y+60)
			{
				SetPlayerName();
			}
		}
		else
		{
			if(bModifyReel)
			{
				// While editing the reel, a multi-tap resets its position, and every touch end
				// returns here without testing the other buttons; ModifyReelEnd is what leaves
				// this mode.
				if(touch.tapCount > 1)
				{
					bDoubleTab = true;
					ResetReelPos();
				}
				return;
			}
			
			Vector3 pos = modifyButton.clientTransform.position;
			Vector2 touchPos = touch.position;
			
			TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);
			
			// A lift inside the 300 by 120 box around the modify button enters reel-edit mode.
			if(touchPos.x > pos.x-150 && touchPos.x < pos.x+150 && touchPos.y > pos.y-60 && touchPos.y < pos.y+60)
			{
				ModifyReelPos();
			}
			
			// The toggle exists only on iPhone models; each tap flips the vibration option and
			// switches the atlas cell between x 0 (on) and x 180 (off), vibrating when it is
			// turned on.
			if(GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPHONE || GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPHONE4)
			{
				pos = toggleButton.clientTransform.position;
				if(touchPos.x > pos.x-90 && touchPos.x < pos.x+90 && touchPos.y > pos.y-50 && touchPos.y < pos.y+50)
				{
					GlobalData.Instance().option.vibration = !GlobalData.Instance().option.vibration;
					if(GlobalData.Instance().option.vibration)
					{
						toggleButton.lowerLeftUV = spriteMan.PixelCoordToUVCoord(0, 868);
						iPhoneUtils.Vibrate();
					}
					else
					{
						toggleButton.lowerLeftUV = spriteMan.PixelCoordToUVCoord(180, 868);
					}
				}
			}
		}
	}
	
	public void CreatePlayerInfoFrame()
	{
		GameObject obj = new GameObject("InfoFrame");
		// Awake runs this with the root still at the origin, so these world positions become the
		// sprites' offsets inside the root.
		obj.transform.position = new Vector3(0, 0, 0);
		obj.transform.parent = rootObject.transform;
		obj.layer = GlobalData.Layer.UI;
		
		infoFrameBack = spriteMan.AddSprite(obj, 512, 612, 512, 612, 512, 612);
		infoFrameBack.hidden = true;
		
		// PlayerNameFrame
		obj = new GameObject("PlayerNameFrame");
		obj.transform.position = new Vector3(60, 165, 0);
		obj.transform.parent = rootObject.transform;
		obj.layer = GlobalData.Layer.UI;
		
		playerNameFrame = spriteMan.AddSprite(obj, 370, 120, 0, 768, 370, 120);
		playerNameFrame.hidden = true;
		
		//----------------------------------------------
		
		obj = new GameObject("PlayerLevelGauge");
		obj.transform.position = new Vector3(60, 87, 0);
		obj.transform.parent = rootObject.transform;
		obj.layer = GlobalData.Layer.UI;
		
		playerLevelgauge = spriteMan.AddSprite(obj, 324, 32, 0, 1012, 324, 32);
		playerLevelgauge.hidden = true;
		
		obj = new GameObject("PlayerLevelIcon");
		obj.transform.position = new Vector3(-170, 145, 0);
		obj.transform.parent = rootObject.transform;
		obj.layer = GlobalData.Layer.UI;
		
		// The level icon is drawn from levelIconMan's atlas; SetLevelIcon moves its UVs to the
		// cell for a level.
		playerLevelIcon = levelIconMan.AddSprite(obj, 120, 152, 0, 152, 120, 152);
		playerLevelIcon.hidden = true;
	}
	
	public void CreateOptionFrame()
	{
		GameObject obj;
		
		// SoundBack
		if(GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPHONE || GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPHONE4)
		{
			obj = new GameObject("OptionFrame2");
			obj.transform.position = new Vector3(0, -185, 0);
			obj.transform.parent = rootObject.transform;
			obj.layer = GlobalData.Layer.UI;
			
			optionFrameBack2 = spriteMan.AddSprite(obj, 512, 160, 0, 648, 512, 160);
			optionFrameBack2.hidden = true;
		}
		else
		{
			obj = new GameObject("OptionFrame2");
			obj.transform.position = new Vector3(0, -132, 0);
			obj.transform.parent = rootObject.transform;
			obj.layer = GlobalData.Layer.UI;
			
			optionFrameBack2 = spriteMan.AddSprite(obj, 512, 56, 0, 488, 512, 56);
			optionFrameBack2.hidden = true;
		}
		
		// middle
		obj = new GameObject("OptionFrame");
		obj.transform.position = new Vector3(0, 100, 0);
		obj.transform.parent = rootObject.transform;
		obj.layer = GlobalData.Layer.UI;
		
		optionFrameBack1 = spriteMan.AddSprite(obj, 512, 432, 0, 432, 512, 432);
		optionFrameBack1.hidden = true;
		
		//---------------------------------------------------------------------
		
		obj = new GameObject("SoundGauge");
		obj.transform.position = new Vector3(58, 98, 0);
		obj.transform.parent = rootObject.transform;
		obj.layer = GlobalData.Layer.UI;
		
		soundGauge = spriteMan.AddSprite(obj, 280, 32, 0, 980, 280, 32);
		soundGauge.hidden = true;
		
		obj = new GameObject("SoundButton");
		obj.transform.position = new Vector3(182, 98, 0);
		obj.transform.parent = rootObject.transform;
		obj.layer = GlobalData.Layer.UI;
		
		soundButton = spriteMan.AddSprite(obj, 60, 60, 370, 708, 60, 60);
		soundButton.hidden = true;
		
		obj = new GameObject("MusicGauge");
		obj.transform.position = new Vector3(58, 196.5f, 0);
		obj.transform.parent = rootObject.transform;
		obj.layer = GlobalData.Layer.UI;
		
		musicGauge = spriteMan.AddSprite(obj, 280, 32, 0, 980, 280, 32);
		musicGauge.hidden = true;
		
		obj = new GameObject("MusicButton");
		obj.transform.position = new Vector3(182, 196.5f, 0);
		obj.transform.parent = rootObject.transform;
		obj.layer = GlobalData.Layer.UI;
		
		musicButton = spriteMan.AddSprite(obj, 60, 60, 370, 708, 60, 60);
		musicButton.hidden = true;
		
		obj = new GameObject("ModifyButton");
		obj.transform.position = new Vector3(64, -77, 0);
		obj.transform.parent = rootObject.transform;
		obj.transform.localScale = Vector3.one * 0.9f;
		obj.layer = GlobalData.Layer.UI;
		
		modifyButton = spriteMan.AddSprite(obj, 370, 128, 0, 768, 370, 128);
		modifyButton.hidden = true;
		
		obj = new GameObject("ModifyText");
		obj.transform.position = new Vector3(64, -79, 0);
		obj.transform.parent = rootObject.transform;
		obj.layer = GlobalData.Layer.UI;
		
		modifyText = spriteMan.AddSprite(obj, 324, 40, 0, 948, 324, 40);
		modifyText.hidden = true;
		
		if(GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPHONE || GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPHONE4)
		{
			obj = new GameObject("ToggleButton");
			obj.transform.position = new Vector3(135, -192, 0);
			obj.transform.parent = rootObject.transform;
			obj.layer = GlobalData.Layer.UI;
			
			toggleButton = spriteMan.AddSprite(obj, 180, 100, 0, 868, 180, 100);
			toggleButton.hidden = true;
		}
	}
	
	/// <summary>
	/// Tears down only the current panel's sprites, destroying their GameObjects and removing them
	/// from their managers; the options branch also saves the options. The root is then recentred
	/// and the panel is marked destroyed.
	/// </summary>
	public void DestroyFrame()
	{
		if(bSelectInfo)
		{
			Destroy(infoFrameBack.client);
			Destroy(playerNameFrame.client);
			Destroy(playerLevelgauge.client);
			Destroy(playerLevelIcon.client);
			
			spriteMan.RemoveSprite(infoFrameBack);
			spriteMan.RemoveSprite(playerNameFrame);
			spriteMan.RemoveSprite(playerLevelgauge);
			levelIconMan.RemoveSprite(playerLevelIcon);
			
			spCoins.gameObject.active = false;
			spBucks.gameObject.active = false;
			spStrength.gameObject.active = false;
			spDuration.gameObject.active = false;
			spTension.gameObject.active = false;
			spDistance.gameObject.active = false;
			spExpPoint.gameObject.active = false;
		}
		else
		{
			Destroy(optionFrameBack1.client);
			Destroy(optionFrameBack2.client);
			Destroy(soundGauge.client);
			Destroy(soundButton.client);
			Destroy(musicGauge.client);
			Destroy(musicButton.client);
			Destroy(modifyButton.client);
			Destroy(modifyText.client);
			if(GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPHONE || GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPHONE4)
			{
				Destroy(toggleButton.client);
			}
			
			spriteMan.RemoveSprite(optionFrameBack1);
			spriteMan.RemoveSprite(optionFrameBack2);
			spriteMan.RemoveSprite(soundGauge);
			spriteMan.RemoveSprite(soundButton);
			spriteMan.RemoveSprite(musicButton);
			spriteMan.RemoveSprite(musicGauge);
			spriteMan.RemoveSprite(modifyButton);
			spriteMan.RemoveSprite(modifyText);
			if(GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPHONE || GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPHONE4)
			{
				spriteMan.RemoveSprite(toggleButton);
			}
			
			GlobalData.Instance().fileIO.OptionSave();
			spriteMan.gameObject.active = false;
		}
		rootObject.transform.position = Vector3.zero;
		bDestory = true;
	}
	
	public void ShowPlayerInfoFrame()
	{
		spriteMan.gameObject.active = true;
		levelIconMan.gameObject.active = true;
		
		infoFrameBack.hidden = false;
		playerNameFrame.hidden = false;
		playerLevelgauge.hidden = false;
		playerLevelIcon.hidden = false;
		// Starts off to the right at 750 so that MoveIn slides it into view.
		rootObject.transform.position = new Vector3(750, 0, 0);
		
		spPlayerName.gameObject.active = true;
		spCoins.gameObject.active = true;
		spBucks.gameObject.active = true;
		spStrength.gameObject.active = true;
		spDuration.gameObject.active = true;
		spTension.gameObject.active = true;
		spDistance.gameObject.active = true;
		spExpPoint.gameObject.active = true;
		
		bMoveIn = false;
		bMoveOut = false;
		bDestory = false;
		bSelectInfo = true;
		
		// reset UIGauge
		float width = (playerLevelgauge.v1.x + 324);
		playerLevelgauge.v3.x = width;
		playerLevelgauge.v4.x = width;
		playerLevelgauge.Transform();
		
		playerLevelgauge.uvDimensions = spriteMan.PixelSpaceToUVSpace(324, 32);
	}
	
	public void ShowOptionFrame()
	{
		spriteMan.gameObject.active = true;
		rootObject.transform.position = new Vector3(0, 0, 0);
		
		optionFrameBack2.hidden = false;
		optionFrameBack1.hidden = false;
		soundGauge.hidden = false;
		soundButton.hidden = false;
		musicGauge.hidden = false;
		musicButton.hidden = false;
		modifyButton.hidden = false;
		modifyText.hidden = false;
		if(GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPHONE || GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPHONE4)
		{
			toggleButton.hidden = false;
			toggleButton.lowerLeftUV = spriteMan.PixelCoordToUVCoord(GlobalData.Instance().option.vibration ? 0 : 180, 868);
		}
		
		// Maps a 0–1 volume to the slider x by volume*280-90, the inverse of the mapping in
		// SetSoundSlide; for example 0.5 gives x = 50.
		float biasedX = GlobalData.Instance().option.musicVolume*280-90;
		SetSoundSlide(0, biasedX);
		biasedX = GlobalData.Instance().option.soundVolume*280-90;
		SetSoundSlide(1, biasedX);
		
		rootObject.transform.position = new Vector3(750, 0, 0);
		
		bMoveIn = false;
		bMoveOut = false;
		bDestory = false;
		bSelectInfo = false;
	}
	
	/// <summary>
	/// Unlike DestroyFrame, this only hides the sprites, so the panel can be shown again with
	/// ShowPlayerInfoFrame.
	/// </summary>
	public void HidePlayerInfoFrame()
	{
		infoFrameBack.hidden = true;
		playerNameFrame.hidden = true;
		playerLevelgauge.hidden = true;
		playerLevelIcon.hidden = true;
		
		spPlayerName.gameObject.active = false;
		spCoins.gameObject.active = false;
		spBucks.gameObject.active = false;
		spStrength.gameObject.active = false;
		spDuration.gameObject.active = false;
		spTension.gameObject.active = false;
		spDistance.gameObject.active = false;
		spExpPoint.gameObject.active = false;
		
		rootObject.transform.position = Vector3.zero;
		bDestory = true;
		
		spriteMan.gameObject.active = false;
		levelIconMan.gameObject.active = false;
	}
	
	public void HideOptionFrame()
	{
		optionFrameBack2.hidden = true;
		optionFrameBack1.hidden = true;
		soundGauge.hidden = true;
		soundButton.hidden = true;
		musicGauge.hidden = true;
		musicButton.hidden = true;
		modifyButton.hidden = true;
		modifyText.hidden = true;
		if(GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPHONE || GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPHONE4)
		{
			toggleButton.hidden = true;
		}
		
		// Hiding the options panel saves the options, just as DestroyFrame does.
		GlobalData.Instance().fileIO.OptionSave();
		spriteMan.gameObject.active = false;
		
		bDestory = true;
	}
	
	public void SetLevelIcon(int index)
	{
		// Icons sit in 120 by 152 cells, three per row from y 152; for example index 4 selects
		// (120, 304). Index 9 uses the cell at (360, 152) instead of the formula.
		if(index == 9)
		{
			playerLevelIcon.lowerLeftUV = levelIconMan.PixelCoordToUVCoord(360, 152);
		}
		else
		{
			playerLevelIcon.lowerLeftUV = levelIconMan.PixelCoordToUVCoord(120 * (index%3), 152+152*(index/3));
		}
	}
	
	public void MoveIn()
	{
		bMoveOut = false;
		bMoveIn = true;
		velocity = 0;
	}
	public void MoveOut()
	{
		bMoveIn = false;
		bMoveOut = true;
		velocity = 0;
	}
	
	/// <summary>
	/// Argument order differs from the field order; the experience text is set by SetExpGauge
	/// instead.
	/// </summary>
	public void SetText(string name, string str, string dur, string ten, string dis, string buck, string coin)
	{
		playerName = name;
		spPlayerName.Text = name;
		spCoins.Text = coin;
		spBucks.Text = buck;
		spStrength.Text = str;
		spDuration.Text = dur;
		spTension.Text = ten;
		spDistance.Text = dis;
	}
	
	public void SetExpGauge(int curExp, int nextExp)
	{
		// local
		if(nextExp == 140)
		{
			curExp -= 35;
			nextExp -= 35;
		}
		else if(nextExp == 255)
		{
			curExp -= 140;
			nextExp -= 140;
		}
		else if(nextExp == 660)
		{
			curExp -= 255;
			nextExp -= 255;
		}
		else if(nextExp == 1470)
		{
			curExp -= 660;
			nextExp -= 660;
		}
		else if(nextExp == 3000)
		{
			curExp -= 1470;
			nextExp -= 1470;
		}
		else if(nextExp == 6000)
		{
			curExp -= 3000;
			nextExp -= 3000;
		}
		else if(nextExp == 12400)
		{
			curExp -= 6000;
			nextExp -= 6000;
		}
		else if(nextExp == 25000)
		{
			curExp -= 12400;
			nextExp -= 12400;
		}
		
		float percent = (float)curExp / (float)nextExp;
		 
		// text
		spExpPoint.Text = ((int)(percent * 100)).ToString() + "%";
		
		// gauge
		Vector3 pos = playerLevelgauge.v1;
		// The width comes from the gauge's current vertices, which relies on the reset in
		// ShowPlayerInfoFrame to be the full 324 units.
		float width = playerLevelgauge.v3.x - playerLevelgauge.v1.x;
		float updateWidth = pos.x + (width * percent);
		playerLevelgauge.v3.x = updateWidth;
		playerLevelgauge.v4.x = updateWidth;
		playerLevelgauge.Transform();
		
		// The UV width is scaled by the same fraction of 324 pixels, so the texture is cropped
		// rather than squashed.
		percent *= 324;
		playerLevelgauge.uvDimensions = spriteMan.PixelSpaceToUVSpace((int)percent, 32);
	}
	
	public void SetPlayerName()
	{
		bShowTextField = true;
		spPlayerName.gameObject.active = false;
	}
	
	// send GlobalData
	public void SetSoundSlide(int index, float posx)
	{
		// Index 0 is music and anything else is sound. The knob is clamped to x between -90 and
		// 190, a 280-unit range, and its position becomes the volume; for example x 50 gives
		// (50+90)/280 = 0.5. The gauge's right edge is set 60 units left of the knob.
		if(index == 0)
		{
			Vector3 pos = musicButton.clientTransform.position;
			pos.x = posx;
			
			if(pos.x > 190)
				pos.x = 190;
			else if(pos.x < -90)
				pos.x = -90;
			
			musicButton.clientTransform.position = pos;
			float percent = (pos.x + 90) / 280;
			GlobalData.Instance().option.musicVolume = percent;
			
			// Only music volume is applied right away; sound volume is just stored in the options.
			GlobalData.Instance().SetBackMusicVolume(percent);
			
			musicGauge.v3.x = pos.x - 60;
			musicGauge.v4.x = pos.x - 60;
			percent *= 280;
			musicGauge.uvDimensions = spriteMan.PixelSpaceToUVSpace((int)percent, 32);
		}
		else
		{
			Vector3 pos = soundButton.clientTransform.position;
			pos.x = posx;
			
			if(pos.x > 190)
				pos.x = 190;
			else if(pos.x < -90)
				pos.x = -90;
			soundButton.clientTransform.position = pos;
			
			float percent = (pos.x + 90) / 280;
			GlobalData.Instance().option.soundVolume = percent;
			
			soundGauge.v3.x = pos.x - 60;
			soundGauge.v4.x = pos.x - 60;
			percent *= 280;
			soundGauge.uvDimensions = spriteMan.PixelSpaceToUVSpace((int)percent, 32);
		}
	}
	
	/// <summary>
	/// Shows the reel at its saved position, hides the option sprites and spawns the popup prefab,
	/// whose first child carries the UIPopupMessage.
	/// </summary>
	private void ModifyReelPos()
	{
		uiReel.SetActiveRecursively(true);
		
		bModifyReel = true;

		Vector3 pos = uiReel.transform.position;
		pos.x = GlobalData.Instance().option.reelPosX;
		pos.y = GlobalData.Instance().option.reelPosY;
		uiReel.transform.position = pos;
		
		HideFrame();
		
		GameObject obj = Instantiate(popupPrefab) as GameObject;
		popupMsg = obj.transform.GetChild(0).GetComponent<UIPopupMessage>();
		popupMsg.CreatePopup(2);
		popupMsg.SetPopupPos(new Vector3(0, 145, -10));
		popupMsg.PopupMessage(15, new Vector3(0.5f, 109.71f, -10));
		
		bPopup = true;
	}
	
	/// <summary>
	/// Acts only on the options panel while a popup exists; destroying the popup's parent removes
	/// the whole prefab instance.
	/// </summary>
	public void destoryPopup()
	{
		if(!bSelectInfo && bPopup)
		{
			popupMsg.DestroyPopup();
			Destroy(popupMsg.gameObject.transform.parent.gameObject);
			popupMsg = null;
			bPopup = false;
		}
	}
	
	/// <summary>
	/// Leaves reel-edit mode and shows the option sprites again; the popup is removed separately,
	/// by destoryPopup on the next touch.
	/// </summary>
	public void ModifyReelEnd()
	{
		bModifyReel = false;
		uiReel.SetActiveRecursively(false);
		
		ShowFrame();
	}
	
	public void ResetReelPos()
	{
		Vector3 pos = uiReel.transform.position;
		
		GlobalData.Instance().option.reelPosX = 0;
		// The default y is -0.2 times the screen height; for example a 960-pixel-tall screen gives
		// -192.
		GlobalData.Instance().option.reelPosY = -Screen.height * 0.2f;
		
		pos.x = GlobalData.Instance().option.reelPosX;
		pos.y = GlobalData.Instance().option.reelPosY;
		uiReel.transform.position = pos;
	}
	
	/// <summary>
	/// Shows the same sprites as ShowOptionFrame, but leaves the managers, the position, the save
	/// and the flags alone.
	/// </summary>
	private void ShowFrame()
	{
		optionFrameBack2.hidden = false;
		optionFrameBack1.hidden = false;
		soundGauge.hidden = false;
		soundButton.hidden = false;
		musicGauge.hidden = false;
		musicButton.hidden = false;
		modifyButton.hidden = false;
		modifyText.hidden = false;
		if(GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPHONE || GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPHONE4)
		{
			toggleButton.hidden = false;
		}
	}
	
	/// <summary>
	/// Mirrors ShowFrame; used to clear the panel while the reel is being edited.
	/// </summary>
	private void HideFrame()
	{
		optionFrameBack2.hidden = true;
		optionFrameBack1.hidden = true;
		soundGauge.hidden = true;
		soundButton.hidden = true;
		musicGauge.hidden = true;
		musicButton.hidden = true;
		modifyButton.hidden = true;
		modifyText.hidden = true;
		if(GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPHONE || GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPHONE4)
		{
			toggleButton.hidden = true;
		}
	}
}
