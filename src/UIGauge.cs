/*
 * Builds a HUD of two horizontal fill bars under a frame sprite and a three-digit counter with a
 * unit label, all as atlas sprites registered with two sprite managers, then hides them until
 * callers ask for them. Awake runs before Start, and Start parents the digit sprites under the
 * root object that Awake creates. The fill setters move each bar's right edge and crop its texture
 * width by the same ratio. The digit setter swaps each glyph's atlas column. A timed shake moves
 * this object's own transform, so while it runs the bar, frame and digit sprites are
 * re-transformed every frame.
 */
using UnityEngine;

public class UIGauge : MonoBehaviour
{			
	public RF_SpriteManager spriteMan;
	public RF_SpriteManager spritePopupMan;
	
	Sprite tensionGauge;
	Sprite strGauge;
	Sprite gaugeFrontSprite;
	
	Sprite digitNum0;
	Sprite digitNum1;
	Sprite digitNum2;
	Sprite spFt;
	
	// Frame of Reference for Line Feet 
	GameObject digitRoot;
	
	float gaugeWidth;
	float gaugeXPos;
	
	//gauge shake
	bool gaugeShake = false;
	/// <summary>
	/// Holds Time.timeSinceLevelLoad from when the current shake began, and 0 while idle.
	/// </summary>
	float shakeTime;
	
	// Use this for initialization
	void Awake ()
	{
		// Parent for the three digit sprites, so LineFeetPos can move the whole counter by moving
		// this one transform.
		digitRoot = new GameObject();
		digitRoot.name = "DigitRoot";
		digitRoot.transform.position = Vector3.zero;
		digitRoot.transform.rotation = Quaternion.identity;
		digitRoot.transform.parent = transform; // this should be in ui camera space
		digitRoot.layer = GlobalData.Layer.UI;
	}
	
	// Use this for initialization
	void Start ()
	{
		float halfScreenHeight = GlobalData.Instance().HalfCamerHeight;
		
		GameObject temp = new GameObject();
		temp.name = "UIGaugeTension";
		temp.transform.position = new Vector3(67f,halfScreenHeight - 60f, 0f);
		temp.transform.rotation = Quaternion.identity;
		temp.transform.parent = transform; // this should be in ui camera space
		temp.layer = GlobalData.Layer.UI;
		tensionGauge = spriteMan.AddSprite(temp, 500f, 80f, 380, 300, 500, 80, false);

		temp = new GameObject();
		temp.name = "UIGaugeStr";
		temp.transform.position = new Vector3(70f,halfScreenHeight - 120f, 0f);
		temp.transform.rotation = Quaternion.identity;
		temp.transform.parent = transform; // this should be in ui camera space
		temp.layer = GlobalData.Layer.UI;
		strGauge = spriteMan.AddSprite(temp, 500f, 80f, 380, 380, 500, 80, false);
		
		temp = new GameObject();
		temp.name = "UIGaugeFront";
		temp.transform.position = new Vector3(0f, halfScreenHeight - 90f, 0f);
		temp.transform.rotation = Quaternion.identity;
		temp.transform.parent = transform; // this should be in ui camera space
		temp.layer = GlobalData.Layer.UI;
		gaugeFrontSprite = spriteMan.AddSprite(temp, 644f, 220f, 380, 220, 644, 220, false);
		
		temp = new GameObject();
		temp.name = "UIFt";
		temp.transform.position = new Vector3(0f,halfScreenHeight - 42f, 5f);
		temp.layer = GlobalData.Layer.UI;
		spFt = spriteMan.AddSprite(temp, 320f, 84f, 690, 464, 320, 84, false);
		
		temp = new GameObject();
		temp.name = "UIFontNum0";
		// The leftmost glyph, at x -277, is stored as digitNum2, the hundreds place. digitNum0, at
		// x -219, is the ones place, and the glyphs are 29 units apart.
		temp.transform.position = new Vector3(-277f, (halfScreenHeight - 95f), 0f);
		temp.transform.rotation = Quaternion.identity;
		temp.layer = GlobalData.Layer.UI; // set to UI layer
		temp.transform.parent = digitRoot.transform; // this should be in ui camera space
		digitNum2 = spritePopupMan.AddSprite(temp, 40f, 44f, 0, 652, 40, 44, false);
		
		temp = new GameObject();
		temp.name = "UIFontNum1";
		temp.transform.position = new Vector3(-248f, (halfScreenHeight - 95f), 0f);
		temp.transform.rotation = Quaternion.identity;
		temp.layer = GlobalData.Layer.UI;
		temp.transform.parent = digitRoot.transform; // this should be in ui camera space
		digitNum1 = spritePopupMan.AddSprite(temp, 40, 44, 0, 652, 40, 44, false);		
		
		temp = new GameObject();
		temp.name = "UIFontNum2";
		temp.transform.position = new Vector3(-219f, (halfScreenHeight - 95f), 0f);
		temp.transform.rotation = Quaternion.identity;
		temp.layer = GlobalData.Layer.UI;
		temp.transform.parent = digitRoot.transform; // this should be in ui camera space
		digitNum0 = spritePopupMan.AddSprite(temp, 40, 44, 0, 652, 40, 44, false);
		
		// Shifts the popup sprite manager's object by -1 on z, which puts the digits at a
		// different depth from the main manager's sprites.
		spritePopupMan.gameObject.transform.Translate(0,0,-1.0f);

		
		LineFeetPos(0);
		
		gaugeWidth = 500.0f;
		// Full on-screen width of a bar, taken from the strength sprite's v1 to v3 x. Both setters
		// reuse it, which relies on the tension bar also being 500 units wide.
		gaugeXPos = strGauge.v3.x - strGauge.v1.x;
		
		// Everything starts hidden, and ShowGauge and ShowLineFeet reveal it later.
		HideGauge();
		HideLineFeet();
		
	}
	
	
	void Update()
	{
		if(gaugeShake)
		{
			Vector3 pos = transform.position;
			// PingPong bounces y between 0 and 7 at 80 units per second, so one sweep takes about
			// 0.09 s. x and z are kept.
			pos.y = Mathf.PingPong(Time.time * 80.0f, 7f);
			transform.position = pos;
			// The shake ends by itself two seconds after GaugeShake(true) recorded shakeTime, and
			// the object snaps back to the origin.
			if(Time.timeSinceLevelLoad - shakeTime > 2.0f)
			{
				gaugeShake = false;
				transform.position = Vector3.zero;
			}
			
			// Each sprite is re-transformed on every shaking frame so its drawn vertices pick up
			// the moved parent.
			tensionGauge.Transform();
			strGauge.Transform();
			gaugeFrontSprite.Transform();
			digitNum0.Transform();
			digitNum1.Transform();
			digitNum2.Transform();	
		}
	}
	
