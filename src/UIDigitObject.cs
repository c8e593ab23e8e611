using UnityEngine;

public class UIDigitObject : MonoBehaviour
{
	private void Awake()
	{
		digitRoot = new GameObject();
		digitRoot.name = "DigitNumRoot";
		digitRoot.transform.parent = transform;
		digitRoot.layer = 8;
		digitNum = new Sprite[6];
	}

	private void Start()
	{
		GameObject gameObject = new GameObject();
		gameObject.name = "UIFontNum0";
		gameObject.transform.position = new Vector3(0f, 0f, 0f);
		gameObject.layer = 8;
		gameObject.transform.parent = digitRoot.transform;
		digitNum[0] = spriteMan.AddSprite(gameObject, 72f, 80f, 0, 608, 72, 80, false);
		GameObject gameObject2 = new GameObject();
		gameObject2.name = "UIFontNum1";
		gameObject2.transform.position = new Vector3(-55f, 0f, 0f);
		gameObject2.layer = 8;
		gameObject2.transform.parent = digitRoot.transform;
		digitNum[1] = spriteMan.AddSprite(gameObject2, 72f, 80f, 720, 608, 72, 80, false);
		GameObject gameObject3 = new GameObject();
		gameObject3.name = "UIFontNum1";
		gameObject3.transform.position = new Vector3(-110f, 0f, 0f);
		gameObject3.layer = 8;
		gameObject3.transform.parent = digitRoot.transform;
		digitNum[2] = spriteMan.AddSprite(gameObject3, 72f, 80f, 720, 608, 72, 80, false);
		GameObject gameObject4 = new GameObject();
		gameObject4.name = "UIFontNum0";
		gameObject4.transform.position = new Vector3(-165f, 0f, 0f);
		gameObject4.layer = 8;
		gameObject4.transform.parent = digitRoot.transform;
		digitNum[3] = spriteMan.AddSprite(gameObject4, 72f, 80f, 720, 608, 72, 80, false);
		GameObject gameObject5 = new GameObject();
		gameObject5.name = "UIFontNum1";
		gameObject5.transform.position = new Vector3(-220f, 0f, 0f);
		gameObject5.layer = 8;
		gameObject5.transform.parent = digitRoot.transform;
		digitNum[4] = spriteMan.AddSprite(gameObject5, 72f, 80f, 720, 608, 72, 80, false);
		GameObject gameObject6 = new GameObject();
		gameObject6.name = "UIFontNum1";
		gameObject6.transform.position = new Vector3(-275f, 0f, 0f);
		gameObject6.layer = 8;
		gameObject6.transform.parent = digitRoot.transform;
		digitNum[5] = spriteMan.AddSprite(gameObject6, 72f, 80f, 720, 608, 72, 80, false);
		GameObject gameObject7 = new GameObject();
		gameObject7.name = "UIFontDot";
		gameObject7.transform.position = new Vector3(35f, 0f, 0f);
		gameObject7.layer = 8;
		gameObject7.transform.parent = digitRoot.transform;
		dot = spriteMan.AddSprite(gameObject7, 28f, 80f, 792, 608, 28, 80, false);
		GameObject gameObject8 = new GameObject();
		gameObject8.name = "UIFontDot";
		gameObject8.transform.position = new Vector3(70f, -12f, 0f);
		gameObject8.transform.localScale = Vector3.one * 0.6f;
		gameObject8.layer = 8;
		gameObject8.transform.parent = digitRoot.transform;
		minorNum0 = spriteMan.AddSprite(gameObject8, 72f, 80f, 0, 608, 72, 80, false);
		GameObject gameObject9 = new GameObject();
		gameObject9.name = "UIFontDot";
		gameObject9.transform.position = new Vector3(105f, -12f, 0f);
		gameObject9.transform.localScale = Vector3.one * 0.6f;
		gameObject9.layer = 8;
		gameObject9.transform.parent = digitRoot.transform;
		minorNum1 = spriteMan.AddSprite(gameObject9, 72f, 80f, 0, 608, 72, 80, false);
		GameObject gameObject10 = new GameObject();
		gameObject10.name = "UIFontDot";
		gameObject10.transform.position = new Vector3(200f, 250f, 0f);
		gameObject10.layer = 8;
		gameObject10.transform.parent = digitRoot.transform;
		spLbs = spriteMan.AddSprite(gameObject10, 120f, 80f, 820, 608, 120, 80, false);
		SetDigitPos(new Vector3(100f, 0f, 0f));
		HideDigitNum();
		HideLBS();
	}

	private void Update()
	{
	}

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

	public void SetDigitNumber(float num)
	{
		int num2 = Mathf.RoundToInt(num * 100f) / 100;
		int num3 = Mathf.RoundToInt(num * 100f) % 100;
		string text = num2.ToString();
		char[] array = text.ToCharArray();
		int length = text.Length;
		for (int i = 0; i < 6; i++) {
			if (i >= length) {
				digitNum[i].lowerLeftUV = spriteMan.PixelCoordToUVCoord(720, 608);
			} else {
				int num4 = (int)(array[length - 1 - i] - '0');
				digitNum[i].lowerLeftUV = spriteMan.PixelCoordToUVCoord(72 * num4, 608);
			}
		}
		minorNum1.lowerLeftUV = spriteMan.PixelCoordToUVCoord(72 * (num3 % 10), 608);
		minorNum0.lowerLeftUV = spriteMan.PixelCoordToUVCoord(72 * (num3 / 10), 608);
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
