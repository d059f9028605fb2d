using System;
using System.Collections;

using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse
{
    /// <summary>
    ///  Перечислитель коллекции.
    /// </summary>
    public class CollectionBaseEnumerator : IEnumerator
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="collection">Базовый класс коллекции.</param>
        public CollectionBaseEnumerator(CollectionBase collection)
        {
            this._collection = collection;
            // The index starts before the first element, so MoveNext must be called before Current
            // is read.
            this._nIndex = -1;
        }

        /// <summary>
        /// Элемент коллекции, соответствующий текущей позиции перечислителя.
        /// </summary>
        public object Current
        {
            get
            {
                // Current reads by index on each access, so changes to the collection during
                // enumeration show up directly and may throw.
                return _collection[_nIndex];
            }
        }

        private CollectionBase _collection;
        private int _nIndex;

        /// <summary>
        /// Переход к следующему элементу в коллекции.
        /// </summary>
        /// <returns>Успешность продвижения по коллекции.</returns>
        public bool MoveNext()
        {
            _nIndex++;
            // Count is read again on every step, so the bound follows items added or removed
            // during enumeration.
            if (_nIndex < _collection.Count)
                return true;
            return false;
        }

        /// <summary>
        /// Установка перечислителя в начало коллекции.
        /// </summary>
        public void Reset()
        {
            _nIndex = -1;
        }
    }
}
