using UnityEngine;

/// <summary>
/// Turns the map-select background and its popup on and off together.
/// </summary>
public class SelectUIControl : MonoBehaviour {


	public UIMapSelectPopup popupUI;
	
	// Use this for initialization
	void Start () {
		// Starts hidden until ShowSelectUI.
		renderer.enabled =  false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void HideSelectUI()
	{
		renderer.enabled =  false;
		popupUI.HideAll();
	}
	
	public void ShowSelectUI ()
	{
		renderer.enabled =  true;
		popupUI.ShowMapSelect();
	}
}
