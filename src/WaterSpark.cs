using UnityEngine;

/// <summary>
/// The spray when a fish breaks free; Show is true while it plays.
/// </summary>
public class WaterSpark : MonoBehaviour {

	public GameObject spark;
	public float showTime = 1.0f;

	bool bShow = false;
	float startTime;

	public bool Show
	{
		get { return bShow; }
	}

	void Update()
	{
		if(bShow && Time.time - startTime > showTime)
		{
			HideWaterSpark();
		}
	}

	public void ShowWaterSpark()
	{
		bShow = true;
		startTime = Time.time;

		if(spark != null)
			spark.SetActiveRecursively(true);
	}

	public void HideWaterSpark()
	{
		bShow = false;

		if(spark != null)
			spark.SetActiveRecursively(false);
	}
}
