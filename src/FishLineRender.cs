/*
 * Draws a white 3D spline through the lineSpot transforms and rebuilds it from their current
 * positions every LateUpdate, so the line follows them as they move.
 */
using UnityEngine;

public class FishLineRender : MonoBehaviour {

	public Transform[] lineSpot;
	public int segments;
	public Camera mainCam;

	VectorLine line;

	void Start () 
	{
		Vector.SetCamera3D(mainCam);

		Vector3[] linePoints = new Vector3[lineSpot.Length];
		for(int i = 0; i < lineSpot.Length; ++i)
		{
			linePoints[i] = lineSpot[i].position;
		}

		// The line holds segments + 1 points, because segments spans need one more endpoint than
		// spans.
		line = new VectorLine("Spline", new Vector3[segments + 1], Color.white, null, 0.5f, LineType.Continuous);
		line.vectorObject.transform.parent = this.transform;

		Vector.MakeSplineInLine(line, linePoints, segments, false);
		Vector.DrawLine3D(line);
	}

	void LateUpdate () 
	{
		Vector3[] linePoints = new Vector3[lineSpot.Length];
		for(int i = 0; i < lineSpot.Length; ++i)
		{
			linePoints[i] = lineSpot[i].position;
		}

		Vector.MakeSplineInLine(line, linePoints, segments, false);
		Vector.DrawLine3D(line);
	}
}
