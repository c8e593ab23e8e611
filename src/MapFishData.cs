using UnityEngine;
using System.Collections;

/// <summary>
/// The fish of one fishing spot: for each, its catalogue id, its grade (Blue 0 to Rainbow 6) and
/// the distance band (0 nearest to 4 farthest) it bites in.
/// </summary>
public class MapFishData : MonoBehaviour {

	public int[] fishID = new int[0];
	public int[] fishLevel = new int[0];
	public int[] fishArea = new int[0];

	/// <summary>
	/// Ids of the fish of this grade in this band.
	/// </summary>
	public ArrayList GetFishes(int level, int area)
	{
		ArrayList fishes = new ArrayList();

		for(int i = 0; i < fishID.Length; i++)
		{
			if(fishLevel[i] == level && fishArea[i] == area)
				fishes.Add(fishID[i]);
		}

		return fishes;
	}

	/// <summary>
	/// Ids of the fish of this grade in any band.
	/// </summary>
	public ArrayList GetAllFishes(int level)
	{
		ArrayList fishes = new ArrayList();

		for(int i = 0; i < fishID.Length; i++)
		{
			if(fishLevel[i] == level && !fishes.Contains(fishID[i]))
				fishes.Add(fishID[i]);
		}

		return fishes;
	}
}
