/*
 * Runs a slide-in shop menu of four purchase buttons, each carrying an icon and a price sprite,
 * and drives the buy flow behind it. ShowMenu and HideMenu set a flag and reset the timer. Update
 * then eases the buttons in or out with a staggered start. A press and release on the same button
 * opens a confirm popup. Accepting it moves purchaseState from 1 to 2 to 3: CheckPurchase sends
 * the billing request, then polls the result each frame, credits bucks and saves. The next tap
 * dismisses the result popup and returns the state to 0.
 */
using System;
using UnityEngine;

public class UIBucksShop : MonoBehaviour
{
	public bool MoveInEnd {
		get {
			return !bMoveIn;
		}
	}

	public bool MoveOutEnd {
		get {
			return !bMoveOut;
		}
	}

	/// <summary>
	/// Builds the sprites at startup and keeps the sprite manager inactive until ShowMenu turns it
	/// on.
	/// </summary>
	private void Awake()
	{
		menuButton = new Sprite[5];
		bucksIcon = new Sprite[5];
		bucksDollar = new Sprite[5];
		fVelocity = new float[5];
		CreateMenu();
		spMan.gameObject.SetActive(false);
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (bMoveIn)
		{
			// A moveStartTime of 0 means "not started yet"; ShowMenu and HideMenu reset it, so the
			// first animating frame records the clock here.
			if (moveStartTime == 0.0f)
			{
				moveStartTime = Time.time;
			}
			Vector3 position;
			// The buttons start at staggered times: button 0 at once, then 1, 2 and 3 at 0.1 s,
			// 0.2 s and 0.3 s.
			if (Time.time - moveStartTime > 0.1f)
			{
				position = menuButton[1].clientTransform.position;
				position.x = Mathf.SmoothDamp(position.x, -1f, ref fVelocity[1], 0.2f);
				menuButton[1].clientTransform.position = position;
			}
			position = menuButton[0].clientTransform.position;
			position.x = Mathf.SmoothDamp(position.x, 0f, ref fVelocity[0], 0.2f);
			menuButton[0].clientTransform.position = position;
			if (Time.time - moveStartTime > 0.2f)
			{
				position = menuButton[2].clientTransform.position;
				position.x = Mathf.SmoothDamp(position.x, 0f, ref fVelocity[2], 0.2f);
				menuButton[2].clientTransform.position = position;
			}
			if (Time.time - moveStartTime > 0.3f)
			{
				// Button 3 aims at -1 rather than 0, so its x can drop below 0 and meet the end
				// test below.
				position = menuButton[3].clientTransform.position;
				position.x = Mathf.SmoothDamp(position.x, -1f, ref fVelocity[3], 0.2f);
				menuButton[3].clientTransform.position = position;
			}
			if (menuButton[3].clientTransform.position.x < 0.0f)
			{
				bMoveIn = false;
			}
			// Returning here skips CheckPurchase while the menu slides in.
			return;
		}
		else if (bMoveOut)
		{
			if (moveStartTime == 0.0f)
			{
				moveStartTime = Time.time;
			}
			Vector3 position;
			if (Time.time - moveStartTime > 0.1f)
			{
				position = menuButton[1].clientTransform.position;
				position.x = Mathf.SmoothDamp(position.x, 700f, ref fVelocity[1], 0.2f);
				menuButton[1].clientTransform.position = position;
			}
			position = menuButton[0].clientTransform.position;
			position.x = Mathf.SmoothDamp(position.x, 700f, ref fVelocity[0], 0.2f);
			menuButton[0].clientTransform.position = position;
			if (Time.time - moveStartTime > 0.2f)
			{
				position = menuButton[2].clientTransform.position;
				position.x = Mathf.SmoothDamp(position.x, 700f, ref fVelocity[2], 0.2f);
				menuButton[2].clientTransform.position = position;
			}
			if (Time.time - moveStartTime > 0.3f)
			{
				position = menuButton[3].clientTransform.position;
				position.x = Mathf.SmoothDamp(position.x, 700f, ref fVelocity[3], 0.2f);
				menuButton[3].clientTransform.position = position;
			}
			// 700 is the off-screen x that CreateMenu starts every button at, so the 699 threshold
			// ends the slide-out just short of it.
			if (menuButton[3].clientTransform.position.x > 699f)
			{
				bMoveOut = false;
				menuButton[0].hidden = true;
				menuButton[1].hidden = true;
				menuButton[2].hidden = true;
				menuButton[3].hidden = true;
				bucksIcon[0].hidden = true;
				bucksIcon[1].hidden = true;
				bucksIcon[2].hidden = true;
				bucksIcon[3].hidden = true;
				bucksDollar[0].hidden = true;
				bucksDollar[1].hidden = true;
				bucksDollar[2].hidden = true;
				bucksDollar[3].hidden = true;
				spMan.gameObject.SetActive(false);
			}
		}
		CheckPurchase();
	}

