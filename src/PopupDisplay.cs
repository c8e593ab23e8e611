/*
 * Builds and toggles the sprites of the catch-result panel. Start creates two buttons, an icon and
 * a label parented to each button, an info background, an info title and a fish mark, then hides
 * them all. ShowResult shows every sprite and picks the title's atlas row. InterfaceObject reads
 * the button positions for hit tests and calls SetButtonState to enlarge or restore a pressed
 * button, so Start has to run before any of these are called.
 */
using UnityEngine;

public class PopupDisplay : MonoBehaviour {

	public RF_SpriteManager spriteMan;
	public RF_SpriteManager spritePopupMan;
	
	
	private Sprite button1;
	private Sprite button2;
	
	private Sprite icon1;
	private Sprite icon2;
	private Sprite text_catch;
	private Sprite text_release;
	
	
	private Sprite infoBack;
	private Sprite text_FishInfo;

	private Sprite fishMark;
	
	// Use this for initialization
	void Start () {
	
		GameObject go;
		
		// Each element gets a new GameObject on the UI layer, placed in screen units, with its
		// quad added to spritePopupMan.
		go = new GameObject();
		go.name = "UI_Button01";
		go.transform.position = new Vector3( -135f, -410, 0 );
		go.transform.rotation = Quaternion.identity;
		go.layer = GlobalData.Layer.UI;
		button1 =  spritePopupMan.AddSprite(go, 262, 120, 0, 360, 262, 120);
		
		
		go = new GameObject();
		go.name = "UI_Button02";
		go.transform.position = new Vector3( 135, -410, 0 );
		go.transform.rotation = Quaternion.identity;
		go.layer = GlobalData.Layer.UI;
		button2 =  spritePopupMan.AddSprite(go, 262, 120, 0, 360, 262, 120);
		
		
		
		go = new GameObject();
		go.name = "UI_Icon01";
		go.transform.position = new Vector3( -215f, -412, 0 );
		go.transform.rotation = Quaternion.identity;
		// The icon and label are parented to their button's transform, so when SetButtonState
		// scales the button they scale with it.
		go.transform.parent = button1.clientTransform; 
		go.layer = GlobalData.Layer.UI;
		icon1 =  spritePopupMan.AddSprite(go, 88, 88, 264, 448, 88, 88);
		
		
		go = new GameObject();
		go.name = "UI_Icon02";
		go.transform.position = new Vector3( 55f, -412, 0 );
		go.transform.rotation = Quaternion.identity;
		go.transform.parent = button2.clientTransform; 
		go.layer = GlobalData.Layer.UI;
		icon2 =  spritePopupMan.AddSprite(go, 88, 88, 352, 448, 88, 88);
		
		
		go = new GameObject();
		go.name = "UI_Catch";
		go.transform.position = new Vector3( -115, -425, 0 );
		go.transform.rotation = Quaternion.identity;
		go.transform.parent = button1.clientTransform; 
		go.layer = GlobalData.Layer.UI;
		text_catch =  spritePopupMan.AddSprite(go, 140, 28, 722, 28, 140, 28);
		
		
		go = new GameObject();
		go.name = "UI_Release";
		go.transform.position = new Vector3( 165f, -425, 0 );
		go.transform.rotation = Quaternion.identity;
		go.transform.parent = button2.clientTransform; 
		go.layer = GlobalData.Layer.UI;
		text_release =  spritePopupMan.AddSprite(go, 140, 28, 722, 56, 140, 28);
		
		
		go = new GameObject();
		go.name = "UI_InfoBack";
		go.transform.position = new Vector3( 0, -225f, 0 );
		go.transform.rotation = Quaternion.identity;
		go.layer = GlobalData.Layer.UI;
		infoBack =  spritePopupMan.AddSprite(go, 490, 240, 0, 240, 490, 240);
		
		
		go = new GameObject();
		go.name = "UI_FishInfo";
		go.transform.position = new Vector3( -120, -140, 0 );
		go.transform.rotation = Quaternion.identity;
		go.layer = GlobalData.Layer.UI;
		text_FishInfo =  spritePopupMan.AddSprite(go, 210, 48, 512, 48, 210, 48);
		
		
		
		// The fish mark sits near the top-left edge, placed from HalfCamerHeight, is parented to
		// this object and uses the other sprite manager.
		go = new GameObject("fishMark");
						
		go.transform.position = new Vector3(-278.3f , GlobalData.Instance().HalfCamerHeight - 38.7f, 0);		
		go.layer = GlobalData.Layer.UI;
		go.transform.parent = transform;
					
		fishMark =  spriteMan.AddSprite(go, 80, 80, 940, 608, 80, 80);
		
		HideAll();
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public void HideAll()
	{
		button1.hidden = true;
		button2.hidden = true;
		icon1.hidden = true;
		icon2.hidden = true;
		text_catch.hidden = true;
		text_release.hidden = true;
		infoBack.hidden = true;
		text_FishInfo.hidden = true;
		fishMark.hidden = true;
		
	}
	
	public void ShowResult(int type)
	{
		button1.hidden = false;
		button2.hidden = false;
		icon1.hidden = false;
		icon2.hidden = false;
		text_catch.hidden = false;
		text_release.hidden = false;
		infoBack.hidden = false;
		text_FishInfo.hidden = false;
		fishMark.hidden = false;
		
		// Type 0 shows the title from atlas row 48; any other type moves its lower-left UV to row
		// 96 and keeps the same size.
		if(type == 0)
		{
			text_FishInfo.lowerLeftUV = spritePopupMan.PixelCoordToUVCoord(512, 48);
		}
		else
		{
			text_FishInfo.lowerLeftUV = spritePopupMan.PixelCoordToUVCoord(512, 96);
		}
		
	}
	
	
	/// <summary>
	/// World positions of the button centres, which InterfaceObject.CheckTouch tests against.
	/// </summary>
	public Vector3 getButton1Pos()
	{
		return button1.clientTransform.position;
	}
	
	public Vector3 getButton2Pos()
	{
		return button2.clientTransform.position;
	}
	
	
	/// <summary>
	/// Index 1 sets button 1 and any other index sets button 2; a hidden button is left alone.
	/// Pressed scale is 1.2 and released scale is 1, after which Transform runs on the button, its
	/// icon and its label.
	/// </summary>
	public void SetButtonState(int index, bool on)
	{
		if(on)
		{
			if(index == 1)
			{	
				if(button1.hidden) // check visible
					return;
				
				button1.clientTransform.localScale = Vector3.one * 1.2f;
				button1.Transform();
				
				icon1.Transform();
				text_catch.Transform();
			}
			else
			{
				if(button2.hidden) // check visible
					return;
				
				button2.clientTransform.localScale = Vector3.one * 1.2f;
				button2.Transform();
				
				icon2.Transform();
				text_release.Transform();
			}
		}
		else
		{
			if(index == 1)
			{
				if(button1.hidden) // check visible
					return;
				
				button1.clientTransform.localScale = Vector3.one;
				button1.Transform();
				
				icon1.Transform();
				text_catch.Transform();
			}
			else
			{
				if(button2.hidden) // check visible
					return;
				
				button2.clientTransform.localScale = Vector3.one;
				button2.Transform();
				
				icon2.Transform();
				text_release.Transform();
			}
		}
		
	}
}
