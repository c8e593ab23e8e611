using UnityEngine;

/// <summary>
/// The quest board scene (level 12), loaded over the map.
/// </summary>
public class QuestSceneManager : MonoBehaviour {

	/// <summary>
	/// Closes the quest scene; the scene's root is destroyed.
	/// </summary>
	public bool SceneClose()
	{
		Destroy(transform.root.gameObject);
		return true;
	}
}
