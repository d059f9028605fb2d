/*
 * Presents a list of Row objects as a row source. Row indices are list positions, and each row
 * reports its own field names, so rows can differ in their columns.
 */
using System;
using System.Collections.Generic;

namespace Alnotor.Warehouse
{
    public class RowsProductSource:IRowSource
    {
        /// <summary>
        /// Remembers rows already fetched by index; GetRow fills it.
        /// </summary>
        Dictionary<int,Row> _indexToRow=new Dictionary<int,Row>();
        IList<Row> _rows;

        /// <summary>
        /// Создает построчный IRowSource на основе переданного списка строк
        /// </summary>
        /// <param name="rows"></param>
        public RowsProductSource (IList<Row> rows)
        {
            if (rows == null)
                throw new ArgumentNullException("rows");
            _rows = rows;
        }

        #region IRowSource Members

        public string[] GetFields(int rowIndex)
        {
            // An empty list gives an empty name array without reading any row.
            if (_rows.Count == 0)
                return new string[] { };
            Row row = this.GetRow(rowIndex);

            string[] ret = new string[row.Fields.Count];
            for (int j = 0; j < row.Fields.Count; j++)
                ret[j] = row.Fields[j].FieldName;
            return ret;
        }

        public int Count
        {
            get
            {
                return _rows.Count;
            }
        }

        public object GetField(int rowIndex, string fieldName)
        {
            return this.GetRow(rowIndex).GetField(fieldName);
        }

        #endregion

        /// <summary>
        /// The first call for an index reads the list and stores the row. Later calls return the
        /// stored row even if the list has changed since.
        /// </summary>
        private Row GetRow(int rowIndex)
        {
            Row row = null;
            if (_indexToRow.TryGetValue(rowIndex, out row))
                return row;
            row = _rows[rowIndex];
            _indexToRow[rowIndex] = row;
            return row;
        }
    }
}
