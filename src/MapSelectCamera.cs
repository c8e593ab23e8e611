using UnityEngine;

/// <summary>
/// The map camera: it moves over the selected fishing spot and back to the whole map.
/// </summary>
public class MapSelectCamera : MonoBehaviour {

	// Where the camera looks at each spot; the whole-map view is where it starts.
	public Transform[] mapPosition = new Transform[0];

	Vector3 homePos;
	Vector3 targetPos;
	float[] velocity = new float[3];

	void Awake()
	{
		homePos = transform.position;
		targetPos = homePos;
	}

	void Update()
	{
		Vector3 pos = transform.position;
		pos.x = Mathf.SmoothDamp(pos.x, targetPos.x, ref velocity[0], 0.3f);
		pos.y = Mathf.SmoothDamp(pos.y, targetPos.y, ref velocity[1], 0.3f);
		pos.z = Mathf.SmoothDamp(pos.z, targetPos.z, ref velocity[2], 0.3f);
		transform.position = pos;
	}

	public void SetSelectMap(int index)
	{
		if(index < 0 || index >= mapPosition.Length)
			return;

		targetPos = mapPosition[index].position;
	}

	public void ResetCamera()
	{
		targetPos = homePos;
	}
}
