/*
 * Tracks pending edits to a paged list in three sets: added, modified and deleted rows. Each set
 * holds rows both by key, from the getKey delegate, and by original row index, from getRowIndex,
 * sorted by that index. The add, change and delete operations keep a row's key in at most one set,
 * moving or dropping it as its state changes. RowCountCorrection and GetOriginalIndex let a caller
 * translate between visible positions and source rows. A row must keep the same key and index
 * while tracked, because lookups and removals recompute them.
 */
using Alnotor.Warehouse.SQLite;
using System;
using System.Collections.Generic;
using System.Security.Policy;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Объект для хранения изменений списка объектов
    /// </summary>
    /// <typeparam name="K">Тип Ключа в словаре проиндексированных объектов</typeparam>
    /// <typeparam name="T">Тип объекта хранения - реализация этого объекта должна поддерживать дефолтный конструктор без параметров, ключ в виде строки GUID-а и Id индекса объектов, полученных из выгрузки</typeparam>
    public class RowStatusList<K, T> where T : class, new()
    {
        /// <summary>
        /// Делегат для получения ключа строк
        /// </summary>
        private Func<T, K> getKey;

        /// <summary>
        /// Делегат для получения индекса строки
        /// </summary>
        private Func<T, int> getRowIndex;

        /// <summary>
        /// Добавленные строки
        /// </summary>
        private DynamicRows<K, T> _addedRows;

        /// <summary>
        /// Измененные строки
        /// </summary>
        private DynamicRows<K, T> _modifiedRows;

        /// <summary>
        /// Удаленные строки
        /// </summary>
        private DynamicRows<K, T> _deletedRows;

        /// <summary>
        /// Конструктор, инициализирующий списки строк
        /// </summary>
        /// <param name="getKey">Функция для получения ключа из строки</param>
        /// <param name="getRowIndex">Функция для получения индекса из строки</param>
        public RowStatusList(Func<T, K> getKey, Func<T, int> getRowIndex)
        {
            this.getKey = getKey;
            this.getRowIndex = getRowIndex;
            // All three sets share the same delegates, so a row's key and index are computed the
            // same way in each.
            _addedRows = new DynamicRows<K, T>(getKey, getRowIndex);
            _modifiedRows = new DynamicRows<K, T>(getKey, getRowIndex);
            _deletedRows = new DynamicRows<K, T>(getKey, getRowIndex);
        }

        /// <summary>
        /// Свойство получения количества всех измененных строк
        /// </summary>
        public int Count { get { return _addedRows.Count + _modifiedRows.Count + _deletedRows.Count; } }

        /// <summary>
        /// Свойство получения количества с учетом добавленых строк и удаленных
        /// </summary>
        public int RowCountCorrection { get { return _addedRows.Count - _deletedRows.Count; } }

        /// <summary>
        /// Свойство получения количества добавленных строк
        /// </summary>
        public int AddedRowCount { get { return _addedRows.Count; } }

        /// <summary>
        /// Очищение списков
        /// </summary>
        public void Clear()
        {
            _addedRows.Clear();
            _modifiedRows.Clear();
            _deletedRows.Clear();
        }

        /// <summary>
        /// Добавление строки
        /// </summary>
        /// <param name="row">Добавляемая строка</param>
        public void AddRow(T row)
        {
            // Any existing entry with the same key makes the add throw, even a deleted one, so a
            // row deleted in this session cannot be added again until Clear.
            T existsAdded = _addedRows.Get(getKey(row));
            T existsDeleted = _deletedRows.Get(getKey(row));
            T existsModified = _modifiedRows.Get(getKey(row));

            if (existsAdded != null || existsDeleted != null || existsModified != null)
                throw new Exception(MultiLang.TR.Translate("AZA4sQ-51", "The row cannot be added to the table because there is already a row with the same ID."));

            // DynamicRows.Add also throws when another added row already has the same row index.
            _addedRows.Add(row);
        }

        /// <summary>
        /// Проверяет, является ли строка таблицы только что добавленной
        /// </summary>
        /// <param name="row">Строка таблицы</param>
        internal bool IsAddedRow(T row)
        {
            // Matches by key only, so a different object with the same key counts as added.
            return _addedRows.Get(getKey(row)) != null;
        }

        /// <summary>
        /// Изменение строки
        /// </summary>
        /// <param name="row">Измененная строка</param>
        public void ChangeRow(T row)
        {
            //сначала проверяем добавлялась ли она
            T existsRow = _addedRows.Get(getKey(row));
            // Changing an added row keeps it in the added set, so it is still treated as new
            // rather than as a modification.
            if (existsRow != null)//если строка добавлялась, то обновляем её
            {
                _addedRows.UpdateRow(row);
            }
            else//не добавлялась
            {
                existsRow = _modifiedRows.Get(getKey(row));//проверяем изменялась ли строка
                if (existsRow != null)//строка изменялась
                {
                    // UpdateRow stores the object passed in, so the latest instance is the one
                    // later returned.
                    _modifiedRows.UpdateRow(row);
                }
                else _modifiedRows.Add(row);//строка нового места
            }
        }

        /// <summary>
        /// Удаление строки
        /// </summary>
        /// <param name="row">Удаляемая строка</param>
        public void DeleteRow(T row)
        {
            //сначала проверяем не была ли строка удалена
            T existsRow = _deletedRows.Get(getKey(row));
            // Deleting a row twice does nothing.
            if (existsRow != null) return;
            //проверяем, не была ли строка изменена
            existsRow = _modifiedRows.Get(getKey(row));
            // A modified source row moves to the deleted set, and its pending edits are no longer
            // returned as modifications.
            if (existsRow != null)
            {
                _modifiedRows.Remove(row);
                _deletedRows.Add(row);
            }
            else
            {
                //проверяем, не была ли строка добавлена
                existsRow = _addedRows.Get(getKey(row));
                // A row added in this session is dropped entirely and never enters the deleted
                // set, because the source never had it.
                if (existsRow != null)
                {
                    _addedRows.Remove(existsRow);
                    _deletedRows.Remove(existsRow);
                }
                else
                    _deletedRows.Add(row);
            }
        }

        /// <summary>
        /// Получение добавленной строки по её индексу
        /// </summary>
        /// <param name="internalIndex">Индекс строки</param>
        /// <returns>Возвращает строку таблицы, если она существует. Иначе null</returns>
        public T GetAddedRow(int internalIndex)
        {
            // internalIndex is a position among the added rows sorted by index, not an index
            // value; an out-of-range position yields null.
            int index = internalIndex;
            return _addedRows.Get(index);
        }

        /// <summary>
        /// Получение изменённой строки по её индексу
        /// </summary>
        /// <param name="originalIndex">Индекс строки</param>
        /// <returns>Возвращает строку таблицы, если она существует. Иначе null</returns>
        public T GetModifiedRow(int originalIndex)
        {
            // Looked up by the row-index value, so it finds the pending edit of the source row at
            // that original index.
            int index = originalIndex;
            return _modifiedRows.GetByOriginalIndex(index);
        }

        /// <summary>
        /// Пересчет индекса строки
        /// </summary>
        /// <param name="rowIndex">Индекс строки</param>
        /// <returns>Возвращает тип int, перересчитанный с учетом удаленных строк</returns>
        public int GetOriginalIndex(int rowIndex)
        {
            // Only deleted rows shift positions; added rows are placed after the source rows by
            // the caller.
            int index = _deletedRows.RecalcIndex(rowIndex);
            return index;
        }

        /// <summary>
        /// Получение списка добавленных строк
        /// </summary>
        /// <returns>Возвращает список добавленных строк таблицы типа T</returns>
        public List<T> GetAddedRows()
        {
            // Returns a new list in ascending row-index order.
            List<T> lst = new List<T>();
            for (int i = 0; i < _addedRows.Count; i++)
                lst.Add(_addedRows.Get(i));
            return lst;
        }

        /// <summary>
        /// Получение списка удаленных строк
        /// </summary>
        /// <returns>Возвращает список ключей удаленных строк таблицы типа K</returns>
        public K[] GetDeletedRows()
        {
            // Keys come in ascending row-index order of the deleted rows.
            K[] lst = new K[_deletedRows.Count];
            for (int i = 0; i < _deletedRows.Count; i++)
                lst[i] = getKey(_deletedRows.Get(i));
            return lst;
        }

        /// <summary>
        /// Uses the same order, but maps each deleted row through getFielt, so a caller can pick
        /// another value, such as a barcode, instead of the key.
        /// </summary>
        public K[] GetDeletedRows(Func<T, K> getFielt)
        {
            K[] lst = new K[_deletedRows.Count];
            for (int i = 0; i < _deletedRows.Count; i++)
                lst[i] = getFielt(_deletedRows.Get(i));
            return lst;
        }

        /// <summary>
        /// Получение списка изменённых строк
        /// </summary>
        /// <returns>Возвращает список изменённых строк таблицы типа T</returns>
        public List<T> GetModifiedRows()
        {
            List<T> lst = new List<T>();
            for (int i = 0; i < _modifiedRows.Count; i++)
                lst.Add(_modifiedRows.Get(i));
            return lst;
        }

        /// <summary>
        /// Динамический список строк с возможностью добавления, изменения, удаления и поиска объектов
        /// </summary>
        /// <typeparam name="T2">Тип ключа</typeparam>
        /// <typeparam name="T3">Тип строки</typeparam>
        private class DynamicRows<T2, T3>
            where T3 : class, new()
        {
            private Func<T3, T2> getKey;
            private Func<T3, int> getRowIndex;

            /// <summary>
            /// Key lookup; it must hold exactly the same rows as _rowList.
            /// </summary>
            private Dictionary<T2, T3> _rowDict = new Dictionary<T2, T3>();

            /// <summary>
            /// Rows sorted by row index; positional Get and RecalcIndex depend on this ordering.
            /// </summary>
            private SortedList<int, T3> _rowList = new SortedList<int, T3>();

            public DynamicRows(Func<T3, T2> getKey, Func<T3, int> getRowIndex)
            {
                this.getKey = getKey;
                this.getRowIndex = getRowIndex;
            }

            /// <summary>
            /// Свойство получения количества объектов в списке
            /// </summary>
            public int Count { get { return _rowList.Count; } }

            /// <summary>
            /// Добавление объекта в списки
            /// </summary>
            /// <param name="row">Строка типа T3</param>
            public void Add(T3 row)
            {
                // Dictionary.Add and SortedList.Add both throw ArgumentException on a duplicate,
                // so keys and row indexes must be unique within one set.
                _rowDict.Add(getKey(row), row);
                _rowList.Add(getRowIndex(row), row);
            }

            /// <summary>
            /// Очищение списков
            /// </summary>
            public void Clear()
            {
                _rowDict.Clear();
                _rowList.Clear();
            }

            /// <summary>
            /// Получение объекта по ключу
            /// </summary>
            /// <param name="rowUid">Ключ строки</param>
            /// <returns>Возвращает строку типа T3</returns>
            public T3 Get(T2 rowUid)
            {
                T3 row = default(T3);
                // A missing key returns null instead of throwing.
                if (!_rowDict.TryGetValue(rowUid, out row)) return default(T3);
                return row;
            }

            /// <summary>
            /// Получение объекта по позиции в списке
            /// </summary>
            /// <param name="index">Индекс строки</param>
            /// <returns>Возвращает строку типа T3</returns>
            public T3 Get(int index)
            {
                // The index is a position in row-index order; out of range returns null.
                if (index < 0 || index >= Count) return default(T3);
                return _rowList.Values[index];
            }

            /// <summary>
            /// Получение объекта по индексу
            /// </summary>
            /// <param name="originalIndex">Индекс строки</param>
            /// <returns>Возвращает строку типа T3</returns>
            public T3 GetByOriginalIndex(int originalIndex)
            {
                T3 row = default(T3);
                if (!_rowList.TryGetValue(originalIndex, out row)) return default(T3);
                return row;
            }

            /// <summary>
            /// Удаление объекта из списков
            /// </summary>
            /// <param name="row">Строка типа T3</param>
            public void Remove(T3 row)
            {
                T3 r = default(T3);
                // A row not stored under its key is ignored; otherwise it is removed from the
                // sorted list by the index the row reports now.
                if (!_rowDict.TryGetValue(getKey(row), out r)) return;
                _rowDict.Remove(getKey(row));
                _rowList.Remove(getRowIndex(row));

            }

            /// <summary>
            /// Обновление строки
            /// </summary>
            /// <param name="row">Строка типа T3</param>
            public void UpdateRow(T3 row)
            {
                T3 r = default(T3);
                // Only replaces rows already stored under this key, and re-inserts the object at
                // its row index.
                if (!_rowDict.TryGetValue(getKey(row), out r)) return;
                T2 k = getKey(row);
                _rowDict[k] = row;
                int i = getRowIndex(row);
                _rowList.Remove(i);
                _rowList.Add(i, row);
            }

            /// <summary>
            /// Пересчёт индекса строки таблицы
            /// </summary>
            /// <param name="index">Индекс строки</param>
            /// <returns>Возвращает тип int, с пересчитанным индексом</returns>
            public int RecalcIndex(int index)
            {
                // Walks the sorted row indexes of this set and shifts the position past each one
                // at or below it. Example: with 2 and 5 stored, index 1 stays 1, index 2 becomes
                // 3, and index 4 becomes 6.
                int ind_temp = index;
                foreach (var item in _rowList.Keys)
                {
                    if (ind_temp < item)
                        break;
                    ind_temp++;
                }
                return ind_temp;
            }
        }
    }
}