	/// <summary>
	/// Lays out four rows at y 250, 90, -70 and -230, 160 apart, all at the off-screen x of 700.
	/// Every button uses the same atlas arguments; only the icons and prices differ.
	/// </summary>
	private void CreateMenu()
	{
		GameObject go = new GameObject("MenuButton00");
		go.transform.position = new Vector3(700f, 250f, 0f);
		go.transform.localScale = Vector3.one * 1.2f;
		go.transform.parent = transform;
		go.layer = GlobalData.Layer.UI;
		menuButton[0] = spMan.AddSprite(go, 374f, 130f, 510, 398, 374, 130, false);
		menuButton[0].hidden = true;
		go = new GameObject("BucksIcon00");
		go.transform.position = new Vector3(610f, 250f, 0f);
		// The icon and price are parented to the button's transform, so they move and scale with
		// it during the slide and the press highlight.
		go.transform.parent = menuButton[0].clientTransform;
		go.layer = GlobalData.Layer.UI;
		bucksIcon[0] = spMan.AddSprite(go, 148f, 112f, 512, 112, 148, 112, false);
		bucksIcon[0].hidden = true;
		go = new GameObject("BucksDolla00");
		go.transform.position = new Vector3(768f, 250f, 0f);
		go.transform.parent = menuButton[0].clientTransform;
		go.layer = GlobalData.Layer.UI;
		bucksDollar[0] = spMan.AddSprite(go, 160f, 48f, 808, 48, 160, 48, false);
		bucksDollar[0].hidden = true;
		go = new GameObject("MenuButton01");
		go.transform.position = new Vector3(700f, 90f, 0f);
		go.transform.localScale = Vector3.one * 1.2f;
		go.transform.parent = transform;
		go.layer = GlobalData.Layer.UI;
		menuButton[1] = spMan.AddSprite(go, 374f, 130f, 510, 398, 374, 130, false);
		menuButton[1].hidden = true;
		go = new GameObject("BucksIcon01");
		go.transform.position = new Vector3(610f, 90f, 0f);
		go.transform.parent = menuButton[1].clientTransform;
		go.layer = GlobalData.Layer.UI;
		bucksIcon[1] = spMan.AddSprite(go, 148f, 112f, 660, 112, 148, 112, false);
		bucksIcon[1].hidden = true;
		go = new GameObject("BucksDolla01");
		go.transform.position = new Vector3(768f, 90f, 0f);
		go.transform.parent = menuButton[1].clientTransform;
		go.layer = GlobalData.Layer.UI;
		bucksDollar[1] = spMan.AddSprite(go, 160f, 48f, 808, 96, 160, 48, false);
		bucksDollar[1].hidden = true;
		go = new GameObject("MenuButton02");
		go.transform.position = new Vector3(700f, -70f, 0f);
		go.transform.localScale = Vector3.one * 1.2f;
		go.transform.parent = transform;
		go.layer = GlobalData.Layer.UI;
		menuButton[2] = spMan.AddSprite(go, 374f, 130f, 510, 398, 374, 130, false);
		menuButton[2].hidden = true;
		go = new GameObject("BucksIcon02");
		go.transform.position = new Vector3(610f, -70f, 0f);
		go.transform.parent = menuButton[2].clientTransform;
		go.layer = GlobalData.Layer.UI;
		bucksIcon[2] = spMan.AddSprite(go, 148f, 112f, 512, 224, 148, 112, false);
		bucksIcon[2].hidden = true;
		go = new GameObject("BucksDolla02");
		go.transform.position = new Vector3(768f, -70f, 0f);
		go.transform.parent = menuButton[2].clientTransform;
		go.layer = GlobalData.Layer.UI;
		bucksDollar[2] = spMan.AddSprite(go, 160f, 48f, 808, 144, 160, 48, false);
		bucksDollar[2].hidden = true;
		go = new GameObject("MenuButton03");
		go.transform.position = new Vector3(700f, -230f, 0f);
		go.transform.localScale = Vector3.one * 1.2f;
		go.transform.parent = transform;
		go.layer = GlobalData.Layer.UI;
		menuButton[3] = spMan.AddSprite(go, 374f, 130f, 510, 398, 374, 130, false);
		menuButton[3].hidden = true;
		go = new GameObject("BucksIcon03");
		go.transform.position = new Vector3(610f, -230f, 0f);
		go.transform.parent = menuButton[3].clientTransform;
		go.layer = GlobalData.Layer.UI;
		bucksIcon[3] = spMan.AddSprite(go, 148f, 112f, 660, 224, 148, 112, false);
		bucksIcon[3].hidden = true;
		go = new GameObject("BucksDolla03");
		go.transform.position = new Vector3(768f, -230f, 0f);
		go.transform.parent = menuButton[3].clientTransform;
		go.layer = GlobalData.Layer.UI;
		bucksDollar[3] = spMan.AddSprite(go, 160f, 48f, 808, 192, 160, 48, false);
		bucksDollar[3].hidden = true;
	}

