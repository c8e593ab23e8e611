using System.Collections.Generic;

/// <summary>
/// A map from a key to a list of values. Keys keep the order they were first added in. keys is a
/// snapshot, so values may be removed while it is being walked.
/// </summary>
public class MultyMap<K, V>
{
	List<K> keyList = new List<K>();
	Dictionary<K, List<V>> map = new Dictionary<K, List<V>>();

	/// <summary>
	/// The live list of a key's values; a key with none gives an empty list.
	/// </summary>
	public List<V> this[K key]
	{
		get
		{
			List<V> list;
			if(map.TryGetValue(key, out list))
				return list;

			return new List<V>();
		}
	}

	public IEnumerable<K> keys
	{
		get { return new List<K>(keyList); }
	}

	public void Add(K key, V value)
	{
		List<V> list;
		if(!map.TryGetValue(key, out list))
		{
			list = new List<V>();
			map.Add(key, list);
			keyList.Add(key);
		}

		list.Add(value);
	}

	/// <summary>
	/// Removes the value at index of key; a key left with no values is dropped.
	/// </summary>
	public void Remove(K key, int index)
	{
		List<V> list;
		if(!map.TryGetValue(key, out list))
			return;

		list.RemoveAt(index);

		if(list.Count == 0)
		{
			map.Remove(key);
			keyList.Remove(key);
		}
	}

	public void Replace(K key, int index, V value)
	{
		map[key][index] = value;
	}

	/// <summary>
	/// Number of values under all keys.
	/// </summary>
	public int Count()
	{
		int count = 0;
		foreach(List<V> list in map.Values)
		{
			count += list.Count;
		}

		return count;
	}
}
