/*
 * Wraps a Dictionary<TKey, TValue> behind a ReaderWriterLock and supplies the enumerator wrappers
 * that both thread-safe containers return. Lookups take the reader lock and changes take the
 * writer lock, waiting up to Timeout milliseconds. Enumeration takes the reader lock and leaves
 * SafeEnumerator to release it on Dispose, so writers wait for every open enumeration to end. Keys
 * and Values hand out copies rather than live views.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace Alnotor
{
	public class ThreadSafeDictionary<TKey, TValue> : IDictionary<TKey, TValue>
	{
		/// <summary>
		/// A per-instance wait in milliseconds, separate from ThreadSafeLock.Timeout; Keys and
		/// Values copy into collections that use the latter.
		/// </summary>
		public int Timeout = 5000;
		private readonly ReaderWriterLock _rwLock = new ReaderWriterLock();
		private Dictionary<TKey, TValue> _dictInner = new Dictionary<TKey, TValue>();

		public ReaderWriterLock Locker
		{ get { return _rwLock; } }

		#region IDictionary<TKey,TValue> Members

		public ICollection<TKey> Keys
		{
			get
			{
				_rwLock.AcquireReaderLock(Timeout);
				try
				{
					// The keys are copied while the reader lock is held, so later changes to the
					// dictionary do not show in the returned list, which has its own lock.
					ThreadSafeCollection<TKey> list = new ThreadSafeCollection<TKey>(_dictInner.Keys);
					return list;
				}
				finally { _rwLock.ReleaseReaderLock(); }
			}
		}

		public ICollection<TValue> Values
		{
			get
			{
				_rwLock.AcquireReaderLock(Timeout);
				try
				{
					ThreadSafeCollection<TValue> list = new ThreadSafeCollection<TValue>(_dictInner.Values);
					return list;
				}
				finally { _rwLock.ReleaseReaderLock(); }
			}
		}

		public TValue this[TKey key]
		{
			get
			{
				// The lock is acquired outside the try, so a timeout throws without logging and,
				// since no lock was taken, without a release. A missing key throws
				// KeyNotFoundException.
				_rwLock.AcquireReaderLock(Timeout);
				try { return _dictInner[key]; }
				finally { _rwLock.ReleaseReaderLock(); }
			}
			set
			{
				_rwLock.AcquireWriterLock(Timeout);
				// Unlike Add, assignment overwrites an existing key.
				try { _dictInner[key] = value; }
				finally { _rwLock.ReleaseWriterLock(); }
			}
		}

		public void Add(TKey key, TValue value)
		{
			bool bLocked = false;

			try
			{
				_rwLock.AcquireWriterLock(Timeout);
				bLocked = true;

				TValue item;
				// An existing key keeps its old value and the call returns silently; the lock is
				// still released by finally.
				if (_dictInner.TryGetValue(key, out item))
					return;

				_dictInner.Add(key, value);
			}
			catch (ApplicationException exception)
			{
				Log.LockTimeout("" + this.GetType() + ".Add: AcquireWriterLock timeout", exception);
				throw;
			}
			catch (Exception exception)
			{
				// Failures other than lock timeouts, such as a null key, are logged and swallowed
				// rather than thrown.
				Log.Write(exception);
			}
			finally
			{
				if (bLocked)
					_rwLock.ReleaseWriterLock();
			}
		}

		public bool ContainsKey(TKey key)
		{
			bool bRet = false;
			bool bLocked = false;

			try
			{
				_rwLock.AcquireReaderLock(Timeout);
				bLocked = true;

				bRet = _dictInner.ContainsKey(key);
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

		public bool Remove(TKey key)
		{
			bool bRet = false;
			bool bLocked = false;

			try
			{
				_rwLock.AcquireWriterLock(Timeout);
				bLocked = true;

				bRet = _dictInner.Remove(key);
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

			return bRet;
		}

		public bool TryGetValue(TKey key, out TValue value)
		{
			bool bRet = false;
			bool bLocked = false;

			try
			{
				_rwLock.AcquireReaderLock(Timeout);
				bLocked = true;

				bRet = _dictInner.TryGetValue(key, out value);
			}
			catch (ApplicationException exception)
			{
				Log.LockTimeout("" + this.GetType() + ".Contains: AcquireReaderLock timeout", exception);
				// On a lock timeout this logs and reports the key as absent instead of throwing.
				value = default(TValue);
				return false;
			}
			finally
			{
				if (bLocked)
					_rwLock.ReleaseReaderLock();
			}
		
			return bRet;
		}

		#endregion

		#region ICollection<KeyValuePair<TKey,TValue>> Members

		public int Count
		{
			get
			{
				return (_dictInner as ICollection<KeyValuePair<TKey, TValue>>).Count;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return (_dictInner as ICollection<KeyValuePair<TKey, TValue>>).IsReadOnly;
			}
		}

		public void Add(KeyValuePair<TKey, TValue> item)
		{
			_rwLock.AcquireWriterLock(Timeout);
			// This goes through the ICollection interface, which throws on a duplicate key instead
			// of ignoring it the way Add(key, value) does.
			try { (_dictInner as ICollection<KeyValuePair<TKey, TValue>>).Add(item); }
			finally { _rwLock.ReleaseWriterLock(); }
		}

		public void Clear()
		{
			bool bLocked = false;

			try
			{
				_rwLock.AcquireWriterLock(Timeout);
				bLocked = true;

				(_dictInner as ICollection<KeyValuePair<TKey, TValue>>).Clear();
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

		public bool Contains(KeyValuePair<TKey, TValue> item)
		{
			return (_dictInner as ICollection<KeyValuePair<TKey, TValue>>).Contains(item);
		}

		public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
		{
			(_dictInner as ICollection<KeyValuePair<TKey, TValue>>).CopyTo(array, arrayIndex);
		}

		public bool Remove(KeyValuePair<TKey, TValue> item)
		{
			_rwLock.AcquireWriterLock(Timeout);
			try { return (_dictInner as ICollection<KeyValuePair<TKey, TValue>>).Remove(item); }
			finally { _rwLock.ReleaseWriterLock(); }
		}

		#endregion

		#region IEnumerable<KeyValuePair<TKey,TValue>> Members

		public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
		{
			try
			{
				_rwLock.AcquireReaderLock(Timeout);
				ICollection<KeyValuePair<TKey, TValue>> list = _dictInner as ICollection<KeyValuePair<TKey, TValue>>;
				// A foreach disposes the enumerator; code that calls MoveNext by hand must call
				// Dispose itself, or writers wait until they time out.
				return new SafeEnumerator<KeyValuePair<TKey, TValue>>(list.GetEnumerator(), _rwLock);
			}
			catch (ApplicationException exception)
			{
				Log.LockTimeout("" + this.GetType() + ".GetEnumerator: AcquireReaderLock timeout", exception);
				throw;
			}
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			try
			{
				_rwLock.AcquireReaderLock(Timeout);
				// Dictionary's enumerator, boxed as IEnumerator, yields boxed KeyValuePair items.
				return new SafeEnumerator(_dictInner.GetEnumerator(), _rwLock);
			}
			catch (ApplicationException exception)
			{
				Log.LockTimeout("" + this.GetType() + ".GetEnumerator: AcquireReaderLock timeout", exception);
				throw;
			}
		}

		#endregion
	}

	/// <summary>
	/// Forwards enumeration to an inner enumerator and releases one reader lock on the given
	/// ReaderWriterLock when disposed. It takes no lock itself, so its creator must already hold
	/// one.
	/// </summary>
	public class SafeEnumerator : IEnumerator, IDisposable
	{
		private IEnumerator _inner;
		private ReaderWriterLock _rwl;

		public SafeEnumerator(IEnumerator inner, ReaderWriterLock rwl)
		{
			_inner = inner;
			_rwl = rwl;
		}

		#region IDisposable Members

		/// <summary>
		/// This must run on the thread that took the reader lock, because ReaderWriterLock ties
		/// locks to threads.
		/// </summary>
		public void Dispose()
		{
			_rwl.ReleaseReaderLock();
		}

		#endregion

		#region IEnumerator Members

		public bool MoveNext()
		{
			return _inner.MoveNext();
		}

		public void Reset()
		{
			_inner.Reset();
		}

		public object Current
		{
			get { return _inner.Current; }
		}

		#endregion
	}

	/// <summary>
	/// A typed view that casts each boxed item to T, so an inner enumerator yielding other types
	/// fails with InvalidCastException at Current.
	/// </summary>
	public class SafeEnumerator<T> : SafeEnumerator, IEnumerator<T>
	{
		public SafeEnumerator(IEnumerator inner, ReaderWriterLock rwl)
			: base(inner, rwl)
		{ }

		#region IEnumerator<T> Members

		public new T Current
		{
			get
			{
				return (T) base.Current;
			}
		}

		#endregion
	}
}
