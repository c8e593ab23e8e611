using UnityEngine;

/// <summary>
/// The marker over a place on the map (spots 0-4, the store 5, the harbor 6). A touch on it while
/// the map is selectable selects its place; it bobs while its place is selected.
/// </summary>
public class MapPointer : MonoBehaviour {

	public int index;
	public MapSelectManager manager;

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
		pos.y += Mathf.PingPong(animTime * 40.0f, 20.0f);
		transform.localPosition = pos;
	}

	// Sent by TouchManager; the marker's hit box is 100 units square in the map's 640-wide space.
	void TouchBegin(Touch touch)
	{
		if(manager.MapSelecting == false)
			return;

		Vector3 touchPos = touch.position;
		TouchManager.TouchPoint(ref touchPos.x, ref touchPos.y, true);

		Vector3 pos = transform.position;
		if(touchPos.x > pos.x - 50.0f && touchPos.x < pos.x + 50.0f &&
			touchPos.y > pos.y - 50.0f && touchPos.y < pos.y + 50.0f)
		{
			AnimStart();
			manager.SetMapSelected(index);
		}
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
