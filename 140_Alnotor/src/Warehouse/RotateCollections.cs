/*
 * Presents an IList in reverse order without copying it. Position i of the view maps to Count - 1
 * - i of the wrapped list, and reads, writes and RemoveAt go through that mapping. The enumerator
 * walks the view's indexer from 0 upward, so it yields the wrapped items last to first.
 */
using System;
using System.Collections;
using System.Linq;

namespace Alnotor.Warehouse
{
	[Alnotor.Intellisense(true)]
	public class RotateCollection : IList
	{
		private IList _collection;

		public RotateCollection(IList collection)
		{
			_collection = collection;
		}

		private int RecalcIndex(int index)
		{
			return _collection.Count - 1 - index;
		}

		#region IList Members

		public int Add(object value)
		{
			// Adding to the end of the view means inserting at the front of the wrapped list, and
			// the new item's view index is Count - 1.
			_collection.Insert(0, value);

			return _collection.Count - 1;
		}

		public void Clear()
		{
			_collection.Clear();
		}

		public bool Contains(object value)
		{
			return _collection.Contains(value);
		}

		public int IndexOf(object value)
		{
			int i = _collection.IndexOf(value);

			return i < 0 ? -1 : RecalcIndex(i);
		}

		public void Insert(int index, object value)
		{
			// With 4 items, inserting at view index 1 inserts at wrapped index 3, which places it
			// right after view index 0.
			int i = _collection.Count - index;

			_collection.Insert(i, value);
		}

		public bool IsFixedSize
		{
			get { return _collection.IsFixedSize; }
		}

		public bool IsReadOnly
		{
			get { return _collection.IsReadOnly; }
		}

		public void Remove(object value)
		{
			_collection.Remove(value);
		}

		public void RemoveAt(int index)
		{
			_collection.RemoveAt(RecalcIndex(index));
		}

		public object this[int index]
		{
			get { return _collection[RecalcIndex(index)]; }
			set { _collection[RecalcIndex(index)] = value; }
		}

		#endregion

		#region ICollection Members

		public void CopyTo(Array array, int index)
		{
			_collection.CopyTo(array, index);
			// Copies in wrapped order, then reverses only the copied span so the array matches the
			// view order.
			Array.Reverse(array, index, _collection.Count);
		}

		public int Count
		{
			get { return _collection.Count; }
		}

		public bool IsSynchronized
		{
			get { return _collection.IsSynchronized; }
		}

		public object SyncRoot
		{
			get { return _collection.SyncRoot; }
		}

		#endregion

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return new RotateCollectionEnumerator(this);
		}

		#endregion
	}

	public class RotateCollectionEnumerator : IEnumerator
	{
		private RotateCollection _collection;
		private int _nIndex;

		public RotateCollectionEnumerator(RotateCollection collection)
		{
			_collection = collection;
			_nIndex = -1;
		}

		#region IEnumerator Members

		public object Current
		{
			get
			{ return _collection[_nIndex]; }
		}

		public bool MoveNext()
		{
			_nIndex++;

			if (_nIndex < _collection.Count)
			{
				return true;
			}

			return false;
		}

		public void Reset()
		{
			_nIndex = -1;
		}

		#endregion
	}
}
