using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Chance helpers over UnityEngine.Random, so a run repeats with the same seed.
/// </summary>
public class ExtRandom<T>
{
	/// <summary>
	/// True in nChance cases out of nTotal: Chance(10, 100) is true one time in ten.
	/// </summary>
	public static bool Chance(int nChance, int nTotal)
	{
		return Random.Range(0, nTotal) < nChance;
	}

	/// <summary>
	/// One element picked evenly; an empty list gives the default value.
	/// </summary>
	public static T Choice(IList<T> list)
	{
		if(list.Count == 0)
			return default(T);

		return list[Random.Range(0, list.Count)];
	}

	/// <summary>
	/// Shuffles the array in place and returns it.
	/// </summary>
	public static T[] Shuffle(T[] array)
	{
		for(int i = array.Length - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			T temp = array[i];
			array[i] = array[j];
			array[j] = temp;
		}

		return array;
	}
}
