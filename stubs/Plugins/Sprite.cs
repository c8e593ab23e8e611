// Stand-in for the sprite batcher plugin's Sprite: one textured quad of an RF_SpriteManager,
// placed by the transform of its client GameObject. Nothing is drawn; the quad's corners, UVs,
// colour and hidden flag are kept so the host can tell what the screen shows.
using UnityEngine;

public class Sprite
{
	public RF_SpriteManager manager;
	public GameObject client;
	public Transform clientTransform;
	public bool billboarded;

	// Corners in the client's local space, centred on it: v1 upper left, v2 lower left,
	// v3 lower right, v4 upper right. Callers may move them, then call Transform().
	public Vector3 v1;
	public Vector3 v2;
	public Vector3 v3;
	public Vector3 v4;

	// The corners in world space, as of the last Transform().
	public readonly Vector3[] worldVerts = new Vector3[4];

	// Texture area, in UV space (0..1): lower left corner and size.
	public Vector2 lowerLeftUV;
	public Vector2 uvDimensions;

	public Color color = Color.white;
	public bool hidden;

	public Sprite(RF_SpriteManager manager, GameObject client, float width, float height, bool billboarded)
	{
		this.manager = manager;
		this.client = client;
		this.clientTransform = client.transform;
		this.billboarded = billboarded;
		float w = width * 0.5f;
		float h = height * 0.5f;
		v1 = new Vector3(-w, h, 0);
		v2 = new Vector3(-w, -h, 0);
		v3 = new Vector3(w, -h, 0);
		v4 = new Vector3(w, h, 0);
		Transform();
	}

	public void SetColor(Color c)
	{
		color = c;
	}

	// Recomputes the world corners from the client transform and the local corners.
	public void Transform()
	{
		if (clientTransform == null)
			return;
		if (billboarded)
		{
			// Faces the camera: the corners are not turned with the client.
			Vector3 pos = clientTransform.position;
			worldVerts[0] = pos + v1;
			worldVerts[1] = pos + v2;
			worldVerts[2] = pos + v3;
			worldVerts[3] = pos + v4;
			return;
		}
		worldVerts[0] = clientTransform.TransformPoint(v1);
		worldVerts[1] = clientTransform.TransformPoint(v2);
		worldVerts[2] = clientTransform.TransformPoint(v3);
		worldVerts[3] = clientTransform.TransformPoint(v4);
	}

	// Shown on screen: not hidden, and both the client and the manager are active.
	public bool visible
	{
		get
		{
			if (hidden || client == null || !client.activeInHierarchy)
				return false;
			return manager != null && manager.gameObject != null && manager.gameObject.activeInHierarchy;
		}
	}

	// Centre of the quad as last transformed (where it is drawn).
	public Vector3 center
	{
		get { return (worldVerts[0] + worldVerts[2]) * 0.5f; }
	}
}
