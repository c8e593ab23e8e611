using UnityEngine;

public class SelectMap : MonoBehaviour 
{
	private const int mainScene = 2;
	
	public int mapIndex;
	public GameObject loadingMsg;

	public MapSelectCamera cam;

	bool bSelect;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
	
	void OnGUI()
	{
		
	}
	
	void Launch()
	{
	
		// Scene 3 loads alone first and the chosen map is then added on top of it.
		Application.LoadLevel(3);
		Application.LoadLevelAdditive(mapIndex);
		
		loadingMsg.guiText.enabled = true;
	}
}
