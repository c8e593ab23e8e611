/*
 * Draws a texture centred on the object's local x and y, rotated by angle around that centre. In
 * the editor the rectangle is rebuilt on every GUI pass, so moving the transform shows at once; at
 * runtime it is built only in Start.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RotatableGuiItem : MonoBehaviour
{
	public Vector2 size = new Vector2 (128, 128);
	public Texture2D texture;
	public float angle = 0.0f;
	private Rect rect;
	private Vector2 pivot;
	private Vector2 pos = new Vector2 (0, 0);
	
	void  Start ()
	{
		UpdateSettings ();
	}
	
	void UpdateSettings () 
	{
		pos = new Vector2(transform.localPosition.x, transform.localPosition.y);
		rect = new Rect (pos.x - size.x / 2, pos.y - size.y / 2, size.x, size.y);
		pivot = new Vector2 (rect.xMin + rect.width * 0.5f, rect.yMin + rect.height * 0.5f);
	}
	
	void OnGUI ()
	{
		if(Application.isEditor)
		{
			UpdateSettings ();
		}
		
		Matrix4x4 saveGuiMatrix = GUI.matrix;
		
		GUIUtility.RotateAroundPivot (angle, pivot);
		
		GUI.DrawTexture (rect, texture);
		
		// Restoring the matrix keeps later GUI drawing unrotated.
		GUI.matrix = saveGuiMatrix;
	}
}
