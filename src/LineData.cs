using UnityEngine;

/// <summary>
/// One fishing line: catalogue values plus the owned copy's length left, class and upgrade level.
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

	public float CurMaxLength
	{
		get{return curMaxLength;}
		set{curMaxLength = value;}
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
	/// Full repair: back to the length of a new line.
	/// </summary>
	public void SetMaxLength()
	{
		curMaxLength = length;
		curLength = length;
	}

	/// <summary>
	/// An owned copy that starts new, kept across scene loads.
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
		data.curLength = length;
		data.curMaxLength = length;
		data.bSClass = bSClass;
		data.upgradeLevel = upgradeLevel;

		DontDestroyOnLoad(obj);
		return obj;
	}
}