	public void ShowMenu()
	{
		spMan.gameObject.SetActive(true);
		menuButton[0].hidden = false;
		menuButton[1].hidden = false;
		menuButton[2].hidden = false;
		menuButton[3].hidden = false;
		bucksIcon[0].hidden = false;
		bucksIcon[1].hidden = false;
		bucksIcon[2].hidden = false;
		bucksIcon[3].hidden = false;
		bucksDollar[0].hidden = false;
		bucksDollar[1].hidden = false;
		bucksDollar[2].hidden = false;
		bucksDollar[3].hidden = false;
		moveStartTime = 0.0f;
		Array.Clear(fVelocity, 0, fVelocity.Length);
		bMoveIn = true;
	}

	/// <summary>
	/// Refuses and returns false while a popup is open or a purchase is in progress, so callers
	/// must check the result and retry later.
	/// </summary>
	public bool HideMenu()
	{
		if (bPopup || purchaseState != 0) {
			return false;
		}
		moveStartTime = 0.0f;
		Array.Clear(fVelocity, 0, fVelocity.Length);
		bMoveOut = true;
		return true;
	}

	private void ButtonSelect(int index, bool on)
	{
		if (on) {
			// 1.4 marks a pressed button; 1.2 restores the resting scale that CreateMenu gave it.
			menuButton[index].clientTransform.localScale = Vector3.one * 1.4f;
		} else {
			menuButton[index].clientTransform.localScale = Vector3.one * 1.2f;
		}
	}

	private void TouchBegin(Touch touch)
	{
		// Only one finger is tracked at a time, and a second finger is ignored until TouchEnded
		// clears the latch.
		if (bTouched) {
			return;
		}
		fingerId = touch.fingerId;
		bTouched = true;
		// With a popup open the finger is still recorded, so its release reaches MouseButtonUp and
		// the popup's buttons.
		if (bPopup) {
			return;
		}
		Vector2 position = touch.position;
		MouseButtonDown(position);
	}

	private void TouchMoved(Touch touch)
	{
		Vector2 position = touch.position;
	}

	private void TouchEnded(Touch touch)
	{
		if (!bTouched) {
			return;
		}
		if (fingerId != touch.fingerId) {
			return;
		}
		Vector2 position = touch.position;
		MouseButtonUp(position);
	}

	private void PurchaseConfirm(int index)
	{
		print("index = " + index);
		GameObject gameObject = UnityEngine.Object.Instantiate(popupPrefab) as GameObject;
		popupMsg = gameObject.transform.GetChild(0).GetComponent<UIPopupMessage>();
		popupMsg.CreatePopup(2);
		// The message id is offset by the button index, so buttons 0–3 show messages 49–52.
		popupMsg.PopupMessage(49 + index, new Vector3(0.5f, -15f, -10f));
		popupMsg.PopupButton(1);
		bPopup = true;
	}

	private void PurchaseBucks(int index)
	{
		// Setting state 1 hands off to CheckPurchase on the next Update, which sends the billing
		// request for selectButton; the index argument itself is not read.
		purchaseState = 1;
		GameObject gameObject = UnityEngine.Object.Instantiate(popupPrefab) as GameObject;
		popupMsg = gameObject.transform.GetChild(0).GetComponent<UIPopupMessage>();
		popupMsg.CreatePopup(2);
		popupMsg.PopupMessage(32, new Vector3(0.5f, 0.55f, -10f));
		bPopup = true;
	}

	/// <summary>
	/// Purchase state machine, polled from Update: 1 sends the request and moves to 2; 2 waits
	/// until BillingResult is 1 (success) or 2 (failure); any other value keeps waiting. Both
	/// outcomes update the popup and move to 3.
	/// </summary>
	private void CheckPurchase()
	{
		if (purchaseState == 0) {
			return;
		}

		if (purchaseState == 1) {
			BillingManager.instnace.PurchaseItem(selectButton);
			purchaseState = 2;
		} else {
			if (purchaseState != 2) {
				return;
			}
			if (BillingManager.instnace.BillingResult == 1) {
				int[] array = new int[4];
				array[0] = 20;
				array[1] = 110;
				array[2] = 375;
				array[3] = 1600;
				Player player = Player.Instance();
				popupMsg.PopupMessage(33, new Vector3(0.5f, 0.55f, -10f));
				// Bucks are indexed by the pressed button: for example, selectButton 2 adds 375.
				player.Bucks += array[selectButton];
				purchaseState = 3;
				// Saves immediately after crediting, so the bought bucks persist.
				GlobalData.Instance().fileIO.DataSave();
			} else if (BillingManager.instnace.BillingResult == 2) {
				popupMsg.PopupMessage(34, new Vector3(0.5f, 0.55f, -10f));
				purchaseState = 3;
			}
		}
	}

