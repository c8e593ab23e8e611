/*
 * Returns a text asset's contents by index: from the Korean list when that language is set and the
 * index fits, otherwise from the default list, or null past its end.
 */
using UnityEngine;

public class TextSetup : MonoBehaviour {
	
	public TextAsset[] textList;
	public TextAsset[] textListKR;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public string GetString(int index)
	{
		print("getString index = " + index);
		if(GlobalData.Instance().Language == (int)GlobalData.LANGUAGE.KOREA && textListKR.Length > index)
		{
			return textListKR[index].text;
		}
		else if (index >= textList.Length)
		{
			return null;
		}
		
		return textList[index].text;
	}
	
}
