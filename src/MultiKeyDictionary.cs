/*
 * Two-level dictionary whose indexer creates a missing inner dictionary on read, while the two-key
 * ContainsKey checks both levels without adding anything.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{

    /// <summary>
    /// Declared with new, so this getter applies only through a MultiKeyDictionary reference; a
    /// base Dictionary reference uses the throwing base indexer. With no setter here, inner
    /// dictionaries are added with Add.
    /// </summary>
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if (!ContainsKey(key))
            {
                Add(key, new Dictionary<T2, T3>());
            }
            Dictionary<T2, T3> returnValue;
            TryGetValue(key, out returnValue);
            return returnValue;
        }
    }
    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> returnValue;
        TryGetValue(key1, out returnValue);
        // TryGetValue leaves returnValue null when key1 is absent, so a missing outer key reads as
        // false.
        if (returnValue == null) return false;
        return returnValue.ContainsKey(key2);
    }
}
