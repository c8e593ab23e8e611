/*
 * Builds and animates a sliding item panel made of atlas sprites from three sprite managers, all
 * parented under frameRoot together with several text objects. Awake creates every sprite hidden
 * through CreateFrame. ShowFrame then reveals the set chosen by a type number, places the root at
 * x 780 and sets bStart and bMove so Update eases it in. FrameEnd sets bMoveBack; once Update has
 * eased the root back out, it calls HideFrame, which hides everything and clears bStart. While
 * bStart is set, Update also runs the side-tab slide and bobs the next/prev arrows; callers fill
 * content through SetItemInfo, SetDigitNumber, SetTextIndex and the touch checks.
 */
using UnityEngine;

public class UIFrameObject : MonoBehaviour {

	public RF_SpriteManager				spriteMan;
	public RF_SpriteManager				spriteManICon;
	public RF_SpriteManager				spriteManDigit;
	public GameObject						frameRoot;

	public GameObject						disable;
	public GameObject						reduce;

	public SpriteText						spInfoText01;
	public SpriteText						spInfoText02;
	public SpriteText						spInfoText;
	public SpriteText						spCoins;
	public SpriteText						spBucks;

	Sprite									frameBack;
	Sprite									frameTitle;
	Sprite									coinArea;
	Sprite									infoFrame;
	Sprite									frameBar1;
	Sprite									frameBar2;

	Sprite									textTitle00;
	Sprite									textTitle01;
	Sprite									textTitle02;

	Sprite									nextButton;
	Sprite									prevButton;

	Sprite									rankSign;

	Sprite									coinIcon;
	Sprite									equiped;

	Sprite									repairIcon;
	Sprite									upgradeIcon;

	Sprite[]								digitNum;
	Sprite[]								sideButton;

	/// <summary>
	/// Type passed to the last ShowFrame; HideFrame reads it so it hides exactly the sprites that
	/// ShowFrame revealed.
	/// </summary>
	int									frameType;
	
	/// <summary>
	/// Index into sideButton of the highlighted tab, and of the tab that was highlighted before it;
	/// Update slides both while bSelect is set.
	/// </summary>
	int									selectButton;
	int									oldButton;
	bool									bSelect;

	/// <summary>
	/// bMove and bMoveBack drive the slide-in and slide-out in Update; the two slides share one
	/// SmoothDamp velocity.
	/// </summary>
	bool									bMove;
	bool									bMoveBack;
	bool									bPrevShow = true;
	bool									bNextShow = true;

	float									xRatio = 1.0f;

	/// <summary>
	/// buttonDir is 0 while the arrows bob outward and 1 while they bob back.
	/// </summary>
	float									velocity;
	int										buttonDir;

	GameObject							digitRoot;

	/// <summary>
	/// Update does nothing until ShowFrame sets this; HideFrame and DestroyFrame clear it again.
	/// </summary>
	bool									bStart = false;

	/// <summary>
	/// Lets callers poll whether the slide-in has finished.
	/// </summary>
	public bool MoveEnd {
		get {
			return !bMove;
		}
	}

	/// <summary>
	/// Lets callers poll whether the slide-out has finished; by the time it turns true, HideFrame
	/// has already run.
	/// </summary>
	public bool MoveBackEnd {
		get {
			return !bMoveBack;
		}
	}

	// Use this for initialization
	void Awake () {
		// Sets z to -5 on the icon manager's object; the sprite managers are then switched off
		// until ShowFrame turns them on.
		spriteManICon.gameObject.transform.position = new Vector3(0.0f, 0.0f, -5.0f);
		// The array must exist before CreateFrame, which fills all four slots.
		sideButton = new Sprite[4];
		CreateFrame();
		spriteMan.gameObject.active = false;
		spriteManICon.gameObject.active = false;
		spriteManDigit.gameObject.active = false;

		// Reparenting the text objects under frameRoot makes them move with the panel during both
		// slides.
		spInfoText01.transform.parent = frameRoot.transform;
		spInfoText02.transform.parent = frameRoot.transform;
		spInfoText.transform.parent = frameRoot.transform;
		spCoins.transform.parent = frameRoot.transform;
		spBucks.transform.parent = frameRoot.transform;
		spInfoText01.gameObject.active = false;
		spInfoText02.gameObject.active = false;
		spInfoText.gameObject.active = false;
		disable.gameObject.active = false;
	}
	
	void Start () 
	{
	}

