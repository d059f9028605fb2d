/*
 * Provides a List<T> guarded by a ReaderWriterLock: reads take the reader lock and changes take
 * the writer lock, each waiting up to the shared timeout in ThreadSafeLock. On a timeout they log
 * and rethrow the lock's ApplicationException. Validation and pre-change hooks run while the
 * writer lock is held, and completion hooks run after it is released. Enumeration keeps the reader
 * lock until the returned enumerator is disposed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace Alnotor
{
	#region ThreadSafeLock class
	public class ThreadSafeLock
	{
		/// <summary>
		/// Milliseconds to wait for a lock, shared by every ThreadSafeCollection; it is read at
		/// each acquisition, so a change applies to later calls.
		/// </summary>
		public static int Timeout = 5000;
	}
	#endregion

	#region ThreadSafeCollection
	/// <summary>
	/// Members hide List&lt;T&gt;'s with new, so the locking and hooks apply only to calls made
	/// through this type or through the six IList members it implements, not through a
	/// List&lt;T&gt; reference.
	/// </summary>
	public class ThreadSafeCollection<T> : System.Collections.Generic.List<T>, IList
	{
		public int Timeout
		{
			get { return ThreadSafeLock.Timeout; }
		}

		#region members
		private ReaderWriterLock _rwLock = new ReaderWriterLock();

		public ReaderWriterLock Locker
		{ get { return _rwLock; } }
		#endregion

		#region ctor
		public ThreadSafeCollection()
		{ }

		/// <summary>
		/// Goes through the locked AddRange, so no OnValidate or OnInsert hook runs for the initial
		/// items.
		/// </summary>
		public ThreadSafeCollection(ICollection<T> collection)
		{
			AddRange(collection);
		}
		#endregion

		#region Enumerator
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// The reader lock taken here is held until the SafeEnumerator is disposed, which foreach
		/// does for you; until then writers wait, and a writer on this same thread times out.
		/// </summary>
		public new IEnumerator GetEnumerator()
		{
			try
			{
				_rwLock.AcquireReaderLock(Timeout);
				return new SafeEnumerator(base.GetEnumerator(), _rwLock);
			}
			catch (ApplicationException exception)
			{
				Log.LockTimeout("" + this.GetType() + ".GetEnumerator: AcquireReaderLock timeout", exception);
				throw;
			}
		}
		#endregion

		#region overriden methods
		int IList.Add(object obj)
		{
			Add((T) obj);

			return Count-1;
		}

		void IList.Insert(int index, object obj)
		{
			Insert(index, (T) obj);
		}

		void IList.Remove(object obj)
		{
			Remove((T) obj);
		}

		void IList.RemoveAt(int index)
		{
			RemoveAt(index);
		}

		bool IList.Contains(object obj)
		{
			return Contains((T) obj);
		}

		void IList.Clear()
		{
			Clear();
		}

		public new void Add(T obj)
		{
			bool bLocked = false;

			try
			{
				_rwLock.AcquireWriterLock(Timeout);
				bLocked = true;

				OnValidate(obj);

				// This is the index the item is about to take: with three items already in the
				// list, OnInsert receives 3.
				int index = Count;

				OnInsert(index, obj);

				base.Add(obj);
			}
			catch (ApplicationException exception)
			{
				Log.LockTimeout("" + this.GetType() + ".Add: AcquireWriterLock timeout", exception);
				throw;
			}
			finally
			{
				if (bLocked)
					_rwLock.ReleaseWriterLock();
			}
		}

		public new void AddRange(IEnumerable<T> collection)
		{
			bool bLocked = false;

			try
			{
				_rwLock.AcquireWriterLock(Timeout);
				bLocked = true;

				// Calls no hooks, unlike Add.
				base.AddRange(collection);
			}
			catch (ApplicationException exception)
			{
				Log.LockTimeout("" + this.GetType() + ".AddRange: AcquireWriterLock timeout", exception);
				throw;
			}
			finally
			{
				if (bLocked)
					_rwLock.ReleaseWriterLock();
			}
		}

		public new void Insert(int index, T obj)
		{
			bool bLocked = false;

			try
			{
				_rwLock.AcquireWriterLock(Timeout);
				bLocked = true;

				OnValidate(obj);

				OnInsert(index, obj);

				base.Insert(index, obj);
			}
			catch (ApplicationException exception)
			{
				Log.LockTimeout("" + this.GetType() + ".Add: AcquireWriterLock timeout", exception);
				throw;
			}
			finally
			{
				if (bLocked)
					_rwLock.ReleaseWriterLock();
			}
		}

		public new int IndexOf(T obj)
		{
			int nRet;
			bool bLocked = false;

			try
			{
				_rwLock.AcquireReaderLock(Timeout);
				bLocked = true;

				nRet = base.IndexOf(obj);
			}
			catch (ApplicationException exception)
			{
				Log.LockTimeout("" + this.GetType() + ".IndexOf: AcquireReaderLock timeout", exception);
				throw;
			}
			finally
			{
				if (bLocked)
					_rwLock.ReleaseReaderLock();
			}
		
			return nRet;
		}

		public new bool Contains(T obj)
		{
			bool bRet;
			bool bLocked = false;

			try
			{
				_rwLock.AcquireReaderLock(Timeout);
				bLocked = true;

				bRet = base.Contains(obj);
			}
			catch (ApplicationException exception)
			{
				Log.LockTimeout("" + this.GetType() + ".Contains: AcquireReaderLock timeout", exception);
				throw;
			}
			finally
			{
				if (bLocked)
					_rwLock.ReleaseReaderLock();
			}
		
			return bRet;
		}

		public new bool Remove(T obj)
		{
			int nIndex;
			bool bRet = false;
			bool bLocked = false;

			try
			{
				_rwLock.AcquireWriterLock(Timeout);
				bLocked = true;

				// The position is found first so OnRemove can receive it; base.Remove then removes
				// that same first match.
				nIndex = base.IndexOf(obj);

				if (nIndex >= 0)
				{
					OnRemove(nIndex, obj);

					bRet = base.Remove(obj);
				}
			}
			catch (ApplicationException exception)
			{
				Log.LockTimeout("" + this.GetType() + ".Remove: AcquireWriterLock timeout", exception);
				throw;
			}
			finally
			{
				if (bLocked)
					_rwLock.ReleaseWriterLock();
			}

			// The completion hook runs after the lock is released, and only when an item was
			// removed.
			if (bRet)
				OnRemoveComplete(nIndex, obj);

			return bRet;
		}

		public new void RemoveAt(int index)
		{
			bool bLocked = false;
			T value;

			try
			{
				_rwLock.AcquireWriterLock(Timeout);
				bLocked = true;

				// The indexer takes a reader lock, which ReaderWriterLock grants because this
				// thread holds the writer lock. An out-of-range index throws here, before any hook
				// runs.
				value = this[index];

				OnRemove(index, value);

				base.RemoveAt(index);
			}
			catch (ApplicationException exception)
			{
				Log.LockTimeout("" + this.GetType() + ".Remove: AcquireWriterLock timeout", exception);
				throw;
			}
			finally
			{
				if (bLocked)
					_rwLock.ReleaseWriterLock();
			}

			OnRemoveComplete(index, value);
		}

		public new void Clear()
		{
			bool bLocked = false;

			try
			{
				_rwLock.AcquireWriterLock(Timeout);
				bLocked = true;

				// Clearing raises no OnRemove for each item, only OnClearComplete afterwards.
				base.Clear();
			}
			catch (ApplicationException exception)
			{
				Log.LockTimeout("" + this.GetType() + ".Clear: AcquireWriterLock timeout", exception);
				throw;
			}
			finally
			{
				if (bLocked)
					_rwLock.ReleaseWriterLock();
			}

			OnClearComplete();
		}
		#endregion

		#region properties
		public new T this[int index]
		{
			get
			{
				T value;
				bool bLocked = false;

				try
				{
					_rwLock.AcquireReaderLock(Timeout);
					bLocked = true;

					value = base[index];
				}
				catch (ApplicationException exception)
				{
					Log.LockTimeout("" + this.GetType() + "[index]: AcquireReaderLock timeout", exception);
					throw;
				}
				finally
				{
					if (bLocked)
						_rwLock.ReleaseReaderLock();
				}
	
				return value;
			}
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// The default hooks do nothing. An exception from OnValidate or OnInsert stops the change,
		/// and finally still releases the writer lock.
		/// </summary>
		protected virtual void OnValidate(T obj)
		{ }
		protected virtual void OnInsert(int index, T obj)
		{ }
		protected virtual void OnRemove(int index, T value)
		{ }
		protected virtual void OnRemoveComplete(int index, T value)
		{ }
		protected virtual void OnClearComplete()
		{ }
		#endregion
	}
	#endregion
}
