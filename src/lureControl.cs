using UnityEngine;

/// <summary>
/// Shows the model of the lure in use, one per lure id.
/// </summary>
public class lureControl : MonoBehaviour {

	public GameObject[] lures = new GameObject[0];

	public void ChangeLure(int id)
	{
		for(int i = 0; i < lures.Length; i++)
		{
			lures[i].SetActiveRecursively(i == id);
		}
	}

	public void DisableLure()
	{
		for(int i = 0; i < lures.Length; i++)
		{
			lures[i].SetActiveRecursively(false);
		}
	}
}
