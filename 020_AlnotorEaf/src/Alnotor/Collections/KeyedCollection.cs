using System.Collections.Generic;

namespace Alnotor.Collections
{
    /// <summary>
    /// A keyed collection whose indexer answers a missing key with GetNotFoundItem (by default
    /// it throws KeyNotFoundException).
    /// </summary>
    public abstract class KeyedCollection<TKey, TItem> : System.Collections.ObjectModel.KeyedCollection<TKey, TItem>
    {
        protected virtual TItem GetNotFoundItem(TKey key)
        {
            throw new KeyNotFoundException(key.ToString());
        }

        public new TItem this[TKey key]
        {
            get { return Contains(key) ? base[key] : GetNotFoundItem(key); }
        }
    }

    /// <summary>
    /// A dictionary keyed by a pair of keys.
    /// </summary>
    public class TwiceDictionary<TKey1, TKey2, TValue> : Dictionary<KeyValuePair<TKey1, TKey2>, TValue>
    {
        public void Add(TKey1 key1, TKey2 key2, TValue value)
        {
            Add(new KeyValuePair<TKey1, TKey2>(key1, key2), value);
        }

        public bool Remove(TKey1 key1, TKey2 key2)
        {
            return Remove(new KeyValuePair<TKey1, TKey2>(key1, key2));
        }

        public bool TryGetValue(TKey1 key1, TKey2 key2, out TValue value)
        {
            return TryGetValue(new KeyValuePair<TKey1, TKey2>(key1, key2), out value);
        }
    }
}
