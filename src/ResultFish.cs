using UnityEngine;

/// <summary>
/// The caught fish shown on the result screen. bResultEnd turns true once it has been shown a
/// moment; the result screen clears it again.
/// </summary>
public class ResultFish : MonoBehaviour {

	public float showTime = 0.5f;
	public bool bResultEnd = false;

	GameObject fishObject;
	bool bShow = false;
	float startTime;

	void Update()
	{
		if(bShow && Time.time - startTime > showTime)
		{
			bShow = false;
			bResultEnd = true;
		}
	}

	public void Show(int id)
	{
		Release();

		fishObject = GlobalData.Instance().fishObject.GetObject(id);
		if(fishObject != null)
		{
			fishObject.transform.position = transform.position;
			fishObject.transform.parent = transform;
		}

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
