/*
 * A List<T> that guards its reads and changes with one ReaderWriterLock, rejects null and
 * duplicate items, and can stand in for a collection kept on a server. Every public read takes the
 * reader lock and every change takes the writer lock, waiting Lock.Timeout; a timeout is logged
 * and rethrown. The hooks OnValidate, OnInsert and OnRemove let subclasses check or react under
 * the lock, while OnRemoveComplete and OnClearComplete run after it is released. Once Init has
 * attached a DataCache and GuidCollection is set, Count and the getter of this[] place the cache's
 * items before the locally stored ones, while enumeration, Contains, Clear and the setter touch
 * only the local list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Members are hidden with new virtual rather than overridden, because List&lt;T&gt; has no
	/// virtual members; code holding the object as a List&lt;T&gt; reaches the unlocked base
	/// methods.
	/// </summary>
	public class ThreadSafeCollection<T> : List<T>, IList, Alnotor.Collections.IGuidCollection, Alnotor.Collections.IThreadSafeCollection
	{
		/// <summary>
		/// Exposes the same lock the members use, so outside code can hold it across several calls.
		/// </summary>
		public System.Threading.ReaderWriterLock Locker { get { return _rwLock; } }

		/// <summary>
		/// For a proxy of a collection kept on the server: the id the server keeps it under, and its
		/// item count there.
		/// </summary>
		public string GuidCollection { get; set; }
		public int RemoteProxyCountValue { get; set; }
		bool Alnotor.Collections.IThreadSafeCollection.IsProxyCollection { get { return IsRemoteProxyCollection; } }
		/// <summary>
		/// Convert.ToInt32 turns null into 0 and throws on a value it cannot convert, such as a
		/// non-numeric string.
		/// </summary>
		object Alnotor.Collections.IThreadSafeCollection.RemoteProxyCountValue { get { return RemoteProxyCountValue; } set { RemoteProxyCountValue = Convert.ToInt32(value); } }

		/// <summary>
		/// Remote page cache. It stays null until Init is called.
		/// </summary>
		private DataCache _cache = null;

		/// <summary>
		/// Attaches the remote data source. Call it before setting GuidCollection, because Count
		/// and the indexer use the cache only when it is non-null.
		/// </summary>
		public void Init(IDataPageRetriever retriever, bool loadFirst2page)
		{
			// Calling Init again replaces the cache with a new one; nothing of the old cache is
			// kept.
			_cache = new DataCache(retriever, 40, loadFirst2page);
		}

		/// <summary>
		/// Get the data cache
		/// </summary>
		public DataCache GetDataCache()
		{
			return _cache;
		}

		public bool IsRemoteProxyCollection
		{
			// A null or empty GUID means the collection works in local mode.
			get { return !string.IsNullOrEmpty(GuidCollection); }
		}

		/// <summary>
		/// Milliseconds a lock waits (Lock.Timeout).
		/// </summary>
		public int Timeout { get { return Lock.Timeout; } }
		/// <summary>
		/// ReaderWriterLock throws ApplicationException when an acquire times out, which is why
		/// every member catches exactly that type to log it.
		/// </summary>
		private System.Threading.ReaderWriterLock _rwLock = new System.Threading.ReaderWriterLock();

		#region Constructors
		public ThreadSafeCollection()
		{
		}

		public ThreadSafeCollection(ICollection<T> collection)
		{
			// Goes through AddRange and so through Add, so a null or repeated element in the
			// source throws and leaves the earlier ones added.
			this.AddRange(collection);
		}
		#endregion


		#region IEnumerable Members
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		public new virtual IEnumerator<T> GetEnumerator()
		{
			try
			{
				// The reader lock is not released here: it is handed to SafeEnumerator together
				// with the lock object, and writers wait while it is held. Only the local list is
				// enumerated, not items held by the cache.
				_rwLock.AcquireReaderLock(Lock.Timeout);
				return new SafeEnumerator<T>(base.GetEnumerator(), _rwLock);
			}
			catch (System.ApplicationException ex)
			{
				Log.LockTimeout(this.GetType() + ".GetEnumerator: AcquireReaderLock timeout", ex);
				throw;
			}
		}

		#endregion


		#region IList Members

		int IList.Add(object obj)
		{
			// The cast throws InvalidCastException for an object that is not a T.
			this.Add((T)obj);
			// Count includes the cache's items in remote mode, and the indexer maps Count - 1 to
			// the last local item, so this is the new item's visible position.
			return Count - 1;
		}

		void IList.Insert(int index, object obj)
		{
			this.Insert(index, (T)obj);
		}

		void IList.Remove(object obj)
		{
			this.Remove((T)obj);
		}

		void IList.RemoveAt(int index)
		{
			this.RemoveAt(index);
		}

		bool IList.Contains(object obj)
		{
			return this.Contains((T)obj);
		}

		void IList.Clear()
		{
			this.Clear();
		}

		// Read through IList (the 1C connector's lists) as through this[]: a server-kept collection pages its items in
		object IList.this[int index]
		{
			get { return this[index]; }
			set { this[index] = (T)value; }
		}

		public new virtual int Add(T obj)
		{
			int index;
			bool writerInUse = false;
			try
			{
				_rwLock.AcquireWriterLock(Lock.Timeout);
				writerInUse = true;

				// OnValidate's ArgumentException for null passes out through finally, which
				// releases the lock; it is not logged, since it is not an ApplicationException.
				OnValidate(obj);

				// IndexOf takes a reader lock while this thread holds the writer lock, which
				// ReaderWriterLock allows; for a new element it yields -1, the index OnInsert then
				// receives.
				index = this.IndexOf(obj);
				// OnInsert throws ArgumentException on a duplicate before anything is stored.
				OnInsert(index, obj);
				base.Add(obj);
				// This is the position in the local list only; in remote mode it leaves out the
				// cache's items, unlike IList.Add.
				index = base.Count - 1;
			}
			catch (System.ApplicationException ex)
			{
				Log.LockTimeout(this.GetType() + ".Add: AcquireWriterLock timeout", ex);
				throw;
			}
			finally
			{
				if (writerInUse)
					_rwLock.ReleaseWriterLock();
			}
			return index;
		}

		/// <summary>
		/// Inserts an element into the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which the element should be inserted.</param>
		/// <param name="obj">The element to insert.</param>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// <para>
		/// <i>index</i> is less than zero.</para>
		/// <para>-or-</para>
		/// <para>
		/// <i>index</i> is greater than <see cref="List{T}.Count"/>.</para>
		/// </exception>
		public new virtual void Insert(int index, T obj)
		{
			bool writerInUse = false;
			try
			{
				_rwLock.AcquireWriterLock(Lock.Timeout);
				writerInUse = true;

				OnValidate(obj);

				OnInsert(index, obj);
				// index addresses the local list directly; base.Insert throws
				// ArgumentOutOfRangeException outside 0 to base.Count.
				base.Insert(index, obj);
			}
			catch (System.ApplicationException ex)
			{
				Log.LockTimeout(this.GetType() + ".Add: AcquireWriterLock timeout", ex);
				throw;
			}
			finally
			{
				if (writerInUse)
					_rwLock.ReleaseWriterLock();
			}
		}

		/// <summary>
		/// Searches for the specified element and returns the index of its first occurrence within the entire collection.
		/// </summary>
		/// <param name="obj">The element to locate in the collection.</param>
		public new virtual int IndexOf(T obj)
		{
			int ret;
			bool readerInUse = false;
			try
			{
				_rwLock.AcquireReaderLock(Lock.Timeout);
				readerInUse = true;
				ret = base.IndexOf(obj);
			}
			catch (System.ApplicationException ex)
			{
				Log.LockTimeout(this.GetType() + ".IndexOf: AcquireReaderLock timeout", ex);
				throw;
			}
			finally
			{
				if (readerInUse)
					_rwLock.ReleaseReaderLock();
			}

			return ret;
		}

		public new virtual bool Contains(T obj)
		{
			bool ret;
			bool readerInUse = false;
			try
			{
				_rwLock.AcquireReaderLock(Lock.Timeout);
				readerInUse = true;
				ret = base.Contains(obj);
			}
			catch (System.ApplicationException ex)
			{
				Log.LockTimeout(this.GetType() + ".Contains: AcquireReaderLock timeout", ex);
				throw;
			}
			finally
			{
				if (readerInUse)
					_rwLock.ReleaseReaderLock();
			}
			return ret;
		}

		/// <summary>
		/// Removes the first occurrence of a specific element from the collection.
		/// </summary>
		/// <param name="obj">The element to remove.</param>
		public new virtual bool Remove(T obj)
		{
			bool ret = false;
			int index;
			bool writerInUse = false;
			try
			{
				_rwLock.AcquireWriterLock(Lock.Timeout);
				writerInUse = true;

				// base.IndexOf is used because the writer lock is already held; a missing element
				// skips both hooks and returns false.
				index = base.IndexOf(obj);
				if (index >= 0)
				{
					OnRemove(index, obj);
					ret = base.Remove(obj);
				}
			}
			catch (System.ApplicationException ex)
			{
				Log.LockTimeout(this.GetType() + ".Remove: AcquireWriterLock timeout", ex);
				throw;
			}
			finally
			{
				if (writerInUse)
					_rwLock.ReleaseWriterLock();
			}

			// OnRemoveComplete runs after the lock is released, so the hook may call back into the
			// collection.
			if (ret)
				OnRemoveComplete(index, obj);

			return ret;
		}

		/// <summary>
		/// Removes the element at the specified index of the collection.
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// <para>
		/// <i>index</i> is less than zero.</para>
		/// <para>-or-</para>
		/// <para>
		/// <i>index</i> is equal to or greater than <see cref="List{T}.Count"/>.</para>
		/// </exception>
		public new virtual void RemoveAt(int index)
		{
			T value;
			bool writerInUse = false;
			try
			{
				_rwLock.AcquireWriterLock(Lock.Timeout);
				writerInUse = true;

				// Reads through the indexer, which takes a nested reader lock and throws
				// ArgumentOutOfRangeException for a bad index before any hook runs.
				value = this[index];
				OnRemove(index, value);
				base.RemoveAt(index);
			}
			catch (System.ApplicationException ex)
			{
				Log.LockTimeout(this.GetType() + ".Remove: AcquireWriterLock timeout", ex);
				throw;
			}
			finally
			{
				if (writerInUse)
					_rwLock.ReleaseWriterLock();
			}

			OnRemoveComplete(index, value);
		}

		/// <summary>
		/// Removes all elements from the collection.
		/// </summary>
		public new virtual void Clear()
		{
			bool writerInUse = false;
			try
			{
				_rwLock.AcquireWriterLock(Lock.Timeout);
				writerInUse = true;

				// Only the local list is emptied; items reached through the cache stay visible to
				// Count and the indexer.
				base.Clear();
			}
			catch (System.ApplicationException ex)
			{
				Log.LockTimeout(this.GetType() + ".Clear: AcquireWriterLock timeout", ex);
				throw;
			}
			finally
			{
				if (writerInUse)
					_rwLock.ReleaseWriterLock();
			}

			OnClearComplete();
		}

		#endregion


		#region Properties

		/// <summary>
		/// Gets the element at the specified index.
		/// </summary>
		/// <value>The element at the specified index.</value>
		/// <param name="index">The zero-based index of the element to get.</param>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// <para>
		/// <i>index</i> is less than zero.</para>
		/// <para>-or-</para>
		/// <para>
		/// <i>index</i> is equal to or greater than <see cref="List{T}.Count"/>.</para>
		/// </exception>
		/// <returns>
		/// <para>
		/// The element at the specified index.</para>
		/// </returns>
		public new virtual T this[int index]
		{
			get
			{
				T ret;
				bool readerInUse = false;
				try
				{
					// Example: with a cache count of 100 and 3 local items, index 40 is fetched
					// from the cache and index 101 reads base[1]; in local mode the index goes
					// straight to the list.
					_rwLock.AcquireReaderLock(Lock.Timeout);
					readerInUse = true;
					// Indexes at or past the remote count refer to locally added items stored
					// after the remote block.
					if (IsRemoteProxyCollection && _cache != null && index < _cache.GetCount())
						ret = (T)_cache.RetrieveElement(index);
					else if (IsRemoteProxyCollection && _cache != null)
						ret = base[index - _cache.GetCount()];
					else
						ret = base[index];
				}
				catch (System.ApplicationException ex)
				{
					Log.LockTimeout(this.GetType() + "[index]: AcquireReaderLock timeout", ex);
					throw;
				}
				finally
				{
					if (readerInUse)
						_rwLock.ReleaseReaderLock();
				}

				return ret;
			}
			set
			{
				bool writerInUse = false;
				try
				{
					_rwLock.AcquireWriterLock(Lock.Timeout);
					writerInUse = true;
					// Writes the local list at the given index without shifting it past the cache
					// and without OnValidate or OnInsert, so null and duplicates are not rejected
					// here.
					base[index] = value;
				}
				catch (System.ApplicationException ex)
				{
					Log.LockTimeout(this.GetType() + "[index]: AcquireWriterLock timeout", ex);
					throw;
				}
				finally
				{
					if (writerInUse)
						_rwLock.ReleaseWriterLock();
				}
			}
		}
		#endregion


		/// <summary>
		/// Number of elements; subclasses that keep their elements elsewhere (a trie, an SQLite table)
		/// override GetCount.
		/// </summary>
		public new virtual int Count
		{
			get { return GetCount(); }
		}

		/// <summary>
		/// Count, IList.Add and ToArray all report through this, so an override changes what they
		/// see.
		/// </summary>
		protected virtual int GetCount()
		{
			// In remote mode the visible count is the remote total plus the local items.
			if (IsRemoteProxyCollection && _cache != null)
				return _cache.GetCount() + base.Count;
			return base.Count;
		}

		/// <summary>
		/// Adds the element unless the collection holds it already; false then.
		/// </summary>
		public bool AddSafe(T obj)
		{
			// Contains looks only at the local list and takes its own lock, separate from the one
			// Add takes.
			if (this.Contains(obj))
				return false;
			this.Add(obj);
			return true;
		}

		/// <summary>
		/// The key TryFindById looks elements up by; collections of keyed elements return it (null: no key).
		/// </summary>
		protected virtual string GetKey(T obj)
		{
			return null;
		}

		/// <summary>
		/// Walks the collection through the locked enumerator and returns the first element whose
		/// key equals id by string equality; with the base GetKey, which returns null, a null id
		/// matches the first element and any other id finds nothing.
		/// </summary>
		protected bool TryFindById(string id, out T result)
		{
			foreach (T obj in this)
			{
				if (GetKey(obj) == id)
				{
					result = obj;
					return true;
				}
			}
			result = default(T);
			return false;
		}

		public new void AddRange(IEnumerable<T> collection)
		{
			AddRangeInternal(collection);
		}

		protected virtual void AddRangeInternal(IEnumerable collection)
		{
			// Each element is added under its own writer lock, so a failing element leaves the
			// ones before it in place; the loop casts every item to T.
			foreach (T obj in collection)
				this.Add(obj);
		}

		public virtual void CopyTo(Array array, int index)
		{
			// Copies the enumerated local items from index on; Array.SetValue throws when the
			// array runs out of room.
			foreach (T obj in this)
				array.SetValue(obj, index++);
		}

		public new T[] ToArray()
		{
			T[] res = new T[Count];
			CopyTo(res, 0);
			return res;
		}

		/// <summary>
		/// The count elements from index on.
		/// </summary>
		public virtual IList<T> this[int index, int count]
		{
			get
			{
				// Example: index 10 and count 3 return the elements at 10, 11 and 12, each read
				// through this[] under its own reader lock, so in remote mode they may come from
				// the cache; a negative count makes the List constructor throw
				// ArgumentOutOfRangeException.
				List<T> res = new List<T>(count);
				for (int i = 0; i < count; i++)
					res.Add(this[i + index]);
				return res;
			}
		}

		/// <summary>
		/// Moves an item in the InnerList from currentIndex to newIndex
		/// </summary>
		public void ChangeItemIndex(int currentIndex, int newIndex)
		{
			// An out-of-range source index is ignored instead of rejected.
			if (currentIndex >= base.Count)
				return;
			// Works on the local list without the lock or any hook. Example: moving 0 to 2 in [A,
			// B, C, D] removes A, giving [B, C, D], then inserts at 2, giving [B, C, A, D];
			// newIndex counts positions after the removal, and a negative currentIndex throws
			// here.
			T currentObject = base[currentIndex];
			base.RemoveAt(currentIndex);
			// A target index past the end appends the item.
			if (newIndex < base.Count)
				base.Insert(newIndex, currentObject);
			else
				base.Add(currentObject);
		}


		#region Events
		/// <summary>
		/// Ensures that the element is valid to be added to the collection.
		/// </summary>
		/// <param name="obj">The element.</param>
		/// <exception cref="System.ArgumentException"><i>obj</i> is null.</exception>
		protected virtual void OnValidate(T obj)
		{
			// For a non-nullable value type T this comparison is always false, so only reference
			// and nullable items can be rejected.
			if (obj == null)
				throw new ArgumentException(this.GetType() + " cannot contain 'null'.");
		}

		/// <summary>
		/// This insert validation implementation ensures no duplicates are added (no-locking version).
		/// </summary>
		/// <param name="index">The index at which the element is inserted.</param>
		/// <param name="obj">The element being inserted.</param>
		/// <exception cref="System.ArgumentException">The element already exists in the list.</exception>
		protected virtual void OnInsert(int index, T obj)
		{
			// Checks only the local list, using base.Contains because the caller already holds the
			// writer lock; the index argument is not used here.
			if (base.Contains(obj))
				throw new ArgumentException(this.GetType() + " cannot contain duplicates.");
		}

		/// <summary>
		/// Hook for subclasses to perform additional processing before an item is removed from the collection.
		/// </summary>
		/// <param name="index">The index of the element to remove.</param>
		/// <param name="value">The element to remove.</param>
		protected virtual void OnRemove(int index, T value)
		{
		}

		/// <summary>
		/// Hook for subclasses to perform additional processing when an item is removed from the collection.
		/// </summary>
		/// <param name="index">The index of the collection element just removed.</param>
		/// <param name="value">The value of the collection element just removed.</param>
		protected virtual void OnRemoveComplete(int index, T value)
		{
		}

		/// <summary>
		/// Hook for subclasses to perform additional processing after an item is inserted.
		/// </summary>
		protected virtual void OnInsertComplete(int index, T value)
		{
		}

		/// <summary>
		/// Hook for subclasses to perform additional processing when the collection is cleared.
		/// </summary>
		protected virtual void OnClearComplete()
		{
		}
		#endregion
	}
}
