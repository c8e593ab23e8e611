using UnityEngine;

/// <summary>
/// Name labels of the equipment shown in the menu frames, by kind (0 rod, 1 line, 2 lure, 3 item)
/// and id; one shown at a time.
/// </summary>
public class ItemNameManager : MonoBehaviour {

	public GameObject[] rodName = new GameObject[0];
	public GameObject[] lineName = new GameObject[0];
	public GameObject[] lureName = new GameObject[0];
	public GameObject[] itemName = new GameObject[0];

	GameObject activeName;

	public void SetActiveName(int type, int id)
	{
		DisableActive();

		GameObject[] list;
		if(type == 0)
			list = rodName;
		else if(type == 1)
			list = lineName;
		else if(type == 2)
			list = lureName;
		else
			list = itemName;

		if(id < 0 || id >= list.Length)
			return;

		activeName = list[id];
		activeName.SetActive(true);
	}

	public void DisableActive()
	{
		if(activeName != null)
			activeName.SetActive(false);

		activeName = null;
	}

	public void AllDisable()
	{
		GameObject[][] lists = { rodName, lineName, lureName, itemName };
		foreach(GameObject[] list in lists)
		{
			for(int i = 0; i < list.Length; i++)
			{
				list[i].SetActive(false);
			}
		}

		activeName = null;
	}
}
