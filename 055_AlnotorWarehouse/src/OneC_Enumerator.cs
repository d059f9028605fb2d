/*
 * Enumerator over an IList<T> that works by index. It starts at -1, each MoveNext adds one, and
 * Current reads the list at that index each time, so every read goes back to the list's indexer.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Alnotor.Warehouse
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class OneC_Enumerator<T> : IEnumerator<T>
	{
		private IList<T>		_list;
		private int				_nIndex	= -1;

		public OneC_Enumerator( IList<T> list )
		{
			_list = list;
		}

		#region IEnumerator<T> Members

		/// <summary>
		/// Reading Current before the first MoveNext or after the end asks the list for index -1 or
		/// Count.
		/// </summary>
		public T Current	{	get {	return _list[_nIndex];	}	}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
		}

		#endregion

		#region IEnumerator Members

		object IEnumerator.Current	{	get {	return _list[_nIndex];	}	}

		public bool MoveNext()
		{
			_nIndex++;
			// For a list of three items, MoveNext returns true for indexes 0, 1 and 2 and false at
			// 3. Later calls keep increasing the index and keep returning false.
			if ( _nIndex >= _list.Count ) return false;
			return true;
		}

		public void Reset()
		{
			_nIndex = -1;
		}

		#endregion
	}
}
