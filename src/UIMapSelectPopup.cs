/*
 * Builds the map-select controls: two buttons with icons below the panel, and next and prev arrows
 * at its sides, all added to the shared sprite manager. They start hidden. ShowMapSelect reveals
 * them and HideAll hides them again. While the next arrow is visible, Update sets its x each frame
 * from t.
 */
using UnityEngine;

public class UIMapSelectPopup : MonoBehaviour {
	
	public RF_SpriteManager spriteMan;
	public GameObject	uicamera;

	Sprite button1;
	Sprite button2;
	Sprite 	icon1;
	Sprite 	icon2;
	Sprite 	next;
	Sprite 	prev;
	
	float vel_1 = 0.0f;
	float vel_2 = 0.0f;
	float vel_3 = 0.0f;
	float vel_4 = 0.0f;
	
	bool arrowDir;
	float t;
	
	void Awake () {
	}
	
	// Use this for initialization
	void Start () {
		
		GameObject tmpObj;

		tmpObj = new GameObject();
		tmpObj.name = "UI_Button01";
		
		tmpObj.transform.position = new Vector3(-180.0f, -420.0f , 0.0f);
		tmpObj.transform.rotation = Quaternion.identity;
		tmpObj.transform.parent	= spriteMan.gameObject.transform;
		tmpObj.layer = GlobalData.Layer.UI;
		// Both buttons use the same atlas rect (512, 108, 262x108) and differ only in position.
		// The icons at (512,188) and (592,188) are placed over the left part of each button.
		button1 = spriteMan.AddSprite(tmpObj, 262.0f, 108.0f, 512, 108, 262, 108, false);
		
		tmpObj = new GameObject();
		tmpObj.name = "UI_Button02";
		
		tmpObj.transform.position = new Vector3(180.0f, -420.0f , 0.0f);
		tmpObj.transform.rotation = Quaternion.identity;
		tmpObj.transform.parent	= spriteMan.gameObject.transform;
		tmpObj.layer = GlobalData.Layer.UI;
		button2 = spriteMan.AddSprite(tmpObj, 262.0f, 108.0f, 512, 108, 262, 108, false);
		
		tmpObj = new GameObject();
		tmpObj.name = "UI_Icon01";
		
		tmpObj.transform.position = new Vector3(-260.0f, -422.0f , 0.0f);
		tmpObj.transform.rotation = Quaternion.identity;
		tmpObj.transform.parent	= spriteMan.gameObject.transform;
		tmpObj.layer = GlobalData.Layer.UI;
		icon1 = spriteMan.AddSprite(tmpObj, 80.0f, 80.0f, 512, 188, 80, 80, false);
		
		tmpObj = new GameObject();
		tmpObj.name = "UI_Icon02";
		
		tmpObj.transform.position = new Vector3(100.0f, -422.0f , 0.0f);
		tmpObj.transform.rotation = Quaternion.identity;
		tmpObj.transform.parent	= spriteMan.gameObject.transform;
		tmpObj.layer = GlobalData.Layer.UI;
		icon2 = spriteMan.AddSprite(tmpObj, 80.0f, 80.0f, 592, 188, 80, 80, false);
		
		tmpObj = new GameObject();
		tmpObj.name = "UI_Next";
		
		tmpObj.transform.position = new Vector3(280.0f, 0.0f , 0.0f);
		tmpObj.transform.rotation = Quaternion.identity;
		tmpObj.transform.parent	= spriteMan.gameObject.transform;
		tmpObj.layer = GlobalData.Layer.UI;
		next = spriteMan.AddSprite(tmpObj, 80.0f, 140.0f, 430, 380, 80, 140, false);
		
		tmpObj = new GameObject();
		tmpObj.name = "UI_Prev";
		
		tmpObj.transform.position = new Vector3(-280.0f, 0.0f , 0.0f);
		tmpObj.transform.rotation = Quaternion.identity;
		tmpObj.transform.parent	= spriteMan.gameObject.transform;
		tmpObj.layer = GlobalData.Layer.UI;
		prev = spriteMan.AddSprite(tmpObj, 80.0f, 140.0f, 350, 380, 80, 140, false);
		
		HideAll();
	}
	
	void Update()
	{	
		if(!next.hidden)
		{
			Vector3 nextpos = next.clientTransform.position;
			// x is 270 plus t wrapped into [0, 20), which keeps the arrow between 270 and 290. At
			// t=25 it sits at 275.
			nextpos.x = 270.0f+Mathf.Repeat(t, 20.0f);
			next.clientTransform.position = nextpos;
		
			next.Transform();
		}		
	}
	
	/// <summary>
	/// Hides all six sprites. Start calls it so the controls begin hidden.
	/// </summary>
	public void HideAll()
	{
		button1.hidden = true;
		button2.hidden = true;
		icon1.hidden = true;
		icon2.hidden = true;
		next.hidden = true;
		prev.hidden = true;
	}
	
	/// <summary>
	/// Unhiding next also switches on its per-frame positioning in Update; prev is never moved by
	/// Update.
	/// </summary>
	public void ShowMapSelect()
	{
		button1.hidden = false;
		button2.hidden = false;
		icon1.hidden = false;
		icon2.hidden = false;
		
		next.hidden = false;
		prev.hidden = false;		
	}
}
