using System;
using System.Collections;

namespace Alnotor.Warehouse
{
	/// <summary>Enumerator урезанной коллекции строк задания. Реализует только инкремент.</summary>
	public class MergedRowCollectionEnumerator : IEnumerator
	{
		private MergedRowCollection _rows;
		private int _index = -1;

		/// <summary>Создает энумератор урезанной коллекции строк задания.</summary>
		public MergedRowCollectionEnumerator(MergedRowCollection rows)
		{
			// Null is rejected here, so Current and MoveNext never need to check _rows.
			if (rows == null)
				throw new ArgumentNullException("rows");
			_rows = rows;
		}

		/// <summary>Возвращает текущую строку задания.</summary>
		public object Current
		{
			get
			{
				// Index -1 means before the first row (new or after Reset); Count means past the
				// end. Both throw instead of returning a row.
				if ((_index < 0) || (_index >= _rows.Count))
					throw new IndexOutOfRangeException("Enumerator не указывает ни на один элемент коллекции.");
				return _rows[_index];
			}
		}

		/// <summary>Переход к следующей строке задания.</summary>
		public bool MoveNext()
		{
			// Stops the index at Count, so repeated calls after the end return false without
			// incrementing further and Current keeps throwing.
			if (_index >= _rows.Count)
				return false;
			_index++;
			if (_index >= _rows.Count)
				return false;
			return true;
		}

		/// <summary>Сброс энумератора в исходное состояние.</summary>
		public void Reset()
		{
			_index = -1;
		}
	}
}
