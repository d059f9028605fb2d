/*
 * A minimal IList exposing one string, added by the constructor; Count and the index getter read
 * it from an inner ArrayList.
 */
using System;
using System.Collections;

namespace Alnotor.Warehouse.Design
{
	class VirtualDataSource : IList
	{
		/// <summary>
		/// Nothing in this class adds to it after the constructor, so it holds exactly one item and
		/// Count is 1.
		/// </summary>
		ArrayList _list = new ArrayList();

		public VirtualDataSource()
		{
			_list.Add("string1");
		}

		public int Add(object value)
		{
			throw new NotImplementedException();
		}

		public void Clear()
		{
			throw new NotImplementedException();
		}

		public bool Contains(object value)
		{
			throw new NotImplementedException();
		}

		public int IndexOf(object value)
		{
			throw new NotImplementedException();
		}

		public void Insert(int index, object value)
		{
			throw new NotImplementedException();
		}

		public bool IsFixedSize
		{
			get { throw new NotImplementedException(); }
		}

		public bool IsReadOnly
		{
			get { throw new NotImplementedException(); }
		}

		public void Remove(object value)
		{
			throw new NotImplementedException();
		}

		public void RemoveAt(int index)
		{
			throw new NotImplementedException();
		}

		public object this[int index]
		{
			get
			{
				// Only index 0 is valid; any other index makes the ArrayList throw
				// ArgumentOutOfRangeException.
				return _list[index];
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public void CopyTo(Array array, int index)
		{
			throw new NotImplementedException();
		}

		public int Count
		{
			get { return _list.Count; }
		}

		public bool IsSynchronized
		{
			get { throw new NotImplementedException(); }
		}

		public object SyncRoot
		{
			get { throw new NotImplementedException(); }
		}

		public IEnumerator GetEnumerator()
		{
			throw new NotImplementedException();
		}
	}
}
