/*
 * Two-level dictionary: an outer key selects an inner dictionary keyed by a second key.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>> {
	public MultiKeyDictionary(): base() {
	}

	public new Dictionary<T2, T3> this[T1 key] {
		get {
			// Reading an absent key inserts and returns an empty inner dictionary instead of
			// throwing.
			if(!ContainsKey(key)) Add(key, new Dictionary<T2, T3>());

			Dictionary<T2, T3> value;
			TryGetValue(key, out value);

			return value;
		}
	}

	public bool ContainsKey(T1 key1, T2 key2) {
		Dictionary<T2, T3> value;
		TryGetValue(key1, out value);
		if(value == null) return false;
		return value.ContainsKey(key2);
	}
}
