// Stand-in for the Vectrosity line plugin: VectorLine, the static Vector helpers and LineType.
// The points are really computed; drawing only keeps a copy of what would be shown.
using UnityEngine;

public enum LineType
{
	Continuous,
	Discrete
}

public class VectorLine
{
	public string name;
	public Vector3[] points3;
	public Color color;
	public Material material;
	public float lineWidth;
	public LineType lineType;
	public GameObject vectorObject;

	// The points as of the last Vector.DrawLine3D, and how often it was drawn.
	public Vector3[] drawnPoints = new Vector3[0];
	public int drawCount;

	public VectorLine(string name, Vector3[] points, Color color, Material material, float width, LineType lineType)
	{
		this.name = name;
		this.points3 = points;
		this.color = color;
		this.material = material;
		this.lineWidth = width;
		this.lineType = lineType;
		vectorObject = new GameObject("Vector " + name);
	}
}

public static class Vector
{
	public static Camera camera3D;

	public static void SetCamera3D(Camera cam)
	{
		camera3D = cam;
	}

	// Fills the line's points with segments+1 points along a Catmull-Rom spline through
	// splinePoints (closed back to the first point when loop is true).
	public static void MakeSplineInLine(VectorLine line, Vector3[] splinePoints, int segments, bool loop)
	{
		int n = splinePoints.Length;
		if (n == 0 || segments < 1)
			return;
		if (line.points3.Length < segments + 1)
		{
			Debug.LogError("MakeSplineInLine: the line holds " + line.points3.Length + " points, " + (segments + 1) + " are needed");
			return;
		}
		int spans = loop ? n : n - 1;
		for (int i = 0; i <= segments; i++)
		{
			if (spans < 1)
			{
				line.points3[i] = splinePoints[0];
				continue;
			}
			float u = i * spans / (float)segments;
			int k = Mathf.Min((int)u, spans - 1);
			float t = u - k;
			Vector3 p0 = SplinePoint(splinePoints, k - 1, loop);
			Vector3 p1 = SplinePoint(splinePoints, k, loop);
			Vector3 p2 = SplinePoint(splinePoints, k + 1, loop);
			Vector3 p3 = SplinePoint(splinePoints, k + 2, loop);
			float t2 = t * t;
			float t3 = t2 * t;
			line.points3[i] = 0.5f * (2.0f * p1 + (p2 - p0) * t + (2.0f * p0 - 5.0f * p1 + 4.0f * p2 - p3) * t2 + (3.0f * p1 - p0 - 3.0f * p2 + p3) * t3);
		}
	}

	static Vector3 SplinePoint(Vector3[] points, int index, bool loop)
	{
		int n = points.Length;
		if (loop)
			return points[((index % n) + n) % n];
		return points[Mathf.Clamp(index, 0, n - 1)];
	}

	public static void DrawLine3D(VectorLine line)
	{
		if (line.drawnPoints.Length != line.points3.Length)
			line.drawnPoints = new Vector3[line.points3.Length];
		System.Array.Copy(line.points3, line.drawnPoints, line.points3.Length);
		line.drawCount++;
	}
}