	void Update () {
		if( !bStart )
			return;

		// Eases the root toward x -0.2 rather than 0, so the test x < 0 is met and the slide ends;
		// from 780 this takes roughly a second at a smooth time of 0.25.
		if (bMove) {
			Vector3 rootpos = frameRoot.transform.position;
			rootpos.x = Mathf.SmoothDamp(rootpos.x, -0.2f, ref velocity, 0.25f);
			frameRoot.transform.position = rootpos;
			
			if (rootpos.x < 0)
				bMove = false;
		}

		// Eases toward 780 but stops once past 639.9, so the slide-out ends before it reaches its
		// target, and HideFrame then moves the root back to 0.
		if (bMoveBack) {
			Vector3 rootpos = frameRoot.transform.position;
			rootpos.x = Mathf.SmoothDamp(rootpos.x, 780.0f, ref velocity, 0.2f);
			frameRoot.transform.position = rootpos;
			
			if (rootpos.x > 639.9f)
				bMoveBack = false;

			if (!bMoveBack) {
				HideFrame();
				return;
			}
		}

		// The new tab moves 5 units left and the old one 5 right each frame until the new tab is
		// no longer right of -250; from -215 that takes 7 frames, after which both snap to -250
		// and -215 exactly.
		if (bSelect) {
			Vector3 pos1 = sideButton[selectButton].clientTransform.position;
			Vector3 pos2 = sideButton[oldButton].clientTransform.position;

			if (pos1.x > -250) {
				pos1.x -= 5;
				sideButton[selectButton].clientTransform.position = pos1;
				pos2.x += 5;
				sideButton[oldButton].clientTransform.position = pos2;

				sideButton[selectButton].Transform();
				sideButton[oldButton].Transform();
			}
			else {
				pos1.x = -250;
				pos2.x = -215;
				sideButton[selectButton].clientTransform.position = pos1;
				sideButton[oldButton].clientTransform.position = pos2;
				sideButton[selectButton].Transform();
				sideButton[oldButton].Transform();
				bSelect = false;
			}
		}

		// The arrows bob one unit per frame, not scaled by frame time: next runs between 230 and
		// 240 and sets the direction while it is shown. Prev mirrors it between -160 and -170, but
		// only changes direction when next is hidden.
		if (buttonDir == 0) {
			if (bNextShow) {
				Vector3 pos = nextButton.clientTransform.position;
				pos.x += 1.0f;
				nextButton.clientTransform.position = pos;
			
				if (pos.x >= 240.0f)
					buttonDir = 1;
			}

			if (bPrevShow) {
				Vector3 pos = prevButton.clientTransform.position;
				pos.x -= 1.0f;
				prevButton.clientTransform.position = pos;

				if (!bNextShow && pos.x <= -170.0f)
					buttonDir = 1;
			}
		}
		else if (buttonDir == 1) {
			if (bNextShow) {
				Vector3 pos = nextButton.clientTransform.position;
				pos.x -= 1.0f;
				nextButton.clientTransform.position = pos;
			
				if (pos.x <= 230.0f)
					buttonDir = 0;
			}

			if (bPrevShow) {
				Vector3 pos = prevButton.clientTransform.position;
				pos.x += 1.0f;
				prevButton.clientTransform.position = pos;

				if (!bNextShow && pos.x >= -160.0f)
					buttonDir = 0;

			}
		}
	}

	/// <summary>
	/// Reselecting the current tab is ignored, so oldButton never equals selectButton while the
	/// slide runs. Tab n reads atlas column 555 + 110 * n, using row 840 when selected and 1020
	/// when not; for example tab 2 becomes (775, 840) and the old tab 0 becomes (555, 1020).
	/// </summary>
	public void SelectButton(int btn){
		if (selectButton == btn) return;
		oldButton = selectButton;
		selectButton = btn;
		bSelect = true;

		sideButton[selectButton].lowerLeftUV = spriteMan.PixelCoordToUVCoord(555 + 110 * selectButton, 840);
		sideButton[oldButton].lowerLeftUV = spriteMan.PixelCoordToUVCoord(555 + 110 * oldButton, 1020);
	}

	public void ShowRepairIcon(bool bShow) {
		repairIcon.hidden = !bShow;
	}

	public void ShowUpgradeIcon(bool bShow) {
		upgradeIcon.hidden = !bShow;
	}

	/// <summary>
	/// A hidden icon never counts as touched. The hit area is an open 80 by 80 square centred on
	/// the icon, so with the icon at (135, -153), x must lie strictly between 95 and 175.
	/// </summary>
	public bool CheckTouchRepair(Vector2 touchPos) {
		if (repairIcon.hidden) return false;

		Vector2 iconPos = new Vector2(repairIcon.clientTransform.position.x,
			repairIcon.clientTransform.position.y);
		
		if ((touchPos.x > iconPos.x - 40.0f) && (touchPos.x < iconPos.x + 40.0f) &&
			(touchPos.y > iconPos.y - 40.0f) && (touchPos.y < iconPos.y + 40.0f))
			return true;	
		
		return false;
	}

	// true : down, false : up
	public void SelectRepair(bool on) {
		if( on )
			repairIcon.lowerLeftUV = spriteManICon.PixelCoordToUVCoord(400, 120);			// down
		else
			repairIcon.lowerLeftUV = spriteManICon.PixelCoordToUVCoord(296, 484);			// up
	}

