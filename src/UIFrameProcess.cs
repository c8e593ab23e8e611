/*
 * Runs the game's equipment and menu frames as one persistent Unity component. ShowUIFrame picks a
 * sub-panel from an integer frame type, and Update then polls that panel's move-in, runs the
 * carousel slide and the animated balance count, and polls the move-out once HideUIFrame starts
 * it. Touch events become tab changes, carousel steps, selections and popup answers. For the rod,
 * line, lure and item tabs it keeps three 3D models in uiObject: slot 0 is the centred model
 * spinning under objRoot, slot 1 the next entry and slot 2 the previous one. The Set*Data methods
 * fill the info panel and set itemCost and bItemDisable, which SelectItem and PopupClose read to
 * open a confirmation popup and then buy, sell, repair, upgrade or use the entry. Balance changes
 * go to coinTarget, which CoinCount counts towards before saving; flags such as bPopup,
 * bCoinCount, moveNext and movePrev make taps go to an open popup and make tab changes and
 * selections wait for a slide or count.
 */
using UnityEngine;

public class UIFrameProcess : MonoBehaviour {

	/// <summary>
	/// Cached component returned by Instance(); it is filled on the first call and reused after
	/// that.
	/// </summary>
	static private UIFrameProcess s_Instance	= null;

	/// <summary>
	/// SetupSounds read soundEffect by casting these values to int, so the clips in the soundEffect
	/// array must stay in the same order as this list.
	/// </summary>
	private enum _Effect
	{
		snd_Button_Ok,
		snd_Button_Cancel,
		snd_Purchase,
		snd_Comp_Quest,
		snd_Equip,
		snd_Upgrade_success,
		snd_Upgrade_Failed,
		snd_Lottery_Open,
		snd_Item_Move,
	};

	/// <summary>
	/// Sub-panels by frame type: frameObject serves every frame type from eGUIInfo upward (the
	/// carousel frames), frameStatOption the main and option frames, frameSalesFish the harbor
	/// frame and bucksShop the store frame.
	/// </summary>
	public UIFrameObject frameObject;
	public UI_FrameStatOption frameStatOption;
	public UISalesManager frameSalesFish;
	public UIBucksShop bucksShop;

	/// <summary>
	/// Factories for fresh models through GetObject. Lures are built from GlobalData's lureObject
	/// instead, and shop counts come from GlobalData's own ObjectSetup fields.
	/// </summary>
	public ObjectSetup	rodObject;
	public ObjectSetup	lineObject;
	public ObjectSetup	itemObject;

	public BackPlaneControl		backPlane;
	public ItemNameManager		itemName;

	/// <summary>
	/// objRoot is the parent of the slot 0 model and is rotated in Update. Each position array is
	/// indexed by slot (0 centre, 1 next, 2 previous), and its position, rotation and scale are
	/// copied onto the model placed there.
	/// </summary>
	public Transform		objRoot;
	public Transform[]		rodPos;
	public Transform[]		lurePos;
	public Transform[]		linePos;
	public Transform[]		itemPos;

	/// <summary>
	/// Cameras are switched off in Awake and switched on by FrameStart and ShowUIFrame for the
	/// frames that need them.
	/// </summary>
	public GameObject		frameRoot;
	public GameObject		objectCamera;
	public GameObject		mainCamera;
	public GameObject		upCamera;
	public GameObject		popupPrefab;

	public AudioClip[]  soundEffect;

	/// <summary>
	/// The popup currently open; each new popup replaces this reference, and MouseButtonUp sends
	/// taps to it while bPopup is set.
	/// </summary>
	private UIPopupMessage	popupMsg;

	/// <summary>
	/// Finger that began the current touch; TouchEnded acts only when the same finger lifts, and
	/// bTouched blocks a second finger from starting another touch meanwhile.
	/// </summary>
	private int      fingerId;
	private bool		bTouched;

	/// <summary>
	/// A GUIStatusDefine value. Code compares it with &lt;, &lt;= and &gt;= against eGUIInfo, so
	/// the order of those constants decides which frames count as carousel frames.
	/// </summary>
	private int		frameType;

	/// <summary>
	/// selectTab: 0 rods, 1 lines, 2 lures, 3 items. itemIndex is the centred entry's position, in
	/// the shop catalogue for trade frames and in the player's own list for the others.
	/// </summary>
	private int		selectTab;
	private int		itemIndex;
	
	/// <summary>
	/// coinTarget is the balance CoinCount moves towards, in bucks when bucksCount is set and in
	/// coins otherwise. itemCost is the price of the centred entry without the display offset, and
	/// quantity is the count chosen in a quantity popup.
	/// </summary>
	private int		coinTarget;
	private int		selectItemId;
	private int		itemCost;
	private int		quantity;

	/// <summary>
	/// Three model slots: 0 centre, 1 next, 2 previous, as in the position arrays.
	/// </summary>
	private GameObject[]		uiObject;

	/// <summary>
	/// SmoothDamp velocity state for slot 0 and for the incoming slot. It is zeroed when a slide
	/// finishes or is cut short, so each slide starts from rest.
	/// </summary>
	private float	vel1 = 0.0f;
	private float	vel2= 0.0f;
	private float	vel3= 0.0f;

	/// <summary>
	/// bStart gates all of Update. frameShow turns true once the panel's move-in ends. frameHide is
	/// set by HideUIFrame and cleared when the move-out ends.
	/// </summary>
	private bool	bStart	= false;
	private bool	frameShow	= false;
	private bool	frameHide	= false;
	private bool	moveNext	= false;
	private bool	movePrev	= false;
	/// <summary>
	/// bLottery makes the next popup button close the prize popup without PopupClose. bItemDisable,
	/// set by the Set*Data methods, stops the spin and turns SelectItem into a locked-entry popup
	/// or a refusal.
	/// </summary>
	private bool	bPopup		= false;
	private bool	bLottery	= false;
	private bool	bCoinCount	= false;
	private bool	bucksCount	= false;
	private bool	bItemDisable	= false;
	/// <summary>
	/// Set by a press on the repair or upgrade icon. PopupClose reads these to decide what a
	/// confirmation does; a cancel or a release elsewhere clears them.
	/// </summary>
	private bool	bSelectRepair	= false;
	private bool	bSelectUpgrade	= false;
	/// <summary>
	/// Set while the not-enough-bucks popup is open, so that PopupClose only swallows its
	/// dismissal.
	/// </summary>
	private bool	bNobucks		= false;

	/// <summary>
	/// Saved rotations for item-tab models; PopupClose restores slot 0's rotation from itemRot[0]
	/// when a purchase greys out the entry.
	/// </summary>
	private Quaternion[]	itemRot;

	/// <summary>
	/// Set by each carousel-frame Update. TouchBegin and TouchEnded both clear it, so at most one
	/// of them is handled between two Updates.
	/// </summary>
	private bool		bCheckTouch = false;

	/// <summary>
	/// While set, HideUIFrame refuses to close and taps only go to the tutorial's close button.
	/// </summary>
	private bool	bEquipHelp	= false;

	/// <summary>
	/// Scales the x bounds of the next and prev hit areas. For example, on the iPAD model the next
	/// area starts at 220 × 0.889 ≈ 195.6 instead of 220.
	/// </summary>
	private float		xRatio = 1.0f;	

	public bool		FrameShow {
		get { return frameShow; }
	}

	/// <summary>
	/// Returns the cached component. Otherwise it takes the first one found in the scene, and
	/// otherwise it adds one to a new GameObject named UIFrameProcess; the result is cached either
	/// way.
	/// </summary>
	public static UIFrameProcess Instance()
	{
		if(s_Instance == null)
		{
			s_Instance = FindObjectOfType(typeof(UIFrameProcess)) as UIFrameProcess;

			if(s_Instance == null)
			{
				GameObject	obj = new GameObject("UIFrameProcess");
				s_Instance = obj.AddComponent(typeof(UIFrameProcess)) as UIFrameProcess;
			}
		}

		return s_Instance;
	}

	void Awake ()
	{
		// Slot and rotation arrays are allocated once here. DontDestroyOnLoad keeps this object,
		// with its slots and flags, across scene loads.
		uiObject = new GameObject[3];
		objectCamera.SetActive(false);
		mainCamera.SetActive (false);
		upCamera.SetActive(false);
		itemRot = new Quaternion[3];
		DontDestroyOnLoad(this.gameObject);
		// Narrows the next and prev hit areas on this device model, as described at xRatio.
		if(GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPAD)
			xRatio = 0.889f;
	}

	void Start ()
	{
		// Every panel starts hidden; FrameStart or ShowUIFrame turns on the one that is needed.
		frameObject.gameObject.SetActive(false);
		frameStatOption.gameObject.SetActive(false);
		bucksShop.gameObject.SetActive(false);
		frameRoot.SetActive(false);
		backPlane.gameObject.SetActive(false);

		// audio is Unity's shortcut to the AudioSource on this object; each sound call below also
		// sets the volume again from the option before playing.
		audio.volume = GlobalData.Instance().option.soundVolume;
	}

	/// <summary>
	/// Order matters: nothing runs until bStart, then the show phase and the hide phase each take
	/// over the frame alone. Non-carousel frames stop there, and only carousel frames count coins,
	/// slide models and accept touches.
	/// </summary>
	void Update ()
	{
		if(!bStart)
			return;

		if(!frameShow)
		{
			FrameShowUpdate();
			return;
		}

		if(frameHide)
		{
			FrameHideUpdate();
			return;
		}

		// Frame types below eGUIInfo are driven entirely by their own panels once shown.
		if(frameType < GUIStatusDefine.eGUIInfo)
			return;

		if(bCoinCount)
			CoinCount();

		if(moveNext)
		{
			// A slide in progress is advanced one step per frame until the incoming model crosses
			// the centre.
			MoveNextUpdate();
		}
		else if(movePrev)
		{
			MovePrevUpdate();
		}

		// Re-arms touch handling for this frame; see bCheckTouch.
		bCheckTouch = true;

		// Spins the centre model 2 degrees a frame about y, and pauses while a popup is open or
		// the entry is disabled.
		if(!bPopup && !bItemDisable)
			objRoot.Rotate(0f, 2f, 0f);

	}

	/// <summary>
	/// On a first finger down, records that finger. On the inventory frame's rod or line tab it
	/// passes the press to MouseButtonDown, which highlights a repair or upgrade icon that was
	/// touched.
	/// </summary>
	private void TouchBegin(Touch touch)
	{
		if(!bCheckTouch)
			return;

		if(!bTouched)
		{
			fingerId = touch.fingerId;
			bTouched = true;

			if(frameType == GUIStatusDefine.eGUIInfo)
			{
				// Lures and items have no repair or upgrade icons (ChangeTab hides them), so
				// presses there are not checked.
				if(selectTab < 2)
				{
					Vector3 touchPos = touch.position;
					MouseButtonDown (touchPos);
				}
			}
		}

		bCheckTouch = false;
	}
	
	
	
	private void TouchMoved(Touch touch)
	{
	}
	
	/// <summary>
	/// Only the finger that began the touch ends it; its position goes to MouseButtonUp, which does
	/// all the tap handling.
	/// </summary>
	private void TouchEnded(Touch touch)
	{
		if(!bCheckTouch)
			return;

		if(!bTouched)
			return;

		if(fingerId == touch.fingerId)
		{
			Vector3 touchPos = touch.position;
			MouseButtonUp (touchPos);
			bTouched = false;
		}

		bCheckTouch	= false;
	}

	/// <summary>
	/// Entry point: opens the frame that GlobalData.GuiStatus names, then sets bStart so Update
	/// starts polling the move-in.
	/// </summary>
	public void		FrameStart ()
	{
		ShowUIFrame(GlobalData.Instance().GuiStatus);
		mainCamera.SetActive(true);
		bStart = true;
	}

