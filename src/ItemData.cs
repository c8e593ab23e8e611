using UnityEngine;

/// <summary>
/// One item (tickets, fish tank, lottery, pheromone, ...): catalogue values plus the owned level
/// and count.
/// </summary>
public class ItemData : MonoBehaviour {

	public int id;
	public string itemname;
	public string info;
	public int coins;
	public int bucks;
	// Price per level (fish tank) or prize weights (lottery).
	public int[] levelCost = new int[0];

	private int level = 0;
	private int quantity = 0;

	public string ItemInfo
	{
		get{return info;}
	}

	public int Level
	{
		get{return level;}
		set{level = value;}
	}

	public int Quantity
	{
		get{return quantity;}
		set{quantity = value;}
	}

	/// <summary>
	/// An owned copy, kept across scene loads.
	/// </summary>
	public GameObject NewCopyData()
	{
		GameObject obj = new GameObject("ItemObject");

		ItemData data = obj.AddComponent<ItemData>();
		data.id = id;
		data.itemname = itemname;
		data.info = info;
		data.coins = coins;
		data.bucks = bucks;
		data.levelCost = levelCost;
		data.level = level;
		data.quantity = quantity;

		DontDestroyOnLoad(obj);
		return obj;
	}
}