	public void ShowGauge()
	{
		tensionGauge.hidden = false;
		strGauge.hidden = false;
		gaugeFrontSprite.hidden = false;
		// Showing always resets tension to empty and strength to full.
		SetTensionGauge(0);
		SetStrGauge(1.0f);
	}
	
	public void HideGauge()
	{
		// Stops any shake first, so the object is back at the origin while hidden.
		GaugeShake(false);
		
		tensionGauge.hidden = true;
		strGauge.hidden = true;
		gaugeFrontSprite.hidden = true;
	}
	
	/// <summary>
	/// Takes a fraction from 0 to 1: 0.5 moves the right edge to half of
	/// gaugeXPos and shows 250 of the 500 texture pixels.
	/// </summary>
	public void SetStrGauge(float ratio)
	{
		float fillWidth = gaugeWidth * ratio;
		Vector3 currentPos = strGauge.v1;
		// v1 is the fixed edge. v3 and v4 x move to v1.x plus ratio times the full width, and the
		// texture crop below shrinks to match, so the art is cut rather than squeezed.
		float xPos = currentPos.x + (gaugeXPos * ratio);
		strGauge.v3.x = xPos;
		strGauge.v4.x = xPos;
		strGauge.Transform();
		// Example: ratio 0.3 gives fillWidth 150, cast to int, so a 150 by 80 pixel region is
		// shown.
		strGauge.uvDimensions = spriteMan.PixelSpaceToUVSpace((int)fillWidth, 80);
	}
	
	public void SetTensionGauge(float ratio)
	{
		// Works like SetStrGauge and also scales by gaugeXPos, which was measured on the strength
		// sprite.
		float fillWidth = gaugeWidth * ratio;
		Vector3 currentPos = tensionGauge.v1;
		float xPos = currentPos.x + (gaugeXPos * ratio);
		tensionGauge.v3.x = xPos;
		tensionGauge.v4.x = xPos;
		tensionGauge.Transform();
		tensionGauge.uvDimensions = spriteMan.PixelSpaceToUVSpace((int)fillWidth, 80);
	}
	
	
	public void SetLineFeet(int feet)
	{
		Debug.Log("SetLine Feet "+ feet);
		// Example: 347 gives ones 7 and tens 34, then hunds 3 and tens 4.
		int ones = feet % 10;
		int tens = feet / 10;
		int hunds = tens / 10;
		tens = tens % 10;
		
		// Glyphs are 40 pixels wide in a row at y 652, so digit d starts at x d*40. For 347 the
		// ones glyph starts at 280.
		digitNum0.lowerLeftUV = spriteMan.PixelCoordToUVCoord(ones * 40, 652);
		digitNum1.lowerLeftUV = spriteMan.PixelCoordToUVCoord(tens * 40, 652);
		digitNum2.lowerLeftUV = spriteMan.PixelCoordToUVCoord(hunds* 40, 652);
	}
	
	// 0=TopRight, -1=Off Screen 
	public void LineFeetPos(int posIndex)
	{
		// Only 0 places the counter at (220, 55) with its label. Every other value resets the root
		// to the origin and hides the label.
		if(posIndex == 0)
		{
			digitRoot.transform.position = new Vector3(220f, 55f, 0f);
			spFt.hidden = false;
		}
		else
		{
			digitRoot.transform.position = Vector3.zero;
			spFt.hidden = true;
		}
		
		// Re-transforms the digits so they follow the moved root.
		digitNum0.Transform();
		digitNum1.Transform();
		digitNum2.Transform();
	}
	
	public void ShowLineFeet()
	{
		spFt.hidden = false;
		digitNum0.hidden = false;
		digitNum1.hidden = false;
		digitNum2.hidden = false;
	}
	
	public void HideLineFeet()
	{
		// Resets the digits to 000 before hiding them.
		SetLineFeet(0);
		spFt.hidden = true;
		digitNum0.hidden = true;
		digitNum1.hidden = true;
		digitNum2.hidden = true;
	}
	
	public void GaugeShake(bool bEnable)
	{
		// Repeating the current state does nothing, so calling GaugeShake(true) while shaking does
		// not restart the two-second timer.
		if(bEnable == gaugeShake)
			return;
					
		gaugeShake = bEnable;
		if(gaugeShake)
		{
			shakeTime = Time.timeSinceLevelLoad;
		}
		else
		{
			// Turning the shake off snaps this object back to the origin at once.
			transform.position = Vector3.zero;
			shakeTime = 0f;
		}	
	}
}
