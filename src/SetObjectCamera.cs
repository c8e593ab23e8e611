using UnityEngine;

public class SetObjectCamera : MonoBehaviour {
	
	// Use this for initialization
	void Awake () 
	{
		// The iPad gets a smaller, offset viewport.
		if(GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPAD)
		{
			camera.rect = new Rect(0.22f, 0.31f, 0.65f ,0.46f);
		}

	}
	
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
