/*
 * Shows device name, model, screen size, and system and video memory in five GUIText fields,
 * refreshed every frame; DontDestroyOnLoad keeps this display across scene loads.
 */
using UnityEngine;

public class SytemInfo : MonoBehaviour {

	public GUIText systemMem;
	public GUIText videoMem;
	public GUIText deviceName;
	public GUIText deviceModel;
	public GUIText screenSize;
	// Use this for initialization
	void Start () 
	{
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () 
	{
		deviceName.text = "Device Name: " + SystemInfo.deviceName;
		deviceModel.text = "Device Model: " + SystemInfo.deviceModel;
		screenSize.text = "Screen: " + Screen.width + "x" + Screen.height;
		
		systemMem.text = "System Memory: " + SystemInfo.systemMemorySize;
		videoMem.text = "Video Memory: " + SystemInfo.graphicsMemorySize;
	}
}
