using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A dictionary that JsonUtility can read and write: its pairs are kept in two parallel lists
/// while serialized. Subclass it with concrete types, as JsonUtility needs.
/// </summary>
[Serializable]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, ISerializationCallbackReceiver
{
	[SerializeField]
	List<TKey> keys = new List<TKey>();
	[SerializeField]
	List<TValue> values = new List<TValue>();

	public void OnBeforeSerialize()
	{
		keys.Clear();
		values.Clear();
		foreach (var pair in this)
		{
			keys.Add(pair.Key);
			values.Add(pair.Value);
		}
	}

	/// <summary>
	/// Lists of different lengths pair up as far as the shorter one goes.
	/// </summary>
	public void OnAfterDeserialize()
	{
		Clear();
		for (int i = 0; i < Math.Min(keys.Count, values.Count); i++)
		{
			this[keys[i]] = values[i];
		}
	}
}