	public bool CheckTouchUpgrade(Vector2 touchPos) {
		if (upgradeIcon.hidden) return false;

		Vector2 iconPos = new Vector2(upgradeIcon.clientTransform.position.x,
			upgradeIcon.clientTransform.position.y);
		
		if ((touchPos.x > iconPos.x - 40.0f) && (touchPos.x < iconPos.x + 40.0f) &&
			(touchPos.y > iconPos.y - 40.0f) && (touchPos.y < iconPos.y + 40.0f))
			return true;	
		
		return false;
	}

	public void SelectUpgrade(bool on) {
		if( on )
			upgradeIcon.lowerLeftUV = spriteManICon.PixelCoordToUVCoord(400, 200);			// down
		else
			upgradeIcon.lowerLeftUV = spriteManICon.PixelCoordToUVCoord(376, 484);			// up
	}

	/// <summary>
	/// Tests only the right edge (30 units right of the button position) and a 174-unit vertical
	/// band; there is no left bound, so any touch further left within the band counts.
	/// </summary>
	public bool CheckButtonTouch(int button, Vector3 touchpos) {
		if (sideButton[button] == null) return false;
		Vector3 btnPos = sideButton[button].clientTransform.position;

		if (touchpos.x < btnPos.x + 30.0f && touchpos.y > btnPos.y - 87.0f
			&& touchpos.y < btnPos.y + 87.0f)
			return true;
		return false;
	}

