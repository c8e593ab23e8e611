using UnityEngine;

public class ObjectCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Starts inactive; something else has to turn it on.
		gameObject.active = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}
}
