/*
 * Two-level dictionary: the indexer adds an empty inner dictionary for a missing outer key, while
 * ContainsKey(key1, key2) checks both levels and adds nothing.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
	public new Dictionary<T2, T3> this[T1 key]
	{
		get
		{
			if(!ContainsKey(key))
				Add(key, new Dictionary<T2, T3>());
			
			Dictionary<T2, T3> value;
			TryGetValue(key, out value);
			
			return value;
		}
	}
	
	public bool ContainsKey(T1 key1, T2 key2)
	{
		Dictionary<T2, T3> value;

		TryGetValue(key1, out value);
		
		if(value == null)
			return false;
		
		return value.ContainsKey(key2);
	}
}
