/*
 * Wraps a 1С value table, reached through late-bound dispatch calls, as a read-only list of Row
 * objects. OneC_ValueTable reads the table's column collection once in its constructor, and
 * OneC_ColumnsCollection copies the column names into a name-to-index map at that moment. Each
 * indexer read fetches one row and wraps it in ValueTableRow, which resolves names through that
 * shared map. It then copies into a new Row the values for each configured FieldInfo. Every
 * mutating IList member throws NotSupportedException, and enumeration goes through
 * OneC_Enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Alnotor.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Таблица значений 1С, представленная как список строк
    /// </summary>
    [ComVisible(false)]
    public class OneC_ValueTable : OneC_ObjectBase, IList<Row>
    {
        /// <summary>
        /// Fields to copy into each Row. This is never null after construction, because a null
        /// argument is replaced by an empty collection; rows then carry only the uid.
        /// </summary>
        protected FieldInfoCollection _fields;
        /// <summary>
        /// Built once in the constructor, so its name map holds only the columns present at that
        /// moment.
        /// </summary>
        protected OneC_ColumnsCollection _columns;

        /// <summary>
        /// Колонки таблицы
        /// </summary>
        public OneC_ColumnsCollection Columns
        {
            get { return _columns; }
        }

        /// <summary>
        /// Проверяет, объект является таблицей значений или нет
        /// </summary>
        public static bool IsValueTable(object obj)
        {
            // A non-null PROPERTY_INDEXES value is taken as the sign of a value table; any object
            // whose property read returns null is reported as not one.
            object indexes = DispatchHelper.DispatchPropertyGet(obj, PROPERTY_INDEXES);
            return indexes != null;
        }

        public OneC_ValueTable(object objAppDispatch, object objValueTable, FieldInfoCollection fields)
            : base(objValueTable)
        {
            _objAppDispatch = objAppDispatch;
            _fields = fields;
            if (_fields == null)
            {
                _fields = new FieldInfoCollection();
            }
            // Columns are read through Object only after the base constructor has received
            // objValueTable.
            object columns = DispatchHelper.DispatchPropertyGet(Object, PROPERTY_COLUMNS);
            _columns = new OneC_ColumnsCollection(columns);
        }

        /// <summary>
        /// Кол-во строк
        /// </summary>
        public int Count
        {
            // The dispatch result is unboxed straight to int, so a result of any other boxed type
            // raises InvalidCastException.
            get { return (int)DispatchHelper.DispatchMethod(Object, METHOD_COUNT); }
        }

        /// <summary>
        /// Tries up to three names in order (FieldName, then Alias, then Uni) and stops at the
        /// first non-null value; Alias and Uni are skipped when null or empty. realFieldName ends
        /// as the column name of the last attempt, which is the matched column whenever the result
        /// is non-null.
        /// </summary>
        private object GetRowValue(ValueTableRow valueTableRow, FieldInfo fi, out string realFieldName)
        {
            object value = GetRowValue(valueTableRow, fi.FieldName, out realFieldName);
            if (value == null && !string.IsNullOrEmpty(fi.Alias))
            {
                value = GetRowValue(valueTableRow, fi.Alias, out realFieldName);
            }
            if (value == null && !string.IsNullOrEmpty(fi.Uni))
            {
                value = GetRowValue(valueTableRow, fi.Uni, out realFieldName);
            }
            return value;
        }

        /// <summary>
        /// For one name, first tries the name with every dot turned into an underscore, then
        /// "Product_" and "Packing_" in front of the unchanged name. Example: "Unit.Code" is looked
        /// up as "Unit_Code", then "Product_Unit.Code", then "Packing_Unit.Code". A missing column
        /// and a null cell both come back as null, so either one moves the search on.
        /// </summary>
        private object GetRowValue(ValueTableRow valueTableRow, string fieldName, out string realFieldName)
        {
            string columnName = fieldName.Replace('.', '_');
            object value = valueTableRow[columnName];
            if (value == null)
            {
                columnName = "Product_" + fieldName;
                value = valueTableRow[columnName];
                if (value == null)
                {
                    columnName = "Packing_" + fieldName;
                    value = valueTableRow[columnName];
                }
            }
            realFieldName = columnName;
            return value;
        }

        public Row this[int index]
        {
            get
            {
                // Each read makes a fresh dispatch call and builds new ValueTableRow and Row
                // objects. Nothing is cached, so two reads of one index give distinct Row
                // instances.
                object rowObject = DispatchHelper.DispatchMethod(Object, METHOD_GET, index);
                if (rowObject == null)
                {
                    return null;
                }

                ValueTableRow valueTableRow = new ValueTableRow(rowObject, _columns);
                Row row = new Row();

                // The uid is set only when the REF_NAME column exists, holds a value and XMLString
                // reports success; otherwise the Row keeps its default uid.
                object refValue = valueTableRow[REF_NAME];
                string uid;
                if (refValue != null && XMLString(_objAppDispatch, refValue, out uid))
                {
                    row.InternalSetUid(uid);
                }

                foreach (FieldInfo fi in _fields)
                {
                    string realFieldName = null;
                    object value = GetRowValue(valueTableRow, fi, out realFieldName);
                    // Null and DBNull cells are left out of the Row entirely rather than stored as
                    // empty entries.
                    if (value == null || value is DBNull)
                    {
                        continue;
                    }

                    // Strings are trimmed and dropped when nothing is left, so "  " produces no
                    // entry while " 12 " is stored as "12".
                    if (value is string)
                    {
                        string trimmed = ((string)value).Trim();
                        if (string.IsNullOrEmpty(trimmed))
                        {
                            continue;
                        }
                        value = trimmed;
                    }
                    else
                    {
                        string xmlValue;
                        // A value is replaced by its string form only when it is marshal-by-ref
                        // (such as a COM object), IsRef accepts it and XMLString converts it; all
                        // other values are stored unchanged.
                        if (value.GetType().IsMarshalByRef && IsRef(value) && XMLString(_objAppDispatch, value, out xmlValue))
                        {
                            value = xmlValue;
                        }
                    }
                    // The key is the column name that was actually matched, which can differ from
                    // fi.FieldName.
                    row.Fields.Add(realFieldName, value);
                }
                return row;
            }
            set { throw new NotSupportedException(); }
        }

        public IEnumerator<Row> GetEnumerator()
        {
            return new OneC_Enumerator<Row>(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new OneC_Enumerator<Row>(this);
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public int IndexOf(Row item)
        {
            throw new NotSupportedException();
        }

        public void Insert(int index, Row item)
        {
            throw new NotSupportedException();
        }

        public void RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        public void Add(Row item)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public bool Contains(Row item)
        {
            throw new NotSupportedException();
        }

        public void CopyTo(Row[] array, int arrayIndex)
        {
            throw new NotSupportedException();
        }

        public bool Remove(Row item)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Строка таблицы значений 1С
    /// </summary>
    [ComVisible(false)]
    public class ValueTableRow : OneC_ObjectBase
    {
        /// <summary>
        /// Shared with the owning table, so name lookups use the map built when the table was
        /// constructed.
        /// </summary>
        private OneC_ColumnsCollection _columns;

        public ValueTableRow(object objValueTableRow, OneC_ColumnsCollection columns)
            : base(objValueTableRow)
        {
            _columns = columns;
        }

        public object this[string strName]
        {
            get
            {
                int index;
                // An unknown name returns null without a dispatch call, the same result as an
                // empty cell.
                if (!_columns.NameToIndex.TryGetValue(strName, out index))
                {
                    return null;
                }
                return this[index];
            }
        }

        public object this[int nColumnIndex]
        {
            get { return DispatchHelper.DispatchMethod(Object, METHOD_GET, nColumnIndex); }
        }
    }

    /// <summary>
    /// Коллекция колонок таблицы значений 1С
    /// </summary>
    [ComVisible(false)]
    public class OneC_ColumnsCollection : OneC_ObjectBase, IList<OneC_Column>
    {
        public Dictionary<string, int> NameToIndex
        {
            get { return _dictNameToIndex; }
        }

        private Dictionary<string, int> _dictNameToIndex = new Dictionary<string, int>();

        /// <summary>
        /// Reads Count and each column's Name through dispatch calls: one call per loop check and
        /// one per column. Dictionary.Add throws ArgumentException if two columns share a name, and
        /// the default comparer makes later lookups case-sensitive.
        /// </summary>
        public OneC_ColumnsCollection(object objColumnsCollection)
            : base(objColumnsCollection)
        {
            for (int i = 0; i < Count; i++)
            {
                string name = this[i].Name;
                _dictNameToIndex.Add(name, i);
            }
        }

        public int Count
        {
            get { return (int)DispatchHelper.DispatchMethod(Object, METHOD_COUNT); }
        }

        public OneC_Column this[int index]
        {
            // Wraps a fresh OneC_Column on each read; writes throw.
            get { return new OneC_Column(DispatchHelper.DispatchMethod(Object, METHOD_GET, index)); }
            set { throw new NotSupportedException(); }
        }

        public OneC_Column this[string name]
        {
            get
            {
                int index;
                // An unknown name gives null, not an exception.
                if (!_dictNameToIndex.TryGetValue(name, out index))
                {
                    return null;
                }
                return this[index];
            }
        }

        public IEnumerator<OneC_Column> GetEnumerator()
        {
            return new OneC_Enumerator<OneC_Column>(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new OneC_Enumerator<OneC_Column>(this);
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public void Add(OneC_Column item)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public bool Contains(OneC_Column item)
        {
            throw new NotSupportedException();
        }

        public void CopyTo(OneC_Column[] array, int arrayIndex)
        {
            throw new NotSupportedException();
        }

        public int IndexOf(OneC_Column item)
        {
            throw new NotSupportedException();
        }

        public void Insert(int index, OneC_Column item)
        {
            throw new NotSupportedException();
        }

        public void RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        public bool Remove(OneC_Column item)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Колонка таблицы значений 1С
    /// </summary>
    [ComVisible(false)]
    public class OneC_Column : OneC_ObjectBase
    {
        public OneC_Column(object objColumn)
            : base(objColumn)
        {
        }

        public string Name
        {
            get { return (string)DispatchHelper.DispatchPropertyGet(Object, PROPERTY_NAME); }
        }

        public object ValueType
        {
            get { return DispatchHelper.DispatchPropertyGet(Object, PROPERTY_VALUETYPE); }
        }

        public int Width
        {
            // Unboxed directly to int; a non-int result raises InvalidCastException.
            get { return (int)DispatchHelper.DispatchPropertyGet(Object, PROPERTY_WIDTH); }
        }
    }
}
