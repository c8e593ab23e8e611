/*
 * Gives the SpriteText on this object the font and material for the current language, using the
 * language value as an index into both parallel arrays; Init repeats the Awake setup on demand.
 */
using UnityEngine;

public class TextSpriteSelector : MonoBehaviour {

	public TextAsset[] fontText;
	public Material[] fontMaterial;
	
	SpriteText spriteText;
	// Use this for initialization
	void Awake () {
	
		spriteText = gameObject.GetComponent<SpriteText>();

		int language = GlobalData.Instance().Language;
		spriteText.SetFont(fontText[language], fontMaterial[language]);
		
		spriteText.SetColor(spriteText.color);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void Init()
	{
		spriteText = gameObject.GetComponent<SpriteText>();
		
		int language = GlobalData.Instance().Language;
		spriteText.SetFont(fontText[language], fontMaterial[language]);
		
		spriteText.SetColor(spriteText.color);
	}

}
