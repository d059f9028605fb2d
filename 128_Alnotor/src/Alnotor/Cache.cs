/*
 * Keeps key/value pairs in a dictionary and a linked list of keys ordered from least to most
 * recently used, and evicts from the front of that list. Add and the indexer setter put the key at
 * the end of the list and then call Clean. TryGetValue and the indexer getter move a found key to
 * the end. When the count passes maxCapacity, Clean drops the cacheRemove oldest entries and
 * raises Removed for each one. The dictionary and the list are meant to hold the same keys, so
 * every method that adds or removes a key touches both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Alnotor
{
    public class Cache<K, V> : IDictionary<K, V>
    {
        /// <summary>
        /// Count above which Clean starts evicting.
        /// </summary>
        private int maxCapacity;
        /// <summary>
        /// Number of oldest entries dropped per eviction pass: with maxCapacity 100 and cacheRemove
        /// 10, the 101st Add leaves 91 entries.
        /// </summary>
        private int cacheRemove;
        private Dictionary<K, V> cache;
        private LinkedList<K> cacheKeys;

        public Cache(int maxCapacity, int cacheRemove)
        {
            this.maxCapacity = maxCapacity;
            this.cacheRemove = cacheRemove;
            this.cache = new Dictionary<K, V>();
            this.cacheKeys = new LinkedList<K>();
        }

        /// <summary>
        /// Moves the key to the end of the list, the most recent position, or appends it if absent;
        /// LinkedList.Remove by value searches linearly, so each use costs time in proportion to
        /// the key count.
        /// </summary>
        private void Use(K key)
        {
            cacheKeys.Remove(key);
            cacheKeys.AddLast(key);
        }

        /// <summary>
        /// An entry the cache dropped to keep within its capacity (its owner may dispose the value).
        /// </summary>
        public event EventHandler<RemoveFromCacheEventArgs<K, V>> Removed;

        private void Clean()
        {
            if (cache.Count > maxCapacity)
            {
                // If the list holds fewer than cacheRemove keys, the remaining iterations find no
                // first node and do nothing.
                for (int i = 0; i < cacheRemove; i++)
                {
                    var node = cacheKeys.First;
                    if (node != null)
                    {
                        // The value is read before removal so the event can hand it to the
                        // listener.
                        V value = cache[node.Value];
                        cache.Remove(node.Value);
                        cacheKeys.RemoveFirst();
                        if (Removed != null)
                            Removed(this, new RemoveFromCacheEventArgs<K, V> { Key = node.Value, Value = value });
                    }
                }
            }
        }

        #region IDictionary<K,V> Members

        /// <summary>
        /// Stores the value under the key, replacing a value already there instead of throwing.
        /// </summary>
        public void AddSafe(K key, V value)
        {
            // Replacing in place leaves the key's position in the usage order unchanged.
            if (cache.ContainsKey(key))
                cache[key] = value;
            else
                Add(key, value);
        }

        public void Add(K key, V value)
        {
            // Dictionary.Add throws on a duplicate key before the list is touched, so the two stay
            // in step.
            cache.Add(key, value);
            cacheKeys.AddLast(key);
            Clean();
        }

        public bool ContainsKey(K key)
        {
            return cache.ContainsKey(key);
        }

        public ICollection<K> Keys
        {
            get { return cache.Keys; }
        }

        public bool Remove(K key)
        {
            bool ret = cache.Remove(key);
            if (ret)
                cacheKeys.Remove(key);
            return ret;
        }

        public bool TryGetValue(K key, out V value)
        {
            // Only a hit counts as a use; a miss leaves the order alone.
            bool ret = cache.TryGetValue(key, out value);
            if (ret)
                Use(key);
            return ret;
        }

        public ICollection<V> Values
        {
            get { return cache.Values; }
        }

        public V this[K key]
        {
            get
            {
                // A missing key yields default(V) instead of the KeyNotFoundException a Dictionary
                // would throw, and does not touch the order.
                if (cache.ContainsKey(key))
                {
                    V ret = cache[key];
                    Use(key);
                    return ret;
                }
                else
                    return default(V);
            }
            // Works for new and existing keys alike: Use appends a new key or moves an existing
            // one, then Clean may evict.
            set
            {
                cache[key] = value;
                Use(key);
                Clean();
            }
        }

        #endregion

        #region ICollection<KeyValuePair<K,V>> Members

        /// <summary>
        /// Routed through Add so the pair form also records usage and triggers eviction.
        /// </summary>
        void ICollection<KeyValuePair<K, V>>.Add(KeyValuePair<K, V> item)
        {
            this.Add(item.Key, item.Value);
        }

        public void Clear()
        {
            cache.Clear();
            cacheKeys.Clear();
        }

        /// <summary>
        /// Pair-based Contains, CopyTo and Remove are not supported and throw.
        /// </summary>
        bool ICollection<KeyValuePair<K, V>>.Contains(KeyValuePair<K, V> item)
        {
            throw new NotSupportedException();
        }

        void ICollection<KeyValuePair<K, V>>.CopyTo(KeyValuePair<K, V>[] array, int arrayIndex)
        {
            throw new NotSupportedException();
        }

        public int Count
        {
            get { return cache.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        bool ICollection<KeyValuePair<K, V>>.Remove(KeyValuePair<K, V> item)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region IEnumerable<KeyValuePair<K,V>> Members

        public IEnumerator<KeyValuePair<K, V>> GetEnumerator()
        {
            // Enumerates the dictionary directly, so iteration follows dictionary order, not usage
            // order, and does not mark entries as used.
            return (IEnumerator<KeyValuePair<K, V>>)cache.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return (IEnumerator)cache.GetEnumerator();
        }

        #endregion
     
    }
}
