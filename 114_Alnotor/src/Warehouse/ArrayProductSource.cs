/*
 * Presents a jagged object array as a row source. Element 0 is the header, an object[] of column
 * names. Each later element is one data row, and its cells are matched to those names by position.
 */
using System;
using System.Collections.Generic;

namespace Alnotor.Warehouse
{
    /// <remarks>
    /// См. описание формата в docs\ProductsEncoding\TableRoad.txt
    /// </remarks>
    public class ArrayProductSource : IRowSource
    {
        /// <summary>
        /// The whole table. The header sits at index 0, so data row r is stored at index r+1.
        /// </summary>
        object[] _arr;
        string[] _fields;
        /// <summary>
        /// Maps a column name to its cell position and is filled once by GetFields. With duplicate
        /// names, the last position wins. Null or empty names get no entry, so those columns cannot
        /// be looked up.
        /// </summary>
        Dictionary<string, int> _fieldNameToIndex = new Dictionary<string, int>();

        public ArrayProductSource(object[] arr)
        {
            if (arr == null)
                throw new ArgumentNullException("arr");
            _arr = arr;
            // Builds the header and the name map at construction. GetField reads only the map, so
            // it would find no column until this has run.
            this.GetFields(0);
        }

        #region IRowSource Members

        public int Count
        {
            // The header is not counted: a header plus three data rows gives 3.
            get { return (_arr.Length - 1); }
        }

        public string[] GetFields(int rowIndex)
        {
            // Every row shares the same header, so rowIndex is ignored and the first result is
            // reused.
            if (_fields != null)
                return _fields;

            if (_arr.Length == 0)
            {
                _fields = new string[] { };
            }
            else
            {
                object[] fields = _arr[0] as object[];
                _fields = new string[fields.Length];
                for (int i = 0; i < fields.Length; i++)
                {
                    string fieldName = Convert.ToString(fields[i]);
                    _fields[i] = fieldName;
                    if (!String.IsNullOrEmpty(fieldName))
                        _fieldNameToIndex[fieldName] = i;
                }
            }

            return _fields;
        }

        /// <summary>
        /// Возвращает значение поля по имени строки и имени поля
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public object GetField(int rowIndex, string fieldName)
        {
            // Skips past the header, so rowIndex 0 reads _arr[1].
            object[] vals = _arr[rowIndex + 1] as object[];
            int fieldIndex = -1;
            if (!_fieldNameToIndex.TryGetValue(fieldName, out fieldIndex))
                return null;
            // A row shorter than the header yields null for its missing trailing cells, such as a
            // two-cell row asked for its third column.
            if (fieldIndex >= vals.Length)
                return null;
            return vals[fieldIndex];
        }

        #endregion
    }

}
