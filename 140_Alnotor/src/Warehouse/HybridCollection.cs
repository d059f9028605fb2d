/*
 * Presents a series of IList instances as one list, indexed through them in the order they were
 * added, so that position 0 is the first item of the first list. A header string can be attached
 * to each list. The IListWithHeaders methods then count one extra position in front of every
 * non-empty list that has a header. _list holds the lists, and _collectionHeaders maps a list to
 * its header. Header access locks the dictionary, but _list itself is never locked. Enumeration
 * uses HybridCollectionEnumerator, which reads by index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Alnotor.DataCollection;
using Alnotor.Compact.Common;
using DC = Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
    [Alnotor.Intellisense(true)]    
    public class HybridCollection : IList, ICollection, IEnumerable, IListWithHeaders
    {
	    public HybridCollection()
	    {
	    }

        [Alnotor.Intellisense(true)]        
        public virtual void AddCollection(IList collection)
        {
            AddCollection(collection, "");
        }

        [Alnotor.Intellisense(true, ContextInfo = Alnotor.ContextInfo.CLR)]
        public virtual void AddCollection(IList collection, string collectionHeader)
        {
            if (collection == null)
                return;

            if (!_list.Contains(collection))
                _list.Add(collection);

            lock (_collectionHeaders)
            {
                if (!String.IsNullOrEmpty(collectionHeader) && _list.Count > 0)
                    _collectionHeaders[collection] = collectionHeader;
            }
        }

        [Alnotor.Intellisense(true)]        
		public virtual void RemoveCollection(IList collection)
		{
			_list.Remove(collection);
			lock(_collectionHeaders)
			{
				if (_collectionHeaders.ContainsKey(collection))
					_collectionHeaders.Remove(collection);
			}
		}

		/// <summary>
		/// Appends to the last list, creating an ObjectCollection when there are no lists. The
		/// result is the position within that last list, not the combined position. For example,
		/// with lists of 3 and 2 items, the call returns 2 and the item sits at combined position
		/// 5.
		/// </summary>
		public int Add(object value)
		{
			if (_list.Count == 0)
				_list.Add(new ObjectCollection());
			IList lastCollection = _list[_list.Count - 1] as IList;
			if (lastCollection != null)
				return lastCollection.Add(value);

            return -1;
		}

		public virtual void Clear()
		{
			_list.Clear();
			lock(_collectionHeaders)
				_collectionHeaders.Clear();
		}

		public virtual bool Contains(object value)
		{
			foreach (IList collection in _list)
			{
				if (collection.Contains(value))
					return true;
			}
			return false;
		}

		/// <summary>
		/// The first match wins, searching the lists in order. For example, with lists [a,b,c] and
		/// [d,e], IndexOf(e) is 3 + 1 = 4.
		/// </summary>
		public int IndexOf(object value)
		{
			int cumulativeIndex = 0;
			foreach (IList collection in _list)
			{
				int index = collection.IndexOf(value);
				if (index >= 0)
					return cumulativeIndex + index;
				cumulativeIndex += collection.Count;
			}
			return -1;
		}

		/// <summary>
		/// The comparison uses &lt;=, so an index at a boundary goes to the end of the earlier
		/// list. With lists of 3 and 2 items, index 3 appends to the first list, and index 5
		/// appends to the second. With no lists, this always throws.
		/// </summary>
		public void Insert(int index, object value)
		{
			int cumulativeIndex = 0;
			foreach (IList collection in _list)
			{
				if (index <= cumulativeIndex + collection.Count)
				{
					collection.Insert(index - cumulativeIndex, value);
					return;
				}
				cumulativeIndex += collection.Count;
			}
			throw new ArgumentOutOfRangeException("index");
		}

		public bool IsFixedSize
		{
			get { return false; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public void Remove(object value)
		{
			foreach (IList collection in _list)
			{
				if (collection.Contains(value))
				{
					collection.Remove(value);
					return;
				}
			}
		}

		/// <summary>
		/// The comparison uses &lt;, so with lists of 3 and 2 items, index 3 removes the first item
		/// of the second list.
		/// </summary>
		public void RemoveAt(int index)
		{
			int cumulativeIndex = 0;
			foreach (IList collection in _list)
			{
				if (index < cumulativeIndex + collection.Count)
				{
					collection.RemoveAt(index - cumulativeIndex);
					return;
				}
				cumulativeIndex += collection.Count;
			}
			throw new ArgumentOutOfRangeException("index");
		}

		public object this[int index]
		{
			get
			{
                // Out-of-range positions return null instead of throwing. Trace with lists of 3
                // and 2 items and index 4: 4 - 3 = 1 is not negative, then 1 - 2 = -1, so the
                // getter returns the second list's item at -1 + 2 = 1.
                if (index < 0) return null;

				foreach (IList collection in _list)
				{
					index -= collection.Count;
					if (index < 0)
                        return collection[index + collection.Count];
				}
				return null;
			}
			set
			{
				int cumulativeIndex = 0;
				foreach (IList collection in _list)
				{
					if (index < cumulativeIndex + collection.Count)
					{
                        collection[index - cumulativeIndex] = value;
						return;
					}
					cumulativeIndex += collection.Count;
				}
				throw new ArgumentOutOfRangeException("index");
			}
		}

		/// <summary>
		/// Copies this[index] through this[Count - 1] into array[0], array[1] and onward. The index
		/// argument selects the first source item, not an offset in the target array.
		/// </summary>
		public void CopyTo(Array array, int index)
		{
			int n = 0;
			int j = index;
			while (j < this.Count)
			{
				array.SetValue(this[j], n);
				++j;
				++n;
			}
		}

		/// <summary>
		/// Summed over all lists on every call, so it always reflects changes made directly to the
		/// inner lists.
		/// </summary>
		public int Count
		{
			get
            {
                int count = 0;

			    foreach (IList collection in _list)
                {
                    count += collection.Count;
                }

                return count;
            }
		}

		public bool IsSynchronized
		{
			get { return false; }
		}

		public object SyncRoot
		{
			get { return null; }
		}

		public IEnumerator GetEnumerator()
		{
			return new HybridCollectionEnumerator(this);
		}


        #region IListWithHeaders Members

        [Alnotor.Intellisense(false)]
        public object GetByIndexInclHeaders(int index, out bool isHeader)
        {
            isHeader = false;
            if (index < 0) return null;

            lock (_collectionHeaders)
            {
                if (_collectionHeaders.Count == 0)
                {
                    var prefetchush = this as ICollectionSupportPrefetchAdditionalData;
                    if (prefetchush != null)
                        prefetchush.PrefetchAdditionalData(index);                        
                    
                    return this[index];
                }
            }
            
            foreach (IList collection in _list)
            {
                bool hasHeader = false;

                lock (_collectionHeaders)
                {
                    if (collection.Count > 0 && _collectionHeaders.ContainsKey(collection))
                    {
                        hasHeader = true;
                        index--;
                    }
                }

                index -= collection.Count;

                if (index < 0)
                {
                    if (index + collection.Count == -1)
                    {
                        if (hasHeader)
                        {
                            isHeader = true;
                            lock (_collectionHeaders)
                                return _collectionHeaders[collection];
                        }

                        return null;
                    }

                    // The inner list gets a prefetch hint for the position inside that list before
                    // the item is read.
                    var prefetchush = collection as ICollectionSupportPrefetchAdditionalData;
                    if (prefetchush != null)
                        prefetchush.PrefetchAdditionalData(index + collection.Count);                        
                    
                    return collection[index + collection.Count];
                }
            }
            return null;
        }

        [Alnotor.Intellisense(false)]
        public int GetIndex(int indexWithHeaders)
        {
            int result = indexWithHeaders;
            int offset = 0;
            foreach (IList collection in _list)
            {
                lock (_collectionHeaders)
                {
                    // Headers of empty lists are skipped, as in GetByIndexInclHeaders and
                    // GetCountInclHeaders.
                    if (collection.Count > 0 && _collectionHeaders.ContainsKey(collection))
                        result--;
                }

                offset += collection.Count;

                if (result < offset)
                    return result;
            }

            return -1;
        }

        /// <summary>
        /// Only headers of non-empty lists are counted. For example, lists [a,b] with a header and
        /// [c] without one give 3 + 1 = 4.
        /// </summary>
        public int GetCountInclHeaders()
        {
            int headers = 0;
            lock (_collectionHeaders)
            {
                foreach (IList list in _collectionHeaders.Keys)
                    if (list.Count > 0)
                        headers++;
            }

            return Count + headers;
        }

        [Alnotor.Intellisense(false)]
        public int IndexWithHeadersOf(object value)
        {
            int cumulativeIndex = 0;
            int headers = 0;
            foreach (IList collection in _list)
            {
                lock (_collectionHeaders)
                {
                    // Headers of empty lists are not counted.
                    if (collection.Count > 0 && _collectionHeaders.ContainsKey(collection))
                        headers++;
                }

                int index = collection.IndexOf(value);
                if (index >= 0)
                    return cumulativeIndex + index + headers;
                cumulativeIndex += collection.Count;
            }
            return -1;
        }
        #endregion

        /// <summary>
        /// The order of the lists defines the combined positions. Inner lists are shared with the
        /// caller and are not copied.
        /// </summary>
        protected List<IList> _list = new List<IList>();
        /// <summary>
        /// Keyed by the list object itself. Only entries for lists that still have items count as
        /// header positions.
        /// </summary>
        protected Dictionary<IList, string> _collectionHeaders = new Dictionary<IList, string>();       
    }
}
