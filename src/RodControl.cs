using UnityEngine;

/// <summary>
/// The rod the player lifts while fishing; GetRodAngleX is how far it is raised.
/// </summary>
public class RodControl : MonoBehaviour {

	float rodAngleX = 0;
	bool bEnable = true;

	// Singleton //////////////////////////////////////////////////////////////

	private static RodControl s_Instance = null;

	public static RodControl Instance()
	{
		if (s_Instance == null)
		{
			s_Instance = FindObjectOfType(typeof(RodControl)) as RodControl;

			if(s_Instance == null)
			{
				GameObject container = new GameObject("RodControl");
				s_Instance = container.AddComponent(typeof (RodControl)) as RodControl;
			}
		}

		return s_Instance;
	}

	public void Enable()
	{
		bEnable = true;
	}

	public void Disable()
	{
		bEnable = false;
	}

	public float GetRodAngleX()
	{
		return rodAngleX;
	}

	public void Reset()
	{
		rodAngleX = 0;
	}

	public void startSound()
	{
		if(audio != null)
		{
			audio.volume = GlobalData.Instance().option.soundVolume;
			audio.Play();
		}
	}
}
