using System;
using System.Collections;
using System.Collections.Generic;

namespace Alnotor.DataCollection {
	/// <summary>
	/// Partial collection extension of the Hashtable class 
	/// </summary>
    public class PartialHashtable : IDictionary {

		/// <summary>
		/// Without an explicit capacity, each bucket holds up to 10000 entries.
		/// </summary>
		private int _nMaxCapacity = 10000;
		
		/// <summary>
		/// The default items in the underlying hashtable
		/// </summary>
		private List<Hashtable> _list = new List<Hashtable>();

        public PartialHashtable() { }

		/// <summary>
		/// Construct.
		/// </summary>
		/// <param name="nMaxCapacity">MaxCapacity of 1 Bucket</param>
		public PartialHashtable(int nMaxCapacity) : this() {
			this._nMaxCapacity = nMaxCapacity;
		}

		/// <summary>
		/// Implements XYZ method by adding the specified element
		/// </summary>
		public void Add(object key, object value) {
			// The first bucket under capacity takes the entry. Hashtable.Add throws only on a key
			// within that same bucket; duplicates across buckets are not checked.
			foreach( Hashtable hash in _list ) {
                if (hash.Count < _nMaxCapacity) {
					hash.Add(key, value);
					return;
				}
			}

            // A new bucket is created only when every existing bucket is full.
            Hashtable d = new Hashtable(_nMaxCapacity);
			d.Add(key, value);
			_list.Add(d);
		}

        public void Clear() {
            throw new NotImplementedException();
        }

        /// <summary>
		/// Implements XYZ method by determining if a specified element is contained in the current collection
		/// </summary>
		/// <returns>True if element is found </returns>
		public bool Contains(object key) {
			foreach(Hashtable hash in _list) {
				if (hash.Contains(key)) {
					return true;
				}
			}

			return false;
		}

        public IDictionaryEnumerator GetEnumerator() {
            throw new NotImplementedException();
        }

        public bool IsFixedSize {
            get { throw new NotImplementedException(); }
        }

        public bool IsReadOnly {
            get { throw new NotImplementedException(); }
        }

        public ICollection Keys {
            get { throw new NotImplementedException(); }
        }

        public void Remove(object key) {
            throw new NotImplementedException();
        }

		public ICollection Values {
			get {
				throw new NotImplementedException();
			}
		}

		public object this[object key] {
			get {
				// Buckets are scanned in insertion order; a missing key yields null, matching
				// Hashtable.
				foreach(Hashtable hash in _list) {
					if(hash.ContainsKey(key)) {
						return hash[key];
					}
				}

				return null;
			}
			set {
				foreach(Hashtable hash in _list) {
					if(hash.ContainsKey(key)) {
						hash[key] = value;
						return;
					}
				}

				// A new key goes through Add and may land in any bucket with room, not necessarily
				// the last one.
				Add(key, value);
			}
		}

        public void CopyTo(Array array, int index) {
            throw new NotImplementedException();
        }

		public int Count {
			get {
				throw new NotImplementedException();
			}
		}

		public bool IsSynchronized {
			get {
				throw new NotImplementedException();
			}
		}

		public object SyncRoot {
			get {
				throw new NotImplementedException();
			}
		}

		IEnumerator IEnumerable.GetEnumerator() {
		    throw new NotImplementedException();
		}
	}

}
