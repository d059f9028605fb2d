using System.Collections.Generic;
using System;
using System.Collections;

namespace Alnotor.Collections
{
	/// <summary>
	/// Список Example = {0,1,2,3,4,5,6}, _nMaxCapacity = 3
	/// 
	/// Способ хранения, внутри класса:
	/// Список List, содержащих данные
	/// [0] = List = {0,1,2}; [1] = List = {3,4,5}; [2] = List = {6}
	/// 
	/// На предыдущий пример, в конце, добавив, например такую последовательность 6, 7, 2, 3, 4, 5, получим список = {0,1,2,3,4,5,6,6,7,2,3,4,5}, 
	/// который при этом разобьется на партии типа
	/// [0] = List = {0,1,2}; [1] = List = {3,4,5}; [2] = List = {6,6,7}; [3] = List = {2,3,4}; [4] = List = {5}.
	/// 
	/// Параметры списка:
	/// 
	/// _nMaxCapacity - максимальное количество элементов в лист-партии.
	/// 
	/// </summary>
	public class PartialCollection<T> : IList<T>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PartialCollection&lt;T&gt;"/> class.
		/// </summary>
		public PartialCollection()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PartialCollection&lt;T&gt;"/> class.
		/// </summary>
		/// <param name="nMaxCapacity">Максимальное кол-во элементов в list-партии.</param>
		public PartialCollection(int nMaxCapacity)
			: this()
		{
			// Zero here makes the indexer divide by zero; Add would also never find room in any
			// part.
			_nMaxCapacity = nMaxCapacity;
		}

		#region Члены IList<T>

		/// <summary>
		/// Not Implemented
		/// </summary>
		public int IndexOf(T item)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Not Implemented
		/// </summary>
		public void Insert(int index, T item)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Not Implemented
		/// </summary>
		public void RemoveAt(int index)
		{
			throw new NotImplementedException();
		}

		public T this[int index]
		{
			get
			{
				// The part and the offset inside it. With capacity 3, index 7 gives part 2, offset
				// 1.
				int nIndexList = index / _nMaxCapacity;
				int nIndexItem = index % _nMaxCapacity;
				// Correct only while every part before the last is full. Add keeps this because it
				// fills the first part with room.
				return _list[nIndexList][nIndexItem];
			}
			set
			{
				int nIndexList = index / _nMaxCapacity;
				int nIndexItem = index % _nMaxCapacity;
				_list[nIndexList][nIndexItem] = value;
			}
		}

		#endregion

		#region Члены ICollection<T>

		/// <summary>
		/// Добавляет объект в первую партию, где есть свободное место.
		/// </summary>
		public void Add(T item)
		{
			// Поиск листа куда добавлять
			foreach (List<T> list in _list)
			{
				// Parts are never shrunk here, so in practice only the last part can have room,
				// and the order stays a simple append.
				if (list.Count < _nMaxCapacity)
				{
					list.Add(item);
					return;
				}
			}

			//Создание нового листа и добавление туда объекта
			var objNewList = new List<T>(_nMaxCapacity);
			objNewList.Add(item);
			_list.Add(objNewList);
		}

		/// <summary>
		/// Clear
		/// </summary>
		public void Clear()
		{
			foreach (List<T> list in _list)
				list.Clear();

			_list.Clear();
		}

		/// <summary>
		/// Not implemented
		/// </summary>
		public bool Contains(T item)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Not implemented
		/// </summary>
		public void CopyTo(T[] array, int arrayIndex)
		{
			throw new NotImplementedException();
		}

		public int Count
		{
			get { 
				int nSum = 0;
				foreach (var part in _list)
				{
					nSum += part.Count;
				}
				return nSum;
			}
		
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Not implemented
		/// </summary>
		public bool Remove(T item)
		{
			throw new NotImplementedException();
		}

		#endregion

		#region Члены IEnumerable<T>

		public IEnumerator<T> GetEnumerator()
		{
			return new PartialEnumerator<T>(this);
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			throw new NotImplementedException();
		}

		#endregion

		public int Index(T value)
		{
			return this.IndexOf(value) + 1;
		}

		/// <summary>
		/// Items in each part when no capacity is given.
		/// </summary>
		private int _nMaxCapacity = 10000;
		//Коллекция
		private List<List<T>> _list = new List<List<T>>();
	}

	public class PartialEnumerator<T> : IEnumerator<T>
	{
		private IList<T> _list;
		private int _nIndex = -1;

		public PartialEnumerator(IList<T> list)
		{
			_list = list;
		}

		#region Implements IEnumerator<T>
		public object Current
		{
			get
			{
				return _list[_nIndex];
			}
		}

		public bool MoveNext()
		{
			_nIndex++;
			// Uses ==, so after MoveNext returns false a further call moves past Count and returns
			// true.
			if (_nIndex == _list.Count) return false;
			return true;
		}

		public void Reset()
		{
			_nIndex = -1;
		}

		T IEnumerator<T>.Current
		{
			get { return _list[_nIndex]; }
		}

		public void Dispose()
		{
			
		}
		#endregion
	}
}
