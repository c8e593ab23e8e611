/*
 * Opens the inventory while the game is in map select: each frame it hit-tests every touch against
 * its GUITexture and, on the first hit, creates and moves the inventory menu button.
 */
using UnityEngine;

public class InventoryButton : MonoBehaviour {

	public UIMenuButton menuButton;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if( GlobalData.Instance().GameStatus != (byte)_GameState.state_MapSelect )
			return;
		
		int count = Input.touchCount;
		
		for(int i = 0; i < count; i++)
		{				
			Touch touch = Input.touches[i];
			
			if (guiTexture.HitTest(touch.position)) 
			{	
				menuButton.CreateButton( (int)UIMenuButton._ButtonState.BTN_INVENTORY);	
				menuButton.MoveButton();				
				
				break;
			}
		}	
	}
}
