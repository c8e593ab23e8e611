using UnityEngine;

/// <summary>
/// Fades a grey backdrop in or out by easing the material alpha; bShow wins when both flags are
/// set.
/// </summary>
public class BackPlaneControl : MonoBehaviour
{
	public bool bShow;
	public bool bHide;
	
	float alpha;
	float vel;
	
	void Start ()
	{
		renderer.material.color = new Color(0.5f, 0.5f, 0.5f, this.alpha);
	}
	
	void Update ()
	{
		if(bShow)
		{
			alpha = Mathf.SmoothDamp(this.alpha, 1.0f, ref vel, 0.8f);
			renderer.material.color = new Color(0.5f, 0.5f, 0.5f, this.alpha);
		}
		else if(bHide)
		{
			alpha = Mathf.SmoothDamp(this.alpha, 0.0f, ref vel, 0.3f);
			renderer.material.color = new Color(0.5f, 0.5f, 0.5f, this.alpha);
		}
	}
	
	
	public void SetOpacity(float op)
	{
		renderer.material.color = new Color(0.5f, 0.5f, 0.5f, op);
		// Resets the easing speed and alpha so the next fade starts from rest at this opacity.
		alpha = op;
		vel = 0.0f;
	}
}
