/*
 * Stores key/value pairs either in one Dictionary or spread over a list of Dictionary buckets,
 * each holding at most a set number of entries (5000 unless given). The mode is fixed at
 * construction: when _list is null every member delegates to _dict, otherwise each lookup, update
 * and removal walks the buckets in list order and stops at the first bucket holding the key. Add
 * keeps each key unique across all buckets by checking them all before placing it, and every
 * bucket uses the comparer given at construction.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Alnotor.DataCollection {

    /// <summary>
    /// Dictionary split into buckets of limited capacity.
    /// </summary>
    public class PartialDictionary<TKey, TValue> : IDictionary<TKey, TValue> {

        /// <summary>
        /// Comparer for _dict and for every bucket; it stays null unless a comparer constructor is
        /// used, and Dictionary then falls back to the key type's default equality.
        /// </summary>
        private IEqualityComparer<TKey> _comparer;
        /// <summary>
        /// Upper limit of entries per bucket, also used as each new bucket's initial capacity.
        /// Example with a limit of 2: adding A, B, C gives buckets {A, B} and {C}; removing A and
        /// then adding D puts D in the first bucket.
        /// </summary>
        private int _nMaxCapacity = 5000;

        /// <summary>
        /// The default items in the underlying dictionary
        /// </summary>
        private List<Dictionary<TKey, TValue>> _list = new List<Dictionary<TKey, TValue>>();
        /// <summary>
        /// The items when a single bucket is used.
        /// </summary>
        private Dictionary<TKey, TValue> _dict = new Dictionary<TKey, TValue>();
        /// <summary>
        /// Multi-bucket mode with the default limit and the default key comparer.
        /// </summary>
        public PartialDictionary() { }

        public PartialDictionary(IEqualityComparer<TKey> comparer)
            : this() {

            _comparer = comparer;
            // Replaces the _dict made by the field initializer so that single-bucket mode also
            // uses the comparer.
            _dict = new Dictionary<TKey, TValue>(_comparer);
        }

        /// <summary>
        /// Strings are matched by value and all other keys by reference; the class's own type
        /// arguments play no part, since the result's are K and V.
        /// </summary>
        public static PartialDictionary<K, V> CreateWithWithByReferenceEquality<K,V>() {
            return new PartialDictionary<K, V>(new OnlyReferenceEqualityComparer<K>());
        }

        /// <summary>
        /// Construct.
        /// </summary>
        /// <param name="nMaxCapacity">MaxCapacity of 1 Bucket</param>
        public PartialDictionary(int nMaxCapacity) : this() {
            _nMaxCapacity = nMaxCapacity;
        }

        /// <summary>
        /// Construct.
        /// </summary>
        /// <param name="nMaxCapacity">MaxCapacity of 1 Bucket</param>
        public PartialDictionary(int nMaxCapacity, IEqualityComparer<TKey> comparer)
            : this(comparer) {

            // Set after the comparer constructor runs, so buckets get both the comparer and this
            // limit.
            _nMaxCapacity = nMaxCapacity;
        }

        /// <summary>
        /// Construct.
        /// </summary>
        /// <param name="fSingle">Single Bucket Construct</param>
        public PartialDictionary(bool fSingle) : this(fSingle, null) {
        }

        /// <summary>
        /// Construct.
        /// </summary>
        /// <param name="fSingle">Single Bucket Construct</param>
        public PartialDictionary(bool fSingle, IEqualityComparer<TKey> comparer) 
            : this(comparer) {

            // Dropping the bucket list sends every member to _dict; with false the list stays and
            // _dict goes unused.
            if (fSingle) {
                _list = null;
            }
        }

        /// <summary>
        /// Implements XYZ method by adding the specified element
        /// </summary>
        public void Add(TKey key, TValue value) {
            if (_list == null) {
                _dict.Add(key, value);
                return;
            }

            // The first bucket with free room takes the key, so buckets fill in order. Adding a
            // key that already sits in any bucket throws, as Dictionary does.
            if (ContainsKey(key)) {
                throw new ArgumentException("An item with the same key has already been added.");
            }

            foreach (var bucket in _list) {
                if (bucket.Count < _nMaxCapacity) {
                    bucket.Add(key, value);
                    return;
                }
            }

            // Reached when every bucket is full or none exists yet, as after construction or
            // Clear.
            Dictionary<TKey, TValue> d = new Dictionary<TKey, TValue>(_nMaxCapacity, _comparer);
            d.Add(key, value);
            _list.Add(d);
        }

        /// <summary>
        /// Implements XYZ method by determining if a specified element is contained in the current collection
        /// </summary>
        /// <returns>True if element is found </returns>
        public bool ContainsKey(TKey key) {
            if (_list == null) {
                return _dict.ContainsKey(key);
            }

            foreach (var bucket in _list) {
                if (bucket.ContainsKey(key)) {
                    return true;
                }
            }

            return false;
        }

        public ICollection<TKey> Keys {
            get {
                throw new NotImplementedException();
            }
        }

        public bool Remove(TKey key) {
            if (_list == null) {
                return _dict.Remove(key);
            }

            foreach (var bucket in _list) {
                // Keys are unique across buckets, so at most one bucket can hold the key and the
                // scan stops there; the freed slot is reused by a later Add.
                if (bucket.Remove(key)) {
                    return true;
                }
            }

            return false;
        }

        public bool TryGetValue(TKey key, out TValue value) {
            if (_list == null) {
                return _dict.TryGetValue(key, out value);
            }

            foreach (var bucket in _list) {
                if (bucket.TryGetValue(key, out value)) {
                    return true;
                }
            }

            value = default(TValue);
            return false;
        }

        public ICollection<TValue> Values {
            get {
                throw new NotImplementedException();
            }
        }

        public TValue this[TKey key] {
            get {
                TValue val;

                if (_list == null) {
                    if (_dict.TryGetValue(key, out val)) {
                        return val;
                    }
                }
                else {
                    foreach (var bucket in _list) {
                        if (bucket.TryGetValue(key, out val)) {
                            return val;
                        }
                    }
                }

                // A missing key yields default(TValue) in both modes instead of throwing, so a
                // stored default value and an absent key look the same.
                return default(TValue);
            }
            set {
                if (_list == null) {
                    _dict[key] = value;
                    return;
                }

                foreach (var bucket in _list) {
                    TValue val;
                    // An existing key is overwritten in the bucket that holds it, so updates never
                    // move a key or change bucket sizes.
                    if (bucket.TryGetValue(key, out val)) {
                        bucket[key] = value;
                        return;
                    }
                }

                // A new key goes through Add, which scans all buckets again before placing it in
                // the first one with room.
                Add(key, value);
            }
        }

        public void Add(KeyValuePair<TKey, TValue> item) {
            throw new NotImplementedException();
        }

        public bool Contains(KeyValuePair<TKey, TValue> item) {
            throw new NotImplementedException();
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) {
            throw new NotImplementedException();
        }

        public bool IsReadOnly {
            get { throw new NotImplementedException(); }
        }

        public bool Remove(KeyValuePair<TKey, TValue> item) {
            // Only the key is used; the value in item is not compared before removing.
            return Remove(item.Key);
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() {
            throw new NotImplementedException();
        }

        public void Clear() {
            if (_list == null) {
                _dict.Clear();
                return;
            }

            foreach (Dictionary<TKey, TValue> dict in _list) {
                dict.Clear();
            }

            // Buckets are discarded after clearing, so the next Add starts a fresh first bucket.
            _list.Clear();
        }

        public int Count {
            get {
                if (_list == null) {
                    return _dict.Count;
                }

                // Sums bucket sizes on each call, so the cost grows with the number of buckets.
                int nCount = 0;

                foreach (var bucket in _list) {
                    nCount += bucket.Count;
                }

                return nCount;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            throw new NotImplementedException();
        }
    }

}
