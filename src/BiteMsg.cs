using UnityEngine;

/// <summary>
/// The "bite!" sign shown for a moment when a fish takes the lure.
/// </summary>
public class BiteMsg : MonoBehaviour {

	public GameObject msg;
	public float showTime = 1.0f;

	bool bShow = false;
	float startTime;

	void Update()
	{
		if(bShow && Time.time - startTime > showTime)
		{
			bShow = false;
			if(msg != null)
				msg.SetActiveRecursively(false);
		}
	}

	public void ShowMsg()
	{
		bShow = true;
		startTime = Time.time;

		if(msg != null)
			msg.SetActiveRecursively(true);
	}
}
