using UnityEngine;

public class SceneControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void PauseAll()
	{
		// The loop body is empty, so this pauses nothing.
		for(int i=0; i<transform.GetChildCount(); i++)
		{
			
		}
	}
	
}
