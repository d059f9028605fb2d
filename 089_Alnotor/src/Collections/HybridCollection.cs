using System.Collections.Generic;
using System;
using System.Collections;

namespace Alnotor.Collections
{
	/// <summary>
	/// Коллекция объединяющая больше одного IList в одну, для одновременного обращения ко всем объектам.
	/// При помощи индексатора[int index], имеется доступ к объектам из всех коллекций ( [0...Count-1]) 
	/// но при этом добавление, вставка и удаление разрешены только между коллекциями, чтением индекса. 
	/// ( См примеры ниже ).
	/// 
	/// ВНИМАНИЕ! Автоматическая синхронизация с объединяемыми коллекциями отсутствует! 
	/// 
	/// Пример использования: Выбор роли для пользователя AD, объединение ролей глобальных и доменных
	/// 
	/// Пример:
	/// <code>
	/// HybridCollection hc = new HybridCollection();
	/// ArrayList arr = new ArrayList();
	/// arr.Add(1);
	/// arr.Add(2);
	/// List1 list = new List1();
	/// list.Add(3);
	/// list.Add(4);
	/// hc.AddCollection(arr); // Коллекции менеджера совпадают с собственной коллекцией HybridCollection 
	/// hc.AddCollection(list);// hc = {1,2,3,4}
	/// hc[0] = 3;             // Результат операции hc = {3,2,3,4}; arr = {3,2}; list = {3,4}; 
	/// hc.Add(9);             // hc = {3,2,3,4,9}, arr = {3,2}; list = {3,4,9};
	/// hc.Remove(9);          // hc = {3,2,3,4}  , arr = {3,2}; list = {3,4};
	/// </code>
	/// 
	/// Стандартные методы типа CopyTo, Clone, BinarySearch не поддерживаются
	/// </summary>
	public class HybridCollection : System.Collections.IList
	{
		/// <summary>
		/// Добавляет коллекцию в список
		/// </summary>
		/// <param name="collection">New collection as IList</param>
		public void AddCollection(IList collection)
		{
			if (collection == null)
			{
				return;
			}

			// A list already joined is not added twice, so its items are never seen twice through
			// the indexer.
			if (!_list.Contains(collection))
			{
				_list.Add(collection);
			}
		}

		public void RemoveCollection(IList collection)
		{
			_list.Remove(collection);
		}
		#region IList

		public int Add(object value)
		{
			//Проверяем, если ли коллекции для добавления
			if (_list.Count == 0)
			{
				// With no lists joined, a new List<object> is created to hold added values, so Add
				// always has a place to store them.
				_list.Add(new System.Collections.Generic.List<object>());
			}
			//Объект добавляются в последнюю коллекцию, чтобы новые значения где-то хранились
			IList ilist = _list[_list.Count - 1];
			// Null lists are never added through AddCollection, so this branch is reached only if
			// a null got in some other way.
			if (ilist != null)
				return ilist.Add(value);
			else
				throw new NotImplementedException();

		}

		public void Clear()
		{
			_list.Clear();
		}

		public bool Contains(object value)
		{
			foreach (var coll in _list)
			{
				if (coll.Contains(value))
					return true;
			}
			return false;
		}

		public int IndexOf(object value)
		{
			int nIndexSum = 0;
			foreach (var coll in _list)
			{
				var idx = coll.IndexOf(value);
				if (idx >= 0)
					return nIndexSum + idx;
				nIndexSum += coll.Count;
			}
			return -1;
		}

		public void Insert(int index, object value)
		{
			int nIndexSum = 0;
			foreach (var coll in _list)
			{
				// Uses <= so an index equal to the end of a list inserts at that list's tail. With
				// lists {1,2} and {3,4}, Insert(2, x) gives {1,2,x} and leaves {3,4} alone.
				if (index <= nIndexSum + coll.Count)
				{
					coll.Insert(index - nIndexSum, value);
					return;
				}
				nIndexSum += coll.Count;
			}

			throw new ArgumentOutOfRangeException("index");
		}

		public bool IsFixedSize
		{
			get { return false; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public void Remove(object value)
		{
			foreach (var coll in _list)
			{
				if (coll.Contains(value))
				{
					coll.Remove(value);
					return;
				}
			}
		}

		public void RemoveAt(int index)
		{
			int nIndexSum = 0;
			foreach (var coll in _list)
			{
				// Uses < because an index equal to a list's end belongs to the next list. With
				// {1,2},{3,4}, RemoveAt(2) removes 3.
				if (index < nIndexSum + coll.Count)
				{
					coll.RemoveAt(index - nIndexSum);
					return;
				}
				nIndexSum += coll.Count;
			}

			throw new ArgumentOutOfRangeException("index");
		}

		public object this[int index]
		{
			get
			{
				foreach (var coll in _list)
				{
					// Subtracts each list's Count until the index goes negative. With {1,2},{3,4}
					// and index 3: 3-2=1, then 1-2=-1, and -1+2=1 gives the item 4.
					index = index - coll.Count;
					if (index < 0)
					{
						return coll[index + coll.Count];
					}
				}
				// An index past the end, or a negative one that turns negative at the first list,
				// gives null or the base list's own exception instead of
				// ArgumentOutOfRangeException.
				return null;
			}
			set
			{
				int nIndexSum = 0;
				foreach (var coll in _list)
				{
					if (index < nIndexSum + coll.Count)
					{
						coll[index - nIndexSum] = value;
						return;
					}
					nIndexSum += coll.Count;
				}

				throw new ArgumentOutOfRangeException("index");
			}
		}

		public void CopyTo(Array array, int index)
		{
			throw new NotImplementedException();
		}

		public int Count
		{
			get
			{
				int nSum = 0;
				foreach (var coll in _list)
				{
					nSum += coll.Count;
				}
				return nSum;
			}
		}

		public bool IsSynchronized
		{
			get { return false; }
		}

		/// <summary>
		/// Returns null, so callers cannot lock on this collection through ICollection.SyncRoot.
		/// </summary>
		public object SyncRoot
		{
			get { return null; }
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return new HybridCollectionEnumerator(this);
		}

		#endregion

		private System.Collections.Generic.List<IList> _list = new System.Collections.Generic.List<IList>();
	}

	/// <summary>
	/// Не сложный Enumerator
	/// </summary>
	public class HybridCollectionEnumerator : System.Collections.IEnumerator
	{
		private HybridCollection _collection;
		private int _nIndex;

		public HybridCollectionEnumerator(HybridCollection collection)
		{
			_collection = collection;
			_nIndex = -1;
		}

		public object Current
		{
			// Reads through the hybrid indexer, so lists changed during enumeration shift which
			// item is returned.
			get { return _collection[_nIndex]; }
		}

		public bool MoveNext()
		{
			_nIndex++;
			// Count is summed again on every step, so items added while iterating are also
			// visited.
			if (_nIndex < _collection.Count)
				return true;
			else
				return false;
		}

		public void Reset()
		{
			_nIndex = -1;
		}
	}
}
