using UnityEngine;

/// <summary>
/// The caught fish on show on the result screen: Show brings a model of it up from below to this
/// spot, turning it, and sets bResultEnd once it is in place, for the result screen to count the
/// weight up (which clears the flag again). Release takes it away.
/// </summary>
public class ResultFish : MonoBehaviour {

	public bool bResultEnd = false;

	// The fish rises riseHeight units in showTime seconds, turning turnSpeed degrees a second.
	const float showTime = 0.5f;
	const float riseHeight = 2.0f;
	const float turnSpeed = 90.0f;

	GameObject fishObject;
	bool bShow = false;
	float startTime;

	void Update()
	{
		if(fishObject == null)
			return;

		fishObject.transform.Rotate(0, turnSpeed * Time.deltaTime, 0);

		if(!bShow)
			return;

		float rise = Mathf.Clamp01((Time.time - startTime) / showTime);
		fishObject.transform.position = transform.position - Vector3.up * riseHeight * (1 - rise);

		if(rise >= 1)
		{
			bShow = false;
			bResultEnd = true;
		}
	}

	public void Show(int id)
	{
		Release();

		fishObject = GlobalData.Instance().fishObject.GetObject(id);
		FishData fishData = fishObject.GetComponent<FishData>();
		fishObject.transform.parent = transform;
		fishObject.transform.localScale = Vector3.one * fishData.scale;
		fishObject.transform.position = transform.position - Vector3.up * riseHeight;

		bShow = true;
		startTime = Time.time;
	}

	public void Release()
	{
		if(fishObject != null)
		{
			Destroy(fishObject);
			fishObject = null;
		}

		bShow = false;
		bResultEnd = false;
	}
}
