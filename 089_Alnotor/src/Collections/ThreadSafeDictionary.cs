/*
 * Guards a generic Dictionary with one per-instance ReaderWriterLock. Lookups take the shared
 * reader lock, changes take the exclusive writer lock, and each acquire waits at most Timeout
 * milliseconds. A timeout raises ApplicationException, which most members log through
 * Log.LockTimeout and rethrow. The enumerators keep the reader lock after returning and hand it to
 * a SafeEnumerator, which releases it in Dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace Alnotor.Collections
{
	/// <summary>
	/// Wraps Dictionary, utilizes own ReaderWriterLock
	/// </summary>
	/// <typeparam name="TKey"></typeparam>
	/// <typeparam name="TValue"></typeparam>
	public class ThreadSafeDictionary<TKey, TValue> : IDictionary<TKey, TValue>
	{
		/// <summary>
		/// Таймаут ожидания при блокировке
		/// </summary>
		public int Timeout = 5000;

		/// <summary>
		/// This is the same lock the members use. A thread holding its writer lock can still call
		/// every member, because ReaderWriterLock lets the writing thread take either lock again.
		/// </summary>
		public ReaderWriterLock Locker
		{
			get { return _rwLock; }
		}
		/// <summary>
		/// The lock belongs to each instance, so two dictionaries never block each other.
		/// </summary>
		private ReaderWriterLock _rwLock = new ReaderWriterLock();

		#region Члены IDictionary<TKey, TValue>

		public ICollection<TKey> Keys
		{
			get {
				// The acquire sits outside the try, so a timeout propagates without reaching the
				// finally. The lock covers only building the wrapper.
				_rwLock.AcquireReaderLock(Timeout);
				try { return new ThreadSafeCollection<TKey>(_dictInner.Keys); }
				finally { _rwLock.ReleaseReaderLock(); }
			}
		}

		public ICollection<TValue> Values
		{
			get {
				_rwLock.AcquireReaderLock(Timeout);
				try { return new ThreadSafeCollection<TValue>(_dictInner.Values); }
				finally { _rwLock.ReleaseReaderLock(); }
			}
		}

		public TValue this[TKey key]
		{
			get
			{
				_rwLock.AcquireReaderLock(Timeout);
				try { return _dictInner[key]; }
				finally { _rwLock.ReleaseReaderLock(); }
			}
			set
			{
				// Set only once the acquire succeeds. A timeout inside the try still runs the
				// finally, and ReleaseWriterLock on a lock this thread does not hold throws.
				bool bLocked = false;
				try
				{
					_rwLock.AcquireWriterLock(Timeout);
					bLocked = true;
					_dictInner[key] = value;
				}
				catch (ApplicationException ex)
				{
					Log.LockTimeout(GetType() + ".this[]: AcquireWriterLock timeout", ex);
					throw;
				}
				finally
				{
					if (bLocked)
						_rwLock.ReleaseWriterLock();
				}
			}
		}

		/// <summary>
		/// Unlike Dictionary.Add, a duplicate key raises nothing: the old value stays.
		/// </summary>
		public void Add(TKey key, TValue value)
		{
			bool bLocked = false;
			try
			{
				_rwLock.AcquireWriterLock(Timeout);
				bLocked = true;
				TValue valTmp;
				if (!_dictInner.TryGetValue(key, out valTmp)) // добавляем только отсутствующий ключ
					_dictInner.Add(key, value);
			}
			catch (ApplicationException ex)
			{
				Log.LockTimeout(GetType() + ".Add: AcquireWriterLock timeout", ex);
				throw;
			}
			catch (Exception ex)
			{
				// Any other failure, such as the ArgumentNullException for a null key, is logged
				// and not rethrown.
				Log.Write(ex);
			}
			finally
			{
				if (bLocked)
					_rwLock.ReleaseWriterLock();
			}
		}

		public bool ContainsKey(TKey key)
		{
			bool bResult = false;
			bool bLocked = false;
			try
			{
				_rwLock.AcquireReaderLock(Timeout);
				bLocked = true;
				bResult = _dictInner.ContainsKey(key);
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
			return bResult;
		}

		public bool Remove(TKey key)
		{
			bool bResult = false;
			bool bLocked = false;
			try
			{
				_rwLock.AcquireWriterLock(Timeout);
				bLocked = true;
				bResult = _dictInner.Remove(key);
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
			return bResult;
		}

		public bool TryGetValue(TKey key, out TValue value)
		{
			bool bResult = false;
			bool bLocked = false;
			try
			{
				_rwLock.AcquireReaderLock(Timeout);
				bLocked = true;
				bResult = _dictInner.TryGetValue(key, out value);
			}
			catch (ApplicationException ex)
			{
				// Here a timeout is logged and swallowed: the call returns false with the default
				// value, the same result as a missing key.
				Log.LockTimeout(GetType() + ".Contains: AcquireReaderLock timeout", ex);
				value = default(TValue);
			}
			finally
			{
				if (bLocked)
					_rwLock.ReleaseReaderLock();
			}
			return bResult;
		}
		#endregion

		/// <summary>
		/// Reads the count without the lock, as Contains and CopyTo below also do.
		/// </summary>
		public int Count
		{
			get { return _dictInner.Count; }
		}

		public bool IsReadOnly
		{
			get { return ((ICollection<KeyValuePair<TKey, TValue>>)_dictInner).IsReadOnly; }
		}

		public void Add(KeyValuePair<TKey, TValue> item)
		{
			bool bLocked = false;
			try
			{
				_rwLock.AcquireWriterLock(Timeout);
				bLocked = true;
				((ICollection<KeyValuePair<TKey, TValue>>)_dictInner).Add(item);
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

		public void Clear()
		{
			bool bLocked = false;
			try
			{
				_rwLock.AcquireWriterLock(Timeout);
				bLocked = true;
				_dictInner.Clear();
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

		public bool Contains(KeyValuePair<TKey, TValue> item)
		{
			return ((ICollection<KeyValuePair<TKey, TValue>>)_dictInner).Contains(item);
		}

		public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
		{
			((ICollection<KeyValuePair<TKey, TValue>>)_dictInner).CopyTo(array, arrayIndex);
		}

		public bool Remove(KeyValuePair<TKey, TValue> item)
		{
			bool bResult = false;
			bool bLocked = false;
			try
			{
				_rwLock.AcquireWriterLock(Timeout);
				bLocked = true;
				bResult = ((ICollection<KeyValuePair<TKey, TValue>>)_dictInner).Remove(item);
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
			return bResult;
		}

		/// <summary>
		/// On success the reader lock is not released here; the SafeEnumerator owns it until
		/// Dispose, which foreach calls. Writers wait until then. Dispose must run on this same
		/// thread, since ReaderWriterLock locks belong to the thread that took them.
		/// </summary>
		public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
		{
			try
			{
				_rwLock.AcquireReaderLock(Timeout);
				return new SafeEnumerator<KeyValuePair<TKey, TValue>>(_dictInner.GetEnumerator(), _rwLock);
			}
			catch (ApplicationException ex)
			{
				Log.LockTimeout(GetType() + ".GetEnumerator: AcquireReaderLock timeout", ex);
				throw;
			}
		}

		/// <summary>
		/// The untyped SafeEnumerator also implements IDisposable, so a non-generic foreach
		/// releases the lock too.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			try
			{
				_rwLock.AcquireReaderLock(Timeout);
				return new SafeEnumerator(_dictInner.GetEnumerator(), _rwLock);
			}
			catch (ApplicationException ex)
			{
				Log.LockTimeout(GetType() + ".GetEnumerator: AcquireReaderLock timeout", ex);
				throw;
			}
		}

		private Dictionary<TKey, TValue> _dictInner = new Dictionary<TKey, TValue>();
	}
}