	private void OpenFreeLimitPopup(int msg)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(popupPrefab) as GameObject;
		popupMsg = gameObject.transform.GetChild(0).GetComponent<UIPopupMessage>();
		popupMsg.CreatePopup(1);
		popupMsg.PopupMessage(msg, new Vector3(0f, -33.72f, -10f));
		popupMsg.PopupButton(1);
		bFreeLimitPopup = true;
	}

	private void MouseButtonDown(Vector3 touchPos)
	{
		// TouchPoint rewrites touchPos in place before the hit test.
		TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);
		selectButton = -1;
		for (int i = 0; i < 4; i++) {
			Vector2 a = menuButton[i].clientTransform.position;
			// The hit box reaches ±180 on x and ±60 on y around the button centre. For example, a
			// button at (0, 250) is hit by a touch at (100, 290). The first matching button wins.
			if (touchPos.x > a.x - 180f && touchPos.x < a.x + 180f && touchPos.y > a.y - 60f && touchPos.y < a.y + 60f) {
				ButtonSelect(i, true);
				selectButton = i;
				return;
			}
		}
	}

	private void MouseMoved(Vector3 pos)
	{
	}

	private void MouseButtonUp(Vector3 touchPos)
	{
		bTouched = false;
		if (bPopup) {
			// A result popup (state 3) closes on any release, wherever it lands, and the flow
			// returns to idle.
			if (purchaseState == 3) {
				popupMsg.DestroyPopup();
				// popupMsg sits on child 0 of the instantiated prefab, so destroying its parent
				// removes the whole popup instance.
				UnityEngine.Object.Destroy(popupMsg.gameObject.transform.parent.gameObject);
				popupMsg = null;
				bPopup = false;
				purchaseState = 0;
				return;
			}
			// This check gets the raw touch position; TouchPoint is only applied further down, for
			// the menu buttons.
			int num = popupMsg.CheckButtonTouch(touchPos);
			if (num > 0) {
				popupMsg.DestroyPopup();
				UnityEngine.Object.Destroy(popupMsg.gameObject.transform.parent.gameObject);
				popupMsg = null;
				bPopup = false;
				// Result 1 accepts the confirm popup and starts the purchase; any other positive
				// result only closes it.
				if (num == 1) {
					PurchaseBucks(selectButton);
				}
			}
			return;
		}

		TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);
		if (selectButton < 0) {
			return;
		}

		// The release must land on the same button that was pressed to open the confirm popup.
		// Landing on a different button clears the selection, and missing every button leaves
		// selectButton unchanged.
		for (int i = 0; i < 4; i++) {
			ButtonSelect(selectButton, false);
			Vector2 a = menuButton[i].clientTransform.position;
			if (touchPos.x > a.x - 180f && touchPos.x < a.x + 180f && touchPos.y > a.y - 60f && touchPos.y < a.y + 60f) {
				if (selectButton == i) {
					if (i != 4) {
						PurchaseConfirm(i);
					}
				} else {
					selectButton = -1;
				}
				return;
			}
		}
	}

	private const int PURCHASE_NONE = 0;
	private const int PURCHASE_REQUEST = 1;
	private const int PURCHASE_BUY = 2;
	private const int PURCHASE_END = 3;
	private const int PURCHASE_FAILE = 4;
	public RF_SpriteManager spMan;
	public GameObject popupPrefab;
	private Sprite[] menuButton;
	private Sprite[] bucksIcon;
	private Sprite[] bucksDollar;
	private UIPopupMessage popupMsg;
	private bool bMoveIn;
	private bool bMoveOut;
	private float[] fVelocity;
	private float moveStartTime;
	/// <summary>
	/// Holds the values of the PURCHASE_ constants 0–3: none, requested, waiting for billing, and
	/// showing the result.
	/// </summary>
	private int purchaseState;
	private bool bPopup;
	private int fingerId;
	private bool bTouched;
	private bool bFreeLimit;
	private bool bFreeLimitPopup;
	/// <summary>
	/// -1 means no button is pressed; 0–3 index the menuButton, bucksIcon and bucksDollar arrays.
	/// </summary>
	private int selectButton = -1;
}
