using UnityEngine;

/// <summary>
/// One fishing line: catalogue values plus the owned copy's length left, class and upgrade level.
/// A catalogue copy starts new (full length). The S class and each upgrade level raise the
/// tension, so a line made again from the catalogue gets it back from SClass and SetUpgradeLevel.
/// </summary>
public class LineData : MonoBehaviour {

	public int id;
	public string linename;
	public int rank;				// player level needed
	public float tension;
	public float length;			// length when new
	public int coins;
	public int bucks;

	private float curLength;
	private float curMaxLength;
	private bool bSClass = false;
	private int upgradeLevel = 0;

	public float CurLength
	{
		get{return curLength;}
		set{curLength = value;}
	}

	// Coin repairs may lower it; a bucks repair (SetMaxLength) restores it.
	public float CurMaxLength
	{
		get{return curMaxLength;}
		set{curMaxLength = value;}
	}

	// An S class line (a lottery prize) holds 20% more tension.
	public bool SClass
	{
		get{return bSClass;}
		set
		{
			if(value && !bSClass)
				tension = Mathf.Round(tension * 12.0f) / 10.0f;
			bSClass = value;
		}
	}

	public int UpgradeLevel
	{
		get{return upgradeLevel;}
	}

	void Awake()
	{
		curLength = length;
		curMaxLength = length;
	}

	/// <summary>
	/// Raises the upgrade level to level, a step of tension each.
	/// </summary>
	public void SetUpgradeLevel(int level)
	{
		while(upgradeLevel < level)
			Upgrade();
	}

	/// <summary>
	/// One level more: 5% more tension, to a tenth.
	/// </summary>
	public void Upgrade()
	{
		upgradeLevel++;
		tension = Mathf.Round(tension * 10.5f) / 10.0f;
	}

	/// <summary>
	/// Full repair: back to the length of a new line.
	/// </summary>
	public void SetMaxLength()
	{
		curMaxLength = length;
		curLength = length;
	}

	/// <summary>
	/// An owned copy of this line, kept across scene loads.
	/// </summary>
	public GameObject NewCopyData()
	{
		GameObject obj = new GameObject("LineObject");

		LineData data = obj.AddComponent<LineData>();
		data.id = id;
		data.linename = linename;
		data.rank = rank;
		data.tension = tension;
		data.length = length;
		data.coins = coins;
		data.bucks = bucks;
		data.curLength = curLength;
		data.curMaxLength = curMaxLength;
		data.bSClass = bSClass;
		data.upgradeLevel = upgradeLevel;

		DontDestroyOnLoad(obj);
		return obj;
	}
}
