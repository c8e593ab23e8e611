using UnityEngine;

/// <summary>
/// One rod: catalogue values plus the owned copy's wear, class and upgrade level. A catalogue copy
/// starts new (full durability). The S class and each upgrade level raise the power, so a rod
/// made again from the catalogue gets its power back from SClass and SetUpgradeLevel.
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

	// Coin repairs may lower it; a bucks repair (SetMaxDuration) restores it.
	public float CurMaxDuration
	{
		get{return curMaxDuration;}
		set{curMaxDuration = value;}
	}

	// An S class rod (a lottery prize) has 20% more power.
	public bool SClass
	{
		get{return bSClass;}
		set
		{
			if(value && !bSClass)
				power = Mathf.Round(power * 12.0f) / 10.0f;
			bSClass = value;
		}
	}

	public int UpgradeLevel
	{
		get{return upgradeLevel;}
	}

	void Awake()
	{
		curDuration = duration;
		curMaxDuration = duration;
	}

	/// <summary>
	/// Raises the upgrade level to level, a step of power each.
	/// </summary>
	public void SetUpgradeLevel(int level)
	{
		while(upgradeLevel < level)
			Upgrade();
	}

	/// <summary>
	/// One level more: 5% more power, to a tenth.
	/// </summary>
	public void Upgrade()
	{
		upgradeLevel++;
		power = Mathf.Round(power * 10.5f) / 10.0f;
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
	/// An owned copy of this rod, kept across scene loads.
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
		data.curDuration = curDuration;
		data.curMaxDuration = curMaxDuration;
		data.bSClass = bSClass;
		data.upgradeLevel = upgradeLevel;

		DontDestroyOnLoad(obj);
		return obj;
	}
}
