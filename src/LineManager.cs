using UnityEngine;

/// <summary>
/// Colours the fishing line after the line in use, one material per line id.
/// </summary>
public class LineManager : MonoBehaviour {

	public Material[] lineMaterials = new Material[0];

	int lineType = 0;

	public void SetLineType(int id)
	{
		lineType = id;

		if(id >= 0 && id < lineMaterials.Length && renderer != null)
			renderer.material = lineMaterials[id];
	}
}
