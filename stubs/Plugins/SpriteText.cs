// Stand-in for the EZ GUI-like SpriteText plugin component: a line of text drawn with a bitmap
// font. Nothing is drawn; the text, colour and font are kept so the host can print them.
using System.Collections.Generic;
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	// Every live text, for the host's screen listing.
	public static readonly List<SpriteText> All = new List<SpriteText>();

	public string text = "";
	public Color color = Color.white;
	public TextAsset font;
	public Material fontMaterial;

	public string Text
	{
		get { return text; }
		set { text = value ?? ""; }
	}

	void Awake()
	{
		if (!All.Contains(this))
			All.Add(this);
	}

	void OnDestroy()
	{
		All.Remove(this);
	}

	public void SetColor(Color c)
	{
		color = c;
	}

	public void SetFont(TextAsset newFont, Material newMaterial)
	{
		font = newFont;
		fontMaterial = newMaterial;
	}
}