	/// <summary>
	/// Every sprite is created hidden and parented under frameRoot; visibility is handled later by
	/// ShowFrame, HideFrame and the setters. Each tab's atlas cell matches what SelectButton
	/// writes: tab 0 starts in the selected row 840 at x -250, and the others start in row 1020 at
	/// x -215.
	/// </summary>
	public void CreateFrame() {
		GameObject go = new GameObject("SideButton00");
		go.transform.position = new Vector3(-250f, 270f, 0f);
		go.transform.rotation = Quaternion.identity;
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = frameRoot.transform;

		sideButton[0] = spriteMan.AddSprite(go, 110f, 180f, 555, 840, 110, 180, false);
		sideButton[0].hidden = true;

		go = new GameObject("SideButton01");
		go.transform.position = new Vector3(-215f, 95f, 0f);
		go.transform.rotation = Quaternion.identity;
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = frameRoot.transform;
		
		sideButton[1] = spriteMan.AddSprite(go, 110f, 180f, 665, 1020, 110, 180, false);
		sideButton[1].hidden = true;

		go = new GameObject("SideButton02");
		go.transform.position = new Vector3(-215f, -80f, 0f);
		go.transform.rotation = Quaternion.identity;
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = frameRoot.transform;
		
		sideButton[2] = spriteMan.AddSprite(go, 110f, 180f, 775, 1020, 110, 180, false);
		sideButton[2].hidden = true;

		go = new GameObject("SideButton03");
		go.transform.position = new Vector3(-215f, -255f, 0f);
		go.transform.rotation = Quaternion.identity;
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = frameRoot.transform;
		
		sideButton[3] = spriteMan.AddSprite(go, 110f, 180f, 885, 1020, 110, 180, false);
		sideButton[3].hidden = true;

		go = new GameObject("FrameBack");
		go.transform.position = new Vector3(40f, -40f, 0f);
		go.transform.rotation = Quaternion.identity;
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = frameRoot.transform;

		frameBack = spriteMan.AddSprite(go, 530, 840, 0, 840, 530, 840, false);
		frameBack.hidden = true;

		go = new GameObject("CoinArea");
		go.transform.position = new Vector3(30f, -376f, 0f);
		go.transform.rotation = Quaternion.identity;
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = frameRoot.transform;

		coinArea = spriteMan.AddSprite(go, 470, 80, 554, 660, 470, 80, false);
		coinArea.hidden = true;

		go = new GameObject("InfoFrame");
		go.transform.position = new Vector3(30f, -286f, 0f);
		go.transform.rotation = Quaternion.identity;
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = frameRoot.transform;
		
		infoFrame = spriteMan.AddSprite(go, 470, 110, 554, 470, 470, 110, false);
		infoFrame.hidden = true;

		go = new GameObject("FrameBar");
		go.transform.position = new Vector3(32f, 295f, 0f);
		go.transform.rotation = Quaternion.identity;
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = frameRoot.transform;
		
		frameBar1 = spriteMan.AddSprite(go, 480, 56, 0, 896, 480, 56, false);
		frameBar1.hidden = true;

		go = new GameObject("FrameBar2");
		go.transform.position = new Vector3(32f, -210f, 0f);
		go.transform.rotation = Quaternion.identity;
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = frameRoot.transform;
		
		frameBar2 = spriteMan.AddSprite(go, 480, 48, 0, 944, 480, 48, false);
		frameBar2.hidden = true;

		go = new GameObject("textTitle0");
		go.transform.position = new Vector3(-80, -210f, 0f);
		go.transform.rotation = Quaternion.identity;
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = frameRoot.transform;

		textTitle00 = spriteMan.AddSprite(go, 180, 32, 0, 976, 180, 32, false);
		textTitle00.hidden = true;

		go = new GameObject("textTitle1");
		go.transform.position = new Vector3(-88, -250f, 0f);
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = frameRoot.transform;

		textTitle01 = spriteMan.AddSprite(go, 180, 32, 0, 976, 180, 32, false);
		textTitle01.hidden = true;

		go = new GameObject("textTitle2");
		go.transform.position = new Vector3(152.66f, -250, 0f);
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = frameRoot.transform;

		textTitle02 = spriteMan.AddSprite(go, 180, 32, 0, 976, 180, 32, false);
		textTitle02.hidden = true;

		go = new GameObject("RankSign");
		go.transform.position = new Vector3(-128f, 238f, -5f);
		go.layer = 12;
		go.transform.parent = frameRoot.transform;
		
		rankSign = spriteManDigit.AddSprite(go, 120f, 40f, 0, 148, 120, 40, false);
		rankSign.hidden = true;

		go = new GameObject("nextButton");
		go.transform.position = new Vector3(230f, 0f, 0f);
		go.transform.rotation = Quaternion.identity;
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = frameRoot.transform;

		nextButton = spriteManICon.AddSprite(go, 80, 140, 300, 160, 80, 140, false);
		nextButton.hidden = true;

		go = new GameObject("prevButton");
		go.transform.position = new Vector3(-160f, 0f, 0f);
		go.transform.rotation = Quaternion.identity;
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = frameRoot.transform;

		prevButton = spriteManICon.AddSprite(go, 80, 140, 220, 160, 80, 140, false);
		prevButton.hidden = true;
		
		
		// The six digit sprites are parented to this root while it sits at the origin, so they
		// keep their spacing of 55 units; moving the root afterwards shifts the whole row at once.
		digitRoot = new GameObject();
		digitRoot.name = "DigitNumRoot";
		digitRoot.transform.position = Vector3.zero;
		digitRoot.transform.rotation = Quaternion.identity;
		digitRoot.layer = 12;

		digitNum = new Sprite[6];

		go = new GameObject("FrameTitle");
		go.transform.position = new Vector3(-115f, 350f, 0f);
		go.transform.rotation = Quaternion.identity;
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = frameRoot.transform;
		
		frameTitle = spriteManICon.AddSprite(go, 220, 64, 0, 84, 220, 64, false);
		frameTitle.hidden = true;

		go = new GameObject();
		go.name = "UIFontNum0";
		go.transform.position = new Vector3(0f, 0f, -5f);
		go.layer = 12;
		go.transform.parent = digitRoot.transform;
		
		// digitNum[0] is the rightmost digit at local x 0, and each higher index sits 55 units
		// further left; SetDigitNumber writes the least significant digit into index 0.
		digitNum[0] = spriteManDigit.AddSprite(go, 72, 80, 0, 608, 72, 80, false);
		digitNum[0].hidden = true;

		go = new GameObject();
		go.name = "UIFontNum1";
		go.transform.position = new Vector3(-55f, 0f, -5f);
		go.layer = 12;
		go.transform.parent = digitRoot.transform;
		
		digitNum[1] = spriteManDigit.AddSprite(go, 72, 80, 0, 608, 72, 80, false);
		digitNum[1].hidden = true;

		go = new GameObject();
		go.name = "UIFontNum1";
		go.transform.position = new Vector3(-110f, 0f, -5f);
		go.layer = 12;
		go.transform.parent = digitRoot.transform;
		
		digitNum[2] = spriteManDigit.AddSprite(go, 72, 80, 0, 608, 72, 80, false);
		digitNum[2].hidden = true;

		go = new GameObject();
		go.name = "UIFontNum0";
		go.transform.position = new Vector3(-165f, 0, -5f);
		go.layer = 12;
		go.transform.parent = digitRoot.transform;
		
		digitNum[3] = spriteManDigit.AddSprite(go, 72, 80, 0, 608, 72, 80, false);
		digitNum[3].hidden = true;
		
		go = new GameObject();
		go.name = "UIFontNum1";
		go.transform.position = new Vector3(-220f, 0, -5f);
		go.layer = 12;
		go.transform.parent = digitRoot.transform;
		
		digitNum[4] = spriteManDigit.AddSprite(go, 72, 80, 0, 608, 72, 80, false);
		digitNum[4].hidden = true;
		
		go = new GameObject();
		go.name = "UIFontNum1";
		go.transform.position = new Vector3(-275f, 0f, -5f);
		go.layer = 12;
		go.transform.parent = digitRoot.transform;
		
		digitNum[5] = spriteManDigit.AddSprite(go, 72, 80, 0, 608, 72, 80, false);
		digitNum[5].hidden = true;

		go = new GameObject();
		go.name = "CoinIcon";
		go.transform.position = new Vector3(-275f, 0f, -5f);
		go.layer = 12;
		go.transform.parent = frameRoot.transform;		

		// Its starting position is temporary; SetDigitNumber moves it next to the leftmost digit
		// shown.
		coinIcon = spriteManDigit.AddSprite(go, 100f, 100f, 640, 764, 100, 100, false);
		coinIcon.hidden = true;

		// The root is placed and parented only after all digits are attached, so the digits follow
		// it into the panel.
		digitRoot.transform.position = new Vector3(234.5f, -140f, -5f);
		digitRoot.transform.parent = frameRoot.transform;
		
		go = new GameObject("RepairIcon");
		go.transform.position = new Vector3(135, -153, 0f);
		go.transform.rotation = Quaternion.identity;
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = frameRoot.transform;

		repairIcon = spriteManICon.AddSprite(go, 80, 80, 296, 484, 80, 80, false);
		repairIcon.hidden = true;
			
		go = new GameObject("UpgradeIcon");
		go.transform.position = new Vector3(215, -153, 0f);
		go.transform.rotation = Quaternion.identity;
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = frameRoot.transform;
		
		upgradeIcon = spriteManICon.AddSprite(go, 80, 80, 376, 484, 80, 80, false);
		upgradeIcon.hidden = true;

		go = new GameObject("Equiped");
		go.transform.position = new Vector3(-119f, 240f, -5f);
		go.layer = 12;
		go.transform.parent = frameRoot.transform;
		
		equiped = spriteManICon.AddSprite(go, 156f, 56f, 0, 492, 156, 56, false);
		equiped.hidden = true;
	}

