/*
 * Holds one fish species' stats plus per-instance size, power and lock state. Fishname returns the
 * Korean name when GlobalData's language is KOREA and the default name otherwise; NewCopyData
 * clones the species stats onto a new persistent object.
 */
using UnityEngine;

public class FishData : MonoBehaviour
{
	public int id;
	public string fishname;
	public string fishnameK;
	public int level;
	public float basePower;
	public int hp1;
	public float hp2;
	public float baseSize;
	public float priceRatio;
	public float recoverRatio;
	public int exp;

	public float scale = 0.4f;

	private float curSize;
	private float curPower;
	private bool bLock;

	public string Fishname
	{
		get
		{
			if(GlobalData.Instance().Language == (int)GlobalData.LANGUAGE.KOREA)
			{
				return fishnameK;
			}
			return fishname;
		}
	}
	public float Size
	{
		get{return curSize;} set{curSize = value;}
	}

	public float Power
	{
		get{return curPower;} set{curPower = value;}
	}

	public bool Lock
	{
		get{return bLock;} set{bLock = value;}
	}

	/// <summary>
	/// Copies only the public stats listed below; scale, Size, Power and Lock are not copied. The
	/// new object is marked to survive scene loads.
	/// </summary>
	public GameObject NewCopyData()
	{
		GameObject fish = new GameObject("fishObject");
		FishData obj = fish.AddComponent<FishData>();

		obj.id = this.id;
		obj.fishname = this.fishname;
		obj.fishnameK = this.fishnameK;
		obj.level = this.level;
		obj.basePower = this.basePower;
		obj.hp1 = this.hp1;
		obj.hp2 = this.hp2;
		obj.baseSize = this.baseSize;
		obj.priceRatio = this.priceRatio;
		obj.recoverRatio = this.recoverRatio;
		obj.exp = this.exp;
		
		DontDestroyOnLoad(fish);
		
		return fish;
	}

	/// <summary>
	/// Return the species' base values, not the per-instance Size and Power set through the
	/// properties.
	/// </summary>
	public float GetPower()
	{
		return basePower;
	}

	public float GetSize()
	{
		return baseSize;
	}
}
