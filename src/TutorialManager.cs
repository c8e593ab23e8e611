/*
 * Builds eleven hidden tutorial message boxes off screen, plus a spinning reel marker and an
 * animated device sprite, then slides a box in along x when ViewTutorial is first called for its
 * index. tutorialLevel records which tutorials have been shown so each plays once, and
 * HideTutorial hides the boxes in play and their markers. Equip help is a separate popup limited
 * to three showings; CloseEquipHelp and CheckButton work on the popup that ShowEquipHelp created.
 */
using UnityEngine;



public class TutorialManager : MonoBehaviour
{
	public RF_SpriteManager spriteMan;
	public RF_SpriteManager spriteDevice;
	public Material[] tutorialMat;
	public GameObject popupPrefab;
	/// <summary>
	/// Set per index once a tutorial has been shown and read by ViewTutorial and IsEnded; its 11
	/// entries match messageBox, moveIn, velocity and restPos.
	/// </summary>
	public bool[] tutorialLevel = new bool[11];
	public class ePageType { public const int eTP_MapSelect = 0, eTP_ContryManager = 1, eTP_Notice = 2; }
	
	
	Sprite[] messageBox;
	Sprite deviceMark;
	Sprite spinMark;
	bool[] moveIn;
	float[] velocity;
	
	/// <summary>
	/// Resting x and y for each box; only x is animated, since y already matches the start position
	/// set in CreateTutorial.
	/// </summary>
	Vector3[] restPos = {new Vector3(-47.75f, 196.7f, 0.0f),
		new Vector3(46.3f, 160.58f, 0.0f),
		new Vector3(120.0f, -253.0f, 0.0f),
		new Vector3(120.0f, -253.0f, 0.0f),
		new Vector3(-2.97f, 190.97f, 0.0f),
		new Vector3(107.023f, 134.52f, 0.0f),
		new Vector3(53.5f, 134.52f, 0.0f),
		new Vector3(-115.64f, 360.24f, 0.0f),
		new Vector3(-0.64f, -43.24f, 0.0f),
		new Vector3(-0.64f, 71.50f, 0.0f),
		new Vector3(-0.64f, 71.50f, 0.0f)
	};
	
	bool bDeviceShow;
	
	int deviceAniFrame;
	float deviceAniTime;
	bool bSpinShow;
	
	
	PopupManager popupMan;
	
		int helpEquipCount;
		public int HelpEquipCount
		{
			get { return helpEquipCount;}
			set	{ helpEquipCount = value; }
		}
	


	/// <summary>
	/// Picks the sprite material by language index, sizes the per-box arrays to 11, and keeps the
	/// parent object alive across scene loads.
	/// </summary>
	void Awake()
	{
		spriteMan.renderer.material = tutorialMat[GlobalData.Instance().Language];
		
		messageBox = new Sprite[11];
		moveIn = new bool[11];
		velocity = new float[11];
		DontDestroyOnLoad(transform.parent.gameObject);
	}

