using UnityEngine;

/// <summary>
/// The fish net's frame; shows a lock mark on a locked fish.
/// </summary>
public class UI_FishNetFrame : MonoBehaviour {

	public GameObject lockMark;

	public void FishLock(bool bLock)
	{
		if(lockMark != null)
			lockMark.SetActive(bLock);
	}
}
