/*
 * Exposes a dictionary-like API over a size-limited MemoryCache where every entry counts as one
 * unit, so maxCapacity caps the entry count.
 */
using System.Collections.Generic;
using Microsoft.Extensions.Caching.Memory;

namespace Alnotor
{
    public class FastCache<K, V>
    {
        private readonly MemoryCache _memcache;
        /// <summary>
        /// A size must be set on each entry when SizeLimit is set, and a size of 1 makes SizeLimit
        /// an entry count.
        /// </summary>
        private static readonly MemoryCacheEntryOptions _entryOptions = new MemoryCacheEntryOptions
        {
            Size = 1
        };

        public FastCache(int maxCapacity)
        {
            _memcache = new MemoryCache(new MemoryCacheOptions
            {
                SizeLimit = maxCapacity
            });
        }

        public void Add(K key, V value)
        {
            _memcache.Set(key, value, _entryOptions);
        }

        public void AddSafe(K key, V value)
        {
            // An existing key wins, and the new value is discarded.
            if (_memcache.TryGetValue(key, out _))
            {
                return;
            }

            Add(key, value);
        }

        public bool ContainsKey(K key) => _memcache.TryGetValue(key, out _);

        public bool Remove(K key)
        {
            _memcache.Remove(key);
            // Returns true whether or not the key existed.
            return true;
        }

        public bool TryGetValue(K key, out V value)
        {
            return _memcache.TryGetValue(key, out value);
        }

        public V this[K key]
        {
            // A missing key yields default(V), the same as a stored default.
            get => _memcache.TryGetValue(key, out V value) ? value : default;
            set => Add(key, value);
        }

        public void Clear()
        {
            _memcache.Clear();
        }

        public int Count => _memcache.Count;
        public bool IsReadOnly => false;
    }
}
