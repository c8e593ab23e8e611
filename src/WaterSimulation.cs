/*
 * Declares an empty component whose constructor, Start and Update do nothing.
 */
using UnityEngine;


public class WaterSimulation : MonoBehaviour
{
	public WaterSimulation()
	{}

	void Start ()
	{}
	
	void Update ()
	{}
}
