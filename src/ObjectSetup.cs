using UnityEngine;

/// <summary>
/// A catalogue of prefabs (rods, lines, lures, items, fish or quests), indexed by id. GetObject()
/// gives the selected entry, made once and kept as the current object until DeleteObject.
/// </summary>
public class ObjectSetup : MonoBehaviour {

	public GameObject[] objects = new GameObject[0];

	int selectedIndex = 0;
	int curIndex = -1;
	GameObject curObject;

	public int SelectedIndex
	{
		get { return selectedIndex; }
		set { selectedIndex = value; }
	}

	public int ObjectCount
	{
		get { return objects.Length; }
	}

	/// <summary>
	/// The selected entry: the current object, or a new copy when there is none or it was made for
	/// another selection (that one is deleted).
	/// </summary>
	public GameObject GetObject()
	{
		if(curObject == null || curIndex != selectedIndex)
		{
			DeleteObject();
			curObject = GetObject(selectedIndex);
			curIndex = selectedIndex;
		}
		return curObject;
	}

	/// <summary>
	/// A new copy of entry index, or null past the catalogue; the caller owns it.
	/// </summary>
	public GameObject GetObject(int index)
	{
		if(index < 0 || index >= objects.Length || objects[index] == null)
			return null;

		return Instantiate(objects[index]) as GameObject;
	}

	public void DeleteObject()
	{
		if(curObject != null)
			Destroy(curObject);

		curObject = null;
	}
}
