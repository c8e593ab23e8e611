using UnityEngine;

/// <summary>
/// One lure: catalogue values plus how many are owned.
/// </summary>
public class LureData : MonoBehaviour {

	public int id;
	public string lurename;
	public int level;					// player level needed
	public int coins;
	public int bucks;
	// Weight of each fish grade (Blue to Rainbow) this lure draws.
	public int[] fishLevelPercent = new int[7];
	// Fish ids this lure is liked by.
	public int[] preferFish = new int[0];

	private int quantity = 0;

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
		GameObject obj = new GameObject("LureObject");

		LureData data = obj.AddComponent<LureData>();
		data.id = id;
		data.lurename = lurename;
		data.level = level;
		data.coins = coins;
		data.bucks = bucks;
		data.fishLevelPercent = fishLevelPercent;
		data.preferFish = preferFish;
		data.quantity = quantity;

		DontDestroyOnLoad(obj);
		return obj;
	}
}
