/*
 * Wraps PartialCollection, the list stored in fixed-size partitions, with one per-instance
 * ReaderWriterLock. Reads take the reader lock and changes take the writer lock, each waiting
 * ThreadSafeLock.Timeout milliseconds and logging and rethrowing the ApplicationException a
 * timeout raises. Protected hooks let subclasses act around changes: OnValidate, OnInsert and
 * OnRemove run under the writer lock before the change, while OnRemoveComplete and OnClearComplete
 * run after the lock is released. Several non-generic IList members cast object to T and forward
 * to the locked members.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Collections;

namespace Alnotor.Collections
{
	/// <summary>
	/// ThreadSafe IList - Похож на List, но кладет данные по спискам. Это позволяет экономить место ввиду 
	/// увеличения коллекции по частям.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class ThreadSafePartialCollection<T> : PartialCollection<T>, System.Collections.IList
	{
		/// <summary>
		/// Таймаут при блокировке ресурсов
		/// </summary>
		public int Timeout
		{
			// Read from the static ThreadSafeLock.Timeout on every acquire, so changing it affects
			// all instances.
			get { return ThreadSafeLock.Timeout; }
		}

		public System.Threading.ReaderWriterLock Locker
		{
			get { return _rwLock; }
		}
		#region Constructor

		public ThreadSafePartialCollection() : base()
		{ }

		public ThreadSafePartialCollection(int nMaxCapacity)
			: base(nMaxCapacity)
		{ }

		/// <summary>
		/// Chains to the base parameterless constructor, so partitions get the default capacity of
		/// 10000. It fills through AddRange, which skips the OnValidate and OnInsert hooks.
		/// </summary>
		public ThreadSafePartialCollection(ICollection<T> collection)
		{
			this.AddRange(collection);
		}
		#endregion

		public new IEnumerator GetEnumerator()
		{
			try
			{
				_rwLock.AcquireReaderLock(Timeout);
				// The reader lock stays held after return until the SafeEnumerator is disposed.
				// The inner enumerator reads through PartialCollection's own indexer and Count,
				// which take no lock.
				return new SafeEnumerator(base.GetEnumerator(), _rwLock);
			}
			catch (ApplicationException ex)
			{
				Log.LockTimeout(GetType() + ".GetEnumerator: AcquireReaderLock timeout", ex);
				throw;
			}
		}

		#region Члены IList

		int System.Collections.IList.Add(object obj)
		{
			// The writer lock is held across Add and the Count read, and Add re-enters it, which
			// ReaderWriterLock allows the writing thread. Add fills partitions in order, so the
			// new item is last: with capacity 3 and 7 items it goes to partition 2, slot 1, and
			// the result is 8 - 1 = 7.
			_rwLock.AcquireWriterLock(Timeout);
			try
			{
				this.Add((T)obj);
				return base.Count - 1;
			}
			finally
			{
				_rwLock.ReleaseWriterLock();
			}
		}

		void System.Collections.IList.Insert(int index, object obj)
		{
			this.Insert(index, (T)obj);
		}

		void System.Collections.IList.Remove(object obj)
		{
			this.Remove((T)obj);
		}

		void System.Collections.IList.RemoveAt(int index)
		{
			RemoveAt(index);
		}

		bool System.Collections.IList.Contains(object obj)
		{
			return this.Contains((T)obj);
		}

		void System.Collections.IList.Clear()
		{
			this.Clear();
		}

		int System.Collections.IList.IndexOf(object value)
		{
			throw new NotImplementedException();
		}

		bool System.Collections.IList.IsFixedSize
		{
			get { throw new NotImplementedException(); }
		}

		object System.Collections.IList.this[int index]
		{
			get { return this[index]; }
			set { throw new NotImplementedException(); }
		}

		void System.Collections.ICollection.CopyTo(System.Array array, int index)
		{
			throw new NotImplementedException();
		}

		bool System.Collections.ICollection.IsSynchronized
		{
			get { throw new NotImplementedException(); }
		}

		object System.Collections.ICollection.SyncRoot
		{
			get { throw new NotImplementedException(); }
		}
		#endregion

		public new void Add(T obj)
		{
			bool bLocked = false;
			try
			{
				_rwLock.AcquireWriterLock(Timeout);
				bLocked = true;
				// OnValidate runs before anything is stored, so an override that throws rejects
				// the item, and the finally still releases the lock.
				OnValidate(obj);
				// The locked Count re-enters as a reader inside the held writer lock; its value is
				// the index the new item will take.
				int nIndex = this.Count;
				OnInsert(nIndex, obj);
				base.Add(obj);
			}
			catch (ApplicationException ex)
			{
				Log.LockTimeout(GetType() + ".Add: AcquireWriterLock timeout", ex);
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
				// Adds through base.Add, so the hooks are not called for these items. The whole
				// range goes in under one writer lock.
				foreach (T obj in collection)
				{
					base.Add(obj);
				}
			}
			catch (ApplicationException ex)
			{
				Log.LockTimeout(GetType() + ".AddRange: AcquireWriterLock timeout", ex);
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
			catch (ApplicationException ex)
			{
				Log.LockTimeout(GetType() + ".Add: AcquireWriterLock timeout", ex);
				// On lock timeout the exception is passed on to the caller.
				throw;
			}
			finally
			{
				if (bLocked)
					_rwLock.ReleaseWriterLock();
			}
		}

		public new int Count
		{
			get
			{
				bool bLocked = false;
				try
				{
					_rwLock.AcquireReaderLock(Timeout);
					bLocked = true;
					// Summing partition sizes under the reader lock keeps a locked writer from
					// changing the total mid-sum.
					return base.Count;
				}
				catch (ApplicationException ex)
				{
					Log.LockTimeout(GetType() + ".IndexOf: AcquireReaderLock timeout", ex);
					throw;
				}
				finally
				{
					if (bLocked)
						_rwLock.ReleaseReaderLock();
				}
			}
		}

		public new int IndexOf(T obj)
		{
			bool bLocked = false;
			try
			{
				_rwLock.AcquireReaderLock(Timeout);
				bLocked = true;
				return base.IndexOf(obj);
			}
			catch (ApplicationException ex)
			{
				Log.LockTimeout(GetType() + ".IndexOf: AcquireReaderLock timeout", ex);
				throw;
			}
			finally
			{
				if (bLocked)
					_rwLock.ReleaseReaderLock();
			}
		}

		public new bool Contains(T obj)
		{
			bool bLocked = false;
			try
			{
				_rwLock.AcquireReaderLock(Timeout);
				bLocked = true;
				return base.Contains(obj);
			}
			catch (ApplicationException ex)
			{
				Log.LockTimeout(GetType() + ".Contains: AcquireReaderLock timeout", ex);
				throw;
			}
			finally
			{
				if (bLocked)
					_rwLock.ReleaseReaderLock();
			}
		}

		public new bool Remove(T obj)
		{
			int index;
			bool bSuccess = false;
			bool bLocked = false;
			try
			{
				_rwLock.AcquireWriterLock(Timeout);
				bLocked = true;
				index = base.IndexOf(obj);
				if (index >= 0)
				{
					OnRemove(index, obj);
					bSuccess = base.Remove(obj);
				}
			}
			catch (ApplicationException ex)
			{
				Log.LockTimeout(GetType() + ".Remove: AcquireWriterLock timeout", ex);
				throw;
			}
			finally
			{
				if (bLocked)
					_rwLock.ReleaseWriterLock();
			}
			// Called only on success and after the writer lock is released, so other threads may
			// already have changed the collection.
			if (bSuccess) OnRemoveComplete(index, obj);
			return bSuccess;
		}

		public new void RemoveAt(int index)
		{
			T obj;
			bool bLocked = false;
			try
			{
				_rwLock.AcquireWriterLock(Timeout);
				bLocked = true;
				obj = this[index];
				OnRemove(index, obj);
				base.RemoveAt(index);
			}
			catch (ApplicationException ex)
			{
				Log.LockTimeout(GetType() + ".Remove: AcquireWriterLock timeout", ex);
				throw;
			}
			finally
			{
				if (bLocked)
					_rwLock.ReleaseWriterLock();
			}
			OnRemoveComplete(index, obj);
		}

		public new void Clear()
		{
			bool bLocked = false;
			try
			{
				_rwLock.AcquireWriterLock(Timeout);
				bLocked = true;
				base.Clear();
			}
			catch (ApplicationException ex)
			{
				Log.LockTimeout(GetType() + ".Clear: AcquireWriterLock timeout", ex);
				throw;
			}
			finally
			{
				if (bLocked)
					_rwLock.ReleaseWriterLock();
			}
			// Also runs outside the lock, and only if Clear raised nothing.
			OnClearComplete();
		}

		public new T this[int index]
		{
			get
			{
				bool bLocked = false;
				try
				{
					_rwLock.AcquireReaderLock(Timeout);
					bLocked = true;
					// With a partition capacity of 3, index 7 maps to partition 7 / 3 = 2 and slot
					// 7 % 3 = 1. An index past the end raises ArgumentOutOfRangeException from the
					// inner List after the finally releases the lock.
					return base[index];
				}
				catch (ApplicationException ex)
				{
					Log.LockTimeout(GetType() + "[index]: AcquireReaderLock timeout", ex);
					throw;
				}
				finally
				{
					if (bLocked)
						_rwLock.ReleaseReaderLock();
				}
			}
		}

		#region CollectionEvents

		protected virtual void OnValidate(T obj)
		{
		}

		/// <summary>
		/// Подготавливаем к добавлению
		/// </summary>
		protected virtual void OnInsert(int index, T obj)
		{
		}

		/// <summary>
		/// Подготавливаем к удалению объекта
		/// </summary>
		protected virtual void OnRemove(int index, T value)
		{
		}

		/// <summary>
		/// Выполняем после удаления
		/// </summary>
		protected virtual void OnRemoveComplete(int index, T value)
		{
		}

		/// <summary>
		/// Выполняем после очистки
		/// </summary>
		protected virtual void OnClearComplete()
		{
		}

		#endregion

		/// <summary>
		/// Adds one to the locked IndexOf result, so -1 for a missing item becomes 0.
		/// </summary>
		public new int Index(T value)
		{
			return this.IndexOf(value) + 1;
		}

		/// <summary>
		/// The base members take no lock, and the members here hide rather than override them, so
		/// calls through a PartialCollection&lt;T&gt; or IList&lt;T&gt; reference bypass this lock.
		/// </summary>
		private ReaderWriterLock _rwLock = new ReaderWriterLock();
	}
}
