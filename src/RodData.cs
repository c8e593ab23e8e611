using UnityEngine;

/// <summary>
/// One rod: catalogue values plus the owned copy's wear, class and upgrade level.
/// </summary>
public class RodData : MonoBehaviour {

	public int id;
	public string rodname;
	public int rank;				// player level needed
	public float power;
	public float gearRatio;
	public float duration;			// durability when new
	public int coins;
	public int bucks;

	private float curDuration;
	private float curMaxDuration;
	private bool bSClass = false;
	private int upgradeLevel = 0;

	public float CurDuration
	{
		get{return curDuration;}
		set{curDuration = value;}
	}

	public float CurMaxDuration
	{
		get{return curMaxDuration;}
		set{curMaxDuration = value;}
	}

	public bool SClass
	{
		get{return bSClass;}
		set{bSClass = value;}
	}

	public int UpgradeLevel
	{
		get{return upgradeLevel;}
	}

	public void SetUpgradeLevel(int level)
	{
		upgradeLevel = level;
	}

	public void Upgrade()
	{
		upgradeLevel++;
	}

	/// <summary>
	/// Full repair: back to the durability of a new rod.
	/// </summary>
	public void SetMaxDuration()
	{
		curMaxDuration = duration;
		curDuration = duration;
	}

	/// <summary>
	/// An owned copy that starts new, kept across scene loads.
	/// </summary>
	public GameObject NewCopyData()
	{
		GameObject obj = new GameObject("RodObject");

		RodData data = obj.AddComponent<RodData>();
		data.id = id;
		data.rodname = rodname;
		data.rank = rank;
		data.power = power;
		data.gearRatio = gearRatio;
		data.duration = duration;
		data.coins = coins;
		data.bucks = bucks;
		data.curDuration = duration;
		data.curMaxDuration = duration;
		data.bSClass = bSClass;
		data.upgradeLevel = upgradeLevel;

		DontDestroyOnLoad(obj);
		return obj;
	}
}
