/*
 * Builds and tears down a popup made of sprite strips, with optional buttons, a two-digit quantity
 * picker with bouncing arrows, text messages and a level mark. CreatePopup must run first: it
 * makes the root object that CreateQuantity, PopupButton and SetPopupPos parent to or move, and it
 * turns on the popup camera and backdrop. PopupButton records the button layout in buttonType,
 * which CheckButtonTouch uses for hit tests and DestroyPopup uses to know which sprites to remove.
 * bQuantity plays the same role for the picker and also enables the arrow animation in Update.
 * DestroyPopup undoes all of this and hides everything again.
 */
using UnityEngine;

public class UIPopupMessage : MonoBehaviour
{
	public RF_SpriteManager spriteMan;
    public GameObject popupCam;
    public GameObject popupBack;

    /// <summary>
    /// Anchor transforms, indexed by the type passed to SetObject.
    /// </summary>
    public Transform[] objectPos;
    public GameObject levelMark;

	public SpriteText spMessage;
	public SpriteText spMessage00;

    /// <summary>
    /// Background strips. CreatePopup fills entries 0 to size, at most five.
    /// </summary>
    Sprite[] popupWindow;
    Sprite title;

    /// <summary>
    /// button, icon and buttonText each hold two entries; single-button layouts use only index 0.
    /// </summary>
    Sprite[] button;
    Sprite[] icon;
    Sprite[] buttonText;

    /// <summary>
    /// Index 0 is the ones digit on the right at x +29, and index 1 is the tens digit on the left
    /// at x -29.
    /// </summary>
    Sprite[] quantityDigit;
    Sprite prevBtn;
    Sprite nextBtn;

    /// <summary>
    /// Parent of every object the popup creates, so destroying or moving it handles all of them
    /// together.
    /// </summary>
    GameObject popupRoot;

    int popupSize;
    /// <summary>
    /// Layout chosen by the last PopupButton call, or btnEmpty when there is none. Types up to
    /// btnSellNo have two buttons; btnYes and btnAccept have one.
    /// </summary>
    int buttonType;
    public const int btnEmpty = 0;
    public const int btnYesNo = 1;
    public const int btnBuyNo = 2;
    public const int btnSellNo = 3;
    public const int btnYes = 4;
    public const int btnAccept = 5;
    /// <summary>
    /// eBTType values equal btnYes and btnAccept, and _ButtonState values equal btnYesNo and
    /// btnYes, so they match the int constants (the enum values need a cast).
    /// </summary>
    public class eType { public const int eTP_OKPopup = 2; }
    public class eBTType { public const int eBT_OK = btnYes; public const int eBT_Close = btnAccept; }
    public enum _PopupButtonState { BS_YES_NO = 2 }
    public enum _ButtonState { BTN_YES_NO = btnYesNo, BTN_OK = btnYes }

    bool bQuantity;
    /// <summary>
    /// 0 while the next arrow moves right and 1 while it moves left; the previous arrow mirrors it.
    /// </summary>
    int buttonDir;

    /// <summary>
    /// Hides the popup camera, backdrop, level mark and both text objects until CreatePopup or a
    /// message call shows them, and allocates the fixed-size sprite arrays.
    /// </summary>
    void Awake()
    {
        popupCam.active = false;
        popupBack.active = false;
        levelMark.active = false;
        popupWindow = new Sprite[5];
        button = new Sprite[2];
        icon = new Sprite[2];
        buttonText = new Sprite[2];
        quantityDigit = new Sprite[2];

        spMessage.gameObject.active = false;
        spMessage00.gameObject.active = false;
    }

    void Start()
    {
	}