	/// <summary>
	/// Destroys each sprite's GameObject and removes the sprite from the manager that created it.
	/// It then puts the root back at the origin, turns off the text and disable objects, and clears
	/// bStart so Update stops.
	/// </summary>
	public void DestroyFrame() {
		
		Destroy(sideButton[0].client);
		Destroy(sideButton[1].client);
		spriteMan.RemoveSprite(sideButton[0]);
		spriteMan.RemoveSprite(sideButton[1]);
		Destroy(sideButton[2].client);
		Destroy(sideButton[3].client);
		spriteMan.RemoveSprite(sideButton[3]);
		spriteMan.RemoveSprite(sideButton[2]);
		Destroy(frameBack.client);
		Destroy(coinArea.client);
		Destroy(infoFrame.client);
		Destroy(frameBar1.client);
		Destroy(frameBar2.client);
		Destroy(textTitle00.client);
		Destroy(textTitle01.client);
		Destroy(textTitle02.client);
		Destroy(rankSign.client);
		Destroy(nextButton.client);
		Destroy(prevButton.client);
		spriteMan.RemoveSprite(frameBack);
		spriteMan.RemoveSprite(coinArea);
		spriteMan.RemoveSprite(infoFrame);
		spriteMan.RemoveSprite(frameBar1);
		spriteMan.RemoveSprite(frameBar2);
		spriteMan.RemoveSprite(textTitle00);
		spriteMan.RemoveSprite(textTitle01);
		spriteMan.RemoveSprite(textTitle02);
		spriteManDigit.RemoveSprite(rankSign);
		spriteManICon.RemoveSprite(nextButton);
		spriteManICon.RemoveSprite(prevButton);


		Destroy(digitRoot);
		Destroy(frameTitle.client);
		Destroy(digitNum[0].client);
		Destroy(digitNum[1].client);
		Destroy(digitNum[2].client);
		Destroy(digitNum[3].client);
		Destroy(digitNum[4].client);
		Destroy(digitNum[5].client);
		Destroy(coinIcon.client);
		
		spriteManICon.RemoveSprite(frameTitle);
		spriteManDigit.RemoveSprite(rankSign);
		spriteManDigit.RemoveSprite(digitNum[0]);
		spriteManDigit.RemoveSprite(digitNum[1]);
		spriteManDigit.RemoveSprite(digitNum[2]);
		spriteManDigit.RemoveSprite(digitNum[3]);
		spriteManDigit.RemoveSprite(digitNum[4]);
		spriteManDigit.RemoveSprite(digitNum[5]);
		spriteManDigit.RemoveSprite(coinIcon);

		Destroy(repairIcon.client);
		Destroy(upgradeIcon.client);
		spriteManICon.RemoveSprite(repairIcon);
		spriteManICon.RemoveSprite(upgradeIcon);

		Destroy(equiped.client);
		spriteManICon.RemoveSprite(equiped);
		
		frameRoot.transform.position = new Vector3(0f, 0f, 0f);

		spInfoText01.gameObject.active = false;
		spInfoText02.gameObject.active = false;
		spInfoText.gameObject.active = false;
		disable.gameObject.active = false;

		bStart = false;
	}

