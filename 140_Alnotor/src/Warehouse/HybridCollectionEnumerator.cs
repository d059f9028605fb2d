/*
 * Walks a HybridCollection by position, starting before the first item. Each MoveNext reads Count
 * again and Current reads through the indexer. There is no check for changes, so lists that are
 * altered during enumeration change what is returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Alnotor.Warehouse
{
	public class HybridCollectionEnumerator : IEnumerator
	{
		private HybridCollection _collection;
		private int _nIndex;

		public HybridCollectionEnumerator(HybridCollection collection)
		{
			this._collection = collection;
			_nIndex = -1;
		}

		public object Current
		{
			get { return this._collection [ _nIndex ]; }
		}

		public bool MoveNext()
		{
			++_nIndex;
			if (_nIndex < this._collection.Count)
				return true;
			return false;
		}

		public void Reset()
		{
			_nIndex = -1;
		}
	}
}
