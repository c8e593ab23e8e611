using UnityEngine;

/// <summary>
/// A splash or spray effect: its object is switched on to show it and off to hide it.
/// </summary>
public class ParticleControl : MonoBehaviour {

	public void Show()
	{
		gameObject.SetActiveRecursively(true);
	}

	public void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}

	public void particleScale(float scale)
	{
		transform.localScale = Vector3.one * scale;
	}

	public void DestroyParticle()
	{
		Destroy(gameObject);
	}
}
