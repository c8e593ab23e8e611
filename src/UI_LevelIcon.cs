using UnityEngine;

/// <summary>
/// Adds one level icon from pixel (0,152), 120x152, under this object when the scene starts.
/// </summary>
public class UI_LevelIcon : MonoBehaviour {
	
	public LinkedSpriteManager spriteMan;
	private Sprite playerLevelIcon;
	
	// Use this for initialization
	void Start () {
		GameObject obj = new GameObject("PlayerLevelIcon");
		obj.transform.position = new Vector3(0, 0, 0);
		obj.transform.parent = transform;
		obj.layer = GlobalData.Layer.UI;
		
		playerLevelIcon = spriteMan.AddSprite(obj, 120, 152, 0, 152, 120, 152);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
