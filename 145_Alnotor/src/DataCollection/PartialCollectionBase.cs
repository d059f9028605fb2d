using System;
using System.Collections;

namespace Alnotor.DataCollection
{
	/// <summary>
	/// Base class for collections that are expected to have a large capacity.
	/// This class implements a collection that allocates memory in chunks of
	/// a pre-specified size. This means that fewer memory heap operations
	/// are expected with such collections.
	/// </summary>
	public class PartialCollectionBase : IList
	{
		/// <summary>
		/// Returns a IList interface to this class.
		/// Use it to invoke IList-related methods on collections that are derived from PartialCollectionBase.
		/// </summary>
		#region public IList List {get;}
		public IList List {get {return this;}}
		#endregion

		/// <summary>
		/// Maximal size of the part in this collection.
		/// </summary>
		private int _nMaxCapacity = 10000;

		//List of ArrayList parts that contain the collection elements.
		private System.Collections.Generic.List<System.Collections.ArrayList> _list = new System.Collections.Generic.List<ArrayList>();

		/// <summary>
		/// Initializes a new instance of the PartialCollectionBase class with default
		/// max capacity value (10000).
		/// </summary>
		public PartialCollectionBase() {}

		/// <summary>
		/// Initializes a new instance of the PartialCollectionBase class with
		/// specified max capacity.
		/// </summary>
		public PartialCollectionBase(int nMaxCapacity): this()
		{
			// The value is used as both chunk size and divisor in the indexer, so zero makes
			// indexing throw DivideByZeroException and a negative value breaks chunk lookup.
			_nMaxCapacity=nMaxCapacity;
		}

		/// <summary>
		/// Adds new value to the collection.
		/// </summary>
		public int Add(object value)
		{
			ArrayList arrayList;
			int result;

			// Only the first chunk with room takes the value. After Remove frees a slot in an
			// earlier chunk, new values go there, so the returned index is local to that chunk
			// rather than a global position.
			foreach(ArrayList arrayListDecl in _list)
			{
				if (arrayListDecl.Count<_nMaxCapacity) 
					return arrayListDecl.Add(value);
			}

			// A new chunk is preallocated at full capacity, so each growth step costs one
			// allocation of _nMaxCapacity slots. With the default that is 10000 slots, even for a
			// single element.
			arrayList = new ArrayList(_nMaxCapacity);
			result = arrayList.Add(value);
			_list.Add(arrayList);

			// The result is the index inside the new chunk (always 0), not the position in the
			// whole collection.
			return result;
		}

		/// <summary>
		/// Clears the collection.
		/// </summary>
		public void Clear()
		{
			// The chunks are emptied but kept in the list, so their preallocated storage is reused
			// by later Add calls.
			foreach(ArrayList arrayListDecl in _list)
			{
				arrayListDecl.Clear();
			}
		}

		/// <summary>
		/// Determines whether the collection contains a specified element.
		/// </summary>
		public bool Contains(object value)
		{
			foreach(ArrayList arrayListDecl in _list)
			{
				if (arrayListDecl.Contains(value)) return true;
			}

			return false;

		}

		/// <summary>
		/// Not supported.
		/// </summary>
		public int IndexOf(object value)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		public void Insert(int index, object value)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		public bool IsFixedSize
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		public bool IsReadOnly
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>
		/// Removes the elements.
		/// This method is linear and extremely slow on large collections.
		/// </summary>
		public void Remove(object value)
		{
			// Chunks are scanned in order, and only the first matching element in the first chunk
			// that contains the value is removed.
			foreach(ArrayList arrayListDecl in _list)
			{
				if (arrayListDecl.Contains(value))
				{
					arrayListDecl.Remove(value);
					return;
				}
			}
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		public void RemoveAt(int index)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Returns element at the specified position.
		/// Please note that this method may not be too fast, because a little computations are
		/// required to find the correct element inside this partial collection.
		/// </summary>
		public object this[int index]
		{
			get 
			{
				// The indexer walks the chunks in order, subtracting each chunk's count until the
				// chunk holding the position is found. After a Remove this mapping no longer
				// matches the order in which elements were added.
				int nElementIndex = index;
				ArrayList arrayList = GetPart(ref nElementIndex);

				return arrayList[nElementIndex];
			}
			set
			{
				int nElementIndex = index;
				ArrayList arrayList = GetPart(ref nElementIndex);

				arrayList[nElementIndex] = value;
			}
		}

		private ArrayList GetPart(ref int index)
		{
			foreach(ArrayList arrayListDecl in _list)
			{
				if (index < arrayListDecl.Count) return arrayListDecl;
				index -= arrayListDecl.Count;
			}

			throw new ArgumentOutOfRangeException("index");
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		public void CopyTo(Array array, int index)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Returns count of the elements in this collection.
		/// </summary>
		public int Count
		{
			get 
			{
				int nCount = 0;

				// The count is recomputed on every call by summing the chunk sizes. The enumerator
				// calls it on each MoveNext.
				foreach(ArrayList arrayListDecl in _list)
				{
					nCount = nCount + arrayListDecl.Count;
				}

				return nCount;
			}
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		public bool IsSynchronized
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		public object SyncRoot
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>
		/// Returns an enumerator object.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			// The enumerator walks the collection through the indexer, so it depends on the
			// chunk-to-index mapping described above.
			return new PartialEnumerator(this);
		}

		/// <summary>
		/// Validation-for-insert stub for inheritance.
		/// </summary>
		protected virtual void OnValidate(object element){}

		/// <summary>
		/// Pre-insert action stub for inheritance.
		/// </summary>
		/// <param name="index">Index of the element which is to be inserted.</param>
		/// <param name="value">Element to be inserted.</param>
		protected virtual void OnInsert(int index, object value){}

		/// <summary>
		/// Pre-set action stub for inheritance.
		/// </summary>
		/// <param name="index">Index of the element which is to be changed.</param>
		/// <param name="oldValue">Old element.</param>
		/// <param name="newValue">New element.</param>
		protected virtual void OnSet(int index, object oldValue, object newValue){}

		/// <summary>
		/// Post-insert action stub for inheritance.
		/// </summary>
		/// <param name="index">Index of the element which is to be inserted.</param>
		/// <param name="value">Element to be inserted.</param>
		protected virtual void OnInsertComplete(int index, object value){}

		/// <summary>
		/// Post-remove action stub for inheritance.
		/// </summary>
		/// <param name="index">Index of the element which is to be removed.</param>
		/// <param name="value">Element to be removed.</param>
		protected virtual void OnRemoveComplete(int index, object value){}

		/// <summary>
		/// Pre-clear action stub for inheritance.
		/// </summary>
		protected virtual void OnClear(){}

		/// <summary>
		/// Post-clear action stub for inheritance.
		/// </summary>
		protected virtual void OnClearComplete(){}
	}
}
