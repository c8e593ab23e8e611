using UnityEngine;

/// <summary>
/// A set of name labels (menu titles, fish names), one shown at a time.
/// </summary>
public class MenuNameManager : MonoBehaviour {

	public GameObject[] names = new GameObject[0];

	int curName = -1;

	public void ShowMenuName(int index)
	{
		HideMenuName();

		if(index < 0 || index >= names.Length)
			return;

		names[index].SetActive(true);
		curName = index;
	}

	public void HideMenuName()
	{
		if(curName >= 0 && curName < names.Length)
			names[curName].SetActive(false);

		curName = -1;
	}

	public void HideAllName()
	{
		for(int i = 0; i < names.Length; i++)
		{
			names[i].SetActive(false);
		}

		curName = -1;
	}
}
