/*
 * Builds and drives a scrollable quest info popup made from RF_SpriteManager sprites. Awake
 * creates three empty info blocks under this object and re-parents the four text fields here.
 * CreateInfoPopup must run after Awake, because it hangs backgrounds and titles on those blocks
 * and adds two buttons with icon and text children. SetQuestInfo fills the texts, MovePopup and
 * Scrolling move the whole popup vertically within [-2, 135], and CheckButtonTouch reports which
 * button a touch hits.
 */
using UnityEngine;

public class QuestInfoPopup : MonoBehaviour {

	public RF_SpriteManager spriteMan;
	public SpriteText spQuestTitle;
	public SpriteText spQuestInfo;
	public SpriteText spQuestPurpose;
	public SpriteText spQuestReward;
	public Transform questObjectPos;
	public GameObject questFish;
	private Sprite[] title;
	private Sprite[] popupWindowInfo;
	private Sprite[] button;
	private Sprite[] buttonIcon;
	private Sprite[] buttonText;
	//물고기 정보창 분리
	private GameObject[] infoBlock;


	private bool bCreate = false;


	void Awake() 
	{
		title = new Sprite[3];
		popupWindowInfo = new Sprite[5];
		button = new Sprite[2];
		buttonIcon = new Sprite[2];
		buttonText = new Sprite[2];
		infoBlock = new GameObject[3];

		// Each block groups one section's background and title, so moving a block later moves them
		// together.
		infoBlock[0] = new GameObject("InfoBlock00");
		infoBlock[0].transform.parent = transform;
		infoBlock[0].layer = 9;
		
		infoBlock[1] = new GameObject("InfoBlock01");
		infoBlock[1].transform.parent = transform;
		infoBlock[1].layer = 9;
		
		infoBlock[2] = new GameObject("InfoBlock02");
		infoBlock[2].transform.parent = transform;
		infoBlock[2].layer = 9;		
		
		spQuestTitle.transform.parent = transform;
		spQuestInfo.transform.parent = transform;
		spQuestPurpose.transform.parent = transform;
		spQuestReward.transform.parent = transform;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		if(scrolling)
		{
			Vector3 pos = transform.position;
			// Eases toward the target chosen by Scrolling and stops once within 1 unit of it.
			// Velocity is then cleared so the next scroll starts from rest.
			pos.y = Mathf.SmoothDamp(pos.y, scrollTarget, ref vel, 0.1f);
			transform.position = pos;
			if(pos.y < scrollTarget + 1 && pos.y > scrollTarget - 1)
			{
				scrolling = false;
				vel = 0;
			}
			transform.position = pos;
		}
	}

	public void CreateInfoPopup()
	{
		// Children are placed in world coordinates before parenting, and Unity keeps world
		// position when a parent is assigned. Later block moves therefore carry these offsets
		// along, e.g. PopupBack00 at y 120 ends at y 310 once infoBlock[0] moves to 190.
		GameObject go = new GameObject("PopupBack00");
		go.transform.position = new Vector3(0,120,0);
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = infoBlock[0].transform;
		popupWindowInfo[0] = spriteMan.AddSprite(go, 492, 160, 0, 160, 492, 160, false);

		go = new GameObject("PopupBack01");
		go.transform.position = new Vector3(0,0,0);
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = infoBlock[0].transform;
		popupWindowInfo[1] = spriteMan.AddSprite(go, 492, 80, 0, 160, 492, 80, false);

		go = new GameObject("PopupBack02");
		go.transform.position = new Vector3(0,-120,0);
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = infoBlock[0].transform;
		popupWindowInfo[2] = spriteMan.AddSprite(go, 492, 160, 0, 240, 492, 160, false);

		go = new GameObject("PopupTitle00");
		go.transform.position = new Vector3(-115,155,0);
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = infoBlock[0].transform;	
		title[0] = spriteMan.AddSprite(go, 210, 48, 512, 96, 210, 48, false);

		infoBlock[0].transform.position = new Vector3(0, 190, 0);


		go = new GameObject("PopupBack03");
		go.transform.position = new Vector3(0,0,0);
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = infoBlock[1].transform;
		popupWindowInfo[3] = spriteMan.AddSprite(go, 492, 240, 0, 240, 492, 240, false);

		go = new GameObject("PopupTitle01");
		go.transform.position = new Vector3(-115,75,0);
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = infoBlock[1].transform;	
		title[1] = spriteMan.AddSprite(go, 210, 48, 512, 192, 210, 48, false);




		go = new GameObject("PopupBack04");
		go.transform.position = new Vector3(0,0,0);
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = infoBlock[2].transform;
		popupWindowInfo[4] = spriteMan.AddSprite(go, 492, 240, 0, 240, 492, 240, false);

		go = new GameObject("PopupTitle02");
		go.transform.position = new Vector3(-115,75,0);
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = infoBlock[2].transform;	
		title[2] = spriteMan.AddSprite(go, 210, 48, 512, 240, 210, 48, false);

		// These final positions stack the three sections from top to bottom.
		infoBlock[0].transform.position = new Vector3(0, 190, 0);
		infoBlock[1].transform.position = new Vector3(0, -123, 0);
		infoBlock[2].transform.position = new Vector3(0, -358, 0);

		go = new GameObject("button00");
		go.transform.position = new Vector3(-60,-548,0);
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = transform;
		button[0] = spriteMan.AddSprite(go, 232*1, 120*1, 260, 360, 232, 120, false);

		go = new GameObject("button01");
		go.transform.position = new Vector3(171,-548,0);
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = transform;
		button[1] = spriteMan.AddSprite(go, 232*1, 120*1, 260, 360, 232, 120, false);

		go = new GameObject("buttonIcon00");
		go.transform.position = new Vector3(-119,-550,0);
		go.layer = GlobalData.Layer.UI;
		// Icons and texts are children of their button's transform, so the scaling in
		// SetButtonState enlarges them with the button.
		go.transform.parent = button[0].clientTransform;
		buttonIcon[0] = spriteMan.AddSprite(go, 88, 88, 0, 448, 88, 88, false);

		go = new GameObject("buttonIcon01");
		go.transform.position = new Vector3(111,-550,0);
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = button[1].clientTransform;
		buttonIcon[1] = spriteMan.AddSprite(go, 88, 88, 88, 448, 88, 88, false);
	
		go = new GameObject("buttonText00");
		go.transform.position = new Vector3(-32,-570,0);
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = button[0].clientTransform;
		// The atlas coordinates 722, 84 match what SetButtonText restores for type 0.
		buttonText[0] = spriteMan.AddSprite(go, 140, 28, 722, 84, 140, 28, false);

		go = new GameObject("buttonText01");
		go.transform.position = new Vector3(185,-570,0);
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = button[1].clientTransform;
		buttonText[1] = spriteMan.AddSprite(go, 140, 28, 722, 168, 140, 28, false);
		
		bCreate = true;
	}

