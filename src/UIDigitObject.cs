/*
 * Shows a decimal number as sprite digits from a texture atlas. Six integer digits run leftward
 * from the root, followed by a dot and two smaller digits for hundredths, plus one separate sprite
 * placed on its own. Awake creates the root and the array, and Start creates every sprite. All
 * other methods therefore need Start to have run before they are called.
 */
using UnityEngine;

public class UIDigitObject : MonoBehaviour
{
	private void Awake()
	{
		digitRoot = new GameObject();
		digitRoot.name = "DigitNumRoot";
		digitRoot.transform.parent = transform;
		digitRoot.layer = GlobalData.Layer.UI;
		digitNum = new Sprite[6];
	}

	private void Start()
	{
		// Digits are spaced 55 apart to the left: index 0 is the ones digit at x 0 and index 5 is
		// at -275. The dot sits at 35 and the two hundredths digits at 70 and 105, 12 lower and
		// scaled to 0.6.
		GameObject digitObject0 = new GameObject();
		digitObject0.name = "UIFontNum0";
		digitObject0.transform.position = new Vector3(0f, 0f, 0f);
		digitObject0.layer = GlobalData.Layer.UI;
		digitObject0.transform.parent = digitRoot.transform;
		digitNum[0] = spriteMan.AddSprite(digitObject0, 72f, 80f, 0, 608, 72, 80, false);
		GameObject digitObject1 = new GameObject();
		digitObject1.name = "UIFontNum1";
		digitObject1.transform.position = new Vector3(-55f, 0f, 0f);
		digitObject1.layer = GlobalData.Layer.UI;
		digitObject1.transform.parent = digitRoot.transform;
		// Digits other than the first start on the 720 atlas cell, the same one SetDigitNumber
		// assigns to positions beyond the number's length.
		digitNum[1] = spriteMan.AddSprite(digitObject1, 72f, 80f, 720, 608, 72, 80, false);
		GameObject digitObject2 = new GameObject();
		digitObject2.name = "UIFontNum1";
		digitObject2.transform.position = new Vector3(-110f, 0f, 0f);
		digitObject2.layer = GlobalData.Layer.UI;
		digitObject2.transform.parent = digitRoot.transform;
		digitNum[2] = spriteMan.AddSprite(digitObject2, 72f, 80f, 720, 608, 72, 80, false);
		GameObject digitObject3 = new GameObject();
		digitObject3.name = "UIFontNum0";
		digitObject3.transform.position = new Vector3(-165f, 0f, 0f);
		digitObject3.layer = GlobalData.Layer.UI;
		digitObject3.transform.parent = digitRoot.transform;
		digitNum[3] = spriteMan.AddSprite(digitObject3, 72f, 80f, 720, 608, 72, 80, false);
		GameObject digitObject4 = new GameObject();
		digitObject4.name = "UIFontNum1";
		digitObject4.transform.position = new Vector3(-220f, 0f, 0f);
		digitObject4.layer = GlobalData.Layer.UI;
		digitObject4.transform.parent = digitRoot.transform;
		digitNum[4] = spriteMan.AddSprite(digitObject4, 72f, 80f, 720, 608, 72, 80, false);
		GameObject digitObject5 = new GameObject();
		digitObject5.name = "UIFontNum1";
		digitObject5.transform.position = new Vector3(-275f, 0f, 0f);
		digitObject5.layer = GlobalData.Layer.UI;
		digitObject5.transform.parent = digitRoot.transform;
		digitNum[5] = spriteMan.AddSprite(digitObject5, 72f, 80f, 720, 608, 72, 80, false);
		GameObject dotObject = new GameObject();
		dotObject.name = "UIFontDot";
		dotObject.transform.position = new Vector3(35f, 0f, 0f);
		dotObject.layer = GlobalData.Layer.UI;
		dotObject.transform.parent = digitRoot.transform;
		dot = spriteMan.AddSprite(dotObject, 28f, 80f, 792, 608, 28, 80, false);
		GameObject minorObject0 = new GameObject();
		minorObject0.name = "UIFontDot";
		minorObject0.transform.position = new Vector3(70f, -12f, 0f);
		minorObject0.transform.localScale = Vector3.one * 0.6f;
		minorObject0.layer = GlobalData.Layer.UI;
		minorObject0.transform.parent = digitRoot.transform;
		minorNum0 = spriteMan.AddSprite(minorObject0, 72f, 80f, 0, 608, 72, 80, false);
		GameObject minorObject1 = new GameObject();
		minorObject1.name = "UIFontDot";
		minorObject1.transform.position = new Vector3(105f, -12f, 0f);
		minorObject1.transform.localScale = Vector3.one * 0.6f;
		minorObject1.layer = GlobalData.Layer.UI;
		minorObject1.transform.parent = digitRoot.transform;
		minorNum1 = spriteMan.AddSprite(minorObject1, 72f, 80f, 0, 608, 72, 80, false);
		GameObject lbsObject = new GameObject();
		lbsObject.name = "UIFontDot";
		lbsObject.transform.position = new Vector3(200f, 250f, 0f);
		lbsObject.layer = GlobalData.Layer.UI;
		lbsObject.transform.parent = digitRoot.transform;
		spLbs = spriteMan.AddSprite(lbsObject, 120f, 80f, 820, 608, 120, 80, false);
		SetDigitPos(new Vector3(100f, 0f, 0f));
		HideDigitNum();
		HideLBS();
	}

