using System;
using System.Collections.Generic;

using System.Resources;
using System.Reflection;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Abstract bindable list with two modes. In local mode every item lives in InnerList. Once
    /// GuidCollection is set, it acts as a remote proxy: the visible list is the cached remote
    /// items with some hidden, followed by the items added locally.
    /// </summary>
    [ComVisible(true)]
    public abstract class CollectionBase : System.ComponentModel.IBindingList, System.Collections.IList, IDisposable, Alnotor.Collections.IGuidCollection
    {
        #region private variables

        /// <summary>
        /// Holds all items in local mode. In remote-proxy mode it holds only the items added
        /// locally, which are listed after the remote ones.
        /// </summary>
        private ArrayList _list = null;
        /// <summary>
        /// Remote page cache. It stays null until Init is called, and Dispose or the finalizer
        /// release it.
        /// </summary>
        private DataCache _cache = null;
        /// <summary>
        /// Item type found by GetChildType, cached after the first lookup.
        /// </summary>
        private Type itemType = null;

        #endregion //private variables


        #region protected properties

        /// <summary>
        /// Get the collection list
        /// </summary>
        protected ArrayList InnerList
        {
            get
            {
                // Recreated on demand, so derived code never sees a null list.
                if (_list == null)
                    _list = new ArrayList();
                return _list;
            }
        }

        /// <summary>
        /// Get the collection as an <see cref="System.Collections.IList"/>
        /// </summary>
        protected IList List
        {
            get
            {
                return this;
            }
        }


        #endregion //protected properties


        #region private methods

        /// <summary>
        /// Destructor
        /// </summary>
        ~CollectionBase()
        {
            // Releases the cache even if Dispose was never called.
            if (_cache != null)
            {
                _cache.Dispose();
                _cache = null;
            }
        }


        /// <summary>
        /// A non-empty value switches the collection into remote-proxy mode, as checked by
        /// IsRemoteProxyCollection.
        /// </summary>
        private string _guidCollection = null;

        /// <summary>
        /// Real remote indexes hidden by RemoveAt. It is kept sorted because GetRealIndex walks it
        /// in ascending order.
        /// </summary>
        private System.Collections.Generic.SortedSet<int> removedIndexes = new SortedSet<int>();


        #endregion //private methods


        #region public methods

        /// <summary>
        /// Constructor
        /// </summary>
        public CollectionBase()
        {
            _list = new ArrayList();
        }

        /// <summary>
        /// Constructor with an initial capacity
        /// </summary>
        /// <param name="capacity">The initial capacity</param>
        public CollectionBase(int capacity)
        {
            _list = new ArrayList(capacity);
        }


        /// <summary>
        /// Attaches the remote data source. Call it before setting GuidCollection, because Count
        /// and the indexer use the cache only when it is non-null.
        /// </summary>
        public void Init(IDataPageRetriever retriever, bool loadFirst2page)
        {
            _cache = new DataCache(retriever, 40, loadFirst2page);
        }

        /// <summary>
        /// Get the data cache of the collection
        /// </summary>
        private DataCache _Cache
        {
            get
            {
                return _cache;
            }
        }

        /// <summary>
        /// Get the data cache
        /// </summary>
        public DataCache GetDataCache()
        {
            return _Cache;
        }

        public string GuidCollection
        {
            get { return _guidCollection; }
            set { _guidCollection = value; }
        } 
        
        public bool IsRemoteProxyCollection
        {
            // A null or empty GUID means the collection works in local mode.
            get { return !string.IsNullOrEmpty(_guidCollection); }
        }


        /// <summary>
        /// Reverses the order of elements in the collection list
        /// </summary>
        public void Reverse()
        {
            // Works on InnerList only, so in remote-proxy mode the cached remote items are not
            // reordered.
            int bottom = InnerList.Count - 1;

            // Empty and single-item lists are already in reverse order.
            if (bottom < 1)
                return;
            object lastValue = InnerList[InnerList.Count - 1];
            // The loop moves the head item behind the block it has already placed, and stops once
            // the original last item reaches the front. The test compares references. For [A,B,C]
            // the steps are B,C,A then C,B,A.
            while (!(InnerList[0] == lastValue))
            {
                object tempObject = InnerList[0];
                InnerList.RemoveAt(0);
                InnerList.Insert(bottom, tempObject);
                bottom--;
            }
        }

        /// <summary>
        /// Moves an item in the InnerList from currentIndex to newIndex
        /// </summary>
        public void ChangeItemIndex(int currentIndex, int newIndex)
        {
            // An out-of-range source index is ignored instead of rejected.
            if (currentIndex >= this.InnerList.Count)
                return;
            object currentObject = InnerList[currentIndex];
            InnerList.RemoveAt(currentIndex);
            // A target index past the end appends the item.
            if (newIndex < InnerList.Count)
                InnerList.Insert(newIndex, currentObject);
            else
                InnerList.Add(currentObject);
        }


        #endregion //public methods


        #region Event OnInsertComplete

        /// <summary>
        /// Called after the record is inserted in the list.
        /// This base class invokes the ListChanged event so it's important for you to call this base
        /// class if you override this method.  For example, when you delete a record:
        /// 	// Remove the record from the database
        /// 	Record rec = (Record)List[index];
        /// 	Connection.Remove(rec.ID);
        /// 
        /// 	// Call the base class implementation
        /// 	base.OnRemoveComplete(index, value);
        /// </summary>
        /// <param name="index">The index of the item in the collection</param>
        /// <param name="value">The item object</param>
        /// <seealso cref="OnInsert"/>
        protected virtual void OnInsertComplete(int index, object value)
        {
            // ItemAdded tells bound controls about the new row. Overrides must call this base
            // method, or bindings stop refreshing.
            if (ListChanged != null)
                ListChanged.Invoke(this, new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemAdded, index));
        }

        #endregion //Event OnInsertComplete


        #region Event OnRemoveComplete

        /// <summary>
        /// Called after the record is removed in the list.
        /// This base class invokes the ListChanged event so it's important for you to call this base
        /// class if you override this method.  For example, when you delete a record:
        /// 	// Remove the record from the database
        /// 	Record rec = (Record)List[index];
        /// 	Connection.Remove(rec.ID);
        /// 
        /// 	// Call the base class implementation
        /// 	base.OnRemoveComplete(index, value);
        /// </summary>
        /// <param name="index">The index of the item in the collection</param>
        /// <param name="value">The item object</param>
        /// <seealso cref="OnRemove"/>
        protected virtual void OnRemoveComplete(int index, object value)
        {
            if (ListChanged != null)
                ListChanged(this, new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemDeleted, index));
        }

        #endregion //Event OnRemoveComplete


        #region Event OnClear

        /// <summary>
        /// Called when the item list is cleared (before the event is performed).
        /// </summary>
        protected virtual void OnClear()
		{
		}

        #endregion //Event OnClear


        #region Event OnClearComplete

        /// <summary>
        /// Called after the item list is cleared 
        /// (after the event is performed) 
        /// </summary>
        protected virtual void OnClearComplete()
		{
		}

        #endregion //Event OnClearComplete


        #region Event OnInsert

        /// <summary>
        /// Called just before a new record will be inserted
        /// </summary>
        /// <param name="index">The index where the new record will be inserted</param>
        /// <param name="value">The item object</param>
        protected virtual void OnInsert(int index, object value)
		{
		}

        #endregion //Event OnInsert        


        #region Event OnRemove

        /// <summary>
        /// Called just before a record will be removed
        /// </summary>
        /// <param name="index">The index of the item to be removed</param>
        /// <param name="value">The item object</param>
        protected virtual void OnRemove(int index, object value)
		{
		}

        #endregion //Event OnRemove


        #region Event OnSet

        /// <summary>
        /// Called just before the value of a record will be updated
        /// </summary>
        /// <param name="index">The index of the record to be updated</param>
        /// <param name="oldValue">The previous record</param>
        /// <param name="newValue">The new record</param>
        protected virtual void OnSet(int index, object oldValue, object newValue)
		{
		}

        #endregion //Event OnSet

        #region  Event OnSetComplete

        /// <summary>
        /// Called when the contents of a record was updated
        /// </summary>
        /// <param name="index">The index of the updated record</param>
        /// <param name="oldValue">The previous record contents</param>
        /// <param name="newValue">The new record contents</param>
        protected virtual void OnSetComplete(int index, object oldValue, object newValue)
		{
		}

        #endregion //Event OnSetComplete


        #region Event OnValidate

        /// <summary>
        /// Called when a record is added to the list to validate the item before 
        /// the event is performed
        /// </summary>
        /// <param name="value">The item object</param>
        protected virtual void OnValidate(object value)
		{
			// Null items are always rejected. Subclasses add their own type checks before calling
			// this base method.
			if (value == null)
				throw new ArgumentNullException("value");
		}

        #endregion //Event OnValidate

        #region Event CheckCollectionItemType

        /// <summary>
        /// Check if the type of the item is according to the types of items
        /// supported from collection
        /// </summary>
        /// <param name="element">The item object</param>
        /// <param name="baseType">Type typeof() item</param>
        protected void CheckCollectionItemType(object element, Type baseType)
        {
            // Also rejects null, so a null element fails here with a message that shows "<null>".
            if
                (
                element == null
                || !baseType.IsAssignableFrom(element.GetType())
                )
                throw new ArgumentException(
                string.Format("{0} cannot contain '{1}'. It can only contain objects of {2} type", GetType().ToString(),
                element == null ? "<null>" : element.ToString(), baseType.FullName));
        }

        #endregion //Event CheckCollectionItemType

        #region Event OnRemoteElementRetrieved

        /// <summary>
        /// Called after an element has been retrieved from the remote data cache
        /// </summary>
        /// <param name="index">The real index of the element in the remote collection</param>
        /// <param name="value">The retrieved element</param>
        protected virtual void OnRemoteElementRetrieved(int index, object value)
        {
        }

        #endregion //Event OnRemoteElementRetrieved



        #region INTERFACE IBindingList

        #region .... ibindinglist non impelmented properties

        /// <summary>
        /// This class does not support adding new items to the collection
        /// </summary>
        bool System.ComponentModel.IBindingList.AllowNew
        {
            get { return false; }
        }

        /// <summary>
        /// This class supports editting items in the collection
        /// </summary>
        bool System.ComponentModel.IBindingList.AllowEdit
        {
            get { return true; }
        }

        /// <summary>
        /// This class supports removal of items from the collection.
        /// </summary>
        bool System.ComponentModel.IBindingList.AllowRemove
        {
            get { return true; }
        }

        /// <summary>
        /// This class does not support sorting
        /// </summary>
        bool System.ComponentModel.IBindingList.SupportsSorting
        {
            get { return false; }
        }

        /// <summary>
        /// This class does not support sorting
        /// </summary>
        bool System.ComponentModel.IBindingList.IsSorted
        {
            get { return false; }
        }

        /// <summary>
        /// This class does not support searching
        /// </summary>
        bool System.ComponentModel.IBindingList.SupportsSearching
        {
            get { return false; }
        }

        /// <summary>
        /// This class does not support sorting
        /// </summary>
        void System.ComponentModel.IBindingList.ApplySort(System.ComponentModel.PropertyDescriptor property, System.ComponentModel.ListSortDirection direction)
        {
        }

        /// <summary>
        /// This class does not support sorting
        /// </summary>
        System.ComponentModel.PropertyDescriptor System.ComponentModel.IBindingList.SortProperty
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// This class does not support searching
        /// </summary>
        int System.ComponentModel.IBindingList.Find(System.ComponentModel.PropertyDescriptor property, object key)
        {
            return -1;
        }

        /// <summary>
        /// This class does not support sorting
        /// </summary>
        System.ComponentModel.ListSortDirection System.ComponentModel.IBindingList.SortDirection
        {
            get
            {
                return System.ComponentModel.ListSortDirection.Ascending;
            }
        }

        #endregion //.... ibindinglist non impelmented properties


		#region .... ibindinglist impelmented

        /// <summary>
        /// Creates a new item in the collection using the default constructor of the child class
        /// </summary>
        /// <returns>The new item</returns>
        public object AddNew()
        {
            // Returns null when no int indexer can be found, and nothing is added in that case.
            Type type = GetChildType();
            if (type == null)
            {
                return null;
            }
            // Needs a public parameterless constructor on the item type, or Activator throws.
            object ret = Activator.CreateInstance(type);
            Add(ret);
            return ret;
        }

        /// <summary>
        /// The item type is read from the return type of the derived class's "Item" indexer that
        /// takes an int. A typed indexer such as DeviceInfo this[int] yields DeviceInfo.
        /// </summary>
        internal Type GetChildType()
        {
            if (itemType == null)
            {
                // get the type of this class
                Type myType = GetType();
                // get the "Item" indexer
                PropertyInfo prop = myType.GetProperty("Item", new Type[] { typeof(int) });
                if (prop == null)
                {
                    return null;
                }
                // get the type
                itemType = prop.PropertyType;
            }
            return itemType;
        }		

		#endregion //.... ibindinglist impelmented

        #endregion //INTERFACE IBindingList


        #region EVENT IBindingList

        #region .... EVENT ListChanged

        /// <summary>
        /// ListChanged is called whenever the items in the collection have been changed
        /// </summary>
        public event ListChangedEventHandler ListChanged;

        #endregion //.... EVENT ListChanged


        #endregion //EVENT IBindingList


        #region EVENT IBindingList

        #region,,,, ibindinglist  not implemented method

        bool System.ComponentModel.IBindingList.SupportsChangeNotification
        {
            get { return true; }
        }

        void System.ComponentModel.IBindingList.RemoveSort()
        {
        }

        void System.ComponentModel.IBindingList.AddIndex(System.ComponentModel.PropertyDescriptor property)
        {
        }

        void System.ComponentModel.IBindingList.RemoveIndex(System.ComponentModel.PropertyDescriptor property)
        {
        }

        #endregion //,,,, ibindinglist  not implemented method

        #endregion //EVENT IBindingList



        #region .... IList METHODS

        /// <summary>
        /// Get a type of collection object
        /// </summary>
        public static Type stGetChildType(CollectionBase bs)
        {
            // Static wrappers give COM clients access to the list operations.
            return bs.GetChildType();
        }

        public static int stAddObj(CollectionBase bs,object obj)
        {
            return bs.Add(obj);
        }
        /// <summary>
        /// Remove a obj from a collection
        /// </summary>
        /// <param name="obj"></param>
        public static void stRemoveObj(CollectionBase bs, object obj)
        {
            bs.Remove(obj);
        }
        /// <summary>
        /// Insert a object to a collection by index
        /// </summary>
        /// <param name="index">Index to insert</param>
        /// <param name="obj">Object to insert</param>
        public static void stInsertObj(CollectionBase bs, int index, object obj)
        {
            bs.Insert(index, obj);
        }

        /// <summary>
        /// Gets enumerator for this list
        /// </summary>
        /// <returns>Initialized enumerator for the list</returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            // In remote-proxy mode, enumeration goes through the indexer, so remote items are
            // fetched as they are reached. InnerList alone would yield only the local items.
            if (IsRemoteProxyCollection)
            {
                return new CollectionBaseEnumerator(this);
            }

            return InnerList.GetEnumerator();
        }

        /// <summary>
        /// Copies the InnerList list into the given array from the given index
        /// </summary>
        /// <param name="array">The array to insert the list objects</param>
        /// <param name="index">The index to begin the insert</param>
        public void CopyTo(Array array, int index)
        {
            // Copies only InnerList. In remote-proxy mode that is just the locally added items.
            InnerList.CopyTo(array, index);
        }

        /// <summary>
        /// Adds a new item to the list
        /// </summary>
        /// <param name="value">The item to add to the list</param>
        /// <returns>The index of the item being added to the list</returns>
        public int Add(object value)
        {
			// Local path: validate, pre-insert hook, add, then notify. If notification throws, the
			// add is rolled back so the list and its bindings stay in step.
			if (!IsRemoteProxyCollection)
			{

				OnValidate(value);
				OnInsert(InnerList.Count, value);
				int result = InnerList.Add(value);
				try
				{
					OnInsertComplete(result, value);
				}
				catch
				{
					InnerList.RemoveAt(result);
					throw;
				}

				return result;
			}
			else 
			{
				// Remote path: OnInsert is not called. Note that the index passed to listeners is
				// the visible index (Count-1), while the value returned is the position in
				// InnerList.
				OnValidate(value);
				
				int result = InnerList.Add(value);
				int realIndex = Count-1;
				try
				{
					OnInsertComplete(realIndex, value);
				}
				catch
				{
					InnerList.RemoveAt(result);
					throw;
				}

				return result;
			}
       }


        /// <summary>
        /// Check if an item is contained in the collection.
        /// </summary>
        /// <param name="value">Object to search for</param>
        /// <returns>True if the object exists in the list, otherwise false</returns>
        public bool Contains(object value)
        {
                // Searches InnerList only. Remote items that are not held locally are not found.
                return InnerList.Contains(value);
        }

        /// <summary>
        /// Clears the entire list
        /// </summary>
        public void Clear()
        {
            // A ListChanged reset tells bound controls about the clear.
            OnClear();
            InnerList.Clear();
            OnClearComplete();
            if (ListChanged != null)
                ListChanged(this, new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.Reset, -1));
        }

        /// <summary>
        /// Gets the index of an object in the list
        /// </summary>
        /// <param name="value">The object to search for</param>
        /// <returns>The index of the object or -1 if it doesn't exist</returns>
        public int IndexOf(object value)
        {
            if (IsRemoteProxyCollection && _Cache != null)
            {
                // Local items follow the visible remote block.
                int remoteVisible = Count - InnerList.Count;
                int localIndex = InnerList.IndexOf(value);
                if (localIndex >= 0)
                    return remoteVisible + localIndex;
                for (int i = 0; i < remoteVisible; i++)
                {
                    if (object.Equals(this[i], value))
                        return i;
                }
                return -1;
            }
            return InnerList.IndexOf(value);
        }

        /// <summary>
        /// Inserts an item into the list at a specific index
        /// </summary>
        /// <param name="index">The index to insert the item at</param>
        /// <param name="value">The item to insert</param>
        public void Insert(int index, object value)
        {
			// This method has no effect in remote-proxy mode.
			if (!IsRemoteProxyCollection)
			{
				// Index Count is allowed and appends the item.
				if (index < 0 || index > Count)
					throw new ArgumentOutOfRangeException("index");
				OnValidate(value);
				OnInsert(index, value);
				InnerList.Insert(index, value);
				try
				{
					OnInsertComplete(index, value);
				}
				catch
				{
					InnerList.RemoveAt(index);
					throw;
				}
			}
        }

        /// <summary>
        /// Remove an item from the list 
        /// This is done by value not by index
        /// </summary>
        /// <param name="value">The item value to remove</param>
        public void Remove(object value)
        {
			// This method has no effect in remote-proxy mode. In local mode a missing item throws
			// rather than being ignored.
			if (!IsRemoteProxyCollection)
			{
				OnValidate(value);
				int index = InnerList.IndexOf(value);
				if (index < 0)
					throw new ArgumentException("not found");

				OnRemove(index, value);
				InnerList.RemoveAt(index);
				try
				{
					OnRemoveComplete(index, value);
				}
				catch
				{
					// Restores the item at its old position if a listener throws.
					InnerList.Insert(index, value);
					throw;
				}
			}
        }

        /// <summary>
        /// Removes the item at the specified index
        /// </summary>
        /// <param name="index">The index of the item to remove</param>
        public void RemoveAt(int index)
        {
            if (index < 0 || index >= Count)
                throw new ArgumentOutOfRangeException("index");

			// The indexer getter is used so that in remote mode the element is fetched from the
			// cache.
			object tempObj = this[index];

			// The real index must be computed before removedIndexes changes, so the rollback can
			// undo exactly this entry.
			int realIndex = -1;
			if (IsRemoteProxyCollection)
				realIndex = GetRealIndex(index, removedIndexes);

			OnValidate(tempObj);
			OnRemove(index, tempObj);

			if (!IsRemoteProxyCollection)
				InnerList.RemoveAt(index);
			else
			{
				// A locally added item is removed from InnerList. A remote item cannot be deleted
				// from the cache, so its real index is hidden instead.
				if (InnerList.Contains(tempObj))
				{
					InnerList.Remove(tempObj);
				}
				else
					removedIndexes.Add(realIndex);
			}

			try
			{
				OnRemoveComplete(index, tempObj);
			}
			catch
			{
				// Rolls back the removal if a listener throws: the item is reinserted locally, or
				// the real index is unhidden in remote mode.
				if (!IsRemoteProxyCollection)
					InnerList.Insert(index, tempObj);
				else
				{
					if (removedIndexes.Contains(realIndex))
						removedIndexes.Remove(realIndex);
				}
				throw;
			}
        }

        #region .. IList NOT IMPLEMENTED METHODS

 #endregion //.. IList METHODS
     

        #endregion //IList METHODS


        #region ICollection METHODS

        #endregion //ICollection METHODS

        #region IEnumerable METHODS

        #endregion //IEnumerable METHODS
        
        #region IList PROPERTIES
        public int Count_2
        {
            get 
            {
                if (IsRemoteProxyCollection && _Cache != null)
                    return _Cache.GetCount() - removedIndexes.Count + InnerList.Count;
                return InnerList.Count; 
            }
        }
		public virtual int Count
		{
			get
			{
				// In remote mode the visible count is the remote total, minus the hidden items,
				// plus the local items. For example, 100 remote items with 3 removed and 2 added
				// give 99.
				if (IsRemoteProxyCollection && _Cache != null)
					return _Cache.GetCount() - removedIndexes.Count + InnerList.Count;
				return InnerList.Count;
			}
		}
        /// <summary>
        /// Get an object that can be used to synchronize access to the list
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return InnerList.SyncRoot;
            }
        }
        /// <summary>
        /// Gets a value whether access to this object is synchronized (thread -safe)
        /// <see cref="System.Collections.ICollection.IsSynchronized"/>
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                return InnerList.IsSynchronized;
            }
        }

		/// <summary>
		/// Gets a value whether this list is read-only
		/// </summary>
        public bool IsReadOnly
        {
            get
            {
                return InnerList.IsReadOnly;
            }
        }
        /// <summary>
        /// Gets a value whether this list has a fixed size
        /// </summary>
        public bool IsFixedSize
        {
            get
            {
                return InnerList.IsFixedSize;
            }
        }
        #endregion //IList PROPERTIES  

		private int GetRealIndex(int index, List<int> removed)
		{
			if (removed.Count == 0)
				return index;
			int compensated = 0;
			bool isRemoved = false;
			foreach (var r in removed)
			{
				if (r <= index) //r <= index in order to process equal case in indexes and to ensure correct loop end
					compensated++;
				if (r == index)
					isRemoved = true;
			}

			int k = 0;
			while (isRemoved)
			{
				k++;
				bool found = false;
				foreach (var r in removed)
				{
					if (r == (index + k))
					{
						compensated++;
						found = true;
						break;
					}
				}
				if(!found)
					isRemoved = false;
			}

			return index + compensated;
		}


		/// <summary>
		/// Maps a visible index to a real index by skipping hidden indexes in ascending order. For
		/// removed={2,3} and index 2: 2 becomes 3, then 4, so the result is 4. For index 1 the
		/// result is 1.
		/// </summary>
		private int GetRealIndex(int index, SortedSet<int> removed)
		{
			if (removed.Count == 0)
				return index;

			int res = index;
			foreach (var e in removed)
			{
				// The comparison is with the running result, not the original index, so runs of
				// adjacent hidden indexes are all skipped.
				if (e <= res)
					res++;
				else
					return res;
			}

			return res;
		}

		/// <summary>
        /// Get or set an item value at a specific index
        /// </summary>
        public object this[int index]
        {
            get
            {
                if (index < 0 || index >= Count)
                    throw new ArgumentOutOfRangeException("index");

				// Real indexes at or past the remote count refer to locally added items stored
				// after the remote block.
				if (IsRemoteProxyCollection && _Cache != null)
				{
					int realIndex = GetRealIndex(index,removedIndexes);
					if (realIndex >= _Cache.GetCount())
						return InnerList[realIndex - _Cache.GetCount()];

					bool hasMore = false;
					var element = _Cache.RetrieveElement(realIndex, out hasMore);
					// Called on every fetch, not only the first one, so overrides should expect
					// the same item more than once.
					OnRemoteElementRetrieved(realIndex, element);
					return element;
                }

                return InnerList[index];
            }
            set
            {
				// Items cannot be replaced in remote-proxy mode.
				if (IsRemoteProxyCollection)
					throw new NotSupportedException();

				if (index < 0 || index >= Count)
					throw new ArgumentOutOfRangeException("index");

                OnValidate(value);

                object temp = InnerList[index];
                OnSet(index, temp, value);
                InnerList[index] = value;

                try
                {
                    OnSetComplete(index, temp, value);
                }
                catch
                {
                    // Restores the old item if a completion hook throws.
                    InnerList[index] = temp;
                    throw;
                }
            }
        }

        public virtual void Dispose()
        {
            // Can be called more than once, because the cache reference is cleared.
            if (_cache != null)
            {
                _cache.Dispose();
                _cache = null;
            }
        }
    }
}
