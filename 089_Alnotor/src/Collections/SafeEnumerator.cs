using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace Alnotor.Collections
{
	/// <summary>
	/// Типизированный перечислитель, удерживающий блокировку чтения до вызова Dispose
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class SafeEnumerator<T> : SafeEnumerator, IEnumerator<T>
	{
		public SafeEnumerator(IEnumerator inner, ReaderWriterLock rwl)
			: base(inner, rwl)
		{
		}

		public new T Current
		{
			get { return (T)base.Current; }
		}
	}

	/// <summary>
	/// Перечислитель, удерживающий блокировку чтения до вызова Dispose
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

		~SafeEnumerator()
		{
			// A non-null lock here means Dispose was never called, so the reader lock was never
			// released; it is only logged, because the lock belongs to another thread.
			if (_rwl != null)
			{
				Log.Write(string.Format("SafeEnumerator finalizer error = '{0}'", _inner != null ? _inner.GetType().Name : null), Log.LogType.Error);
			}
		}

		/// <summary>
		/// Освобождает блокировку чтения
		/// </summary>
		public void Dispose()
		{
			lock (this)
			{
				if (_rwl != null)
				{
					// ReaderWriterLock reader locks belong to a thread, so Dispose must run on the
					// thread that took the lock.
					_rwl.ReleaseReaderLock();
					// Cleared so a second Dispose does not release the lock twice.
					_rwl = null;
				}
			}
		}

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
	}
}
