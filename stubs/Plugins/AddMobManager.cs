// Stand-in for the ad banner plugin. No ad is fetched; it only keeps whether the banner is up,
// which the host's screen command prints.
using UnityEngine;

public class AddMobManager : MonoBehaviour
{
	public static AddMobManager instance;

	public bool IsShowing { get; private set; }

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	public void ShowAd()
	{
		IsShowing = true;
	}

	public void HideAd()
	{
		IsShowing = false;
	}
}
