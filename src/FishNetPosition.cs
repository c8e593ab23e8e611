using UnityEngine;

/// <summary>
/// Holds only an inspector-assigned array of transforms; it has no behaviour of its own.
/// </summary>
public class FishNetPosition : MonoBehaviour {
	public Transform[] fishTrasform;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
