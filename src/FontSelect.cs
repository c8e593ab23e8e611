using UnityEngine;

/// <summary>
/// Chooses font size once at startup; the iPhone 4 takes the middle font before generation is
/// checked.
/// </summary>
public class FontSelect : MonoBehaviour {

	public Font fontSmall;
	public Font fontMiddle;
	public Font fontLarge;
	
	public Material matSmall;
	public Material matMiddle;
	public Material matLarge;
	
	void Awake()
	{
		if(GlobalData.Instance().DeviceModel == (int)GlobalData.DeviceModelEnum.iPHONE4)
		{
			
			guiText.font = fontMiddle;
			// With no material assigned, the font's own material is used so the text still
			// renders.
			if(matMiddle == null)
				guiText.material = fontMiddle.material;
			else
				guiText.material = matMiddle;
		   
		}else if(GlobalData.Instance().Generation == 0)
		{
			guiText.font = fontSmall;
			if(matSmall == null)
				guiText.material = fontSmall.material;
			else
				guiText.material = matSmall;
		}
		else{
			guiText.font = fontLarge;
			if(matLarge == null)
				guiText.material = fontLarge.material;
			else
				guiText.material = matLarge;
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
