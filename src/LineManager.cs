using UnityEngine;

/// <summary>
/// The fishing line in use: coloured by its material, one per line id, and handed to GameData so
/// the fight knows the line's strength (MaxTension) and how far it reaches (MaxDistance).
/// </summary>
public class LineManager : MonoBehaviour {

	public Material[] lineMaterials = new Material[0];

	void Start()
	{
		SetLineType(Player.Instance().GetSelectLineID());
	}

	public void SetLineType(int id)
	{
		renderer.material = lineMaterials[id];

		GameData.Instance().SetLineData(Player.Instance().GetSelectLineData());
	}
}