	/// <summary>
	/// Type selects the layout: 0 and 1 show four tabs, 2 shows three, and 3 or more shows two. Any
	/// type above 0 shows the title, the digits and the coin icon, while type 0 shows the repair
	/// and upgrade icons instead. The equipped badge shows for every type except 1.
	/// </summary>
	public void ShowFrame(int type) {
		// Resetting velocity makes SmoothDamp start the slide-in from rest rather than carrying
		// speed from an earlier slide.
		velocity = 0f;
		spriteMan.gameObject.active = true;
		spriteManICon.gameObject.active = true;
		spriteManDigit.gameObject.active = true;

		sideButton[0].hidden = false;
		sideButton[1].hidden = false;
		if( type < 3 )
			sideButton[2].hidden = false;
		if( type < 2 )
			sideButton[3].hidden = false;
		// Always opens on tab 0 in its selected cell and at x -250; HideFrame left the previously
		// selected tab unselected at -215.
		selectButton = 0;
		sideButton[0].lowerLeftUV = spriteMan.PixelCoordToUVCoord(555, 840);
		Vector3 pos = sideButton[0].clientTransform.position;
		pos.x = -250f;
		sideButton[0].clientTransform.position = pos;
		sideButton[0].Transform();

		frameBack.hidden = false;
		coinArea.hidden = false;
		infoFrame.hidden = false;
		frameBar1.hidden = false;
		frameBar2.hidden = false;

		textTitle00.hidden = false;
		textTitle01.hidden = false;
		textTitle02.hidden = false;
		rankSign.hidden = false;

		nextButton.hidden = false;
		prevButton.hidden = false;

		if (type > 0)
		{
			frameTitle.hidden = false;
			// Title rows are 64 pixels apart: type 1 reads row 84, type 2 row 148, and so on.
			frameTitle.lowerLeftUV = spriteManICon.PixelCoordToUVCoord(0, 84 + 64 * (type - 1));

			digitNum[0].hidden = false;
			digitNum[1].hidden = false;
			digitNum[2].hidden = false;
			digitNum[3].hidden = false;
			digitNum[4].hidden = false;
			digitNum[5].hidden = false;
			coinIcon.hidden = false;
		}
		else {
			repairIcon.hidden = false;
			upgradeIcon.hidden = false;
		}
		if (type != 1)
			equiped.hidden = false;

		// Puts the second title and second info text back at their default x positions, in case
		// SetTextIndex or SetTextPos moved them on a previous showing.
		pos = textTitle02.clientTransform.position;
		pos.x = 152.64f;
		textTitle02.clientTransform.position = pos;
		pos = spInfoText02.transform.position;
		pos.x = 149;
		spInfoText02.transform.position = pos;
		
		// Starts off to the right; Update then eases it in because bMove is set.
		frameRoot.transform.position = new Vector3(780, 0, 0);
		
		frameType = type;

		
		bMove = true;
		bStart = true;
	}

	/// <summary>
	/// Runs straight away or when Update finishes the slide-out. It returns the selected tab to its
	/// unselected cell at x -215 so the next ShowFrame starts from a consistent state, then hides
	/// everything ShowFrame revealed, using the stored frameType.
	/// </summary>
	public void HideFrame() {
		frameRoot.transform.position = new Vector3(0f, 0, 0);

		sideButton[selectButton].lowerLeftUV = spriteMan.PixelCoordToUVCoord(555 + 110 * selectButton, 1020);
		Vector3 pos = sideButton[selectButton].clientTransform.position;
		pos.x = -215f;
		sideButton[selectButton].clientTransform.position = pos;
		sideButton[selectButton].Transform();

		sideButton[0].hidden = true;
		sideButton[1].hidden = true;
		if( frameType < 3 )
			sideButton[2].hidden = true;
		if( frameType < 2 )
			sideButton[3].hidden = true;

		frameBack.hidden = true;
		coinArea.hidden = true;
		infoFrame.hidden = true;
		frameBar1.hidden = true;
		frameBar2.hidden = true;

		textTitle00.hidden = true;
		textTitle01.hidden = true;
		textTitle02.hidden = true;
		rankSign.hidden = true;

		nextButton.hidden = true;
		prevButton.hidden = true;

		if (frameType > 0)
		{
			frameTitle.hidden = true;
			digitNum[0].hidden = true;
			digitNum[1].hidden = true;
			digitNum[2].hidden = true;
			digitNum[3].hidden = true;
			digitNum[4].hidden = true;
			digitNum[5].hidden = true;
			coinIcon.hidden = true;
		}
		else {
			repairIcon.hidden = true;
			upgradeIcon.hidden = true;
		}
		if (frameType != 1)
			equiped.hidden = true;

		spInfoText01.gameObject.active = false;
		spInfoText02.gameObject.active = false;
		spInfoText.gameObject.active = false;
		spCoins.gameObject.active = false;
		spBucks.gameObject.active = false;
		disable.gameObject.active = false;
		reduce.gameObject.active = false;

		spriteMan.gameObject.active = false;
		spriteManICon.gameObject.active = false;
		spriteManDigit.gameObject.active = false;
		bMoveBack = false;
		
		bStart = false;
	}

