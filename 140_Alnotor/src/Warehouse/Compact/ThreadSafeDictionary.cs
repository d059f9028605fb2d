/*
 * Provides a dictionary and a list whose members wrap the inner collection in a ReaderWriterLock,
 * taking a reader lock to read and a writer lock to change, each with a Timeout in milliseconds. A
 * timeout surfaces as ApplicationException, which most members log through Log.LockTimeout and
 * rethrow. Enumerators are returned while a reader lock is still held, and SafeEnumerator releases
 * it only on Dispose, so a foreach frees it but hand-driven enumeration must dispose. Keys and
 * Values return ThreadSafeCollection copies made under the reader lock, each with its own lock.
 */
using System;
using System.Threading;
using System.Collections;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact
{
	
	#region thread safe dictionary

	/// <summary>
	/// Add, ContainsKey, Remove, TryGetValue, Clear, the indexer, Keys, Values, the pair-based Add
	/// and Remove and the enumerators take the lock. Count, CopyTo, Contains and IsReadOnly read
	/// the inner dictionary without it.
	/// </summary>
	public class ThreadSafeDictionary<TKey, TValue> : IDictionary<TKey, TValue>
	{
		#region reader-writer lock implementation

		/// <summary>
		/// Milliseconds each acquire waits before ReaderWriterLock throws ApplicationException; it
		/// is a public field, so a change applies to later calls.
		/// </summary>
		public int Timeout = 5000;
		private ReaderWriterLock _rwLock = new ReaderWriterLock();
	    
        /// <summary>
        /// Exposes the same lock the members use; a caller holding its writer lock can still call
        /// these members on that thread, since ReaderWriterLock lets the writing thread take either
        /// lock again.
        /// </summary>
        public ReaderWriterLock Locker
        {
            get { return _rwLock; }
        }

		#endregion

		#region Private members

	    private Dictionary<TKey, TValue> _dictInner = new Dictionary<TKey, TValue> ();
        
		#endregion

		#region Public methods
        
        public ICollection<TKey> Keys {
            get
            {
                _rwLock.AcquireReaderLock(Timeout);
                // The keys are copied into a new collection under the reader lock, so later
                // changes to the dictionary do not show in it.
                try { return new ThreadSafeCollection<TKey>(_dictInner.Keys); }
                finally { _rwLock.ReleaseReaderLock(); }
            }
        }

        public ICollection<TValue> Values
        {
            get
            {
                _rwLock.AcquireReaderLock(Timeout);
                // Values are copied the same way; the copy goes through List.AddRange, so repeated
                // values are kept despite the collection's duplicate check on Add.
                try { return new ThreadSafeCollection<TValue>(_dictInner.Values); }
                finally { _rwLock.ReleaseReaderLock(); }
            }
        }

        public TValue this[TKey key]
        {
            get
            {
                _rwLock.AcquireReaderLock(Timeout);
                // A missing key throws KeyNotFoundException; finally still releases the reader
                // lock.
                try { return _dictInner[key]; }
                finally { _rwLock.ReleaseReaderLock(); }
            }
            set
            {
                _rwLock.AcquireWriterLock(Timeout);
                // Adds the key or overwrites its value, unlike Add below, which keeps the existing
                // value.
                try { _dictInner[key] = value; }
                finally { _rwLock.ReleaseWriterLock(); }
            }
        }

        /// <summary>
        /// Adds dictionary value
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(TKey key, TValue value)
        {
            // fLock becomes true only after the lock is acquired, so finally releases only a lock
            // this call actually holds, not one that timed out.
            bool fLock = false;
            try
            {
                this._rwLock.AcquireWriterLock(this.Timeout);
                fLock = true;
                TValue currentValue;
                // An existing key leaves the stored value unchanged and returns quietly instead of
                // throwing as Dictionary.Add does.
                if (this._dictInner.TryGetValue(key, out currentValue))
                {
                    return;
                }
                this._dictInner.Add(key, value);
            }
            catch (ApplicationException Ex)
            {
                Log.LockTimeout(this.GetType().ToString() + ".Add: AcquireWriterLock timeout", Ex);
                throw;
            }
            catch (Exception Ex)
            {
                // Other exceptions, such as ArgumentNullException for a null key, are logged and
                // swallowed, so the call returns as if it succeeded.
                Log.Write(Ex);
            }
            finally
            {
                if (fLock)
                {
                    this._rwLock.ReleaseWriterLock();
                }
            }
        }

        public bool ContainsKey(TKey key)
        {
            bool Value = false;
            bool fLock = false;
            try
            {
                this._rwLock.AcquireReaderLock(this.Timeout);
                fLock = true;
                Value = this._dictInner.ContainsKey(key);
            }
            catch (ApplicationException Ex)
            {
                Log.LockTimeout(this.GetType().ToString() + ".Contains: AcquireReaderLock timeout", Ex);
                throw;
            }
            finally
            {
                if (fLock)
                {
                    this._rwLock.ReleaseReaderLock();
                }
            }
            return Value;
        }
        
        public bool Remove(TKey key)
        {
            bool Value = false;
            bool fLock = false;
            try
            {
                this._rwLock.AcquireWriterLock(this.Timeout);
                fLock = true;
                // Returns false when the key is absent.
                Value = this._dictInner.Remove(key);
            }
            catch (ApplicationException Ex)
            {
                Log.LockTimeout(this.GetType().ToString() + ".Add: AcquireWriterLock timeout", Ex);
                throw;
            }
            finally
            {
                if (fLock)
                {
                    this._rwLock.ReleaseWriterLock();
                }
            }
            return Value;
        }
        
        public bool TryGetValue(TKey key, out TValue value)
        {
            bool Value = false;
            bool fLock = false;
            try
            {
                this._rwLock.AcquireReaderLock(this.Timeout);
                fLock = true;
                Value = this._dictInner.TryGetValue(key, out value);
            }
            catch (ApplicationException Ex)
            {
                // A timeout is logged and reported as a missing key: value is set to default and
                // false is returned, so callers cannot tell the two cases apart.
                Log.LockTimeout(this.GetType().ToString() + ".Contains: AcquireReaderLock timeout", Ex);
                value = default(TValue);
                return false;
            }
            finally
            {
                if (fLock)
                {
                    this._rwLock.ReleaseReaderLock();
                }
            }
            return Value;
        }
        
	    public int Count
        {
	        get
	        {
	            return this._dictInner.Count;
	        }
	    }

        public bool IsReadOnly
        {
            get
            {
                return ((ICollection<KeyValuePair<TKey, TValue>>)this._dictInner).IsReadOnly;
            }
        }

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            _rwLock.AcquireWriterLock(Timeout);
            // Goes through ICollection.Add, which throws ArgumentException on a duplicate key,
            // unlike Add(key, value); the lock is acquired outside try, so a timeout propagates
            // without being logged.
            try { ((ICollection<KeyValuePair<TKey, TValue>>)this._dictInner).Add(item); }
            finally { _rwLock.ReleaseWriterLock(); }
        }

        public void Clear()
        {
            bool fLock = false;
            try
            {
                this._rwLock.AcquireWriterLock(this.Timeout);
                fLock = true;
                ((ICollection<KeyValuePair<TKey, TValue>>)this._dictInner).Clear();
            }
            catch (ApplicationException Ex)
            {
                Log.LockTimeout(this.GetType().ToString() + ".Add: AcquireWriterLock timeout", Ex);
                throw;
            }
            finally
            {
                if (fLock)
                {
                    this._rwLock.ReleaseWriterLock();
                }
            }
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return ((ICollection<KeyValuePair<TKey, TValue>>)this._dictInner).Contains(item);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<TKey, TValue>>)this._dictInner).CopyTo(array, arrayIndex);
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            _rwLock.AcquireWriterLock(Timeout);
            // Removes the entry only when both the key and the value match.
            try { return ((ICollection<KeyValuePair<TKey, TValue>>)this._dictInner).Remove(item); }
            finally { _rwLock.ReleaseWriterLock(); }
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            try
            {
                this._rwLock.AcquireReaderLock(this.Timeout);
                // The reader lock acquired above is not released here; it passes to the
                // SafeEnumerator, which releases it in Dispose. Until then writers on other
                // threads wait and time out, and a write on this thread waits on its own reader
                // lock until Timeout.
                return new SafeEnumerator<KeyValuePair<TKey, TValue>>(((IEnumerable<KeyValuePair<TKey, TValue>>)this._dictInner).GetEnumerator(), this._rwLock);
            }
            catch (ApplicationException Ex)
            {
                Log.LockTimeout(this.GetType().ToString() + ".GetEnumerator: AcquireReaderLock timeout", Ex);
                throw;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            try
            {
                this._rwLock.AcquireReaderLock(this.Timeout);
                // Works like the generic version; the boxed Dictionary enumerator yields each
                // KeyValuePair as object.
                return new SafeEnumerator(this._dictInner.GetEnumerator(), this._rwLock);
            }
            catch (ApplicationException Ex)
            {
                Log.LockTimeout(this.GetType().ToString() + ".GetEnumerator: AcquireReaderLock timeout", Ex);
                throw;
            }
        }
        
		#endregion
	}

	#endregion thread safe dictionary

	#region safe enumerator classes

	/// <summary>
	/// Adds a typed Current by casting the base object value to T.
	/// </summary>
	public class SafeEnumerator<T> : SafeEnumerator, IEnumerator<T>
	{
		
		public SafeEnumerator(IEnumerator inner, ReaderWriterLock rwl)
            : base(inner, rwl)
		{
		}

		#region IEnumerator<T> Members


		public new T Current
		{
            get { return (T)base.Current; }
		}

		#endregion
	}

	/// <summary>
	/// Holds a reader lock taken by its creator and releases it in Dispose; ReaderWriterLock locks
	/// belong to the acquiring thread, so Dispose must run on the thread that created the
	/// enumerator. MoveNext, Current and Reset forward to the inner enumerator.
	/// </summary>
	public class SafeEnumerator : IEnumerator, IDisposable
	{
        private IEnumerator _inner;
        private ReaderWriterLock _rwl;

		public SafeEnumerator(IEnumerator inner, ReaderWriterLock rwl)
		{
			this._inner = inner;
			this._rwl = rwl;
		}

		#region IEnumerator Members

		public object Current
		{
			get { return this._inner.Current; }
		}

        public void Dispose ()
		{
			//Release the ReaderLock
			this._rwl.ReleaseReaderLock();
		}

		public bool MoveNext()
		{
			return this._inner.MoveNext();
		}

		public void Reset()
		{
			this._inner.Reset();
		}

		#endregion
	}

	#endregion safe enumerator class


	#region ThreadSafe collection

	/// <summary>
	/// A List whose hiding members take a per-instance reader or writer lock; Add and Insert reject
	/// null and duplicate items through the OnValidate and OnInsert hooks, and the explicit IList
	/// members route to these locked methods.
	/// </summary>
	public class ThreadSafeCollection<T> : List<T>, IList
	{
		#region Reader-writer implementation
		
        public int Timeout = 5000;
		private ReaderWriterLock _rwLock = new ReaderWriterLock();

        public ReaderWriterLock Locker
        {
            get { return _rwLock; }
        }

		#endregion
        
        public ThreadSafeCollection()
        {}

        public ThreadSafeCollection(ICollection<T> collection)
        {
            bool lockFlag = false;
            try
            {
                _rwLock.AcquireWriterLock(Timeout);
                lockFlag = true;
                // AddRange is List's own method and skips the null and duplicate checks in Add, so
                // the copy keeps whatever the source holds.
                AddRange(collection);

            }
            catch (ApplicationException Ex)
            {
                Alnotor.Log.LockTimeout(this.GetType().ToString() + ".Add: AcquireWriterLock timeout", Ex);
                throw;
            }
            finally
            {
                if (lockFlag)
                {
                    _rwLock.ReleaseWriterLock();
                }
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // Routes non-generic enumeration to the locked SafeEnumerator below.
            return this.GetEnumerator();
        }
		
		public new IEnumerator GetEnumerator()
		{
			try 
			{
                this._rwLock.AcquireReaderLock(Timeout);
                return new SafeEnumerator(base.GetEnumerator(), this._rwLock);
			} 
			catch (ApplicationException Ex) 
			{
                Alnotor.Log.LockTimeout(this.GetType().ToString() + ".GetEnumerator: AcquireReaderLock timeout", Ex);
				throw;
			}
		}

		int IList.Add (object obj)
		{
			Add((T)obj);
			// Count minus one is the position where Add appended the item.
			return this.Count -1;
		}

		/// <summary>
		/// Each explicit IList member casts to T, so an object of another type throws
		/// InvalidCastException.
		/// </summary>
		void IList.Insert (int index, object obj) 
		{ 
			Insert(index, (T)obj);
		} 

		void IList.Remove (object obj) 
		{ 
			Remove((T)obj);
		}

		void IList.Clear () 
		{ 
			Clear();
		} 

		public void Add (T obj) 
		{ 
			int index;
			bool fLock = false;

			try
			{
                this._rwLock.AcquireWriterLock (this.Timeout);
				fLock = true;
				// The checks run in this order: null is rejected, the index is looked up,
				// duplicates are rejected, and then the item is appended. An ArgumentException
				// from a hook is not caught here, but finally still releases the lock.
				this.OnValidate (obj);
				// IndexOf takes a reader lock while this thread holds the writer lock, which
				// ReaderWriterLock allows; the index only feeds the OnInsert hook.
				index = this.IndexOf (obj);
				this.OnInsert (index, obj);
				base.Add (obj);

			}
			catch (ApplicationException Ex)
			{
                Alnotor.Log.LockTimeout(this.GetType().ToString() + ".Add: AcquireWriterLock timeout", Ex);
				throw;
			}
			finally
			{
				if (fLock)
				{
                    this._rwLock.ReleaseWriterLock();
				}
			}

		}

		public void Insert (int index, T obj)
		{
			bool fLock = false;

			try
			{
                this._rwLock.AcquireWriterLock (this.Timeout);
				fLock = true;
				this.OnValidate (obj);
				this.OnInsert (index, obj);
				// An out-of-range index throws from List.Insert only after both checks pass.
				base.Insert (index, obj);
			}
			catch (ApplicationException Ex)
			{
                Alnotor.Log.LockTimeout(this.GetType().ToString() + ".Add: AcquireWriterLock timeout", Ex);
				throw;
			}
			finally
			{
				if (fLock)
				{
                    this._rwLock.ReleaseWriterLock();
				}
			}
		}

		public int IndexOf (T obj)
		{
			int index;
			bool fLock = false;
			try
			{
                this._rwLock.AcquireReaderLock (this.Timeout);
				fLock = true;
				index = base.IndexOf (obj);
			}
			catch (ApplicationException Ex)
			{
                Alnotor.Log.LockTimeout(this.GetType().ToString() + ".IndexOf: AcquireReaderLock timeout", Ex);
				throw;
			}
			finally
			{
				if (fLock)
				{
                    this._rwLock.ReleaseReaderLock();
				}
			}
			return index;
		}

		public bool Contains (T obj)
		{
			bool Value;
			bool fLock = false;
			try
			{
                this._rwLock.AcquireReaderLock (this.Timeout);
				fLock = true;
				Value = base.Contains (obj);
			}
			catch (ApplicationException Ex)
			{
                Alnotor.Log.LockTimeout(this.GetType().ToString() + ".Contains: AcquireReaderLock timeout", Ex);
				throw;
			}
			finally
			{
				if (fLock)
				{
                    this._rwLock.ReleaseReaderLock();
				}
			}
			return Value;
		}

		public bool Remove (T obj)
		{
			int index;
			bool Value = false;
			bool fLock = false;

			try
			{
                this._rwLock.AcquireWriterLock (this.Timeout);
				fLock = true;
				// The index is looked up under the writer lock and passed to OnRemove before
				// removal, and to OnRemoveComplete after the lock is released; the second hook
				// runs only if an item was removed.
				index = base.IndexOf (obj);
				if (index >= 0)
				{
					this.OnRemove (index, obj);
					// base.Remove drops the first match, the same item the index points to.
					Value = base.Remove (obj);
				}
			}
			catch (ApplicationException Ex)
			{
                Alnotor.Log.LockTimeout(this.GetType().ToString() + ".Remove: AcquireWriterLock timeout", Ex);
				throw;
			}
			finally
			{
				if (fLock)
				{
                    this._rwLock.ReleaseWriterLock();
				}
			}
			if (Value)
				this.OnRemoveComplete (index, obj);
			return Value;
		}

		public new void Clear () 
		{
			bool fLock = false;

			try
			{
                this._rwLock.AcquireWriterLock (this.Timeout);
				fLock = true;
				base.Clear ();
			}
			catch (ApplicationException Ex)
			{
                Alnotor.Log.LockTimeout(this.GetType().ToString() + ".Clear: AcquireWriterLock timeout", Ex);
				throw;
			}
			finally
			{
				if (fLock)
				{
                    this._rwLock.ReleaseWriterLock();
				}
			}
			// OnClearComplete runs after the writer lock is released.
			this.OnClearComplete ();
		}

		public T this[int index]
		{
			get
			{
				T value;
				bool fLock = false;
				try
				{
                    this._rwLock.AcquireReaderLock(this.Timeout);
					fLock = true;
					// An out-of-range index throws ArgumentOutOfRangeException; finally still
					// releases the reader lock.
					value = base[index];
				}
				catch (ApplicationException Ex)
				{
                    Alnotor.Log.LockTimeout(this.GetType().ToString() + "[index]: AcquireReaderLock timeout", Ex);
					throw;
				}
				finally
				{
					if (fLock)
					{
                        this._rwLock.ReleaseReaderLock();
					}
				}
				return value;
			}
		}

		#region protected methods

		protected virtual void OnValidate (T obj)
		{
			// For a value-type T this comparison is false, so only null references are rejected.
			if (obj == null)
			{
                throw new ArgumentException(this.GetType().ToString() + " cannot contain 'null'.");
			}
		}

		protected virtual void OnInsert (int index, T obj)
		{
            // Uses base.Contains, which does not lock, under the writer lock the caller already
            // holds; the index is ignored here.
            if (base.Contains(obj))
            {
                throw new ArgumentException(this.GetType().ToString() + " cannot contain duplicates.");
            }
		}

		/// <summary>
		/// These are empty hooks that run during Remove and after Remove and Clear, for subclasses
		/// to override.
		/// </summary>
		protected virtual void OnRemove (int index, T value)
		{
		}

		protected virtual void OnRemoveComplete (int index, T value)
		{ 

		}

		protected virtual void OnClearComplete ()
		{	
		}

		#endregion

	}

	#endregion


}
