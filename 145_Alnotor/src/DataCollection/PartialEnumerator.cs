using System;
using System.Collections;

namespace Alnotor.DataCollection
{
	/// <summary>
	/// Enumerator for PartialCollection class.
	/// </summary>
	public class PartialEnumerator : IEnumerator
	{
		/// <summary>
		/// Source IList object.
		/// </summary>
		private IList _list;
		
		/// <summary>
		/// Current index of the iteration.
		/// </summary>
		private int _nIndex = -1;
		
		/// <summary>
		/// Initializes a new instance of the PartialEnumerator class.
		/// </summary>
		/// <param name="list">Source IList object.</param>
		public PartialEnumerator(IList list)
		{
			_list = list;
		}

		/// <summary>
		/// Current element of the iteration.
		/// </summary>
		public object Current
		{
			get
			{
				// Valid only after MoveNext has returned true. At the initial index -1 the indexer
				// computes a negative chunk number and throws.
				return _list[_nIndex];
			}
		}

		/// <summary>
		/// Switches the iteration to the next element.
		/// </summary>
		/// <returns>False if the current element is the last element of the collection.</returns>
		public bool MoveNext()
		{
			_nIndex++;

			// The end is tested with equality against the live Count. If elements are removed
			// during iteration, the index can pass Count, and MoveNext keeps returning true.
			if (_nIndex == _list.Count)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Resets the iteration.
		/// </summary>
		public void Reset()
		{
			_nIndex = -1;
		}
	}
}