	/// <summary>
	/// Starts the slide-out. An unfinished tab slide is snapped to its end positions first, because
	/// HideFrame later resets only the selected tab and would otherwise leave the old tab partway
	/// through its slide.
	/// </summary>
	public void FrameEnd() {
		velocity = 0f;
		bMoveBack = true;
		if (bSelect) {
			Vector3 pos1 = sideButton[selectButton].clientTransform.position;
			Vector3 pos2 = sideButton[oldButton].clientTransform.position;
			pos1.x = -250;
			pos2.x = -215;
			
			sideButton[selectButton].clientTransform.position = pos1;
			sideButton[oldButton].clientTransform.position = pos2;
			
			sideButton[selectButton].Transform();
			sideButton[oldButton].Transform();
			
			bSelect = false;
		}
	}

	/// <summary>
	/// Type 0 and type 1 each pick their own atlas cell; any other value falls through to a third
	/// cell.
	/// </summary>
	public void InfoFrameType(int type) {
		if( type == 0 )
			infoFrame.lowerLeftUV = spriteMan.PixelCoordToUVCoord(554, 470);
		else if( type == 1 )
			infoFrame.lowerLeftUV = spriteMan.PixelCoordToUVCoord(554, 360);
		else
			infoFrame.lowerLeftUV = spriteMan.PixelCoordToUVCoord(554, 580);
	}

	/// <summary>
	/// index 1 or 2 chooses which title sprite to change; a negative text hides it. Titles sit in a
	/// grid three cells wide of 180 by 32 pixels, so text 4 reads column 1, row 1, which is pixel
	/// (180, 1008).
	/// </summary>
	public void SetTextIndex(int text, int index) {
		if (index == 1) {
			if (text < 0) {
				textTitle01.hidden = true;
				return;
			}
			else
				textTitle01.hidden = false;

			textTitle01.lowerLeftUV = spriteMan.PixelCoordToUVCoord(180 * (text %3), 976 + 32 * (text/3));
		}
		else if (index == 2) {
			if (text < 0) {
				textTitle02.hidden = true;
				return;
			}
			else
				textTitle02.hidden = false;

			textTitle02.lowerLeftUV = spriteMan.PixelCoordToUVCoord(180 * (text %3), 976 + 32 * (text/3));
			// Text 6 uses a separate atlas cell at (554, 250) instead of the grid cell and moves
			// to x 186.
			if (text == 6) {
				Vector3 pos = textTitle02.clientTransform.position;
				pos.x = 186.0f;
				textTitle02.clientTransform.position = pos;
				textTitle02.lowerLeftUV = spriteMan.PixelCoordToUVCoord(554, 250);
			}
			else {
				Vector3 pos = textTitle02.clientTransform.position;
				// The x offset is applied only once the slide-in has finished; during the slide
				// the position is written back unchanged.
				if (!bMove) {
					if( text == 5 )
						pos.x = 165;
					else
						pos.x = 152.64f;
				}
				textTitle02.clientTransform.position = pos;
			}
		}

	}

	public void SetCoinAndBucks(string coin, string buck) {
		spCoins.gameObject.active = true;
		spCoins.Text = coin;
		spBucks.gameObject.active = true;
		spBucks.Text = buck;
	}

	/// <summary>
	/// A null info string switches its text object off, while any other string is shown. The cost
	/// goes to SetDigitNumber, and a negative cost blanks the digits.
	/// </summary>
	public void SetItemInfo(string name, string info1, string info2, string info3, int cost, int rank, bool bEquip) {
		if (info1 == null)
			spInfoText01.gameObject.active = false;
		else {
			spInfoText01.gameObject.active = true;
			spInfoText01.Text = info1;
		}

		if (info2 == null) 
			spInfoText02.gameObject.active = false;
		else {
			spInfoText02.gameObject.active = true;
			spInfoText02.Text = info2;
		}

		if (info3 == null)
			spInfoText.gameObject.active = false;
		else {
			spInfoText.gameObject.active = true;
			spInfoText.Text = info3;
		}

		SetDigitNumber(cost);

		// An equipped item shows the badge in place of the rank sign; otherwise a negative rank
		// hides the sign.
		if (bEquip) {
			equiped.hidden = false;
			rankSign.hidden = true;
		}
		else {
			if( equiped != null )
				equiped.hidden = true;
			if (rank < 0) {
				rankSign.hidden = true;
				return;
			}
			
			rankSign.hidden = false;
			// Rank cells are laid out three per column, 120 by 40 pixels: rank 4 reads column 1,
			// row 1, which is pixel (120, 188).
			rankSign.lowerLeftUV = spriteMan.PixelCoordToUVCoord((rank/3) * 120, 148 + (rank%3) * 40);
		}
	}