	void Update()
	{
        // The arrows animate only while the picker exists.
        if (!bQuantity)    return;
        // The arrows move one unit per frame, so their speed follows the frame rate. Starting from
        // x 140, the first frame takes nextBtn to 141 and flips direction; after that it swings
        // between 130 and 140, with prevBtn mirrored on the negative side.
        if (buttonDir == 0)
        {
            Vector3 nextPos = nextBtn.clientTransform.position;
            nextPos.x++;
            nextBtn.clientTransform.position = nextPos;

            if (nextPos.x >= 140)
            {
                buttonDir = 1;
            }

            Vector3 prevPos = prevBtn.clientTransform.position;
            prevPos.x--;
            prevBtn.clientTransform.position = prevPos;
        }
        else if (buttonDir == 1)
        {
            Vector3 nextPos = nextBtn.clientTransform.position;
            nextPos.x--;
            nextBtn.clientTransform.position = nextPos;

            if (nextPos.x <= 130)
            {
                buttonDir = 0;
            }

            Vector3 prevPos = prevBtn.clientTransform.position;
            prevPos.x++;
            prevBtn.clientTransform.position = prevPos;
        }
    }
    /// <summary>
    /// Builds the window from strips centred on y 0. Size 0 is one 240-tall piece, and size n uses
    /// a 160-tall top and bottom with n - 1 middle strips 80 tall, 240 + 80n tall overall. For size
    /// 2 the strips sit at y 120, 0 and -120 and the title at y 155; the title rises 40 per size
    /// step, from 75 to 235. Only sizes 0 to 4 build a window.
    /// </summary>
    public void CreatePopup(int size)
    {
        popupRoot = new GameObject("PopupRoot");
        popupRoot.layer = 11;
        popupRoot.transform.parent = transform;
        if (size == 0)
        {
            GameObject temp;
            temp = new GameObject("PopupBack00");
            temp.transform.position = new Vector3(0, 0, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            popupWindow[0] = spriteMan.AddSprite(temp, 492, 240, 0, 240, 492, 240, false);

            temp = new GameObject("PopupTitle");
            temp.transform.position = new Vector3(-115, 75, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            title = spriteMan.AddSprite(temp, 210, 48, 512, 144, 210, 48, false);
        }
        else if (size == 1)
        {
            GameObject temp;
            temp = new GameObject("PopupBack00");
            temp.transform.position = new Vector3(0, 80, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            popupWindow[0] = spriteMan.AddSprite(temp, 492, 160, 0, 160, 492, 160, false);

            temp = new GameObject("PopupBack01");
            temp.transform.position = new Vector3(0, -80, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            popupWindow[1] = spriteMan.AddSprite(temp, 492, 160, 0, 240, 492, 160, false);

            temp = new GameObject("PopupTitle");
            temp.transform.position = new Vector3(-115, 115, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            title = spriteMan.AddSprite(temp, 210, 48, 512, 144, 210, 48, false);
        }
        else if (size == 2)
        {
            GameObject temp;
            temp = new GameObject("PopupBack00");
            temp.transform.position = new Vector3(0, 120, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            popupWindow[0] = spriteMan.AddSprite(temp, 492, 160, 0, 160, 492, 160, false);

            temp = new GameObject("PopupBack01");
            temp.transform.position = new Vector3(0, 0, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            popupWindow[1] = spriteMan.AddSprite(temp, 492, 80, 0, 160, 492, 80, false);

            temp = new GameObject("PopupBack02");
            temp.transform.position = new Vector3(0, -120, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            popupWindow[2] = spriteMan.AddSprite(temp, 492, 160, 0, 240, 492, 160, false);

            temp = new GameObject("PopupTitle");
            temp.transform.position = new Vector3(-115, 155, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            title = spriteMan.AddSprite(temp, 210, 48, 512, 144, 210, 48, false);
        }
        else if (size == 3)
        {
            GameObject temp;
            temp = new GameObject("PopupBack00");
            temp.transform.position = new Vector3(0, 160, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            popupWindow[0] = spriteMan.AddSprite(temp, 492, 160, 0, 160, 492, 160, false);

            temp = new GameObject("PopupBack01");
            temp.transform.position = new Vector3(0, 40, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            popupWindow[1] = spriteMan.AddSprite(temp, 492, 80, 0, 160, 492, 80, false);

            temp = new GameObject("PopupBack02");
            temp.transform.position = new Vector3(0, -40, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            popupWindow[2] = spriteMan.AddSprite(temp, 492, 80, 0, 160, 492, 80, false);

            temp = new GameObject("PopupBack03");
            temp.transform.position = new Vector3(0, -160, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            popupWindow[3] = spriteMan.AddSprite(temp, 492, 160, 0, 240, 492, 160, false);

            temp = new GameObject("PopupTitle");
            temp.transform.position = new Vector3(-115, 195, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            title = spriteMan.AddSprite(temp, 210, 48, 512, 144, 210, 48, false);
        }
        else if (size == 4)
        {
            GameObject temp;
            temp = new GameObject("PopupBack00");
            temp.transform.position = new Vector3(0, 200, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            popupWindow[0] = spriteMan.AddSprite(temp, 492, 160, 0, 160, 492, 160, false);

            temp = new GameObject("PopupBack01");
            temp.transform.position = new Vector3(0, 80, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            popupWindow[1] = spriteMan.AddSprite(temp, 492, 80, 0, 160, 492, 80, false);

            temp = new GameObject("PopupBack02");
            temp.transform.position = new Vector3(0, 0, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            popupWindow[2] = spriteMan.AddSprite(temp, 492, 80, 0, 160, 492, 80, false);

            temp = new GameObject("PopupBack03");
            temp.transform.position = new Vector3(0, -80, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            popupWindow[3] = spriteMan.AddSprite(temp, 492, 80, 0, 160, 492, 80, false);

            temp = new GameObject("PopupBack04");
            temp.transform.position = new Vector3(0, -200, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            popupWindow[4] = spriteMan.AddSprite(temp, 492, 160, 0, 240, 492, 160, false);

            temp = new GameObject("PopupTitle");
            temp.transform.position = new Vector3(-115, 235, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            title = spriteMan.AddSprite(temp, 210, 48, 512, 144, 210, 48, false);
        }
        popupSize = size;

        popupCam.active = true;
        popupBack.active = true;

        // In the free version an ad is shown with each popup and hidden again in DestroyPopup.
        if( GlobalData.freeVersion )
            AddMobManager.instance.ShowAd();
    }
    /// <summary>
    /// Destroying popupRoot disposes of all the child objects, but the sprites still have to be
    /// taken out of the sprite manager one by one. popupSize, buttonType and bQuantity tell it
    /// which sprites exist.
    /// </summary>
    public void DestroyPopup()
    {
        Destroy(popupRoot);
        popupRoot = null;

        // This removes popupSize + 1 strips and the title, which matches what CreatePopup built
        // for sizes 0 to 4.
        for (int i = 0; i < (popupSize + 1); i++)
        {
            spriteMan.RemoveSprite(popupWindow[i]);
        }
        spriteMan.RemoveSprite(title);

        // A popup without buttons has buttonType btnEmpty and skips this step. The second set
        // exists only for two-button layouts.
        if (buttonType > 0)
        {
            spriteMan.RemoveSprite(button[0]);
            spriteMan.RemoveSprite(icon[0]);
            spriteMan.RemoveSprite(buttonText[0]);

            if (buttonType <= btnSellNo)
            {
                spriteMan.RemoveSprite(button[1]);
                spriteMan.RemoveSprite(icon[1]);
                spriteMan.RemoveSprite(buttonText[1]);
            }
            buttonType = btnEmpty;
        }

        if (bQuantity)
        {
            spriteMan.RemoveSprite(quantityDigit[0]);
            spriteMan.RemoveSprite(quantityDigit[1]);
            spriteMan.RemoveSprite(nextBtn);
            spriteMan.RemoveSprite(prevBtn);
        }
        // Cleared so the next popup starts without a picker and Update stops moving arrows.
        bQuantity = false;

        spMessage.gameObject.active = false;
        spMessage00.gameObject.active = false;
        popupCam.active = false;
        popupBack.active = false;

        if (GlobalData.freeVersion)
            AddMobManager.instance.HideAd();
    }
    /// <summary>
    /// Adds the two digits and both arrows under popupRoot, so it must follow CreatePopup. Both
    /// digits start on the atlas cell that SetDigitNumber also uses for 0. Setting bQuantity turns
    /// on the arrow bounce and the arrow hit test.
    /// </summary>
    public void CreateQuantity()
    {
        GameObject temp;

        temp = new GameObject("QuantityNum0");
        temp.transform.position = new Vector3(29, -70, -5);
        temp.layer = 11;
        temp.transform.parent = popupRoot.transform;
        quantityDigit[0] = spriteMan.AddSprite(temp, 72, 80, 512, 320, 72, 80, false);

        temp = new GameObject("QuantityNum1");
        temp.transform.position = new Vector3(-29, -70, -5);
        temp.layer = 11;
        temp.transform.parent = popupRoot.transform;
        quantityDigit[1] = spriteMan.AddSprite(temp, 72, 80, 512, 320, 72, 80, false);

        temp = new GameObject("nextButton");
        // The arrows are 80 by 140 and centred at y -70, so they span y -140 to 0, the band
        // CheckArrowTouch tests.
        temp.transform.position = new Vector3(140, -70, -5);
        temp.layer = 11;
        temp.transform.parent = popupRoot.transform;
        nextBtn = spriteMan.AddSprite(temp, 80, 140, 942, 140, 80, 140, false);
        nextBtn.SetColor(new Color(1, 1, 1, 0.6f));

        temp = new GameObject("prevButton");
        temp.transform.position = new Vector3(-140, -70, -5);
        temp.layer = 11;
        temp.transform.parent = popupRoot.transform;
        prevBtn = spriteMan.AddSprite(temp, 80, 140, 862, 140, 80, 140, false);
        prevBtn.SetColor(new Color(1, 1, 1, 0.5f));

        bQuantity = true;
    }
    /// <summary>
    /// Copies the anchor's world position, rotation and local scale to the object, then parents it
    /// to the anchor so it follows the anchor from then on.
    /// </summary>
    public void SetObject(int type, GameObject o)
    {
        o.transform.position = objectPos[type].position;
        o.transform.rotation = objectPos[type].rotation;
        o.transform.localScale = objectPos[type].localScale;
        o.transform.parent = objectPos[type];
    }
    /// <summary>
    /// Looks up the text by id and shows it in black. While the picker is active the position
    /// argument is ignored and the message keeps its previous position.
    /// </summary>
    public void PopupMessage(int msg, Vector3 msgPos)
    {
        string tempStr = GlobalData.Instance().textSetup.GetString(msg);
		spMessage.gameObject.active = true;
		spMessage.SetColor(Color.black);
		spMessage.Text = tempStr;

        if (bQuantity)
        {
        }
        else
        {
            spMessage.transform.position = msgPos;
        }
    }
    /// <summary>
    /// Same as the id overload, but it takes the text directly and logs it.
    /// </summary>
    public void PopupMessage(string str, Vector3 msgPos)
    {
        Debug.Log("popupMsg = " + str);
        spMessage.gameObject.active = true;
        spMessage.SetColor(Color.black);
        spMessage.Text = str;

        if (bQuantity)
        {
        }
        else
        {
            spMessage.transform.position = msgPos;
        }
    }
    /// <summary>
    /// Uses the second text object with a colour chosen by the caller, and always applies the
    /// position whether or not the picker is active.
    /// </summary>
    public void PopupMessage01(string str, Vector3 msgPos, Color color)
    {
        Debug.Log("popupMsg22 = " + str);
        spMessage00.gameObject.active = true;
        spMessage00.Text = str;
        spMessage00.SetColor(color);
        spMessage00.transform.position = msgPos;
    }
    /// <summary>
    /// btnEmpty adds nothing and leaves buttonType unchanged. Types up to btnSellNo get two buttons
    /// at x -130 and 130; higher types get a single button in the right-hand slot at x 130. The
    /// type is stored last so CheckButtonTouch and DestroyPopup see the new layout.
    /// </summary>
    public void PopupButton(int type)
    {
        if (type == btnEmpty)   return;

        if (type <= btnSellNo)
        {
            GameObject temp;

            temp = new GameObject("Button00");
            temp.transform.position = new Vector3(-130, -400, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            button[0] = spriteMan.AddSprite(temp, 260, 120, 0, 360, 260, 120, false);

            temp = new GameObject("Button01");
            temp.transform.position = new Vector3(130, -400, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            button[1] = spriteMan.AddSprite(temp, 260, 120, 0, 360, 260, 120, false);

            temp = new GameObject("Icon00");
            temp.transform.position = new Vector3(-206, -403, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            icon[0] = spriteMan.AddSprite(temp, 88, 88, 0, 448, 88, 88, false);

            temp = new GameObject("Icon01");
            temp.transform.position = new Vector3(53, -403, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            icon[1] = spriteMan.AddSprite(temp, 88, 88, 88, 448, 88, 88, false);

            temp = new GameObject("Text00");
            temp.transform.position = new Vector3(-112, -418, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;

            // Only the left label depends on the type; the right label uses the same atlas cell
            // for all three two-button types.
            if (type == btnYesNo)
                buttonText[0] = spriteMan.AddSprite(temp, 140, 28, 722, 140, 140, 28, false);
            else if (type == btnBuyNo)
                buttonText[0] = spriteMan.AddSprite(temp, 140, 28, 722, 196, 140, 28, false);
            else
                buttonText[0] = spriteMan.AddSprite(temp, 140, 28, 722, 224, 140, 28, false);

            temp = new GameObject("Text01");
            temp.transform.position = new Vector3(144, -418, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            buttonText[1] = spriteMan.AddSprite(temp, 140, 28, 722, 168, 140, 28, false);
        }
        else
        {
            GameObject temp;

            temp = new GameObject("Button00");
            temp.transform.position = new Vector3(130, -400, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            button[0] = spriteMan.AddSprite(temp, 260, 120, 0, 360, 260, 120, false);

            temp = new GameObject("Icon00");
            temp.transform.position = new Vector3(53, -403, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            icon[0] = spriteMan.AddSprite(temp, 88, 88, 0, 448, 88, 88, false);

            temp = new GameObject("Text00");
            temp.transform.position = new Vector3(150, -418, 0);
            temp.layer = 11;
            temp.transform.parent = popupRoot.transform;
            // btnYes reuses the left label cell of btnYesNo, while btnAccept uses a different
            // cell.
            if (type == btnYes)
                buttonText[0] = spriteMan.AddSprite(temp, 140, 28, 722, 140, 140, 28, false);
            else
                buttonText[0] = spriteMan.AddSprite(temp, 140, 28, 722, 84, 140, 28, false);
        }
        buttonType = type;
    }
    
    /// <summary>
    /// Returns 1 for button 0, 2 for button 1, and 0 for a miss or when no buttons exist. Button
    /// positions are read from the sprites' world transforms, so they include any SetPopupPos
    /// offset.
    /// </summary>
    public int CheckButtonTouch(Vector2 touchPos)
    {
        if (buttonType == btnEmpty)   return btnEmpty;

        // The touch is passed by ref, so TouchManager.TouchPoint can rewrite it into the space the
        // button positions use before the test.
        TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);

        float height = GlobalData.Instance().HalfCamerHeight;
        if (buttonType < btnYes)
        {
			Vector3 buttonPos = button[0].clientTransform.position;
			// The hit box is 240 by 120 around the button centre. With button 0 at (-130, -400),
			// the touch (-200, -380) gives -250 < -200 < -10 and -460 < -380 < -340, so the result
			// is 1.
			if( buttonPos.x - 120 < touchPos.x && buttonPos.x + 120 > touchPos.x &&
				buttonPos.y - 60 < touchPos.y && buttonPos.y + 60 > touchPos.y )
            {
                return 1;
            }
            buttonPos = button[1].clientTransform.position;
			if( buttonPos.x - 120 < touchPos.x && buttonPos.x + 120 > touchPos.x &&
				buttonPos.y - 60 < touchPos.y && buttonPos.y + 60 > touchPos.y )
            {
                return 2;
            }
        }
        else
        {
            // A single-button popup has only button 0, which reports 1.
            Vector3 buttonPos = button[0].clientTransform.position;
            if (buttonPos.x - 120 < touchPos.x && buttonPos.x + 120 > touchPos.x &&
                buttonPos.y - 60 < touchPos.y && buttonPos.y + 60 > touchPos.y)
            {
                return 1;
            }
        }

        return 0;
    }
    /// <summary>
    /// Maps a screen point to a centre-origin space by hand, not through TouchManager. Returns 2
    /// for the left (previous) arrow, 1 for the right (next) arrow, and 0 otherwise or when there
    /// is no picker.
    /// </summary>
    public int CheckArrowTouch(Vector2 touchPos)
    {
        if (!bQuantity)  return 0;

        float width = Screen.width * 0.5f;
        float height = Screen.height * 0.5f;
        touchPos.x -= width;
        touchPos.y -= height;

        // Generation 0 doubles the offset, and screens wider than 768 pixels halve it. On a 1536
        // by 2048 screen with another generation, the touch (568, 900) becomes (-200, -124), then
        // (-100, -62), which falls in the left box and returns 2.
        if (GlobalData.Instance().Generation == 0)
        {
            touchPos.x *= 2f;
            touchPos.y *= 2f;
        }
        else if (Screen.width > 768)
        {
            touchPos.x /= 2f;
            touchPos.y /= 2f;
        }

        // The boxes span x 50 to 200 on each side and y -140 to 0, around the arrows at x ±140.
        if ((touchPos.x > -200 && touchPos.x < -50) && (touchPos.y > -140 && touchPos.y < 0))
		{
			return 2;
		}
		if ((touchPos.x > 50 && touchPos.x < 200) && (touchPos.y > -140 && touchPos.y < 0))
		{
			return 1;
		}

		return 0;
    }
    /// <summary>
    /// Shows 0 to 99 on the two digit sprites by moving each sprite's lower-left UV. Values outside
    /// that range leave the display unchanged.
    /// </summary>
    public void SetDigitNumber(int num)
    {
        if (num < 0 || num > 99)   return;

        string numStr = num.ToString();
        char[] c = numStr.ToCharArray();

        int cLen = numStr.Length;

        // Digits are read from the end of the string, so index 0 gets the ones and index 1 the
        // tens.
        for (int i = 0; i < 2; i++)
        {
            // A missing tens digit uses cell (512, 320), the same cell as 0, so 7 shows as 07.
            if (i >= cLen)
            {
                quantityDigit[i].lowerLeftUV = spriteMan.PixelCoordToUVCoord(512, 320);
            }
            else
            {
                // Subtracting 48, the character code of '0', gives the digit value. Cells are 72
                // by 80 in rows of six, so digit 7 maps to column 1, row 1, at pixel (584, 400).
                int digit = c[cLen - 1 - i] - 48;
                quantityDigit[i].lowerLeftUV = spriteMan.PixelCoordToUVCoord(512 + 72 * (digit % 6), 320 + 80 * (digit / 6));
            }
        }
    }
    /// <summary>
    /// Picks a cell of the level mark's texture by offset: three columns, stepping 0.234375 across
    /// and 0.296875 down per row, with level 9 at its own offset. Level 4, for example, gives
    /// (0.234375, 0.40625).
    /// </summary>
    public void ShowLevelMark(int level)
    {
        levelMark.active = true;
        
        if (level == 9)
            levelMark.renderer.material.mainTextureOffset = new Vector2(0.703125f, 0.703125f);
        else
            levelMark.renderer.material.mainTextureOffset = new Vector2(0.234375f * (level % 3), 1.0f - ( 0.296875f + 0.296875f * (level / 3) ));
    }
    /// <summary>
    /// Moves the root and with it every part of the popup. It needs CreatePopup first, since
    /// popupRoot is null before that call and after DestroyPopup.
    /// </summary>
    public void SetPopupPos(Vector3 pos)
    {
        popupRoot.transform.position = pos;
    }
}