	public void ClosePopup()
	{
		// Only x and y are reset to 0; z is kept and the popup is not hidden here.
		Vector3 pos = transform.position;
		pos.x = 0;
		pos.y = 0;
		transform.position = pos;
	}

	public void SetButtonText(int type)
	{
		// A null text sprite means CreateInfoPopup has not run yet. Types 0 and 1 pick rows 84 and
		// 112 in column 722; any other type uses 862, 168.
		if(buttonText[0] == null)
			return;
		
		if(type == 0)
		{
			buttonText[0].lowerLeftUV = spriteMan.PixelCoordToUVCoord(722, 84);
		}
		else if(type == 1)
		{
			buttonText[0].lowerLeftUV = spriteMan.PixelCoordToUVCoord(722, 112);
		}
		else
		{
			buttonText[0].lowerLeftUV = spriteMan.PixelCoordToUVCoord(862, 168);
		}
	}
	
	public void MovePopup(float move)
	{
		Vector3 pos = transform.position;
		// Unlike the board list, move is applied unscaled and clamped to [-2, 135], e.g. y 130
		// plus 10 becomes 135.
		pos.y += move;
		if(pos.y > 135)
			pos.y = 135;
		if(pos.y < -2)
			pos.y = -2;
		transform.position = pos;
		return;
	}
	private bool scrolling = false;
	private float scrollTarget = 0;
	private float vel = 0;
	public void Scrolling(float move)
	{
		scrolling = true;
		// A positive move targets 135, and zero or negative targets -2, matching MovePopup's
		// limits.
		if(move > 0)
			scrollTarget = 135;
		else
			scrollTarget = -2;
		vel = 0;
	}


	public void SetQuestInfo(string title, string info, string purpose, string reward, Material mat)
	{
		spQuestTitle.Text = title;
		spQuestInfo.Text = info;
		spQuestPurpose.Text = purpose;
		spQuestReward.Text = reward;
		questFish.renderer.material = mat;		
	}

	public void SetButtonState(int index, bool on)
	{
		// This needs the buttons built by CreateInfoPopup. Scaling the client transform also
		// scales the button's icon and text.
		if(on)
			button[index].clientTransform.localScale = Vector3.one * 1.2f;
		else
			button[index].clientTransform.localScale = Vector3.one;
	}

	public int CheckButtonTouch(Vector2 touchPos)
	{
            // TouchPoint adjusts touchPos in place before it is compared with the button world
            // positions.
            TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);

	    Vector3 btnPos = button[0].clientTransform.position;
	    // Each hit box is 240 wide and 120 tall around the button centre. Button 0 is tested first
	    // and returns 1, button 1 returns 2, and no hit returns 0.
	    if (btnPos.x-120 < touchPos.x && btnPos.x+120 > touchPos.x && btnPos.y-60 < touchPos.y && btnPos.y+60 > touchPos.y)
	    {
		return 1;
	    }

	    btnPos = button[1].clientTransform.position;
	    if (btnPos.x-120 < touchPos.x && btnPos.x+120 > touchPos.x && btnPos.y-60 < touchPos.y && btnPos.y+60 > touchPos.y)
	    {
		return 2;
	    }
	    return 0;
	}
}