	/// <summary>
	/// Only tabs 0 and 2 move the second info text; any other tab leaves it where it is.
	/// </summary>
	public void SetTextPos(int tab) {
		if (tab == 0) {
			Vector3 pos = spInfoText02.transform.position;
			pos.x = 149f;
			spInfoText02.transform.position = pos;
		}
		else if (tab == 2) {
			Vector3 pos = spInfoText02.transform.position;
			pos.x = 188f;
			spInfoText02.transform.position = pos;
		}
	}

	public void SetEquipItem() {
		equiped.hidden = false;
		rankSign.hidden = true;
	}

	/// <summary>
	/// bReduce defaults to false, so a call with one argument also switches the reduce object off.
	/// </summary>
	public void ItemDisable(bool bDisable, bool bReduce = false) {
		disable.gameObject.active = bDisable;
		reduce.gameObject.active = bReduce;
	}



	/// <summary>
	/// Showing the arrow resets it to x 230 at z -5, the start of its bob range. While it is
	/// hidden, Update leaves it still and lets the prev arrow drive the bob direction.
	/// </summary>
	public void ShowNextButton(bool bShow) {
		if (bShow) {
			bNextShow = true;
			nextButton.hidden = false;
			nextButton.clientTransform.position = new Vector3(230f, 0f, -5f);
		}else {
			bNextShow = false;
			nextButton.hidden = true;
		}
	}

	public void ShowPrevButton(bool bShow) {
		if (bShow) {
			bPrevShow = true;
			prevButton.hidden = false;
			prevButton.clientTransform.position = new Vector3(-160f, 0f, -5f);
		}else {
			bPrevShow = false;
			prevButton.hidden = true;
		}
	}

	/// <summary>
	/// Does nothing before CreateFrame has made the coin icon. A negative number puts the cell at
	/// (720, 608) into all six digits and hides the coin icon.
	/// </summary>
	public void SetDigitNumber(int num) {
		if( coinIcon == null )
			return;

		if (num < 0) {
			coinIcon.hidden = true;
			digitNum[0].lowerLeftUV = spriteMan.PixelCoordToUVCoord(720, 608);
			digitNum[1].lowerLeftUV = spriteMan.PixelCoordToUVCoord(720, 608);
			digitNum[2].lowerLeftUV = spriteMan.PixelCoordToUVCoord(720, 608);
			digitNum[3].lowerLeftUV = spriteMan.PixelCoordToUVCoord(720, 608);
			digitNum[4].lowerLeftUV = spriteMan.PixelCoordToUVCoord(720, 608);
			digitNum[5].lowerLeftUV = spriteMan.PixelCoordToUVCoord(720, 608);
			return;
		}
		
		// A value of ten million or more has ten million removed and switches the coin icon to its
		// second cell, so 10000500 shows 500 with that alternate icon.
		if( num >= 10000000 ) {
			num -= 10000000;
			coinIcon.lowerLeftUV = spriteMan.PixelCoordToUVCoord(740, 764);
		} else
			coinIcon.lowerLeftUV = spriteMan.PixelCoordToUVCoord(640, 764);

		// Digits fill from the right: for 1250, digitNum[0..3] get 0, 5, 2 and 1, and slots 4 and
		// 5 get the same (720, 608) cell used for negative input. Subtracting 48 turns each
		// character from '0' to '9' into its value, which picks atlas x = 72 * value. Only the
		// lowest six digits are written.
		string number = num.ToString();
		char[] alph = number.ToCharArray();	
		int length = number.Length;
		int index;
		for (int i = 0; i < 6; i ++) {
			if (i >= length) {
				digitNum[i].lowerLeftUV = spriteMan.PixelCoordToUVCoord(720, 608);
				continue;
			}
			
			index = alph[length - 1 - i] - 48;
			digitNum[i].lowerLeftUV = spriteMan.PixelCoordToUVCoord(72 * index, 608);
		}

		// The coin icon goes 28 units left of the first unused digit slot, for example slot 4 when
		// the number is 1250. With six or more digits it goes 80 units left of slot 5 instead.
		Vector3 pos;
		if (length >= 6) {
			pos = digitNum[5].clientTransform.position;
			pos.x -= 80;
		}
		else {
			pos = digitNum[length].clientTransform.position;
			pos.x -= 28.0f;
		}
		coinIcon.hidden = false;
		coinIcon.clientTransform.position = pos;
	}
}
