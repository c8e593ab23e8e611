using UnityEngine;

public class InfoNumber : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Shows a fixed value in black.
		guiText.material.color = Color.black;
		int number = 7500;
		guiText.text = number.ToString();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