	/// <summary>
	/// Polls the active panel until its move-in ends, then sets frameShow. Carousel frames also
	/// rebuild the slots with neighbours at that point, because ShowUIFrame built only slot 0
	/// (inventory) or slots 0 and 1 (shop) while the frame was arriving.
	/// </summary>
	private void	FrameShowUpdate ()
	{
		if(frameType == GUIStatusDefine.eGUIMain || frameType == GUIStatusDefine.eGUIOption)
		{
			if(frameStatOption.MoveInEnd)
				frameShow = true;
		}
		else if(frameType == GUIStatusDefine.eGUIHarbor)
		{
			if(frameSalesFish.IsMoveInEnd)
				frameShow = true;
		}
		else if(frameType == GUIStatusDefine.eGUIStore)
		{
			if(bucksShop.MoveInEnd)
				frameShow = true;
		}
		else if(frameType >= GUIStatusDefine.eGUIInfo)
		{
			if(frameObject.MoveEnd)
			{
				frameShow = true;
				backPlane.bShow = false;

				// When PreGameStatus is 1, the scene's MapSelectManager is looked up and disabled
				// once the frame has arrived.
				if(GlobalData.Instance().PreGameStatus == 1)
				{
					MapSelectManager	script = FindObjectOfType(typeof(MapSelectManager)) as MapSelectManager;
					script.Disable();
				}

				// Destroy only takes effect at the end of the frame, so the slots are nulled at
				// once and the rod lists below fill them with new models.
				Destroy(uiObject[0]);
				Destroy(uiObject[1]);
				Destroy(uiObject[2]);

				uiObject[0] = null;
				uiObject[1] = null;
				uiObject[2] = null;

				// The shop catalogue always has neighbours, so both arrows are shown. The
				// inventory shows them only when the player owns more than one rod.
				if(frameType == GUIStatusDefine.eGUITrade)
				{
					SetShopRodList(false);
					frameObject.ShowNextButton(true);
					frameObject.ShowPrevButton(true);
				}
				else
				{
					SetInventoryRodList(false);
					if(Player.Instance().GetRodCount() > 1)
					{
						frameObject.ShowNextButton(true);
						frameObject.ShowPrevButton(true);
					}
					else
					{
						frameObject.ShowNextButton(false);
						frameObject.ShowPrevButton(false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Polls the active panel's move-out. When it ends, it turns off what ShowUIFrame turned on and
	/// clears bStart, frameShow and frameHide, so Update stays idle until the next FrameStart. The
	/// first test stands apart from the else-if chain, but the frame types differ, so at most one
	/// branch acts.
	/// </summary>
	private void	FrameHideUpdate ()
	{
		if(frameType == GUIStatusDefine.eGUIMain || frameType == GUIStatusDefine.eGUIOption)
		{
			if(frameStatOption.Destroyed)
			{
				frameStatOption.gameObject.SetActive(false);
				mainCamera.SetActive(false);
				bStart = false;
				frameHide = false;
				frameShow = false;
			}
		}

		if(frameType == GUIStatusDefine.eGUIHarbor)
		{
			if(frameSalesFish.IsMoveOutEnd)
			{
				mainCamera.SetActive(false);
				bStart = false;
				frameHide = false;
				frameShow = false;

				frameSalesFish.gameObject.SetActive(false);
			}
		}
		else if(frameType == GUIStatusDefine.eGUIStore)
		{
			if(bucksShop.MoveOutEnd)
			{
				bucksShop.gameObject.SetActive(false);
				mainCamera.SetActive(false);
				bStart = false;
				frameHide = false;
				frameShow = false;
			}
		}
		else if(frameType >= GUIStatusDefine.eGUIInfo)
		{
			// For carousel frames, frameObject's back move ends the hide; the back plane is faded
			// to zero and switched off, and all three cameras go off.
			if(frameObject.MoveBackEnd)
			{
				frameHide = false;

				backPlane.bHide = false;
				backPlane.SetOpacity(0);
				backPlane.gameObject.SetActive(false);
				frameRoot.SetActive(false);

				mainCamera.SetActive(false);
				objectCamera.SetActive(false);
				upCamera.SetActive(false);

				bStart = false;
				frameShow = false;
			}
		}
	}

	/// <summary>
	/// One step of a forward slide. Slot 0 eases towards the previous position and slot 1 towards
	/// the centre, each aimed 0.2 units to the left so that it crosses its mark. Once slot 1 is
	/// left of the centre x, the slots rotate and a new next entry is loaded, without waiting for
	/// SmoothDamp to settle. MoveNext has already advanced itemIndex.
	/// </summary>
	private void	MoveNextUpdate ()
	{
		float		xPos = 0.0f;

		if(selectTab == 0)
		{
			xPos = rodPos[2].position.x;
			Vector3		npos = uiObject[0].transform.position;
			npos.x = Mathf.SmoothDamp(npos.x, xPos - 0.2f, ref vel1, 0.2f);
			uiObject[0].transform.position = npos;

			Vector3 spos = uiObject[1].transform.position;
			xPos = rodPos[0].position.x;
			spos.x = Mathf.SmoothDamp(spos.x, xPos - 0.2f, ref vel2, 0.2f);
			uiObject[1].transform.position = spos;

			// Example: with the centre at x = 0, the incoming model eases from the right towards
			// −0.2, and the first frame its x goes below 0 ends the slide.
			if(spos.x < xPos)
			{
				SetNextObjectReset(true);

				// The new next entry is itemIndex + 1, wrapping to 0. For example, with 5 rods and
				// itemIndex 4, the value 5 is not below 5, so GetRodID(0) is loaded. Inventory
				// positions are mapped to rod IDs first; shop positions are used as catalogue
				// indices directly.
				if(frameType == GUIStatusDefine.eGUITrade)
				{
					if((itemIndex + 1) < GlobalData.Instance().rodObject.ObjectCount)
						SetRodObject(itemIndex + 1, 1);
					else 
						SetRodObject(0, 1);
				}
				else
				{
					if((itemIndex + 1) < Player.Instance().GetRodCount())
						SetRodObject(Player.Instance().GetRodID(itemIndex + 1), 1);
					else 
						SetRodObject(Player.Instance().GetRodID(0), 1);
				}

				SetNextObjectReset(false);
			}
		}
		else if(selectTab == 1)
		{
			xPos = linePos[2].position.x;
			Vector3		npos = uiObject[0].transform.position;
			npos.x = Mathf.SmoothDamp(npos.x, xPos - 0.2f, ref vel1, 0.2f);
			uiObject[0].transform.position = npos;

			Vector3 spos = uiObject[1].transform.position;
			xPos = linePos[0].position.x;
			spos.x = Mathf.SmoothDamp(spos.x, xPos - 0.2f, ref vel2, 0.2f);
			uiObject[1].transform.position = spos;

			if(spos.x < xPos)
			{
				SetNextObjectReset(true);

				if(frameType == GUIStatusDefine.eGUITrade)
				{
					if((itemIndex + 1) < lineObject.ObjectCount)
						SetLineObject(itemIndex + 1, 1);
					else 
						SetLineObject(0, 1);
				}
				else
				{
					if((itemIndex + 1) < Player.Instance().GetLineCount())
						SetLineObject(Player.Instance().GetLineID(itemIndex + 1), 1);
					else 
						SetLineObject(Player.Instance().GetLineID(0), 1);
				}

				SetNextObjectReset(false);
			}
		}
		else if(selectTab == 2)
		{
			xPos = lurePos[2].position.x;
			Vector3		npos = uiObject[0].transform.position;
			npos.x = Mathf.SmoothDamp(npos.x, xPos - 0.2f, ref vel1, 0.2f);
			uiObject[0].transform.position = npos;

			Vector3 spos = uiObject[1].transform.position;
			xPos = lurePos[0].position.x;
			spos.x = Mathf.SmoothDamp(spos.x, xPos - 0.2f, ref vel2, 0.2f);
			uiObject[1].transform.position = spos;

			if(spos.x < xPos)
			{
				SetNextObjectReset(true);

				if(frameType == GUIStatusDefine.eGUITrade)
				{
					if((itemIndex + 1) < GlobalData.Instance().lureObject.ObjectCount)
						SetLureObject(itemIndex + 1, 1);
					else 
						SetLureObject(0, 1);
				}
				else
				{
					if((itemIndex + 1) < Player.Instance().GetLureCount())
						SetLureObject(Player.Instance().GetLureID(itemIndex + 1), 1);
					else 
						SetLureObject(Player.Instance().GetLureID(0), 1);
				}

				SetNextObjectReset(false);
			}
		}
		else if(selectTab == 3)
		{
			xPos = itemPos[2].position.x;
			Vector3		npos = uiObject[0].transform.position;
			npos.x = Mathf.SmoothDamp(npos.x, xPos - 0.2f, ref vel1, 0.2f);
			uiObject[0].transform.position = npos;

			Vector3 spos = uiObject[1].transform.position;
			xPos = itemPos[0].position.x;
			spos.x = Mathf.SmoothDamp(spos.x, xPos - 0.2f, ref vel2, 0.2f);
			uiObject[1].transform.position = spos;

			if(spos.x < xPos)
			{
				SetNextObjectReset(true);

				// Item models keep their current rotations in itemRot as they change slots.
				itemRot[2] = uiObject[2].transform.rotation;
				itemRot[0] = uiObject[0].transform.rotation;

				if(frameType == GUIStatusDefine.eGUITrade)
				{
					if((itemIndex + 1) < itemObject.ObjectCount)
						SetItemObject(itemIndex + 1, 1);
					else 
						SetItemObject(0, 1);
				}
				else
				{
					if((itemIndex + 1) < Player.Instance().GetItemCount())
						SetItemObject(Player.Instance().GetItemID(itemIndex + 1), 1);
					else 
						SetItemObject(Player.Instance().GetItemID(0), 1);
				}

				SetNextObjectReset(false);
			}
		}
	}

	/// <summary>
	/// Mirror of MoveNextUpdate for a backward slide. Slot 0 eases towards the next position and
	/// slot 2 towards the centre, each aimed 0.2 units to the right. The slide ends as soon as slot
	/// 2 is right of the centre x, and a new previous entry is then loaded into slot 2.
	/// </summary>
	private void	MovePrevUpdate ()
	{
		float		xPos = 0.0f;
		Vector3		npos = uiObject[0].transform.position;

		if(selectTab == 0)
		{
			xPos = rodPos[1].position.x;
			npos.x = Mathf.SmoothDamp(npos.x, xPos + 0.2f, ref vel1, 0.2f);
			uiObject[0].transform.position = npos;

			Vector3 spos = uiObject[2].transform.position;
			xPos = rodPos[0].position.x;
			spos.x = Mathf.SmoothDamp(spos.x, xPos + 0.2f, ref vel2, 0.2f);
			uiObject[2].transform.position = spos;

			if(spos.x > xPos)
			{
				SetPrevObjectReset(true);

				if(frameType == GUIStatusDefine.eGUITrade)
				{
					// The new previous entry is itemIndex − 1, wrapping to the last entry. For
					// example, with itemIndex 0 in a 6-rod catalogue, entry 5 is loaded.
					if((itemIndex - 1) >= 0)
						SetRodObject(itemIndex - 1, 2);
					else 
						SetRodObject(GlobalData.Instance().rodObject.ObjectCount - 1, 2);
				}
				else
				{
					if((itemIndex - 1) >= 0)
						SetRodObject(Player.Instance().GetRodID(itemIndex - 1), 2);
					else 
						SetRodObject(Player.Instance().GetRodID(Player.Instance().GetRodCount() - 1), 2);
				}

				SetPrevObjectReset(false);
			}
		}
		else if(selectTab == 1)
		{
			xPos = linePos[1].position.x;
			npos.x = Mathf.SmoothDamp(npos.x, xPos + 0.2f, ref vel1, 0.2f);
			uiObject[0].transform.position = npos;

			Vector3 spos = uiObject[2].transform.position;
			xPos = linePos[0].position.x;
			spos.x = Mathf.SmoothDamp(spos.x, xPos + 0.2f, ref vel2, 0.2f);
			uiObject[2].transform.position = spos;

			if(spos.x > xPos)
			{
				SetPrevObjectReset(true);

				if(frameType == GUIStatusDefine.eGUITrade)
				{
					if((itemIndex - 1) >= 0)
						SetLineObject(itemIndex - 1, 2);
					else 
						SetLineObject(lineObject.ObjectCount - 1, 2);
				}
				else
				{
					if((itemIndex - 1) >= 0)
						SetLineObject(Player.Instance().GetLineID(itemIndex - 1), 2);
					else 
						SetLineObject(Player.Instance().GetLineID(Player.Instance().GetLineCount() - 1), 2);
				}

				SetPrevObjectReset(false);
			}
		}
		else if(selectTab == 2)
		{
			xPos = lurePos[1].position.x;
			npos.x = Mathf.SmoothDamp(npos.x, xPos + 0.2f, ref vel1, 0.2f);
			uiObject[0].transform.position = npos;

			Vector3 spos = uiObject[2].transform.position;
			xPos = lurePos[0].position.x;
			spos.x = Mathf.SmoothDamp(spos.x, xPos + 0.2f, ref vel2, 0.2f);
			uiObject[2].transform.position = spos;

			if(spos.x > xPos)
			{
				SetPrevObjectReset(true);

				if(frameType == GUIStatusDefine.eGUITrade)
				{
					if((itemIndex - 1) >= 0)
						SetLureObject(itemIndex - 1, 2);
					else 
						SetLureObject(GlobalData.Instance().lureObject.ObjectCount - 1, 2);
				}
				else
				{
					if((itemIndex - 1) >= 0)
						SetLureObject(Player.Instance().GetLureID(itemIndex - 1), 2);
					else 
						SetLureObject(Player.Instance().GetLureID(Player.Instance().GetLureCount() - 1), 2);
				}

				SetPrevObjectReset(false);
			}
		}
		else if(selectTab == 3)
		{
			xPos = itemPos[1].position.x;
			npos.x = Mathf.SmoothDamp(npos.x, xPos + 0.2f, ref vel1, 0.2f);
			uiObject[0].transform.position = npos;

			Vector3 spos = uiObject[2].transform.position;
			xPos = itemPos[0].position.x;
			spos.x = Mathf.SmoothDamp(spos.x, xPos + 0.2f, ref vel2, 0.2f);
			uiObject[2].transform.position = spos;

			if(spos.x > xPos)
			{
				SetPrevObjectReset(true);

				itemRot[1] = uiObject[1].transform.rotation;
				itemRot[0] = uiObject[0].transform.rotation;

				if(frameType == GUIStatusDefine.eGUITrade)
				{
					if((itemIndex - 1) >= 0)
						SetItemObject(itemIndex - 1, 2);
					else 
						SetItemObject(itemObject.ObjectCount - 1, 2);
				}
				else
				{
					if((itemIndex - 1) >= 0)
						SetItemObject(Player.Instance().GetItemID(itemIndex - 1), 2);
					else 
						SetItemObject(Player.Instance().GetItemID(Player.Instance().GetItemCount() - 1), 2);
				}

				SetPrevObjectReset(false);
			}
		}
	}

	/// <summary>
	/// Switches the carousel to another tab and returns true, so the caller highlights that tab's
	/// button. It returns false and changes nothing when the tab is already shown, when a slide is
	/// running, or when the harbor frame does not offer that tab: the credit frame offers rods and
	/// lines only, and the option frame everything but items.
	/// </summary>
	private bool	ChangeTab (int tab)
	{
		if(tab == selectTab)
			return false;

		if(moveNext || movePrev)
			return false;

		if((tab > 1 && frameType == GUIStatusDefine.eGUIHarborCredit)
		   || (tab == 3 && frameType == GUIStatusDefine.eGUIHarborOption))
			return false;

		// A running balance count is finished at once by jumping to the target, so the new tab's
		// affordability checks read the final balance.
		if(bCoinCount)
		{
			bCoinCount = false;

			if(!bucksCount)
				Player.Instance().Coins = coinTarget;
			else
				Player.Instance().Bucks = coinTarget;

			UpdateCoinBucks();
		}

		Destroy(uiObject[0]);
		Destroy(uiObject[1]);
		Destroy(uiObject[2]);

		uiObject[0] = null;
		uiObject[1] = null;
		uiObject[2] = null;

		selectTab = tab;

		// Reset to 0 for the shop and item lists; the rod, line and lure inventory setters then
		// overwrite itemIndex with the player's selected entry.
		itemIndex = 0;

		switch(tab)
		{
		case 0:
			if(frameType != GUIStatusDefine.eGUITrade)
			{
				SetInventoryRodList(false);
				if(Player.Instance().GetRodCount() > 1)
				{
					frameObject.ShowNextButton(true);
					frameObject.ShowPrevButton(true);
				}
				else
				{
					frameObject.ShowNextButton(false);
					frameObject.ShowPrevButton(false);
				}
			}
			else
			{
				SetShopRodList(false);
			}
			// Rods and lines use text position 0, and lures and items use position 2.
			frameObject.SetTextPos(0);
			SetRodData(itemIndex);
			break;

		case 1:
			if(frameType != GUIStatusDefine.eGUITrade)
			{
				SetInventoryLineList();
				if(Player.Instance().GetLineCount() > 1)
				{
					frameObject.ShowNextButton(true);
					frameObject.ShowPrevButton(true);
				}
				else
				{
					frameObject.ShowNextButton(false);
					frameObject.ShowPrevButton(false);
				}
			}
			else
			{
				SetShopLineList();
			}
			frameObject.SetTextPos(0);
			SetLineData(itemIndex);
			break;
			
		case 2:
			if(frameType != GUIStatusDefine.eGUITrade)
			{
				SetInventoryLureList();
				if(Player.Instance().GetLureCount() > 1)
				{
					frameObject.ShowNextButton(true);
					frameObject.ShowPrevButton(true);
				}
				else
				{
					frameObject.ShowNextButton(false);
					frameObject.ShowPrevButton(false);
				}
			}
			else
			{
				SetShopLureList();
			}
			frameObject.SetTextPos(2);
			SetLureData(itemIndex);

			// Lure and item entries have no repair or upgrade actions on the inventory frame, so
			// both icons are hidden.
			if(frameType == GUIStatusDefine.eGUIInfo)
			{
				frameObject.ShowRepairIcon(false);
				frameObject.ShowUpgradeIcon(false);
			}
			break;

		case 3:
			if(frameType != GUIStatusDefine.eGUITrade)
			{
				SetInventoryItemList();
				if(Player.Instance().GetItemCount() > 1)
				{
					frameObject.ShowNextButton(true);
					frameObject.ShowPrevButton(true);
				}
				else
				{
					frameObject.ShowNextButton(false);
					frameObject.ShowPrevButton(false);
				}
			}
			else
			{
				SetShopItemList();
			}
			frameObject.SetTextPos(2);
			SetItemData(itemIndex);
			if(frameType == GUIStatusDefine.eGUIInfo)
			{
				frameObject.ShowRepairIcon(false);
				frameObject.ShowUpgradeIcon(false);

			}
			break;
		}

		// The tab click sound plays only after a successful switch.
		audio.clip = soundEffect[(int)_Effect.snd_Button_Ok];
		audio.volume = GlobalData.Instance().option.soundVolume;
		audio.Play ();

		return true;
	}

	/// <summary>
	/// Builds a fresh rod model and moves it and its direct children (not deeper ones) to layer 9.
	/// It copies the slot's transform and parents slot 0 to objRoot so it spins, other slots to
	/// their slot transform. It overwrites uiObject[pos] without destroying the old model, so
	/// callers destroy it or move it to another slot first.
	/// </summary>
	private void SetRodObject(int rodIndex, int pos)
	{
		GameObject	rod = rodObject.GetObject(rodIndex);
		for(int i = 0; i < rod.transform.childCount; i++)
			rod.transform.GetChild(i).gameObject.layer = 9;
		rod.layer = 9;
		rod.transform.position = rodPos[pos].position;
		rod.transform.rotation = rodPos[pos].rotation;
		rod.transform.localScale = rodPos[pos].localScale;
		
		if(pos == 0)
			rod.transform.parent = objRoot;
		else 
			rod.transform.parent = rodPos[pos];
		
		uiObject[pos] = rod;
		
		// Also sets frameObject's info layout and text indices for rods; lines use their own
		// indices, and lures and items use layout 1.
		frameObject.InfoFrameType(0);
		frameObject.SetTextIndex(1, 1);
		frameObject.SetTextIndex(4, 2);
	}

	private void SetLineObject(int lineIndex, int pos)
	{
		GameObject	line = lineObject.GetObject(lineIndex);
		for(int i = 0; i < line.transform.childCount; i++)
			line.transform.GetChild(i).gameObject.layer = 9;
		line.layer = 9;
		line.transform.position = linePos[pos].position;
		line.transform.rotation = linePos[pos].rotation;
		line.transform.localScale = linePos[pos].localScale;

		if(pos == 0)
			line.transform.parent = objRoot;
		else
			line.transform.parent = linePos[pos];

		uiObject[pos] = line;

		frameObject.InfoFrameType(0);
		frameObject.SetTextIndex(2, 1);
		frameObject.SetTextIndex(5, 2);
	}

	/// <summary>
	/// Same placement as SetRodObject, but the model comes from GlobalData's lureObject. Gravity is
	/// switched off on its rigidbody so the displayed lure stays where it is put.
	/// </summary>
	private void SetLureObject(int lureIndex, int pos)
	{
		GameObject lure = GlobalData.Instance().lureObject.GetObject(lureIndex);
		for(int i = 0; i < lure.transform.childCount; i++)
			lure.transform.GetChild(i).gameObject.layer = 9;
		lure.layer = 9;
		lure.transform.position = lurePos[pos].position;
		lure.transform.rotation = lurePos[pos].rotation;
		lure.transform.localScale = lurePos[pos].localScale;
		lure.rigidbody.useGravity = false;

		if(pos == 0)
			lure.transform.parent = objRoot;
		else
			lure.transform.parent = lurePos[pos];

		uiObject[pos] = lure;

		frameObject.InfoFrameType(1);
		frameObject.SetTextIndex(3, 1);
		frameObject.SetTextIndex(6, 2);
	}

	/// <summary>
	/// index is a catalogue index for shop lists and a player item ID for inventory lists. Items
	/// get the slot's position but keep their own rotation, which MoveNext, MovePrev and MoveStop
	/// track in itemRot.
	/// </summary>
	private void SetItemObject(int index, int pos)
	{
		var	item = itemObject.GetObject(index);
		for(int i = 0; i < item.transform.childCount; i++)
			item.transform.GetChild(i).gameObject.layer = 9;
		item.layer = 9;
		item.transform.position = itemPos[pos].position;

		// An item at index 3 gets a fixed uniform scale of 385 instead of the slot's scale.
		if(index == 3)
			item.transform.localScale = new Vector3(385f, 385f, 385f);
		else 
			item.transform.localScale = itemPos[pos].localScale;

		if(pos == 0)
			item.transform.parent = objRoot;
		else 
			item.transform.parent = itemPos[pos];

		uiObject[pos] = item;

		frameObject.InfoFrameType(1);
		frameObject.SetTextIndex(-1, 1);

		// The second text index is hidden (−1) when the current entry has id 3. In trade frames
		// that id comes from a temporary catalogue object at itemIndex, which is destroyed
		// straight away; in other frames it comes from the player's item ID at itemIndex.
		if(frameType == GUIStatusDefine.eGUITrade)
		{
			var	staticitem = GlobalData.Instance().itemObject.GetObject(itemIndex);
			var	itemData = staticitem.GetComponent<ItemData>();
			Destroy (staticitem);

			if(itemData.id == 3)
				frameObject.SetTextIndex(-1, 2);
			else 
				frameObject.SetTextIndex(6, 2);
		}
		else
		{
			if(Player.Instance().GetItemID(itemIndex) == 3)
				frameObject.SetTextIndex(-1, 2);
			else 
				frameObject.SetTextIndex(6, 2);
		}
	}

	/// <summary>
	/// Records the frame type and prepares that frame's panel. Carousel types show frameObject with
	/// a numbered layout, build the rod list and set the rod info; the others hand over to their
	/// own panel. Only the harbor branch sets bStart itself, so that frame is polled even without
	/// FrameStart.
	/// </summary>
	public void		ShowUIFrame (int type)
	{
		frameType = type;
		
		if(type == GUIStatusDefine.eGUIMain)  // Player info
		{
			frameRoot.SetActive(false);
			frameStatOption.gameObject.SetActive(true);
			frameStatOption.ShowPlayerInfoFrame();
			SetPlayerStat();
			frameStatOption.MoveIn();
		}
		else if(type == GUIStatusDefine.eGUIInfo) // Inventory
		{
			frameRoot.SetActive(true);
			itemName.AllDisable();
			upCamera.SetActive(true);
			objectCamera.SetActive(true);
		
			frameObject.gameObject.SetActive(true);
			selectTab = 0;
			frameObject.ShowFrame(0);
			// Passing true builds only slot 0; FrameShowUpdate adds the neighbours once the
			// move-in ends.
			SetInventoryRodList(true);

			backPlane.gameObject.SetActive(true);
			backPlane.bShow = true;
			SetRodData(itemIndex);

			UpdateCoinBucks();

			if(Player.Instance().GetRodCount() <= 1)
			{
				frameObject.ShowNextButton(false);
				frameObject.ShowPrevButton(false);
			}
		}
		else if(type == GUIStatusDefine.eGUIOption) // Setting
		{
			frameRoot.SetActive(false);
			frameStatOption.gameObject.active = true;
			frameStatOption.ShowOptionFrame();
			frameStatOption.MoveIn();
		}
		else if(type == GUIStatusDefine.eGUIHarbor) // Sales
		{
			frameRoot.SetActive(false);
			frameSalesFish.gameObject.SetActive(true);
			frameSalesFish.ShowSalesUI();

			bStart			= true;
		}
		else if(type == GUIStatusDefine.eGUIStore) // Shop
		{
			frameRoot.SetActive(false);
			bucksShop.gameObject.SetActive(true);
			bucksShop.ShowMenu();
		}
		else if(type == GUIStatusDefine.eGUITrade) // Equipment Shop
		{
			frameRoot.SetActive(true);
			itemName.AllDisable();
			upCamera.active = true;
			objectCamera.active = true;
			frameObject.gameObject.active = true;
			selectTab = 0;
			itemIndex = 0;
			frameObject.ShowFrame(1);
			// Passing true builds catalogue entries 0 and 1 but leaves the previous slot empty
			// until the move-in ends.
			SetShopRodList(true);
			backPlane.gameObject.active = true;
			backPlane.bShow = true;
			SetRodData(itemIndex);
			
			UpdateCoinBucks();

			// When the tutorial shows the equipment help, taps go only to its button and the frame
			// cannot close until it is dismissed.
			bEquipHelp = GlobalData.Instance().tutorial.ShowEquipHelp();
		}
		else if(type == GUIStatusDefine.eGUIHarborOption) // Sales
		{
			frameRoot.SetActive(true);
			itemName.AllDisable();
			upCamera.active = true;
			objectCamera.active = true;
			frameObject.gameObject.active = true;
			selectTab = 0;
			itemIndex = 0;
			frameObject.ShowFrame(2);
			SetInventoryRodList(true);
			backPlane.gameObject.active = true;
			backPlane.bShow = true;
			
			if(Player.Instance().GetRodCount() <= 1)
			{
				frameObject.ShowNextButton(false);
				frameObject.ShowPrevButton(false);
			}

			SetRodData(itemIndex);

			UpdateCoinBucks();
		}
		else if(type == GUIStatusDefine.eGUIHarborCredit) // Repair
		{
			frameRoot.SetActive(true);
			itemName.AllDisable();
			upCamera.active = true;
			objectCamera.active = true;
			frameObject.gameObject.active = true;
			selectTab = 0;
			frameObject.ShowFrame(3);
			SetInventoryRodList(true);
			backPlane.gameObject.active = true;
			backPlane.bShow = true;

			if(Player.Instance().GetRodCount() <= 1)
			{
				frameObject.ShowNextButton(false);
				frameObject.ShowPrevButton(false);
			}

			SetRodData(itemIndex);
			UpdateCoinBucks();
		}
	}

	/// <summary>
	/// Starts closing the current frame and returns true, or returns false to keep it open. It
	/// refuses while a popup or the equipment help is up. The main and option frames refuse while a
	/// text field is shown or reel editing is on (ending the editing instead), and the harbor and
	/// store panels decide through their own hide calls.
	/// </summary>
	public bool		HideUIFrame ()
	{
		if(bPopup || bEquipHelp)
			return false;

		// A running balance count jumps straight to its target, so the player's balance is final
		// before the frame goes.
		if(bCoinCount)
		{
			bCoinCount = false;
			
			if(!bucksCount)
				Player.Instance().Coins = coinTarget;
			else
				Player.Instance().Bucks = coinTarget;
			
			UpdateCoinBucks();

		}

		if(frameType >= GUIStatusDefine.eGUIInfo)
		{
			frameObject.FrameEnd();
			itemName.AllDisable();
			// MoveStop settles any slide before its flags are cleared and the models are destroyed
			// below.
			MoveStop();
			if(moveNext)
				moveNext = false;
			if(movePrev)
				movePrev = false;

			backPlane.bShow = false;
			backPlane.bHide = true;
		}
		else if(frameType == GUIStatusDefine.eGUIMain || frameType == GUIStatusDefine.eGUIOption)
		{
			if(frameStatOption.ShowTextField)
				return false;

			if(frameStatOption.IsModifyReel)
			{
				frameStatOption.ModifyReelEnd();
				return false;
			}

			frameStatOption.MoveOut();
		}
		else if(frameType == GUIStatusDefine.eGUIHarbor)
		{
			if(!frameSalesFish.HideSalesUI())
				return false;
		}
		else if(frameType == GUIStatusDefine.eGUIStore)
		{
			if(!bucksShop.HideMenu())
				return false;
		}

		// FrameHideUpdate takes over from the next Update and finishes the hide once the panel's
		// move-out ends.
		frameHide = true;

		Destroy(uiObject[0]);
		Destroy(uiObject[1]);
		Destroy(uiObject[2]);

		return true;
	}

	/// <summary>
	/// Centres the player's selected rod, and itemIndex is set to that position. With more than one
	/// rod and bShowUp false, slot 1 gets the next rod and slot 2 the previous, both wrapping.
	/// Example: with 4 rods and SelectRod 3, next wraps to 0, then 0 − 2 = −2 becomes 4 − 2 = 2,
	/// the previous rod.
	/// </summary>
	public void SetInventoryRodList(bool bShowUp)
	{
		int		rodCount = Player.Instance().GetRodCount();
		int		tmpValue = Player.Instance().SelectRod;
		itemIndex = tmpValue;
		SetRodObject(Player.Instance().GetRodID(tmpValue), 0);

		if(rodCount > 1)
		{
			tmpValue++;
			if(tmpValue == rodCount)
				tmpValue = 0;

			if(!bShowUp)
			{
				SetRodObject(Player.Instance().GetRodID(tmpValue), 1);

				// Subtracting 2 steps back past the centre entry from the next one. With 2 rods
				// and SelectRod 0, next is 1 and previous is −1 + 2 = 1, so both neighbours show
				// rod 1 as separate models.
				tmpValue -= 2;

				if(tmpValue < 0)
					tmpValue = rodCount + tmpValue;

				SetRodObject(Player.Instance().GetRodID(tmpValue), 2);
			}
		}
	}

	/// <summary>
	/// Same ring as SetInventoryRodList, except the neighbours are always built when the player has
	/// more than one line.
	/// </summary>
	public void SetInventoryLineList()
	{
		Player	player = Player.Instance();
		int		lineCount = player.GetLineCount();
		int		tmpValue = player.SelectLine;
		
		itemIndex = tmpValue;

		SetLineObject(player.GetLineID(tmpValue), 0);

		if(lineCount > 1)
		{
			tmpValue++;
			if(tmpValue == lineCount)
				tmpValue = 0;
			SetLineObject(player.GetLineID(tmpValue), 1);

			tmpValue -= 2;

			if(tmpValue < 0)
				tmpValue = lineCount + tmpValue;

			SetLineObject(player.GetLineID(tmpValue), 2);
		}
	}

	/// <summary>
	/// Like the line list, but a negative SelectLure is treated as 0. With no lures it only sets
	/// the info texts and returns, so the slots stay as the caller left them; ChangeTab leaves them
	/// null, which makes MoveNext and MovePrev return at once.
	/// </summary>
	public void SetInventoryLureList()
	{
		Player	player = Player.Instance();
		int		lureCount = player.GetLureCount();
		int		tmpValue = player.SelectLure;

		if(tmpValue < 0)
			tmpValue = 0;

		itemIndex = tmpValue;

		if(lureCount == 0)
		{
			frameObject.InfoFrameType(1);
			frameObject.SetTextIndex(3, 1);
			frameObject.SetTextIndex(6, 2);
			return;
		}

		SetLureObject(Player.Instance().GetLureID(tmpValue), 0);
		
		if(lureCount > 1)
		{
			tmpValue++;
			if(tmpValue == lureCount)
				tmpValue = 0;
			SetLureObject(player.GetLureID(tmpValue), 1);
			
			tmpValue -= 2;
			
			if(tmpValue < 0)
				tmpValue = lureCount + tmpValue;
			
			SetLureObject(player.GetLureID(tmpValue), 2);
		}

	}

	/// <summary>
	/// Always centres the player's first item and does not touch itemIndex, which ChangeTab has set
	/// to 0. With more than one item, slot 1 gets item 1 and slot 2 the last item; for example,
	/// with 3 items the IDs at positions 1 and 2.
	/// </summary>
	public void SetInventoryItemList()
	{
		Player	player = Player.Instance();
		int		itemCount = player.GetItemCount();
		
		SetItemObject(player.GetItemID(0), 0); 
		
		if(itemCount > 1)
		{
			SetItemObject(player.GetItemID(1), 1);
			SetItemObject(player.GetItemID(itemCount - 1), 2);
		}
	}

	/// <summary>
	/// The shop always starts at catalogue entry 0, with entry 1 in the next slot, so the catalogue
	/// needs at least two entries. The last entry becomes the previous neighbour unless bShowUp is
	/// set.
	/// </summary>
	public void SetShopRodList(bool bShowUp)
	{
		ObjectSetup	tmpObject = GlobalData.Instance().rodObject;
		int		rodCount = tmpObject.ObjectCount;
		
		for(int i = 0; i < 2; i++)
			SetRodObject(i, i);

		if(!bShowUp)
		{
			SetRodObject(rodCount - 1, 2);
		}
	}

	public void SetShopLineList()
	{
		ObjectSetup	tmpObject = GlobalData.Instance().lineObject;
		int		lineCount = tmpObject.ObjectCount;

		for(int i = 0; i < 2; i++)
			SetLineObject(i, i);
		// Unlike the rod list, the line, lure and item shop lists build the previous neighbour
		// straight away.
		SetLineObject(lineCount - 1, 2);
	}

	public void SetShopLureList()
	{
		ObjectSetup	tmpObject = GlobalData.Instance().lureObject;
		int		lureCount = tmpObject.ObjectCount;
		
		for(int i = 0; i < 2; i++)
			SetLureObject(i, i);
		SetLureObject(lureCount - 1, 2);
	}

	public void SetShopItemList()
	{
		ObjectSetup	tmpObject = GlobalData.Instance().itemObject;
		int		itemCount = tmpObject.ObjectCount;
		
		for(int i = 0; i < 2; i++)
			SetItemObject(i, i);
		SetItemObject(itemCount - 1, 2);
	}

	/// <summary>
	/// Fills the info panel for the rod at index and sets itemCost and bItemDisable. In the shop,
	/// data is read from a temporary catalogue model. In other frames it is the player's rod, and
	/// the price and disabled state depend on the frame: sell price, repair price, or level lock
	/// and icons on the inventory frame.
	/// </summary>
	private void SetRodData(int index)
	{
		RodData		rodData;
		int			showCost = -1;
		bool		bMyEquip = false;
		
		if(frameType == GUIStatusDefine.eGUITrade)
		{
			var	tmpRod = GlobalData.Instance().rodObject.GetObject(index);
			rodData = tmpRod.GetComponent<RodData>();
			Destroy (tmpRod);

			if(Player.Instance().Coins < rodData.coins)
			{
				frameObject.ItemDisable(true, false);
				bItemDisable = true;
			}
			else
			{
				frameObject.ItemDisable(false, false);
				bItemDisable = false;

			}


			// The currency branch decides the final disabled state: the bucks balance when the rod
			// has a bucks price, otherwise the coins balance.
			if(rodData.bucks > 0)
			{
				if(Player.Instance().Bucks < rodData.bucks)
				{
					frameObject.ItemDisable(true, false);
					bItemDisable = true;
				}
				else
				{
					frameObject.ItemDisable(false, false);
					bItemDisable = false;
					
				}
				// Bucks prices are passed to SetItemInfo raised by 10000000, and itemCost strips
				// that again at the end of this method. For example, a price of 25 bucks goes out
				// as 10000025.
				showCost = rodData.bucks + 10000000;
			}
			else
			{
				if(Player.Instance().Coins < rodData.coins)
				{
					frameObject.ItemDisable(true, false);
					bItemDisable = true;
				}
				else
				{
					frameObject.ItemDisable(false, false);
					bItemDisable = false;
				}
				showCost = rodData.coins;
			}

			bMyEquip = false;
		}
		else
		{
			rodData = Player.Instance().GetRodData(index);

			if(frameType == GUIStatusDefine.eGUIHarborOption)
			{
				// Sell price is 40% of the coin price scaled by current over maximum durability,
				// at least 1. For example, 1000 coins at 50/100 gives 1000 × 0.4 × 0.5 = 200.
				showCost = (int)(rodData.coins * 0.4f * (rodData.CurDuration / rodData.CurMaxDuration));
				if(showCost < 1)
					showCost = 1;

				// The equipped rod is disabled here, and SelectItem refuses to sell it.
				if(itemIndex == Player.Instance().SelectRod)
				{
					frameObject.ItemDisable(true, false);
					bItemDisable = true;
				}
				else
				{
					frameObject.ItemDisable(false, false);
					bItemDisable = false;
				}
			}
			else if(frameType == GUIStatusDefine.eGUIHarborCredit)
			{
				// Repair price is coins/50 (integer division) plus 20% of coins times the lost
				// durability over base durability. For example, 1000 coins, max 100, current 60
				// and base 100 give 20 + 1000 × 0.2 × 0.4 = 100.
				showCost = (int)((rodData.coins / 50)
				                 + rodData.coins * 0.2f
				                 * ((rodData.CurMaxDuration - rodData.CurDuration) / rodData.duration));

				// Rods with id above 12, fully repaired rods, and rods the player cannot afford
				// are disabled. The first two also show cost 0, which SelectItem reads as nothing
				// to repair.
				if(rodData.id > 12 || Player.Instance().Coins < showCost
				   || rodData.CurMaxDuration == rodData.CurDuration)
				{
					frameObject.ItemDisable(true, false);
					bItemDisable = true;

					if(rodData.id > 12 || rodData.CurMaxDuration == rodData.CurDuration)
						showCost = 0;
				}
				else
				{
					frameObject.ItemDisable(false, false);
					bItemDisable = false;
				}
			}
			else if(frameType == GUIStatusDefine.eGUIInfo)
			{
				// A rod ranked above the player's level is locked (second ItemDisable flag true)
				// with no icons. Otherwise the repair icon shows when durability is below base,
				// and the upgrade icon while UpgradeLevel is under 5.
				if(Player.Instance().Level < rodData.rank)
				{
					frameObject.ItemDisable(true, true);
					bItemDisable = true;
					frameObject.ShowRepairIcon(false);
					frameObject.ShowUpgradeIcon(false);
				}
				else
				{
					frameObject.ItemDisable(false, false);
					bItemDisable = false;

					if(rodData.CurDuration < rodData.duration)
						frameObject.ShowRepairIcon(true);
					else
						frameObject.ShowRepairIcon(false);

					if(rodData.UpgradeLevel < 5)
						frameObject.ShowUpgradeIcon(true);
					else
						frameObject.ShowUpgradeIcon(false);
				}
			}

			if(itemIndex == Player.Instance().SelectRod)
				bMyEquip = true;
			else 
				bMyEquip = false;
		}
		
		// Category 0 is rods in itemName; lines use 1, lures 2 and items 3.
		itemName.SetActiveName(0, rodData.id);

		frameObject.SetItemInfo(rodData.rodname, rodData.power.ToString(), ((int)rodData.CurDuration).ToString(), null, showCost, rodData.rank, bMyEquip);
		// Example: a displayed 10000025 leaves itemCost = 25, the amount PopupClose and the
		// quantity picker charge against.
		itemCost = showCost;
		
		if(itemCost > 10000000)
			itemCost -= 10000000;

	}

	/// <summary>
	/// Same structure as SetRodData for lines, using tension and length in place of power and
	/// durability.
	/// </summary>
	private void SetLineData(int index)
	{
		LineData	lineData;
		int			showCost = -1;
		bool		bMyEquip = false;
		
		if(frameType == GUIStatusDefine.eGUITrade)
		{
			var	tmpLine = GlobalData.Instance().lineObject.GetObject(index);
			lineData = tmpLine.GetComponent<LineData>();
			Destroy(tmpLine);

			if(lineData.bucks > 0)
			{
				if(Player.Instance().Bucks < lineData.bucks)
				{
					frameObject.ItemDisable(true, false);
					bItemDisable = true;
				}
				else
				{
					frameObject.ItemDisable(false, false);
					bItemDisable = false;
					
				}
				showCost = lineData.bucks + 10000000;
			}
			else
			{
				if(Player.Instance().Coins < lineData.coins)
				{
					frameObject.ItemDisable(true, false);
					bItemDisable = true;
				}
				else
				{
					frameObject.ItemDisable(false, false);
					bItemDisable = false;
				}
				showCost = lineData.coins;
			}

			bMyEquip = false;
		}
		else
		{
			lineData = Player.Instance().GetLineData(index);

			if(frameType == GUIStatusDefine.eGUIHarborOption)
			{
				// Sell price is 40% of the coin price scaled by current over maximum length, at
				// least 1.
				showCost = (int)(lineData.coins * 0.4f * (lineData.CurLength / lineData.CurMaxLength));
				if(showCost < 1)
					showCost = 1;

				if(itemIndex == Player.Instance().SelectLine)
				{
					frameObject.ItemDisable(true, false);
					bItemDisable = true;
				}
				else
				{
					frameObject.ItemDisable(false, false);
					bItemDisable = false;
				}
			}
			else if(frameType == GUIStatusDefine.eGUIHarborCredit)
			{
				// Repair price is coins/30 (integer division) plus 10% of coins times the lost
				// length over base length. For example, 900 coins, max 200, current 100 and base
				// 200 give 30 + 90 × 0.5 = 75.
				showCost = (int)((lineData.coins / 30)
				                 + lineData.coins * 0.1f
				                 * ((lineData.CurMaxLength - lineData.CurLength) / lineData.length));

				// Lines with id above 14, full lines, and unaffordable lines are disabled; the
				// first two show cost 0.
				if(lineData.id > 14 || Player.Instance().Coins < showCost
				   || lineData.CurMaxLength == lineData.CurLength)
				{
					frameObject.ItemDisable(true, false);
					bItemDisable = true;

					if(lineData.id > 14 || lineData.CurMaxLength == lineData.CurLength)
						showCost = 0;
				}
				else
				{
					frameObject.ItemDisable(false, false);
					bItemDisable = false;
				}
			}
			else if(frameType == GUIStatusDefine.eGUIInfo)
			{
				if(Player.Instance().Level < lineData.rank)
				{
					frameObject.ItemDisable(true, true);
					bItemDisable = true;
					frameObject.ShowRepairIcon(false);
					frameObject.ShowUpgradeIcon(false);
				}
				else
				{
					frameObject.ItemDisable(false, false);
					bItemDisable = false;

					if(lineData.CurLength < lineData.length)
						frameObject.ShowRepairIcon(true);
					else
						frameObject.ShowRepairIcon(false);

					if(lineData.UpgradeLevel < 5)
						frameObject.ShowUpgradeIcon(true);
					else
						frameObject.ShowUpgradeIcon(false);
				}
			}

			if(itemIndex == Player.Instance().SelectLine)
				bMyEquip = true;
			else 
				bMyEquip = false;
		}

		itemName.SetActiveName(1, lineData.id);

		frameObject.SetItemInfo(lineData.linename, lineData.tension.ToString(), lineData.CurLength.ToString(), null, showCost, lineData.rank, bMyEquip);
		itemCost = showCost;

		if(itemCost > 10000000)
			itemCost -= 10000000;
	}

	/// <summary>
	/// Fills the info panel for the lure at index. Lures have no repair or upgrade, and their extra
	/// info is a range of rank letters built from fishLevelPercent.
	/// </summary>
	private void SetLureData(int index)
	{
		string[]	rank = new string[] {"E", "D", "C", "B", "A", "S", "SS"};

		LureData		lureData;
		int				showCost = -1;
		bool			bMyEquip = false;

		if(frameType == GUIStatusDefine.eGUITrade)
		{
			var	tmpLure = GlobalData.Instance().lureObject.GetObject(index);
			lureData = tmpLure.GetComponent<LureData>();
			Destroy (tmpLure);

			if(lureData.bucks > 0)
			{
				if(Player.Instance().Bucks < lureData.bucks)
				{
					frameObject.ItemDisable(true, false);
					bItemDisable = true;
				}
				else
				{
					frameObject.ItemDisable(false, false);
					bItemDisable = false;
					
				}
				showCost = lureData.bucks + 10000000;
			}
			else
			{
				if(Player.Instance().Coins < lureData.coins)
				{
					frameObject.ItemDisable(true, false);
					bItemDisable = true;
				}
				else
				{
					frameObject.ItemDisable(false, false);
					bItemDisable = false;
				}
				showCost = lureData.coins;
			}

			// Shop lures always display a quantity of 99.
			lureData.Quantity = 99;
			bMyEquip = false;
		}
		else {
			// With no lures it clears the info panel and returns before itemCost is updated, so
			// itemCost keeps the previous entry's value.
			if(Player.Instance().GetLureCount() == 0)
			{
				frameObject.ItemDisable(true, false);
				bItemDisable = true;
				itemName.DisableActive();
				frameObject.SetItemInfo(string.Empty, string.Empty, "0", null,  -1, -1, false);
				return;
			}

			lureData = Player.Instance().GetLureData(index);

			if(frameType == GUIStatusDefine.eGUIHarborOption)
			{
				// A lure sells for 40% of its coin price per unit, raised to 1 only for lures that
				// have a price. For example, 2 coins gives 0.8, truncated to 0 and raised to 1,
				// while a 0-coin lure stays at 0.
				showCost = (int)(lureData.coins * 0.4f);

				if(showCost < 1 && lureData.coins > 0)
					showCost = 1;

				if(Player.Instance().GetLureCount() == 0)
				{
					frameObject.ItemDisable(true, false);
					bItemDisable = true;
				}
				else
				{
					frameObject.ItemDisable(false, false);
					bItemDisable = false;
				}
			}
			else if(frameType == GUIStatusDefine.eGUIInfo)
			{
				// A lure whose level is above the player's level is locked on the inventory frame.
				if(Player.Instance().Level < lureData.level)
				{
					frameObject.ItemDisable(true, true);
					bItemDisable = true;
				}
				else
				{
					frameObject.ItemDisable(false, false);
					bItemDisable = false;
				}
			}
			
			if(itemIndex == Player.Instance().SelectLure)
				bMyEquip = true;
			else 
				bMyEquip = false;
		}

		// The range starts at E and ends at the letter for the last positive entry counted from
		// index 1. For example, fishLevelPercent {40, 30, 20, 0} stops at index 3, giving rank[2]
		// and so "E-C".
		string		subinfo = string.Empty;
		int[]		levelPercent = lureData.fishLevelPercent;

		subinfo += rank[0];
		int		end = 1;
		for(; end < levelPercent.Length; end++)
		{
			if(levelPercent[end] <= 0)
				break;
		}
		subinfo += "-" + rank[end - 1];

		itemName.SetActiveName(2, lureData.id);

		frameObject.SetItemInfo(lureData.lurename, null, lureData.Quantity.ToString(), subinfo, showCost, lureData.level, bMyEquip);
		itemCost = showCost;

		if(itemCost > 10000000)
			itemCost -= 10000000;
	}

	/// <summary>
	/// Fills the info panel for the item at index. Item id 3 has a level-based price and
	/// description, ids above 10 get a use count, and in inventory frames no item is disabled.
	/// </summary>
	private void SetItemData(int index)
	{
		ItemData	itemData;
		int			showCost = -1;

		if(frameType == GUIStatusDefine.eGUITrade)
		{
			var		tmpItem = GlobalData.Instance().itemObject.GetObject(index);
			itemData = tmpItem.GetComponent<ItemData>();
			Destroy (tmpItem);

			// Items with no coin price are bought with bucks.
			if(itemData.coins == 0)
			{
				if(Player.Instance().Bucks < itemData.bucks)
				{
					frameObject.ItemDisable(true, false);
					bItemDisable = true;
				}
				else
				{
					frameObject.ItemDisable(false, false);
					bItemDisable = false;
				}

				// Item id 3 is priced by the next tank level, levelCost[tankLevel + 1], while
				// tankLevel is under 4. At 4 it shows levelCost[4] and is always disabled.
				if(itemData.id == 3)
				{
					int	tankLevel = Player.Instance().fishTankLevel;

					if(tankLevel < 4)
					{
						itemData.bucks = itemData.levelCost[tankLevel + 1];

						if(Player.Instance().Bucks < itemData.bucks)
						{
							frameObject.ItemDisable(true, false);
							bItemDisable = true;
						}
						else
						{
							frameObject.ItemDisable(false, false);
							bItemDisable = false;
						}
					}
					else
					{
						itemData.bucks = itemData.levelCost[4];
						if(!bItemDisable)
						{
							frameObject.ItemDisable(true, false);
							bItemDisable = true;
						}

					}
				}

				showCost = itemData.bucks + 10000000;
			}
			else
			{
				if(Player.Instance().Coins < itemData.coins)
				{
					frameObject.ItemDisable(true, false);
					bItemDisable = true;
				}
				else
				{
					frameObject.ItemDisable(false, false);
					bItemDisable = false;
				}
				showCost = itemData.coins;
			}
			itemData.Quantity = 99;
		}
		else
		{
			frameObject.ItemDisable(false, false);
			bItemDisable = false;
			itemData = Player.Instance().GetItemData(index);
		}

		string		subinfo = itemData.ItemInfo;
		// Long descriptions get a line break: English text longer than 20 characters breaks at 19,
		// and other text longer than 16 breaks at 15.
		if(GlobalData.Instance().Language == (int)GlobalData.LANGUAGE.ENGLISH)
		{
			if(subinfo.Length > 20)
				subinfo = subinfo.Insert(19, "\n");
		}
		else
		{
			if(subinfo != null && subinfo.Length > 16)
				subinfo = subinfo.Insert(15, "\n");
		}

		if(itemData.id == 3)
		{
			int		tankLevel = Player.Instance().fishTankLevel;
			int		levelValue;

			// The shop shows the level being bought, tankLevel + 2, unless the tank is maxed; the
			// inventory shows the current level, tankLevel + 1. For example, tankLevel 1 in the
			// shop gives "Lv 3", prefix "20 " and grade rank[2], "A".
			if(frameType == GUIStatusDefine.eGUITrade)
			{
				if(tankLevel < 4)
					levelValue = tankLevel + 2;
				else 
					levelValue = tankLevel + 1;
			}
			else 
			{
				levelValue = tankLevel + 1;
			}
			
			string		levelText = "Lv " + levelValue;

			if(levelText == "Lv 1")
			{
				subinfo = "10 " + subinfo;
			}
			else if(levelText == "Lv 2")
			{
				subinfo = "15 " + subinfo;
			}
			else if(levelText == "Lv 3")
			{
				subinfo = "20 " + subinfo;
			}
			else if(levelText == "Lv 4")
			{
				subinfo = "25 " + subinfo;
			}
			else if(levelText == "Lv 5")
			{
				subinfo = "30 " + subinfo;
			}
			
			// Appends the grade label in English, or in the other language otherwise.
			if(GlobalData.Instance().Language == (int)GlobalData.LANGUAGE.ENGLISH)
				subinfo += "\nRestriction Grade ";
			else 
				subinfo += "\n제한등급 ";
			string[]	rank = new string[] {"D", "B", "A", "S", "SS"};
			subinfo += rank[levelValue - 1];
			
			frameObject.SetTextIndex(-1, 2);
			frameObject.SetItemInfo(itemData.itemname, null, levelText, subinfo, showCost, -1, false);

			// The name shown is the next tank's (14 + tankLevel) in the shop and the current one's
			// (13 + tankLevel) in the inventory. For example, tankLevel 2 shows name 16 in the
			// shop and 15 in the inventory; tankLevel 0 in the inventory falls back to the item's
			// own id.
			if(frameType == GUIStatusDefine.eGUITrade)
			{
				if(tankLevel < 4)
					itemName.SetActiveName(3, (14 + tankLevel));
				else if(tankLevel > 0)
					itemName.SetActiveName(3, (13 + tankLevel));
				else
					itemName.SetActiveName(3, itemData.id);
			}
			else
			{
				if(tankLevel > 0)
					itemName.SetActiveName(3, (13 + tankLevel));
				else
					itemName.SetActiveName(3, itemData.id);
			}
		}

		else if(itemData.id > 10)
		{
			// In the shop, ids 11 to 13 append a use count of 30, 50 or 100 (indexed by id − 11).
			// In the inventory they all share name 18.
			if(frameType == GUIStatusDefine.eGUITrade)
			{
				int [] lotteryCount = new int[] {30, 50, 100};

				if(GlobalData.Instance().Language == (int)GlobalData.LANGUAGE.ENGLISH)
					subinfo += "\n" + lotteryCount[itemData.id - 11] + " times can use";
				else
					subinfo += "\n" + lotteryCount[itemData.id - 11] + "회 이용 가능";
				itemName.SetActiveName(3, itemData.id);
			}
			else
			{
				itemName.SetActiveName(3, 18);	
			}
			frameObject.SetItemInfo(itemData.itemname, null, itemData.Quantity.ToString(), subinfo,  showCost, -1, false);
		}
		else
		{
			frameObject.SetItemInfo(itemData.itemname, null, itemData.Quantity.ToString(), subinfo,  showCost, -1, false);
			itemName.SetActiveName(3, itemData.id);
		}
		itemCost = showCost;
		if(itemCost > 10000000)
			itemCost -= 10000000;

	}

	/// <summary>
	/// Starts a forward step. It needs a next model, settles any running slide, advances itemIndex
	/// with wrap, snaps slot 0 to the centre transform and updates the info panel. It then destroys
	/// the old previous model and sets moveNext so that Update animates the slide.
	/// </summary>
	private void MoveNext()
	{
		if(uiObject[1] == null)
			return;

		// MoveStop must run before itemIndex changes, because it loads the neighbour for the index
		// the cut-short slide was heading to.
		MoveStop();

		if(movePrev)
			movePrev = false;

		uiObject[1].SetActive(true);

		itemIndex++;

		if(selectTab == 0)
		{
			int			rodCount;
			if(frameType == GUIStatusDefine.eGUITrade)
				rodCount = GlobalData.Instance().rodObject.ObjectCount;
			else 
				rodCount = Player.Instance().GetRodCount();

			if(itemIndex >= rodCount)
				itemIndex = 0;
			// Reparenting to the slot transform takes the model off objRoot, so it stops spinning
			// while it slides away.
			uiObject[0].transform.parent = rodPos[0];
			uiObject[0].transform.position = rodPos[0].position;
			uiObject[0].transform.rotation = rodPos[0].rotation;
			SetRodData(itemIndex);
		}
		else if(selectTab == 1)
		{
			int			itemCount;
			if(frameType == GUIStatusDefine.eGUITrade)
				itemCount = GlobalData.Instance().lineObject.ObjectCount;
			else 
				itemCount = Player.Instance().GetLineCount();
			
			if(itemIndex >= itemCount)
				itemIndex = 0;
			uiObject[0].transform.parent = linePos[0];
			uiObject[0].transform.position = linePos[0].position;
			uiObject[0].transform.rotation = linePos[0].rotation;
			SetLineData(itemIndex);
		}
		else if(selectTab == 2)
		{
			int			lureCount;
			if(frameType == GUIStatusDefine.eGUITrade)
				lureCount = GlobalData.Instance().lureObject.ObjectCount;
			else 
				lureCount = Player.Instance().GetLureCount();
			
			if(itemIndex >= lureCount)
				itemIndex = 0;
			uiObject[0].transform.parent = lurePos[0];
			uiObject[0].transform.position = lurePos[0].position;
			uiObject[0].transform.rotation = lurePos[0].rotation;
			// Lure models are reset to unit scale as they leave the centre.
			uiObject[0].transform.localScale = Vector3.one;
			SetLureData(itemIndex);
		}
		else if(selectTab == 3)
		{
			int			itemCount;
			if(frameType == GUIStatusDefine.eGUITrade)
				itemCount = GlobalData.Instance().itemObject.ObjectCount;
			else 
				itemCount = Player.Instance().GetItemCount();
			
			if(itemIndex >= itemCount)
				itemIndex = 0;
			uiObject[0].transform.parent = itemPos[0];
			uiObject[0].transform.position = itemPos[0].position;
			itemRot[0] = uiObject[0].transform.rotation;
			SetItemData(itemIndex);
		}

		// The previous model is about to be replaced by the outgoing centre model, so it is
		// destroyed here.
		if(uiObject[2] != null)
		{
			Destroy(uiObject[2]);
		}

		moveNext = true;
		audio.clip = soundEffect[(int)_Effect.snd_Item_Move];
		audio.volume = GlobalData.Instance().option.soundVolume;
		audio.Play ();
	}

	/// <summary>
	/// Mirror of MoveNext: needs a previous model, steps itemIndex back with wrap to the last
	/// entry, and destroys the next model, which the outgoing centre replaces.
	/// </summary>
	private void MovePrev()
	{
		if(uiObject[2] == null)
			return;

		MoveStop();
		
		if(moveNext)
			moveNext = false;

		uiObject[2].SetActive(true);
		
		itemIndex--;
		
		if(selectTab == 0)
		{
			int			rodCount;
			if(frameType == GUIStatusDefine.eGUITrade)
				rodCount = GlobalData.Instance().rodObject.ObjectCount;
			else 
				rodCount = Player.Instance().GetRodCount();

			if(itemIndex < 0)
				itemIndex = rodCount - 1;
			uiObject[0].transform.parent = rodPos[0];
			uiObject[0].transform.position = rodPos[0].position;
			uiObject[0].transform.rotation = rodPos[0].rotation;
			SetRodData(itemIndex);
		}
		else if(selectTab == 1)
		{
			int			itemCount;
			if(frameType == GUIStatusDefine.eGUITrade)
				itemCount = GlobalData.Instance().lineObject.ObjectCount;
			else 
				itemCount = Player.Instance().GetLineCount();
			
			if(itemIndex < 0)
				itemIndex = itemCount - 1;
			uiObject[0].transform.parent = linePos[0];
			uiObject[0].transform.position = linePos[0].position;
			uiObject[0].transform.rotation = linePos[0].rotation;
			SetLineData(itemIndex);
		}
		else if(selectTab == 2)
		{
			int			lureCount;
			if(frameType == GUIStatusDefine.eGUITrade)
				lureCount = GlobalData.Instance().lureObject.ObjectCount;
			else 
				lureCount = Player.Instance().GetLureCount();
			
			if(itemIndex < 0)
				itemIndex = lureCount - 1;
			uiObject[0].transform.parent = lurePos[0];
			uiObject[0].transform.position = lurePos[0].position;
			uiObject[0].transform.rotation = lurePos[0].rotation;
			uiObject[0].transform.localScale = Vector3.one;
			SetLureData(itemIndex);
		}
		else if(selectTab == 3)
		{
			int			itemCount;
			if(frameType == GUIStatusDefine.eGUITrade)
				itemCount = GlobalData.Instance().itemObject.ObjectCount;
			else 
				itemCount = Player.Instance().GetItemCount();

			if(itemIndex < 0)
				itemIndex = itemCount - 1;
			uiObject[0].transform.parent = itemPos[0];
			uiObject[0].transform.position = itemPos[0].position;
			itemRot[0] = uiObject[0].transform.rotation;
			SetItemData(itemIndex);
		}

		if(uiObject[1] != null)
		{
			Destroy(uiObject[1]);
		}

		movePrev = true;
		audio.clip = soundEffect[(int)_Effect.snd_Item_Move];
		audio.volume = GlobalData.Instance().option.soundVolume;
		audio.Play ();
	}

	/// <summary>
	/// Finishes a slide that is cut short. Both moving models jump to their end positions, the slot
	/// references rotate as SetNextObjectReset or SetPrevObjectReset would, and the new neighbour
	/// is loaded. The velocities are zeroed, but moveNext and movePrev are left for the caller to
	/// clear.
	/// </summary>
	private void MoveStop()
	{
		if(moveNext)
		{
			if(selectTab == 0)
			{
				uiObject[0].transform.position = rodPos[2].position;
				uiObject[1].transform.position = rodPos[0].position;
				
				uiObject[2] = uiObject[0];
				uiObject[0] = uiObject[1];
				uiObject[0].transform.parent = objRoot;
				
				if(frameType == GUIStatusDefine.eGUITrade)
				{
					if((itemIndex + 1) < GlobalData.Instance().rodObject.ObjectCount)
						SetRodObject(itemIndex + 1, 1);
					else 
						SetRodObject(0, 1);
				}
				else
				{
					if((itemIndex + 1) < Player.Instance().GetRodCount())
						SetRodObject(Player.Instance().GetRodID(itemIndex + 1), 1);
					else 
						SetRodObject(Player.Instance().GetRodID(0), 1);
				}
			}
			else if(selectTab == 1)
			{
				uiObject[0].transform.position = linePos[2].position;
				uiObject[1].transform.position = linePos[0].position;
				
				uiObject[2] = uiObject[0];
				uiObject[0] = uiObject[1];
				uiObject[0].transform.parent = objRoot;
				
				if(frameType == GUIStatusDefine.eGUITrade)
				{
					if((itemIndex + 1) < lineObject.ObjectCount)
						SetLineObject(itemIndex + 1, 1);
					else 
						SetLineObject(0, 1);
				}
				else
				{
					if((itemIndex + 1) < Player.Instance().GetLineCount())
						SetLineObject(Player.Instance().GetLineID(itemIndex + 1), 1);
					else 
						SetLineObject(Player.Instance().GetLineID(0), 1);
				}
			}
			else if(selectTab == 2)
			{
				uiObject[0].transform.position = lurePos[2].position;
				uiObject[1].transform.position = lurePos[0].position;
				
				uiObject[2] = uiObject[0];
				uiObject[0] = uiObject[1];
				uiObject[0].transform.parent = objRoot;
				
				if(frameType == GUIStatusDefine.eGUITrade)
				{
					if((itemIndex + 1) < GlobalData.Instance().lureObject.ObjectCount)
						SetLureObject(itemIndex + 1, 1);
					else 
						SetLureObject(0, 1);
				}
				else
				{
					if((itemIndex + 1) < Player.Instance().GetLureCount())
						SetLureObject(Player.Instance().GetLureID(itemIndex + 1), 1);
					else 
						SetLureObject(Player.Instance().GetLureID(0), 1);
					
				}
			}
			else if(selectTab == 3)
			{
				uiObject[0].transform.position = itemPos[2].position;
				uiObject[1].transform.position = itemPos[0].position;
				
				uiObject[2] = uiObject[0];
				uiObject[0] = uiObject[1];
				uiObject[0].transform.parent = objRoot;
				
				itemRot[2] = uiObject[2].transform.rotation;
				itemRot[0] = uiObject[0].transform.rotation;

				if(frameType == GUIStatusDefine.eGUITrade)
				{
					if((itemIndex + 1) < itemObject.ObjectCount)
						SetItemObject(itemIndex + 1, 1);
					else 
						SetItemObject(0, 1);
				}
				else
				{
					if((itemIndex + 1) < Player.Instance().GetItemCount())
						SetItemObject(Player.Instance().GetItemID(itemIndex + 1), 1);
					else 
						SetItemObject(Player.Instance().GetItemID(0), 1);
				}
			}
		}
		
		if(movePrev)
		{
			if(selectTab == 0)
			{
				uiObject[0].transform.position = rodPos[1].position;
				uiObject[2].transform.position = rodPos[0].position;
				
				uiObject[1] = uiObject[0];
				uiObject[0] = uiObject[2];
				uiObject[0].transform.parent = objRoot;
				
				if(frameType == GUIStatusDefine.eGUITrade)
				{
					if((itemIndex - 1) >= 0)
						SetRodObject(itemIndex - 1, 2);
					else 
						SetRodObject(GlobalData.Instance().rodObject.ObjectCount - 1, 2);
				}
				else
				{
					if((itemIndex - 1) >= 0)
						SetRodObject(Player.Instance().GetRodID(itemIndex - 1), 2);
					else 
						SetRodObject(Player.Instance().GetRodID(Player.Instance().GetRodCount() - 1), 2);
				}
			}
			else if(selectTab == 1)
			{
				uiObject[0].transform.position = linePos[1].position;
				uiObject[2].transform.position = linePos[0].position;
				
				uiObject[1] = uiObject[0];
				uiObject[0] = uiObject[2];
				uiObject[0].transform.parent = objRoot;
				
				if(frameType == GUIStatusDefine.eGUITrade)
				{
					if((itemIndex - 1) >= 0)
						SetLineObject(itemIndex - 1, 2);
					else 
						SetLineObject(lineObject.ObjectCount - 1, 2);
				}
				else
				{
					if((itemIndex - 1) >= 0)
						SetLineObject(Player.Instance().GetLineID(itemIndex - 1), 2);
					else 
						SetLineObject(Player.Instance().GetLineID(Player.Instance().GetLineCount() - 1), 2);
				}
			}
			else if(selectTab == 2)
			{
				uiObject[0].transform.position = lurePos[1].position;
				uiObject[2].transform.position = lurePos[0].position;
				
				uiObject[1] = uiObject[0];
				uiObject[0] = uiObject[2];
				uiObject[0].transform.parent = objRoot;
				
				if(frameType == GUIStatusDefine.eGUITrade)
				{
					if((itemIndex - 1) >= 0)
						SetLureObject(itemIndex - 1, 2);
					else 
						SetLureObject(GlobalData.Instance().lureObject.ObjectCount - 1, 2);
				}
				else
				{
					if((itemIndex - 1) >= 0)
						SetLureObject(Player.Instance().GetLureID(itemIndex - 1), 2);
					else 
						SetLureObject(Player.Instance().GetLureID(Player.Instance().GetLureCount() - 1), 2);
				}
			}
			else if(selectTab == 3)
			{
				uiObject[0].transform.position = itemPos[1].position;
				uiObject[2].transform.position = itemPos[0].position;
				
				uiObject[1] = uiObject[0];
				uiObject[0] = uiObject[2];
				uiObject[0].transform.parent = objRoot;
				
				itemRot[1] = uiObject[1].transform.rotation;
				itemRot[0] = uiObject[0].transform.rotation;

				if(frameType == GUIStatusDefine.eGUITrade)
				{
					if((itemIndex - 1) >= 0)
						SetItemObject(itemIndex - 1, 2);
					else 
						SetItemObject(itemObject.ObjectCount - 1, 2);
				}
				else
				{
					if((itemIndex - 1) >= 0)
						SetItemObject(Player.Instance().GetItemID(itemIndex - 1), 2);
					else 
						SetItemObject(Player.Instance().GetItemID(Player.Instance().GetItemCount() - 1), 2);
				}
			}
		}

		vel1 = 0.0f;
		vel2 = 0.0f;
	}

	/// <summary>
	/// Acts on a tap on the centre model. Frames up to eGUIInfo equip the entry or, for a locked
	/// entry or item id 7, open a popup. Shop and harbor frames open a confirmation popup that
	/// PopupClose carries out. It does nothing during a balance count.
	/// </summary>
	private void SelectItem()
	{
		if(bCoinCount)
			return;

		if(frameType <= GUIStatusDefine.eGUIInfo)
		{
			if(bItemDisable)
			{
				// With no lures, a disabled lure tab has nothing to unlock, so no popup opens.
				if(selectTab == 2)
					if(Player.Instance().GetLureCount() <= 0)
						return;
			
				
				GameObject Popup = Instantiate (popupPrefab) as GameObject;
				popupMsg = Popup.transform.GetChild(0).GetComponent<UIPopupMessage>();
				popupMsg.CreatePopup(1);
				popupMsg.PopupMessage (44, new Vector3(0.0f, -13.0f, -10.0f));
				popupMsg.PopupButton (1);
				bPopup = true;
				
				return;
			}
			
			
			// Equipping stores the carousel position, not an ID, in the player's Select* fields,
			// which the inventory list setters read back as positions.
			if(selectTab == 0)
			{
				Player.Instance().SelectRod = itemIndex;
				frameObject.SetEquipItem();
			}
			else if(selectTab == 1)
			{
				Player.Instance().SelectLine = itemIndex;
				frameObject.SetEquipItem();
			}
			else if(selectTab == 2)
			{
				Player.Instance().SelectLure = itemIndex;
				frameObject.SetEquipItem();
			}
			else 
			{
				selectItemId = Player.Instance().GetItemID(itemIndex);

				// Only item id 7 can be used from the inventory. The popup offers only Yes when
				// PreGameStatus is 1 or UsePeromon is already set, and PopupClose then does
				// nothing for those cases.
				if(selectItemId != 7)
					return;

				GameObject		popupObj = Instantiate(popupPrefab) as GameObject;
				popupMsg = popupObj.transform.GetChild(0).GetComponent<UIPopupMessage>();

				if(GlobalData.Instance().PreGameStatus == 1)
				{
					popupMsg.CreatePopup(1);
					popupMsg.PopupMessage(35, new Vector3(0.0f, 0.0f, -10.0f));
					popupMsg.PopupButton(UIPopupMessage.btnYes);
					bPopup = true;
				}
				else
				{
					popupMsg.CreatePopup(1);
					if(GameData.Instance().UsePeromon)
					{
						popupMsg.PopupMessage(37, new Vector3(0.0f, 0.0f, -10.0f));
						popupMsg.PopupButton(UIPopupMessage.btnYes);
					}
					else
					{
						popupMsg.PopupMessage(36, new Vector3(0.0f, 0.0f, -10.0f));
						popupMsg.PopupButton(UIPopupMessage.btnYesNo);
					}
					bPopup = true;
				}
			}
			// The equip sound also plays after the item popup opens.
			audio.clip = soundEffect[(int)_Effect.snd_Equip];
			audio.volume = GlobalData.Instance().option.soundVolume;
			audio.Play ();
		}
		else
		{

			if(bItemDisable)
				return;

			if(frameType == GUIStatusDefine.eGUIHarborOption)
			{
				if(bCoinCount)
					return;

				// The equipped rod or line cannot be sold; for lures the equipped one can still be
				// chosen.
				if(selectTab == 0)
				{
					if(itemIndex == Player.Instance().SelectRod)
						return;
				}
				else if(selectTab == 1)
				{
					if(itemIndex == Player.Instance().SelectLine)
						return;
				}
			}
			else if(frameType == GUIStatusDefine.eGUIHarborCredit)
			{
				if(bCoinCount)
					return;
				
				// A repair cost of 0 marks a rod or line that SetRodData or SetLineData found
				// unrepairable or already full.
				if(itemCost == 0)
					return;
			}
			else
			{
				if(bCoinCount)
					return;

				if(selectTab == 3)
				{
					// selectItemId is read from a temporary catalogue object at itemIndex so the
					// popup choice and the quantity picker know which item is on offer.
					var	tmpItem = GlobalData.Instance().itemObject.GetObject(itemIndex);
					var	item = tmpItem.GetComponent<ItemData>();
					Destroy(tmpItem);
					selectItemId = item.id;
				}
				
			}

	
			GameObject	popupObject = Instantiate(popupPrefab) as GameObject;
			popupMsg = popupObject.transform.GetChild(0).GetComponent<UIPopupMessage>();

			if(frameType == GUIStatusDefine.eGUITrade)
			{
				if(selectTab == 2 || selectTab == 3)
				{
					popupMsg.CreatePopup(2);
					// Lures, and items with id below 3 or equal to 7, get a quantity picker
					// starting at 1; other items are bought one at a time.
					if(selectTab != 3 || selectItemId < 3 || selectItemId == 7)
					{
						popupMsg.CreateQuantity();
						popupMsg.SetDigitNumber(1);
						popupMsg.PopupMessage(38, new Vector3(0.5f, 0.5f, -10.0f));
						quantity = 1;

						popupMsg.PopupMessage (30, new Vector3(0.5f, 0.5f, -10.0f));
					}
					else
					{
						popupMsg.PopupMessage (30, new Vector3(0.5f, 0.5f, -10.0f));
					}
				}
				else 
				{					
					popupMsg.CreatePopup(1);
					popupMsg.PopupMessage (30, new Vector3(0.5f, 0.5f, -10.0f));
				}
				popupMsg.PopupButton (1);
			}
			else if(frameType == GUIStatusDefine.eGUIHarborOption)
			{
				if(selectTab == 2)
				{
					popupMsg.CreatePopup(2);

					popupMsg.CreateQuantity();
					popupMsg.SetDigitNumber(1);
					popupMsg.PopupMessage(39, new Vector3(0.5f, 0.5f, -10.0f));			
					quantity = 1;
				}
				else 
				{
					popupMsg.CreatePopup(1);
					popupMsg.PopupMessage (31, new Vector3(0.0f, 0.0f, -10.0f));
				}

				popupMsg.PopupButton (1);
			}
			else if(frameType == GUIStatusDefine.eGUIHarborCredit)
			{
				popupMsg.CreatePopup(0);
				popupMsg.PopupMessage (9, new Vector3 (0.0f, -56.48f, -10.0f));
				// The credit popup shows current and maximum durability for rods, or current and
				// maximum length for lines.
				if(selectTab == 0)
				{
					RodData		rodData = Player.Instance().GetRodData(itemIndex);
					string	subinfo = "Durability " + (int)rodData.CurDuration + " (" +  rodData.CurMaxDuration + ")";
					popupMsg.PopupMessage01 (subinfo, new Vector3(0.0f, 4.52f, -10.0f), Color.black);
				}
				else
				{
					LineData		lineData = Player.Instance().GetLineData(itemIndex);
					string	subinfo = "Distance " + (int)lineData.CurLength + " (" +  lineData.CurMaxLength + ")";
					popupMsg.PopupMessage01 (subinfo, new Vector3(0.0f, 4.52f, -10.0f), Color.black);
				}

				popupMsg.PopupButton (1);
			}
			
			bPopup = true;
		}
	}

	/// <summary>
	/// Fills the player-info panel from the equipped rod and line and the balances. Coins are
	/// shortened only above 999999 (for example, 2500000 becomes "2M"), while bucks also use "k"
	/// above 9999.
	/// </summary>
	private void SetPlayerStat()
	{
		Player		player = Player.Instance();

		string		power = player.GetSelectRodData().power.ToString();
		string		rodDurability = ((int)player.GetSelectRodData().CurDuration).ToString();
		string		tension = player.GetSelectLineData().tension.ToString();
		string		lineLength = player.GetSelectLineData().CurLength.ToString();

		string		bucks = player.Bucks.ToString();
		string		coin = player.Coins.ToString();

		if(Player.Instance().Coins > 999999)
		{
			coin = (Player.Instance().Coins / 1000000) + "M";
		}

		if(Player.Instance().Bucks > 999999)
		{
			bucks = (Player.Instance().Bucks / 1000000) + "M";
		}
		else if(Player.Instance().Bucks > 9999)
		{
			bucks = (Player.Instance().Bucks / 1000) + "k";
		}

		frameStatOption.SetText(player.CallName, power, rodDurability, tension, lineLength, bucks, coin);

		frameStatOption.SetLevelIcon(player.Level);
		frameStatOption.SetExpGauge(player.ExpPoint, player.NextExpPoint);

	}

	/// <summary>
	/// Carries out the confirmed popup. stat 2 is treated as cancel: it clears any repair or
	/// upgrade choice and plays the cancel sound. The not-enough-bucks popup is only dismissed.
	/// Otherwise the action depends on the frame and tab, and the method ends by saving; paths that
	/// return early skip that save.
	/// </summary>
	private void PopupClose (int stat)
	{
		if(stat == 2)
		{
			if(bSelectRepair)
				bSelectRepair = false;
			if(bSelectUpgrade)
				bSelectUpgrade = false;

			audio.clip = soundEffect[(int)_Effect.snd_Button_Cancel];
			audio.volume = GlobalData.Instance().option.soundVolume;
			audio.Play ();
			return;
		}
		
		if(bNobucks)
		{
			bNobucks = false;
			return;
		}
		

		// Defaults to counting coins; the branches below set bucksCount for bucks purchases.
		bucksCount = false;
		Player	player = Player.Instance();
		if(frameType == GUIStatusDefine.eGUITrade)
		{
			if(selectTab == 0)
			{
				var		tmpRod = GlobalData.Instance().rodObject.GetObject(itemIndex);
				RodData	newRod = tmpRod.GetComponent<RodData>();
				Destroy(tmpRod);

				int		tmpCost;
				// Rods with id below 13 cost coins and others cost bucks. coinTarget is the
				// balance after payment, reached gradually by CoinCount once bCoinCount is set.
				if(newRod.id < 13)
				{
					tmpCost = newRod.coins;

					coinTarget = Player.Instance().Coins - newRod.coins;
				}
				else
				{
					tmpCost = newRod.bucks;
					coinTarget = Player.Instance().Bucks - newRod.bucks;
					bucksCount = true;

					SendLog(127 + newRod.id - 13, 0, 0, coinTarget);
				}

				player.AddRod(newRod.id, false);

				bCoinCount = true;
				// If the new balance cannot pay for another one, the entry is disabled and slot 0
				// is snapped back to the centre transform.
				if(coinTarget < tmpCost)
				{ 
					frameObject.ItemDisable(true, false);
					bItemDisable = true;
					uiObject[0].transform.parent = rodPos[0];
					uiObject[0].transform.position = rodPos[0].position;
					uiObject[0].transform.rotation = rodPos[0].rotation;
				}
			}
			else if(selectTab == 1)
			{
				var		tmpLine = GlobalData.Instance().lineObject.GetObject(itemIndex);
				LineData	newLine = tmpLine.GetComponent<LineData>();
				Destroy(tmpLine);
				
				int		tmpCost;
				if(newLine.id < 15)
				{
					tmpCost = newLine.coins;
					coinTarget = Player.Instance().Coins - newLine.coins;
				}
				else
				{
					tmpCost = newLine.bucks;
					coinTarget = Player.Instance().Bucks - newLine.bucks;
					bucksCount = true;

					SendLog(133 + newLine.id - 15, 0, 0, coinTarget);
				}

				player.AddLine(newLine.id, false);

				bCoinCount = true;
				if(coinTarget < tmpCost)
				{
					frameObject.ItemDisable(true, false);
					bItemDisable = true;
					uiObject[0].transform.parent = linePos[0];
					uiObject[0].transform.position = linePos[0].position;
					uiObject[0].transform.rotation = linePos[0].rotation;
				}
				
			}
			else if(selectTab == 2)
			{
				var		tmpLure = GlobalData.Instance().lureObject.GetObject(itemIndex);
				LureData	newLure = tmpLure.GetComponent<LureData>();
				Destroy(tmpLure);

				int		tmpCost;
				if(newLure.id < 28)
				{
					tmpCost = newLure.coins;
					// Lure ids below 28 cost coins, others bucks, multiplied by the quantity
					// chosen in the picker.
					coinTarget = Player.Instance().Coins - quantity * newLure.coins;
				}
				else
				{
					tmpCost = newLure.bucks;
					coinTarget = Player.Instance().Bucks - quantity * newLure.bucks;
					bucksCount = true;

					SendLog(137 + newLure.id - 28, 0, quantity, coinTarget);
				}

				player.AddLure(newLure.id, quantity);

				bCoinCount = true;
				if(coinTarget < tmpCost)
				{
					frameObject.ItemDisable(true, false);
					bItemDisable = true;
					uiObject[0].transform.parent = lurePos[0];
					uiObject[0].transform.position = lurePos[0].position;
					uiObject[0].transform.rotation = lurePos[0].rotation;
				}
			}
			else if(selectTab == 3)
			{
				var		tmpItem = GlobalData.Instance().itemObject.GetObject(itemIndex);
				ItemData	newItem = tmpItem.GetComponent<ItemData>();
				Destroy(tmpItem);

				// Item ids below 3 cost coins times the quantity. Id 7 costs bucks times the
				// quantity, id 3 the next tank level's bucks price, and the rest their bucks
				// price.
				if(newItem.id < 3)
				{
					coinTarget = player.Coins - quantity * newItem.coins;
				}
				else
				{
					if(newItem.id == 7)
					{
						coinTarget = player.Bucks - quantity * newItem.bucks;
						SendLog (104, 0, quantity, coinTarget);
					}
					else if(newItem.id == 3)
					{
						coinTarget = player.Bucks - newItem.levelCost[player.fishTankLevel + 1];
					}
					else
					{
						coinTarget = player.Bucks - newItem.bucks;
					}
					bucksCount = true;
				}

				if(newItem.id < 3 || newItem.id == 7)
				{
					player.AddItem(newItem.id, quantity);
				}
				else if(newItem.id == 3)
				{
					// The tank upgrade raises the level on the catalogue data. At level 5 and
					// above it steps itemIndex back and rebuilds slot 0 before refreshing the
					// info.
					player.FishTankUpgrade();
					newItem.Level++;

					if(newItem.Level >= 5)
					{
						itemIndex--;
						SetItemObject(itemIndex, 0);
					}
					SetItemData(itemIndex);

					SendLog(100 + player.fishTankLevel - 1, 0, 0, coinTarget);
				}
				else if(newItem.id < 7)
				{
					// Ids 4 to 6 draw a lottery prize, which opens its own popup.
					LotteryPrize(newItem);

					SendLog(105 + newItem.id - 4, 0, 0, coinTarget);
				}
				else if(newItem.id > 10)
				{
					// Ids above 10 add 30, 50 or 100 uses of item 11, by id − 11.
					int [] lotteryCount = new int[] {30, 50, 100};
					int		index = newItem.id - 11;

					quantity = lotteryCount[index];
					player.AddItem(11, quantity);

					SendLog(123 + index, 0, 0, coinTarget);
				}
				else if(newItem.id == 8)
				{
					// Ids 8, 9 and the remaining id add 1100, 5500 or 11000 coins at once, while
					// the count runs on the bucks balance.
					player.Coins += 1100;

					SendLog (108, 0, 0, coinTarget);
				}
				else if(newItem.id == 9)
				{
					player.Coins += 5500;
					
					SendLog(109, 0, 0, coinTarget);
				}
				else
				{
					player.Coins += 11000;

					SendLog (110, 0, 0, coinTarget);
				}

				// Greys out the entry when the new balance cannot afford another one. The tank is
				// greyed when maxed or when the balance cannot pay its next level.
				if((newItem.id < 3 && coinTarget < newItem.coins)
				   || (newItem.id > 3 && coinTarget < newItem.bucks)
				   || (newItem.id == 3 && (player.fishTankLevel >= 4 || coinTarget < newItem.levelCost[player.fishTankLevel + 1])))
				{
					frameObject.ItemDisable(true, false);
					bItemDisable = true;
					uiObject[0].transform.parent = itemPos[0];
					uiObject[0].transform.position = itemPos[0].position;
					uiObject[0].transform.rotation = itemRot[0];
				}
				bCoinCount	= true;

			}

			audio.clip = soundEffect[(int)_Effect.snd_Purchase];
			audio.volume = GlobalData.Instance().option.soundVolume;
			audio.Play ();
		}
		else if(frameType == GUIStatusDefine.eGUIHarborOption)
		{
			if(selectTab == 0)
			{
				// Selling credits itemCost to the coin target, removes the rod, and recentres on
				// the previous rod in the shortened list. For example, selling position 2 of [A,
				// B, C, D] leaves [A, B, D] with itemIndex 1: B in the centre, A as previous and D
				// as next.
				RodData		dropRod = player.GetRodData(itemIndex);
				
				coinTarget = Player.Instance().Coins + itemCost;
				
				player.RemoveRod(itemIndex);
				int		rodCount = player.GetRodCount();
				
				itemIndex--;
				if(itemIndex < 0)
					itemIndex = rodCount - 1;
				
				// All three models are rebuilt, because the sold rod's model and its neighbours no
				// longer match the list.
				Destroy(uiObject[0]);
				Destroy(uiObject[1]);
				Destroy(uiObject[2]);
				
				SetRodObject(player.GetRodID(itemIndex), 0);
				
				// With a single rod left there are no neighbours, so the slots are nulled and the
				// arrows are hidden below.
				if(rodCount == 1)
				{
					uiObject[1] = null;
					uiObject[2] = null;	
				}
				else
				{
					// At index 0 the previous slot wraps to the last entry, and at the last entry
					// the next slot wraps to entry 0; the other neighbour is filled below.
					if(itemIndex == 0)
					{
						SetRodObject(player.GetRodID(rodCount - 1), 2);
					}
					else if((itemIndex + 1) == rodCount)
					{
						SetRodObject(player.GetRodID(0), 1);
					}
					
					if(itemIndex != 0)
					{
						SetRodObject(player.GetRodID(itemIndex - 1), 2);
					}
					if((itemIndex + 1) != rodCount)
					{
						SetRodObject(player.GetRodID(itemIndex + 1), 1);
					}
				}
				
				SetRodData(itemIndex);
				
				if(rodCount > 1)
				{
					frameObject.ShowNextButton(true);
					frameObject.ShowPrevButton(true);
				}
				else
				{
					frameObject.ShowNextButton(false);
					frameObject.ShowPrevButton(false);
				}
				
				bCoinCount = true;
			}
			else if(selectTab == 1)
			{
				LineData	dropLine = player.GetLineData(itemIndex);
				coinTarget = Player.Instance().Coins + itemCost;
				
				player.RemoveLine(itemIndex);
				int		lineCount = player.GetLineCount();
				
				itemIndex--;
				if(itemIndex < 0)
					itemIndex = lineCount - 1;
				
				Destroy(uiObject[0]);
				Destroy(uiObject[1]);
				Destroy(uiObject[2]);
				
				SetLineObject(player.GetLineID(itemIndex), 0);
				
				if(lineCount == 1)
				{
					uiObject[1] = null;
					uiObject[2] = null;	
				}
				else
				{
					if(itemIndex == 0)
					{
						SetLineObject(player.GetLineID(lineCount - 1), 2);
					}
					else if((itemIndex + 1) == lineCount)
					{
						SetLineObject(player.GetLineID(0), 1);
					}
					
					if(itemIndex != 0)
					{
						SetLineObject(player.GetLineID(itemIndex - 1), 2);
					}
					if((itemIndex + 1) != lineCount)
					{
						SetLineObject(player.GetLineID(itemIndex + 1), 1);
					}
				}
				
				SetLineData(itemIndex);
				
				if(lineCount > 1)
				{
					frameObject.ShowNextButton(true);
					frameObject.ShowPrevButton(true);
				}
				else
				{
					frameObject.ShowNextButton(false);
					frameObject.ShowPrevButton(false);
				}
				
				bCoinCount = true;
			}
			else if(selectTab == 2)
			{
				LureData	dropLure = player.GetLureData(itemIndex);

				// Selling credits quantity × itemCost. RemoveLure returns a value; only when it is
				// positive is the carousel rebuilt around the previous lure, otherwise the models
				// stay.
				coinTarget = Player.Instance().Coins + quantity * itemCost;


				int		rvalue = player.RemoveLure(itemIndex, quantity);
				int		lureCount = player.GetLureCount();

				if(rvalue > 0)
				{
					itemIndex--;
					if(itemIndex < 0)
						itemIndex = lureCount - 1;
					
					Destroy(uiObject[0]);
					Destroy(uiObject[1]);
					Destroy(uiObject[2]);

					// With no lures left itemIndex becomes −1, so no model is built and
					// SetLureData shows the empty panel.
					if(itemIndex >= 0)
					{
						SetLureObject(player.GetLureID(itemIndex), 0);

						if(lureCount == 1)
						{
							uiObject[1] = null;
							uiObject[2] = null;	
						}
						else
						{
							if(itemIndex == 0)
							{
								SetLureObject(player.GetLureID(lureCount - 1), 2);
							}
							else if((itemIndex + 1) == lureCount)
							{
								SetLureObject(player.GetLureID(0), 1);
							}
							
							if(itemIndex != 0)
							{
								SetLureObject(player.GetLureID(itemIndex - 1), 2);
							}
							if((itemIndex + 1) != lureCount)
							{
								SetLureObject(player.GetLureID(itemIndex + 1), 1);
							}
						}
					}
				}

				if(lureCount == 0)
				{
					frameObject.ItemDisable(true, false);
					bItemDisable = true;
				}

				int		chkValue = Player.Instance().SelectEnableLure();

				SetLureData(itemIndex);

				if(lureCount > 1)
				{
					frameObject.ShowNextButton(true);
					frameObject.ShowPrevButton(true);
				}
				else
				{
					frameObject.ShowNextButton(false);
					frameObject.ShowPrevButton(false);
				}
				
				
				bCoinCount = true;
			}
			
			audio.clip = soundEffect[(int)_Effect.snd_Purchase];
			audio.volume = GlobalData.Instance().option.soundVolume;
			audio.Play ();
		}
		else if(frameType == GUIStatusDefine.eGUIHarborCredit)
		{
			if(selectTab == 0)
			{
				RodData		rodData = player.GetRodData(itemIndex);
				
				// A repair has a 5% chance to lower the maximum by Random.Range(1, 3) (1 or 2)
				// plus 4% of it, truncated. For example, a maximum of 100 loses 5 or 6. Current
				// durability is then restored to the maximum.
				if(ExtRandom<int>.Chance(5, 100))
				{
					rodData.CurMaxDuration -= Random.Range (1, 3) + (int)(rodData.CurMaxDuration * 0.04f);
				}
				
				rodData.CurDuration = rodData.CurMaxDuration;
				coinTarget = Player.Instance().Coins - itemCost;
				
				SetRodData(itemIndex);

				bCoinCount = true;
			}
			else 
			{
				LineData		lineData = player.GetLineData(itemIndex);
				
				// Same for lines, with 3% of the maximum length. For example, a maximum of 200
				// loses 7 or 8.
				if(ExtRandom<int>.Chance(5, 100))
				{
					lineData.CurMaxLength -= Random.Range (1, 3) + (int)(lineData.CurMaxLength * 0.03f);
				}
				
				lineData.CurLength = lineData.CurMaxLength;
				coinTarget = Player.Instance().Coins - itemCost;
				
				SetLineData(itemIndex);

				bCoinCount = true;
			}
			
			audio.clip = soundEffect[(int)_Effect.snd_Purchase];
			audio.volume = GlobalData.Instance().option.soundVolume;
			audio.Play ();
		}
		else if(frameType == GUIStatusDefine.eGUIInfo)
		{
			if(selectTab == 3)
			{
				// Using item id 7 removes one, and sets UsePeromon so later taps get the Yes-only
				// popup. It returns before the save at the end of this method.
				if(GlobalData.Instance().PreGameStatus == 1 || GameData.Instance().UsePeromon)
					return;
				
				player.RemoveItem(itemIndex, 1);
				SetItemData(itemIndex);
				GameData.Instance().UsePeromon = true;
				return;
			}
			else
			{
				if(bSelectRepair)
				{
					bSelectRepair = false;

					if(selectTab == 0)
					{
						RodData		rodData = player.GetRodData(itemIndex);
						
						// Repair price in bucks by how much durability remains: 80% or more costs
						// 2, 75% or more 3, 50% or more 4, otherwise 5. For example, 60/100 costs
						// 4. SelectRepaire shows the same table and must stay in step with this
						// one.
						float	durPercent = rodData.CurDuration / rodData.duration;
						
						int		repairCost;
						
						if(durPercent >= 0.8f)
						{
							repairCost = 2;
						}
						else if(durPercent >= 0.75f)
						{
							repairCost = 3;
						}
						else if(durPercent >= 0.5f)
						{
							repairCost = 4;
						}
						else
						{
							repairCost = 5;
						}
						
						if(player.Bucks < repairCost)
						{
							NoBucks();
							
							return;
						}
						else
						{
							player.Bucks -= repairCost;
							UpdateCoinBucks();
							
							// Paid repairs restore durability with SetMaxDuration, unlike the
							// harbor repair above, which can lower the maximum.
							rodData.SetMaxDuration();
							
							SetRodData(itemIndex);
							SendLog(111, repairCost, 0, player.Bucks);
						}
					}
					else if(selectTab == 1)
					{
						LineData		lineData = player.GetLineData(itemIndex);

						float	lenPercent = lineData.CurLength / lineData.length;
						
						int		repairCost;
						
						if(lenPercent >= 0.8f)
						{
							repairCost = 2;
						}
						else if(lenPercent >= 0.75f)
						{
							repairCost = 3;
						}
						else if(lenPercent >= 0.5f)
						{
							repairCost = 4;
						}
						else
						{
							repairCost = 5;
						}
						
						if(player.Bucks < repairCost)
						{
							NoBucks();
							
							return;
						}
						else
						{
							player.Bucks -= repairCost;
							UpdateCoinBucks();
							
							lineData.SetMaxLength();
							
							SetLineData(itemIndex);
							SendLog(112, repairCost, 0, player.Bucks);
						}
					}

					audio.clip = soundEffect[(int)_Effect.snd_Upgrade_success];
					audio.volume = GlobalData.Instance().option.soundVolume;
					audio.Play ();
				}
				else if(bSelectUpgrade)
				{
					bSelectUpgrade = false;
					if(selectTab == 0)
					{
						RodData		rodData = player.GetRodData(itemIndex);
						
						// Rod upgrade price is 3 + 2 × (UpgradeLevel + 1) bucks, so level 0 costs
						// 5 and level 4 costs 13; SelectUpgrade displays the same formula.
						int		upgradeCost = 3 + 2 * (rodData.UpgradeLevel + 1);

						if(player.Bucks < upgradeCost)
						{
							NoBucks();
							
							audio.clip = soundEffect[(int)_Effect.snd_Button_Ok];
							audio.volume = GlobalData.Instance().option.soundVolume;
							audio.Play ();
							return;
						}
						
						player.Bucks -= upgradeCost;
						
						rodData.Upgrade();
						SetRodData(itemIndex);

						if(rodData.UpgradeLevel < 5)
							SendLog(113 + rodData.UpgradeLevel - 1, 0, 0, player.Bucks);
						else
							SendLog(121, 0, 0, player.Bucks);
					}
					else if(selectTab == 1)
					{
						LineData		lineData = player.GetLineData(itemIndex);

						// Line upgrade price is 2 + 2 × (UpgradeLevel + 1) bucks, so level 0 costs
						// 4.
						int		upgradeCost = 2 + 2 * (lineData.UpgradeLevel + 1);
						
						if(player.Bucks < upgradeCost)
						{
							NoBucks();
							
							audio.clip = soundEffect[(int)_Effect.snd_Button_Ok];
							audio.volume = GlobalData.Instance().option.soundVolume;
							audio.Play ();
							return;
						}
						
						player.Bucks -= upgradeCost;
						
						lineData.Upgrade();
						SetLineData(itemIndex);

						if(lineData.UpgradeLevel < 5)
							SendLog(117 + lineData.UpgradeLevel - 1, 0, 0, player.Bucks);
						else
							SendLog(122, 0, 0, player.Bucks);
					}

					UpdateCoinBucks();

					audio.clip = soundEffect[(int)_Effect.snd_Upgrade_success];
					audio.volume = GlobalData.Instance().option.soundVolume;
					audio.Play ();
				}
				else
				{

					// This branch is reached when the confirmed popup was neither repair nor
					// upgrade, which is the locked-entry popup from SelectItem. The unlock costs
					// 35 bucks, or 42 when GlobalData.freeVersion is set.
					int		purchaseCost;
					if(!GlobalData.freeVersion)
						purchaseCost = 35;
					else
						purchaseCost = 42;

					if(player.Bucks < purchaseCost)
					{
						NoBucks();

						return;
					}

					// Each purchase lowers the entry's rank or level requirement by one. For
					// example, a rod of rank 8 needs two purchases to unlock for a level-6 player.
					if(selectTab == 0)
					{
						RodData		rodData = player.GetRodData(itemIndex);
						rodData.rank--;
						SetRodData(itemIndex);
					}
					else if(selectTab == 1)
					{
						LineData		lineData = player.GetLineData(itemIndex);
						lineData.rank--;
						SetLineData(itemIndex);
					}
					else if(selectTab == 2)
					{
						LureData		lureData = player.GetLureData(itemIndex);
						lureData.level--;
						SetLureData(itemIndex);
					}
					
					coinTarget = Player.Instance().Bucks - purchaseCost;
					
					bCoinCount	= true;
					bucksCount	= true;

					audio.clip = soundEffect[(int)_Effect.snd_Button_Ok];
					audio.Play ();

					SendLog (126, 0, 0, coinTarget);
				}

			}
		}

		// Persists the changes made above.
		GlobalData.Instance().fileIO.DataSave();
	}

	/// <summary>
	/// One frame of the balance animation. The step is 10% of the remaining gap, at least 1,
	/// truncated to an int. For example, 1000 towards 500 moves by 50, then 45, and so on, with 1
	/// per frame near the end. Reaching the target stops the count and saves; decreasing counts are
	/// held at zero.
	/// </summary>
	private void CoinCount()
	{
		Player		player = Player.Instance();
		float		addValue;

		if(!bucksCount)
		{
			if(player.Coins > coinTarget)
				addValue = player.Coins - coinTarget;
			else 
				addValue = coinTarget - player.Coins;
			
			addValue *= 0.1f;
			if(addValue < 1)
				addValue = 1f;
			
			if(coinTarget < player.Coins)
			{
				player.Coins -= (int)addValue;
				if(player.Coins < 0)
					player.Coins = 0;
			}
			else if(coinTarget > Player.Instance().Coins)
				player.Coins += (int)addValue;
			else
			{
				bCoinCount = false;
				GlobalData.Instance().fileIO.DataSave();
			}
		}
		else
		{
			if(player.Bucks > coinTarget)
				addValue = player.Bucks - coinTarget;
			else 
				addValue = coinTarget - player.Bucks;

			addValue *= 0.1f;
			if(addValue < 1)
				addValue = 1f;
			if(coinTarget < player.Bucks)
			{
				player.Bucks -= (int)addValue;
				if(player.Bucks < 0)
					player.Bucks = 0;
			}
			else if(coinTarget > Player.Instance().Bucks)
				player.Bucks += (int)addValue;
			else
			{
				bCoinCount = false;
				GlobalData.Instance().fileIO.DataSave();
			}
		}
		UpdateCoinBucks();
	}

	/// <summary>
	/// Draws a prize index weighted by lottery.levelCost. Index i fills levelCost[i] of 100 table
	/// slots, and unfilled slots stay 0. For example, {50, 30, 20} gives 50 zeros, 30 ones and 20
	/// twos. With a sum below 100, index 0 gets the rest of the weight.
	/// </summary>
	private void LotteryPrize(ItemData lottery)
	{
		int[]	rank = lottery.levelCost;
		
		int[]	count = new int[100];
		int		end = 0;
		for(int i = 0; i < rank.Length; i++)
		{
			int	now = rank[i];
			for(int j = 0; j < now; j++)
			{
				count[end + j] = i;
			}
			end += now;
		}

		count = ExtRandom<int>.Shuffle(count);
		int			selectIndex = ExtRandom<int>.Choice(count);

		bool		bClass = false;
		
		// A 10% chance passes the class flag to AddRod or AddLine; lure prizes always grant 10
		// lures instead.
		if(ExtRandom<int>.Chance(10, 100))
			bClass = true;
		

		if(lottery.id == 4)
			Player.Instance().AddRod(selectIndex, bClass);
		else if(lottery.id == 5)
			Player.Instance().AddLure(selectIndex, 10);
		else if(lottery.id == 6)
			Player.Instance().AddLine(selectIndex, bClass);

		// The prize popup shows the prize model on layer 11. bLottery makes its close button skip
		// PopupClose, since the purchase is already done.
		GameObject popup = Instantiate (popupPrefab) as GameObject;
		popupMsg = popup.transform.GetChild(0).GetComponent<UIPopupMessage>();
		popupMsg.CreatePopup(4);
		popupMsg.PopupButton (5);

		if(lottery.id == 4)
		{
			GameObject	objRod = rodObject.GetObject(selectIndex);

			for(int i = 0; i < objRod.transform.GetChildCount(); i++)
				objRod.transform.GetChild(i).gameObject.layer = 11;

			objRod.layer = 11;

			var	tmpRod = GlobalData.Instance().rodObject.GetObject(selectIndex);
			RodData	rod = tmpRod.GetComponent<RodData>();

			if(bClass)
				rod.SClass = true;

			Destroy(tmpRod);

			popupMsg.SetObject (0, objRod);
			popupMsg.PopupMessage (12, new Vector3(0.0f, -208.0f, -10.0f));
			popupMsg.PopupMessage01 (rod.rodname, new Vector3(0.0f, 164.0f, -10.0f), Color.blue);
		}
		else if(lottery.id == 5)
		{
			GameObject	objLure = GlobalData.Instance().lureObject.GetObject(selectIndex);
			// The lure's rigidbody is removed so the displayed prize does not fall.
			Destroy(objLure.rigidbody);

			for(int i = 0; i < objLure.transform.GetChildCount(); i++)
				objLure.transform.GetChild(i).gameObject.layer = 11;

			objLure.layer = 11;

			LureData	lure = objLure.GetComponent<LureData>();


			popupMsg.SetObject (1, objLure);
			popupMsg.PopupMessage (12, new Vector3(0.0f, -208.0f, -10.0f));
			popupMsg.PopupMessage01 (lure.lurename, new Vector3(0.0f, 164.0f, -10.0f), Color.blue);
		}
		else if(lottery.id == 6)
		{
			GameObject	objLine = lineObject.GetObject(selectIndex);
			for(int i = 0; i < objLine.transform.GetChildCount(); i++)
				objLine.transform.GetChild(i).gameObject.layer = 11;
			objLine.layer = 11;
		
			var	tmpLine = GlobalData.Instance().lineObject.GetObject(selectIndex);
			LineData	line = tmpLine.GetComponent<LineData>();
			if(bClass)
				line.SClass = true;
			Destroy(tmpLine);
		
			popupMsg.SetObject (2, objLine);
			popupMsg.PopupMessage (12, new Vector3(0.0f, -208.0f, -10.0f));
			popupMsg.PopupMessage01 (line.linename, new Vector3(0.0f, 164.0f, -10.0f), Color.blue);
		}

		bPopup = true;
		bLottery = true;

		audio.clip = soundEffect[(int)_Effect.snd_Lottery_Open];
		audio.volume = GlobalData.Instance().option.soundVolume;
		audio.Play ();

	}

	/// <summary>
	/// Opens the repair confirmation, showing the price from the same durability or length table
	/// PopupClose charges. bSelectRepair stays set from the press, which is how PopupClose knows to
	/// repair.
	/// </summary>
	private void SelectRepaire()
	{
		GameObject	Popup = Instantiate (popupPrefab) as GameObject;
		popupMsg = Popup.transform.GetChild(0).GetComponent<UIPopupMessage>();
		popupMsg.CreatePopup(1);
		popupMsg.PopupButton (1);

		if(selectTab == 0)
		{
			popupMsg.PopupMessage (23, new Vector3(0.0f, 3.0f, -10.0f));
			RodData		rodData = Player.Instance().GetRodData(itemIndex);

			float	durPercent = rodData.CurDuration / rodData.duration;

			int		repairCost;

			if(durPercent >= 0.8f)
			{
				repairCost = 2;
			}
			else if(durPercent >= 0.75f)
			{
				repairCost = 3;
			}
			else if(durPercent >= 0.5f)
			{
				repairCost = 4;
			}
			else
			{
				repairCost = 5;
			}
			
			string		strCost = repairCost + "Bucks";
			popupMsg.PopupMessage01(strCost, new Vector3(0.0f, -98.5f, -10.0f), Color.blue);
		}
		else
		{
			popupMsg.PopupMessage (24, new Vector3(0.0f, 3.0f, -10.0f));
			LineData		lineData = Player.Instance().GetLineData(itemIndex);
			
			float	lenPercent = lineData.CurLength / lineData.length;
			
			int		repairCost;
			
			if(lenPercent >= 0.8f)
			{
				repairCost = 2;
			}
			else if(lenPercent >= 0.75f)
			{
				repairCost = 3;
			}
			else if(lenPercent >= 0.5f)
			{
				repairCost = 4;
			}
			else
			{
				repairCost = 5;
			}
			
			string		strCost = repairCost + "Bucks";
			popupMsg.PopupMessage01(strCost, new Vector3(0.0f, -98.5f, -10.0f), Color.blue);
		}

		bPopup = true;
	}

	/// <summary>
	/// Opens the upgrade confirmation with the price put in front of the message text and the level
	/// change below it; for example, UpgradeLevel 2 shows "Lv 3 -&gt; Lv 4".
	/// </summary>
	private void SelectUpgrade()
	{
		GameObject	Popup = Instantiate (popupPrefab) as GameObject;
		popupMsg = Popup.transform.GetChild(0).GetComponent<UIPopupMessage>();
		popupMsg.CreatePopup(3);
		popupMsg.PopupButton (1);

		if(selectTab == 0)
		{
			string	message = GlobalData.Instance().textSetup.GetString(25);

			RodData		rodData = Player.Instance().GetRodData(itemIndex);
			int		upgradeCost = 3 + (rodData.UpgradeLevel + 1) * 2;

			message = upgradeCost + message;

			popupMsg.PopupMessage (message, new Vector3(0.5f, -74.44f, -10.0f));

			int		curLevel = Player.Instance().GetRodData(itemIndex).UpgradeLevel;
			message = "Lv " + (curLevel + 1) + " -> Lv " + (curLevel + 2);
			popupMsg.PopupMessage01(message, new Vector3(0.5f, 116.5f, -10.0f), Color.blue);
		}
		else
		{
			string	message = GlobalData.Instance().textSetup.GetString(26);
			LineData		lineData = Player.Instance().GetLineData(itemIndex);
			int		upgradeCost = 2 + (lineData.UpgradeLevel + 1) * 2;

			message = upgradeCost + message;
			
			popupMsg.PopupMessage (message, new Vector3(0.5f, -74.44f, -10.0f));
			
			int		curLevel = Player.Instance().GetLineData(itemIndex).UpgradeLevel;
			message = "Lv " + (curLevel + 1) + " -> Lv " + (curLevel + 2);
			popupMsg.PopupMessage01(message, new Vector3(0.5f, 116.5f, -10.0f), Color.blue);
		}
		
		bPopup = true;
	}

	/// <summary>
	/// Shows the not-enough-bucks popup. bNobucks makes PopupClose only dismiss it.
	/// </summary>
	private void NoBucks()
	{
		GameObject Popup = Instantiate (popupPrefab) as GameObject;
		popupMsg = Popup.transform.GetChild(0).GetComponent<UIPopupMessage>();
		popupMsg.CreatePopup(1);
		popupMsg.PopupButton (4);
		
		popupMsg.PopupMessage (28, new Vector3(0.5f, -30.5f, -10.0f));
		
		bPopup = true;
		bNobucks = true;
	}

	/// <summary>
	/// Shortens balances for the carousel header. Coins above 999999 show in millions and above
	/// 99999 in thousands; for example, 123456 shows "123k". Bucks use the thresholds 999999 and
	/// 9999, so 25000 shows "25k".
	/// </summary>
	private void UpdateCoinBucks()
	{
		string coin;
		if(Player.Instance().Coins > 999999)
		{
			coin = (Player.Instance().Coins / 1000000) + "M";
		}
		else if(Player.Instance().Coins > 99999)
		{
			coin = (Player.Instance().Coins / 1000) + "k";
		}
		else
		{
			coin = Player.Instance().Coins.ToString();
		}

		string	bucks;
		if(Player.Instance().Bucks > 999999)
		{
			bucks = (Player.Instance().Bucks / 1000000) + "M";
		}
		else if(Player.Instance().Bucks > 9999)
		{
			bucks = (Player.Instance().Bucks / 1000) + "k";
		}
		else
		{
			bucks = Player.Instance().Bucks.ToString();
		}

		frameObject.SetCoinAndBucks (coin, bucks);
	}

	private void SendLog(int index, int charge, int code, int bucks)
	{
	}

	private void MouseButtonDown (Vector3 touchPos)
	{
		// Like SelectItem, the repair and upgrade icons wait until a running count has finished.
		if(bCoinCount)
			return;

		// Converts the screen position in place into the UI coordinates that frameObject's hit
		// tests use.
		TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);

		// A press only highlights the icon; the matching release in MouseButtonUp opens the repair
		// or upgrade popup.
		if(frameObject.CheckTouchRepair(touchPos))
		{
			frameObject.SelectRepair(true);
			bSelectRepair = true;
			audio.clip = soundEffect[(int)_Effect.snd_Button_Ok];
			audio.volume = GlobalData.Instance().option.soundVolume;
			audio.Play ();
		}
		else if(frameObject.CheckTouchUpgrade(touchPos))
		{
			frameObject.SelectUpgrade(true);
			bSelectUpgrade = true;
			audio.clip = soundEffect[(int)_Effect.snd_Button_Ok];
			audio.volume = GlobalData.Instance().option.soundVolume;
			audio.Play ();
		}
	}

	private void MouseMoved (Vector3 pos)
	{
	}

	/// <summary>
	/// Handles a tap release in priority order: the equipment help, then an open popup, then the
	/// next, prev and select areas, then a pending repair or upgrade release, and finally the tab
	/// buttons.
	/// </summary>
	private void MouseButtonUp (Vector3 touchPos)
	{
		// The raw screen position is kept for the tutorial and popup tests, and converted later
		// for the carousel areas.
		Vector3		orgPos = touchPos;

		if(bEquipHelp)
		{
			if(GlobalData.Instance().tutorial.CheckButton(touchPos))
			{
				GlobalData.Instance().tutorial.CloseEquipHelp();
				bEquipHelp = false;
			}
			return;
		}

		if(bPopup)
		{
			if(frameType != GUIStatusDefine.eGUIInfo)
			{
				// A quantity picker is shown for lures and for items with id below 3 or equal to
				// 7, so arrow taps only adjust it then.
				if(selectTab == 2 || (selectTab == 3 && (selectItemId < 3 || selectItemId == 7)))
				{
					int	returnValue = popupMsg.CheckArrowTouch(touchPos);
					int	maxValue = 99;
					if(frameType == GUIStatusDefine.eGUITrade)
					{
						int		myCoin;

						// Bucks pay for lures past catalogue index 27 and for items with id 3 or
						// above. The maximum is the balance divided by itemCost, capped at 99; for
						// example, 230 coins at 50 each allow 4.
						if((selectTab == 2 && itemIndex > 27)
						   || (selectTab == 3 && selectItemId >= 3))
						{
							myCoin = Player.Instance().Bucks;
						}
						else 
						{
							myCoin = Player.Instance().Coins;
						}

						if(itemCost != 0)
							maxValue = myCoin / itemCost;
						if(maxValue > 99)
							maxValue = 99;
					}
					else if(frameType == GUIStatusDefine.eGUIHarborOption)
					{
						// When selling, the maximum is the number of that lure held, capped at 99.
						maxValue = Player.Instance().GetLureData(itemIndex).Quantity;
						if(maxValue > 99)
							maxValue = 99;
					}
					
					// The count wraps: going up past the maximum returns to 1, and going down
					// below 1 jumps to the maximum.
					if(returnValue == 1)		// up
					{
						quantity++;
						if(quantity > maxValue)
							quantity = 1;
					}
					else if(returnValue == 2)	// down
					{
						quantity--;
						if(quantity < 1)
							quantity = maxValue;
					}
					
					popupMsg.SetDigitNumber(quantity);
				}
			}

			// Any button closes and destroys the popup. A lottery popup ends there; any other
			// popup passes its button value to PopupClose.
			int		selectValue = popupMsg.CheckButtonTouch(touchPos);
			
			if(selectValue > 0)
			{
				popupMsg.DestroyPopup();
				Destroy (popupMsg.gameObject.transform.parent.gameObject);
				popupMsg = null;
				bPopup = false;

				if(bLottery)
				{
					bLottery = false;
					return;
				}
				else
				{
					PopupClose(selectValue);
				}
			}

			// The touch is released here, because popup taps skip the code below.
			bTouched = false;
			return;
		
		}

		touchPos = orgPos;
		TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);

		// Hit areas in converted coordinates, all between y −80 and 80: next is x > 220·xRatio,
		// prev is −200·xRatio < x < −120·xRatio, and select is −80 < x < 80.
		if(touchPos.x > 220f * xRatio && touchPos.y > -80f && touchPos.y < 80f)		// next
		{
			MoveNext();
			return;
		}
		else if(touchPos.x < -120f * xRatio && touchPos.x > -200f * xRatio && touchPos.y > -80f && touchPos.y < 80f)	// prev
		{
			MovePrev();
			return;
		}
		else if(touchPos.x < 80.0f && touchPos.x > -80.0f && touchPos.y > -80f && touchPos.y < 80f)		// select
		{
			SelectItem();
			return;
		}


		// A release over the icon that was pressed opens its popup; a release elsewhere cancels
		// the choice. Both remove the highlight.
		if(frameType == GUIStatusDefine.eGUIInfo)
		{
			if(selectTab < 2)
			{
				if(bSelectRepair)
				{
					if(frameObject.CheckTouchRepair(touchPos))
					{
						SelectRepaire();
					}
					else
						bSelectRepair = false;

					frameObject.SelectRepair(false);

					return;
				}
				else if(bSelectUpgrade)
				{
					if(frameObject.CheckTouchUpgrade(touchPos))
					{
						SelectUpgrade();
					}
					else
						bSelectUpgrade = false;

					frameObject.SelectUpgrade(false);

					return;
				}
				
			}
		}

		// Checks the four tab buttons; the first one hit that ChangeTab accepts is highlighted.
		int		buttonCount = 4;
		for(int i = 0;  i < buttonCount; i++)
		{
			if(frameObject.CheckButtonTouch(i, touchPos))
			{
				if(ChangeTab(i))
				{
					frameObject.SelectButton(i);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Called with true when a forward slide crosses the centre. The old centre becomes the
	/// previous model, and the incoming one becomes the centre under objRoot, inactive while the
	/// caller loads a new next model. Called with false, it reactivates the centre, zeroes the
	/// velocities and ends the slide.
	/// </summary>
	private void SetNextObjectReset(bool start)
	{
		if(start)
		{
			uiObject[2] = uiObject[0];
			uiObject[0] = uiObject[1];
			uiObject[0].transform.parent = objRoot;
			uiObject[0].SetActive(false);
		}
		else
		{
			uiObject[0].SetActive(true);
			vel1 = 0.0f;
			vel2 = 0.0f;
			moveNext = false;
		}
	}

	/// <summary>
	/// Mirror of SetNextObjectReset for a backward slide. The old centre becomes the next model,
	/// the incoming previous model becomes the centre, and false ends the slide by clearing
	/// movePrev.
	/// </summary>
	private void SetPrevObjectReset(bool start)
	{
		if(start)
		{
			uiObject[1] = uiObject[0];
			uiObject[0] = uiObject[2];
			uiObject[0].transform.parent = objRoot;
			uiObject[0].SetActive(false);
		}
		else
		{
			uiObject[0].SetActive(true);
			vel1 = 0.0f;
			vel2 = 0.0f;
			movePrev = false;
		}
	}
}