	// Use this for initialization
	void Start ()
	{
		CreateTutorial();
	}
	

	
	// Update is called once per frame
	void Update ()
	{
		// Each box that has been shown eases its x toward restPos with its own velocity; moveIn
		// stays true until HideTutorial, so the box keeps being held at rest.
		for(int i=0; i<moveIn.Length; i++)
		{
			if(moveIn[i])
			{
				Vector3 pos = messageBox[i].clientTransform.position;
				
				pos.x = Mathf.SmoothDamp(pos.x, restPos[i].x, ref velocity[i], 0.3f);
				messageBox[i].clientTransform.position = pos;
			}
		}
		
		if(bDeviceShow)
			DeviceAnim();
		
		if(bSpinShow)
			spinMark.clientTransform.Rotate(0, 0, -3);
	}
	
	
	/// <summary>
	/// Every box starts hidden at x -660, except boxes 2 and 3, which start at 750 and enter from
	/// the other side. The spin marker is placed at the stored reel position at 1.5 scale, and the
	/// device sprite at y -284.
	/// </summary>
	public void CreateTutorial()
	{
		GameObject obj;
		obj = new GameObject("MessageBox00");
		obj.transform.position = new Vector3(-660.0f, 196.7f, 0.0f);
		obj.layer = GlobalData.Layer.UI;
		obj.transform.parent = transform;
		messageBox[0] = spriteMan.AddSprite(obj, 426, 136,
			0, 136, 426, 136, false);
		messageBox[0].hidden = true;
		
		obj = new GameObject("MessageBox01");
		obj.transform.position = new Vector3(-660.0f, 160.58f, 0.0f);
		obj.layer = GlobalData.Layer.UI;
		obj.transform.parent = transform;
		messageBox[1] = spriteMan.AddSprite(obj, 418, 186,
			426, 977, 418, 186, false);
		messageBox[1].hidden = true;

		obj = new GameObject("MessageBox02");
		obj.transform.position = new Vector3(750.0f, -253.0f, 0.0f);
		obj.layer = GlobalData.Layer.UI;
		obj.transform.parent = transform;
		messageBox[2] = spriteMan.AddSprite(obj, 426, 186,
			0, 977, 426, 186, false);
		messageBox[2].hidden = true;
		
		obj = new GameObject("MessageBox03");
		obj.transform.position = new Vector3(750.0f, -253.0f, 0.0f);
		obj.layer = GlobalData.Layer.UI;
		obj.transform.parent = transform;
		messageBox[3] = spriteMan.AddSprite(obj, 418, 193,
			426, 626, 418, 193, false);
		messageBox[3].hidden = true;
		
		obj = new GameObject("MessageBox04");
		obj.transform.position = new Vector3(-660.0f, 190.97f, 0.0f);
		obj.layer = GlobalData.Layer.UI;
		obj.transform.parent = transform;
		messageBox[4] = spriteMan.AddSprite(obj, 426, 165,
			0, 791, 426, 165, false);
		messageBox[4].hidden = true;
		
		obj = new GameObject("MessageBox05");
		obj.transform.position = new Vector3(-660.0f, 134.52f, 0.0f);
		obj.layer = GlobalData.Layer.UI;
		obj.transform.parent = transform;
		messageBox[5] = spriteMan.AddSprite(obj, 418, 162,
			426, 433, 418, 162, false);
		messageBox[5].hidden = true;
		
		obj = new GameObject("MessageBox06");
		obj.transform.position = new Vector3(-660.0f, 134.52f, 0.0f);
		obj.layer = GlobalData.Layer.UI;
		obj.transform.parent = transform;
		messageBox[6] = spriteMan.AddSprite(obj, 426, 135,
			0, 271, 426, 135, false);
		messageBox[6].hidden = true;
		
		obj = new GameObject("MessageBox07");
		obj.transform.position = new Vector3(-660.0f, 360.24f, 0.0f);
		obj.layer = GlobalData.Layer.UI;
		obj.transform.parent = transform;
		messageBox[7] = spriteMan.AddSprite(obj, 426, 162,
			0, 433, 426, 162, false);
		messageBox[7].hidden = true;
		
		obj = new GameObject("MessageBox08");
		obj.transform.position = new Vector3(-660.0f, -43.24f, 0.0f);
		obj.layer = GlobalData.Layer.UI;
		obj.transform.parent = transform;
		messageBox[8] = spriteMan.AddSprite(obj, 418, 165,
			426, 791, 418, 165, false);
		messageBox[8].hidden = true;
		
		obj = new GameObject("MessageBox09");
		obj.transform.position = new Vector3(-660.0f, 71.50f, 0.0f);
		obj.layer = GlobalData.Layer.UI;
		obj.transform.parent = transform;
		messageBox[9] = spriteMan.AddSprite(obj, 426, 193,
			0, 626, 426, 193, false);
		messageBox[9].hidden = true;
		
		obj = new GameObject("MessageBox10");
		obj.transform.position = new Vector3(-660.0f, 71.50f, 0.0f);
		obj.layer = GlobalData.Layer.UI;
		obj.transform.parent = transform;
		messageBox[10] = spriteMan.AddSprite(obj, 418, 271,
			426, 271, 418, 271, false);
		messageBox[10].hidden = true;
		
		obj = new GameObject("Spin");
		obj.transform.position = new Vector3(GlobalData.Instance().option.reelPosX, GlobalData.Instance().option.reelPosY, 0.0f);
		obj.transform.localScale = Vector3.one * 1.5f;
		obj.layer = GlobalData.Layer.UI;
		obj.transform.parent = transform;
		spinMark = spriteMan.AddSprite(obj, 180, 180,
			844, 180, 180, 180, false);
		spinMark.hidden = true;
		
		spriteMan.transform.Translate(0, 0, -5.0f);
		
		obj = new GameObject("Device");
		obj.transform.position = new Vector3(0.0f, -284.0f, 0.0f);
		obj.layer = GlobalData.Layer.UI;
		obj.transform.parent = transform;
		deviceMark = spriteDevice.AddSprite(obj, 292, 341,
			0, 341, 292, 341, false);
		deviceMark.hidden = true;
	}
	
	
	/// <summary>
	/// Shows a tutorial only the first time; the cast tutorial also starts the device animation,
	/// and the pull-lure tutorial the spin marker.
	/// </summary>
	public void ViewTutorial(int index)
	{
		if(tutorialLevel[index]) return;
		
		tutorialLevel[index] = true;
		
		moveIn[index] = true;
		messageBox[index].hidden = false;
		
		if(index == TutorialData.eTutorialID.TUTORIAL_ID_CAST)
			ShowDevice();
		else if(index == TutorialData.eTutorialID.TUTORIAL_ID_PULLLURE) // Button Spin
			ShowSpin();
	}
	
	
	/// <summary>
	/// Box positions are not reset, so a hidden box keeps its slid-in place. The spin marker is
	/// hidden for the battle index as well as the pull-lure one.
	/// </summary>
	public void HideTutorial()
	{
		for(int i=0; i<moveIn.Length; i++)
		{
			if(moveIn[i])
			{
				messageBox[i].hidden = true;
				moveIn[i] = false;
				if(i==TutorialData.eTutorialID.TUTORIAL_ID_CAST) HideDevice();
				if(i==TutorialData.eTutorialID.TUTORIAL_ID_BATTLE || i==TutorialData.eTutorialID.TUTORIAL_ID_PULLLURE) // Button Spin
				{
					bSpinShow = false;
					spinMark.hidden = true;
				}
			}
		}
	}
	
	
	public bool IsEnded(int index)
	{
		return tutorialLevel[index];
	}
	
