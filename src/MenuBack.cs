/*
 * Works as a back button: the first touch that begins over its GUITexture calls Back, which acts
 * only in the menu or fishing states.
 */
using UnityEngine;

public class MenuBack : MonoBehaviour {

	public UIFrameProcess mainObject;
	public GameObject loading;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.touchCount > 0){	
			for(int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
					
				if(touch.phase == TouchPhase.Began)
				{					
					if (guiTexture.HitTest(touch.position)) {	
						
						Back();
						break;
					}
				}
			
			}// end for
		}// end if

	}
	
	void Back()
	{		
		if(GlobalData.Instance().GameStatus == (byte)_GameState.state_Menu )
		{
			mainObject.HideUIFrame();
			
			// Closing the menu restores the state saved before it opened; when that state is map
			// select, the scene's MapSelectManager is enabled again.
			GlobalData.Instance().GameStatus = GlobalData.Instance().PreGameStatus;
			
			if(GlobalData.Instance().GameStatus == (byte)_GameState.state_MapSelect)
			{
				MapSelectManager mapSelectManager = FindObjectOfType(typeof(MapSelectManager)) as MapSelectManager;
				mapSelectManager.Enable();
			}
		}
		else if(GlobalData.Instance().GameStatus == (byte)_GameState.state_Fishing)
		{
			// Leaving fishing loads scene 2 and saves the player data.
			Application.LoadLevel(2);
			GlobalData.Instance().fileIO.DataSave();
		}
	}
}
