/*
 * Joins two row collections into one queryable collection, with queries running on the first
 * collection and then on the second. Both collections are registered with the HybridCollection
 * base in constructor order, and GetAt maps a combined index onto them. Field access by name first
 * looks for a public property of this class and otherwise folds that field over the rows through
 * DocumentQuery.FieldFetch.Add. HybridTable.MergeResults creates this class and also combines the
 * per-collection results here.
 */
using Alnotor.Collections;
using Alnotor.Parsing;
using Alnotor.Warehouse.Compact;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Гибридная колекция из нескольких типов (в основном объединение результата запроса серверноай таблицы и локальной копии)
    /// </summary>
    /// <remarks>Позволяет обращаться к нескольким типам данных (или источникам) из одного интерфейса</remarks>
    public class MergedRowCollection : HybridCollection, IQueryable, IExpandable
    {
        /// <summary>
        /// Both fields are set only by the constructor and are non-null, because it rejects null
        /// for either argument.
        /// </summary>
        RowCollection _first;
        RowCollection _second;
        public MergedRowCollection(RowCollection first, RowCollection second)
        {
            if (first == null)
                throw new ArgumentNullException("first");
            if (second == null)
                throw new ArgumentNullException("second");
            _first = first;
            _second = second;
            // The order of registration matches GetAt, where indexes below the first collection's
            // count belong to the first collection.
            AddCollection(first);
            AddCollection(second);
        }

        #region IQueryable Members


        /// <summary>
        /// A hit in the first collection wins; the second is searched only when the first returns
        /// null.
        /// </summary>
        public object SelectLine(ILocalScope localScope, DocumentQuery dq)
        {
            object result = null;
            if (_first != null)
                result = _first.SelectLine(localScope, dq);
            else
                result = dq.SelectLine(_first, localScope);
            if (result == null)
            {
                if (_second != null)
                    result = _second.SelectLine(localScope, dq);
                else
                    result = dq.SelectLine(_second, localScope);
            }
            return result;
        }

        /// <summary>
        /// Both collections are queried, and their results are merged with the first collection's
        /// rows ahead.
        /// </summary>
        public ICollection SelectLines(ILocalScope localScope, DocumentQuery dq)
        {
            ICollection result1 = null;
            ICollection result2 = null;
            if (_first != null)
                result1 = _first.SelectLines(localScope, dq);
            else
                result1 = dq.SelectLines(_first, localScope);
            if (_second != null)
                result2 = _second.SelectLines(localScope, dq);
            else
                result2 = dq.SelectLines(_second, localScope);
            return HybridTable.MergeResults(result1, result2);
        }

        /// <summary>
        /// Deletes from both collections and returns the sum, so 2 deletions in the first and 1 in
        /// the second give 3.
        /// </summary>
        public int DeleteLines(ILocalScope localScope, DocumentQuery dq)
        {
            int di1 = 0;
            int di2 = 0;
            if (_first != null)
                di1 = _first.DeleteLines(localScope, dq);
            else
                di1 = dq.DeleteLines(_first, localScope);
            if (_second != null)
                di2 = _second.DeleteLines(localScope, dq);
            else
                di2 = dq.DeleteLines(_second, localScope);
            return di1 + di2;
        }

        #endregion

        #region IExpandable Members

        /// <summary>
        /// Получить строку из первой и второй коллекции по индексу
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        protected Row GetAt(int index)
        {
            // Indexes run through the first collection and then the second: with 3 rows and 2
            // rows, index 3 maps to the second collection's row 0, 4 to its row 1, and 5 throws.
            if (index < 0)
            {
                throw new ArgumentException("index < 0");
            }
            if (index < _first.Count)
            {
                return _first[index];
            }
            if (index < _first.Count + _second.Count)
            {
                return _second[index - _first.Count];
            }
            throw new ArgumentException("index >= Count");
        }

        #endregion

        /// <summary>
        /// Найти записи по значению поля
        /// </summary>
        /// <param name="fieldName">Имя поля</param>
        /// <param name="value">Значение поля</param>
        /// <returns></returns>
        public ICollection FindByField(string fieldName, object value)
        {
            // Searches both collections and merges the results with MergeResults, so the first
            // collection's matches come first.
            RowCollection result1 = _first.FindByField(fieldName, value);
            RowCollection result2 = _second.FindByField(fieldName, value);
            return HybridTable.MergeResults(result1, result2);
        }
        /// <summary>
        /// Найти первую запись по значению поля
        /// </summary>
        /// <param name="fieldName">Имя поля</param>
        /// <param name="value">Значение поля</param>
        /// <returns></returns>
        public Row FindFirstByField(string fieldName, object value)
        {
            // The second collection is searched only when the first has no match.
            Row result1 = _first.FindFirstByField(fieldName, value);
            if (result1 == null)
                result1 = _second.FindFirstByField(fieldName, value);
            return result1;
        }

        #region IRow implementation

        /// <summary>
        /// Найти первую запись по значению поля
        /// </summary>
        /// <param name="fieldName">Имя поля</param>
        /// <param name="value">Значение поля</param>
        /// <returns></returns>
        public Row Find(string fieldName, object value)
        {
            return FindFirstByField(fieldName, value);
        }

        public FieldValueCollection Fields
        {
            // Every read returns a new empty collection.
            get { return new FieldValueCollection(); }
        }

        #endregion
        
        #region IFieldProvider Members

        public PropertyInfo GetProperty(string propertyName, FieldInfoCollection declaredFields)
        {
            // No properties are exposed through this provider, whatever fields are declared.
            return null;
        }

        public PropertyInfo[] GetProperties(FieldInfoCollection declaredFields)
        {
            return new PropertyInfo[0];
        }

        public object GetField(string fieldName)
        {
            if (thisType == null)
                thisType = this.GetType();

            // A case-insensitive lookup of public instance or static properties on the runtime
            // type, which is cached in thisType after the first call.
            PropertyInfo property = thisType.GetProperty(fieldName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
            if (property != null)
            {
                return property.GetValue(this, null);
            }
            // A name that is not a property of this class is treated as a row field and aggregated
            // over all rows.
            return GetCollectionFieldValue(fieldName);
        }



        public void SetField(string fieldName, object value)
        {
        }

        private object GetCollectionFieldValue(string fieldName)
        {
            return GetCollectionFieldValueByCycle(fieldName);
        }

        private object GetCollectionFieldValueByCycle(string fieldName)
        {
            object result = null;

            // Starts from null and adds each row's value through FieldFetch.Add, so an empty
            // collection yields null.
            foreach (Row row in this)
            {
                result = DocumentQuery.FieldFetch.Add(result, row.GetField(fieldName));
            }
            return result;
        }

        #endregion

        /// <summary>
        /// The runtime type, read once by GetField and reused for later property lookups.
        /// </summary>
        private System.Type thisType;
    }
}