	public void ShowDevice()
	{
		bDeviceShow = true;
		
		deviceMark.hidden = false;
		
		deviceAniFrame = 0;
		deviceAniTime = 0;
	}
	
	public void HideDevice()
	{
		bDeviceShow = false;
		
		deviceMark.hidden = true;
		
		deviceAniFrame = 0;
		deviceAniTime = 0;
	}
	
	/// <summary>
	/// Steps every 0.05 seconds through frames 0..8, laid out three per row in 292x341 cells; frame
	/// 4, for example, reads column 1 (x 292) and row offset (1+1)*341 = 682. After frame 8 the
	/// counter jumps to -5, giving five idle steps, about 0.25 seconds, before frame 0 again.
	/// </summary>
	void DeviceAnim()
	{
		deviceAniTime += Time.deltaTime;
		if(deviceAniTime < 0.05f)
			return;
		
		if(deviceAniFrame < 0)
		{
			deviceAniTime = 0;
			deviceAniFrame++;
			return;
		}
		
		deviceMark.lowerLeftUV = spriteDevice.PixelCoordToUVCoord(
			deviceAniFrame%3 * 292,
			(1 + deviceAniFrame/3) * 341);
		
		deviceAniFrame++;
		if(deviceAniFrame > 8) deviceAniFrame = -5;
		
		deviceAniTime = 0;
	}

	
	/// <summary>
	/// The reel position is doubled when Generation is 0, and otherwise halved on screens wider
	/// than 768 pixels.
	/// </summary>
	public void ShowSpin()
	{
		bSpinShow = true;
		
		spinMark.hidden = false;
		
		float x = GlobalData.Instance().option.reelPosX;
		float y = GlobalData.Instance().option.reelPosY;

		
		if(GlobalData.Instance().Generation == 0)
		{
			x *= 2;
			y *= 2;
		}
		else if(Screen.width > 768)
		{
			x /= 2;
			y /= 2;
		}
		
		Vector3 pos = spinMark.clientTransform.position;
		pos.x = x;
		pos.y = y;
		spinMark.clientTransform.position = pos;
	}
	
	/// <summary>
	/// Returns false after three showings. Each showing creates a new PopupManager that
	/// CloseEquipHelp and CheckButton then use, so those must follow a call that returned true.
	/// </summary>
	public bool ShowEquipHelp()
	{
		if(helpEquipCount >= 3)
			return false;
		
		helpEquipCount++;
		
		popupMan = new PopupManager();
		popupMan.ShowPopup(3, UIPopupMessage.btnYes, 45, new Vector3(0.0f, -25.0f, -10.0f));
		
		return true;
	}
	public void CloseEquipHelp()
	{
		popupMan.ClosePopup();
		popupMan = null;
	}
	
	/// <summary>
	/// True when the popup reports a positive value for the touched point.
	/// </summary>
	public bool CheckButton(Vector3 pos)
	{
		if(popupMan.CheckTouchButton(pos) > 0)
			return true;
		
		return false;
	}
}
