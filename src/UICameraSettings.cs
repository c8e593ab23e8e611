/*
 * Sets the orthographic camera size to refWidth times the screen's height-to-width ratio, using a
 * fixed ratio of 1.5 on iPad.
 */
using UnityEngine;

public class UICameraSettings : MonoBehaviour {
	
	public float refWidth = 320;
	
	void Awake()
	{
		float ratio = (float)Screen.height / (float)Screen.width;
		
		if(GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPAD)
		{
			ratio = 1.5f;
		}
		
		camera.orthographicSize = refWidth*ratio;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