	private void Update()
	{
	}

	/// <summary>
	/// Moves the root, then calls Transform on every digit, the dot and both minor sprites. spLbs
	/// is not included here; ShowLBS positions it.
	/// </summary>
	public void SetDigitPos(Vector3 pos)
	{
		digitRoot.transform.position = pos;
		for (int i = 0; i < 6; i++) {
			digitNum[i].Transform();
		}
		dot.Transform();
		minorNum0.Transform();
		minorNum1.Transform();
	}

	public void SetDigitNumber(float value)
	{
		// Rounds to hundredths once, then splits the result. For example, 12.34 becomes 1234,
		// which gives whole 12 and hundredths 34.
		int whole = Mathf.RoundToInt(value * 100f) / 100;
		int hundredths = Mathf.RoundToInt(value * 100f) % 100;
		string wholeText = whole.ToString();
		char[] digits = wholeText.ToCharArray();
		int length = wholeText.Length;
		// Fills the digits from the right. With whole 12, index 0 takes '2' (u 144), index 1 takes
		// '1' (u 72), and indices 2–5 get the 720 cell. A whole part longer than six digits keeps
		// only its last six.
		for (int i = 0; i < 6; i++) {
			if (i >= length) {
				digitNum[i].lowerLeftUV = spriteMan.PixelCoordToUVCoord(720, 608);
			} else {
				int digit = digits[length - 1 - i] - '0';
				// Each digit d is read from column 72·d on atlas row 608.
				digitNum[i].lowerLeftUV = spriteMan.PixelCoordToUVCoord(72 * digit, 608);
			}
		}
		// With hundredths 34, minorNum0 takes 3 (u 216) and minorNum1 takes 4 (u 288). minorNum0
		// always shows the tens digit, even when it is 0.
		minorNum1.lowerLeftUV = spriteMan.PixelCoordToUVCoord(72 * (hundredths % 10), 608);
		minorNum0.lowerLeftUV = spriteMan.PixelCoordToUVCoord(72 * (hundredths / 10), 608);
	}

	public void ShowDigitNum()
	{
		for (int i = 0; i < 6; i++) {
			digitNum[i].hidden = false;
		}
		dot.hidden = false;
		minorNum0.hidden = false;
		minorNum1.hidden = false;
	}

	public void HideDigitNum()
	{
		for (int i = 0; i < 6; i++) {
			digitNum[i].hidden = true;
		}
		dot.hidden = true;
		minorNum0.hidden = true;
		minorNum1.hidden = true;
	}

	/// <summary>
	/// Unhides the sprite, places it at pos, then calls Transform.
	/// </summary>
	public void ShowLBS(Vector3 pos)
	{
		spLbs.hidden = false;
		spLbs.clientTransform.position = pos;
		spLbs.Transform();
	}

	public void HideLBS()
	{
		spLbs.hidden = true;
	}

	public RF_SpriteManager spriteMan;
	private Sprite[] digitNum;
	private Sprite dot;
	private Sprite minorNum0;
	private Sprite minorNum1;
	private Sprite spLbs;
	private GameObject digitRoot;
}
