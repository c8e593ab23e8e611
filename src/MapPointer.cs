using UnityEngine;

/// <summary>
/// The marker over a fishing spot on the map; it bobs while its spot is selected.
/// </summary>
public class MapPointer : MonoBehaviour {

	bool bAnim = false;
	float animTime;
	Vector3 startPos;

	void Awake()
	{
		startPos = transform.localPosition;
	}

	void Update()
	{
		if(!bAnim)
			return;

		animTime += Time.deltaTime;

		Vector3 pos = startPos;
		pos.y += Mathf.PingPong(animTime * 2.0f, 1.0f);
		transform.localPosition = pos;
	}

	public void AnimStart()
	{
		bAnim = true;
		animTime = 0;
	}

	public void AnimReset()
	{
		bAnim = false;
		animTime = 0;
		transform.localPosition = startPos;
	}
}
