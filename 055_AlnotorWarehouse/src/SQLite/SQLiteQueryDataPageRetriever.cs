/*
 * Builds paged SELECT queries over a SQLite source from a fixed field list, source, filter,
 * grouping and sort, runs them, and turns each result row into a list of SQLiteFieldValue. When a
 * sort ID is set, a page past the start is found by a WHERE on the sort ID against the max (or
 * min) of the rows before it; otherwise LIMIT/OFFSET is used. Each query opens its own connection
 * from the SQLiteFile. Parameters are declared by AddParameters and then given values by
 * SetParameters, in that order. The select list and the row count are each computed once and
 * cached, and ResetRowCount clears only the count.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse.SQLite
{
    /// <summary>
    /// Holds the query pieces given at construction and never changes them, so the cached select
    /// list stays valid for the object's lifetime.
    /// </summary>
    [ComVisible(false)]
	public class SQLiteQueryDataPageRetriever : ISQLiteDataPageRetriever
	{
	    private List<SQLiteField> _fields;

	    private List<SQLiteField> _groupByFields;

	    private string _fieldsStr = null;

	    private string _fromStr;
	    
	    private string _sortColumn;

		private string _sortSource;

		private string _sortID;

		private string _whereStr;

		private string _groupBy;

		private bool _sortDesc;
				
		private List<DocumentQueryInternalParameter> _params;

		private SQLiteFile _tableFile;

		/// <summary>
		/// -1 means the count has not been computed yet; RowCount fills it in and ResetRowCount
		/// sets it back.
		/// </summary>
		private int _rowCountValue = -1;
		/// <summary>
		/// Int32.MaxValue means no overall row cap; CreateQuery adds a cap LIMIT only when the
		/// value differs from it.
		/// </summary>
		private int _rowsLimit = Int32.MaxValue;

		#region Construct

		public SQLiteQueryDataPageRetriever(SQLiteFile tableFile, List<SQLiteField> fields, string fromStr, string sortColumn, string sortID, string sortSource, bool sortDesc, string whereStr,
			List<SQLiteField> groupByFields, int rowsLimit, List<DocumentQueryInternalParameter> paramList)
		{
			_params = paramList;
			_tableFile = tableFile;

			_fields = fields;

			_fromStr = fromStr;
			
			_sortColumn = sortColumn;
			_sortDesc = sortDesc;
			_sortSource = sortSource;

			_whereStr = whereStr;

			_sortID = sortID;

			_groupByFields = groupByFields;

            _rowsLimit = rowsLimit;

			// Joins the group-by field names with ", ", so fields Region and Year give "Region,
			// Year"; an empty string means CreateQuery and RowCount add no GROUP BY.
			_groupBy = "";
            if (groupByFields != null && groupByFields.Count > 0)
            {

                foreach (var field in groupByFields)
                {

                    if (!string.IsNullOrEmpty(_groupBy))
                    {
                        _groupBy += ", ";
                    }

                    _groupBy += field.FieldName;

                }

            }

        }

        /// <summary>
        /// Same as the main constructor with no overall row cap.
        /// </summary>
        public SQLiteQueryDataPageRetriever(SQLiteFile tableFile, List<SQLiteField> fields, string fromStr, string sortColumn, string sortID, string sortSource, bool sortDesc, string whereStr,
            List<SQLiteField> groupByFields, List<DocumentQueryInternalParameter> paramList)
            :this(tableFile, fields, fromStr, sortColumn, sortID, sortSource, sortDesc, whereStr, groupByFields, int.MaxValue, paramList)
        {}

        public static SQLiteQueryDataPageRetriever Create(SQLiteFile tableFile, List<SQLiteField> fields, string fromStr, List<string> sortByFields, string sortID, string sortSource,
            bool sortDesc, string whereStr, List<SQLiteField> groupByFields, List<DocumentQueryInternalParameter> paramList)
        {
            return Create(tableFile, fields, fromStr, sortByFields, sortID, sortSource, sortDesc, whereStr, groupByFields, Int32.MaxValue, paramList);
        }

        /// <summary>
        /// Joins the sort field names into the ORDER BY text, e.g. ["Name", "Date"] gives "Name,
        /// Date".
        /// </summary>
        public static SQLiteQueryDataPageRetriever Create(SQLiteFile tableFile, List<SQLiteField> fields, string fromStr, List<string> sortByFields, string sortID, string sortSource,
            bool sortDesc, string whereStr, List<SQLiteField> groupByFields, int rowsLimit, List<DocumentQueryInternalParameter> paramList)
        {
            string sortColumn = "";
            if (sortByFields != null && sortByFields.Count > 0)
            {

                foreach (var field in sortByFields)
                {
                    if (!string.IsNullOrEmpty(sortColumn))
                    {
                        sortColumn += ", ";
                    }
                    sortColumn += field;

                }

            }

            // With no sort fields, the sort ID alone becomes the ORDER BY column.
            if (string.IsNullOrEmpty(sortColumn) && !string.IsNullOrEmpty(sortID))
            {
                sortColumn = sortID;
            }

            var retriever = new SQLiteQueryDataPageRetriever(tableFile, fields, fromStr, sortColumn, sortID, sortSource, sortDesc, whereStr, groupByFields, rowsLimit, paramList);
            return retriever;

        }

		#endregion

        #region IDataPageRetriever Members

        /// <summary>
        /// Each array element is one row, itself a List&lt;SQLiteFieldValue&gt;.
        /// </summary>
        public object[] SupplyPageOfData(int lowerPageBoundary, int rowsPerPage)
        {
            var rows = SupplyPageOfDataMinMaxStrategy(lowerPageBoundary, rowsPerPage);

            var rowLits = rows.ToArray();
            return rowLits;
        }

        public List<List<SQLiteFieldValue>> GetPage(int lowerPageBoundary, int rowsPerPage)
        {
            return SupplyPageOfDataMinMaxStrategy(lowerPageBoundary, rowsPerPage);
        }

        /// <summary>
        /// Passing -1 for both values skips the keyset filter and the OFFSET. No page LIMIT is
        /// added, but a row cap set in the constructor still limits the result.
        /// </summary>
        public List<List<SQLiteFieldValue>> GetAll()
        {
            return GetPage(-1, -1);
        }

        public void Dispose()
        {

        }

        public int GetCount()
        {
            return RowCount;
        }

	    public List<SQLiteField> GetFields()
        {
            return _fields;
        }

        /// <summary>
        /// A boundary of 0 adds neither keyset filter nor OFFSET, so this is the first row in sort
        /// order, or null when there are no rows.
        /// </summary>
        public object GetFirstRecord()
        {
            var rows = SupplyPageOfDataMinMaxStrategy(0, 1);
            return (rows != null && rows.Count > 0) ? rows[0] : null;
        }

        /// <summary>
        /// Scans the full unpaged result in query order and stops at the first match. rowIndex is
        /// the match's zero-based position in that result, or -1 with a null return when nothing
        /// matches.
        /// </summary>
        public List<SQLiteFieldValue> FindRowByFieldValue(string fieldName, object fieldValue, ref int rowIndex)
        {
            List<SQLiteFieldValue> outRow = null;
            rowIndex = -1;
            using (var conn = _tableFile.GetConnection())
            {
                using (SQLiteCommand sql = conn.CreateCommand())
                {
                    sql.CommandText = CreateQuery(-1, -1);
                    AddParameters(sql);
                    SetParameters(sql);
                    using (SQLiteDataReader rdr = sql.ExecuteReader())
                    {

                        int i = 0;
                        int index_of_fieldValueForSearch = rdr.GetOrdinal(fieldName);


                        while (rdr.Read())
                        {

                            object readerFieldValue = rdr.GetValue(index_of_fieldValueForSearch);

                            // Null and DBNull values never match, but i is still incremented for
                            // them, so rowIndex stays a true row position.
                            if (readerFieldValue != null && !(readerFieldValue is DBNull))
                            {
                                Type fieldType = readerFieldValue.GetType();
                                bool retVal = false;

                                try
                                {
                                    // fieldValue is converted to the runtime type of the column
                                    // value before Equals. A failed conversion counts as no match,
                                    // so searching "abc" in an integer column throws
                                    // FormatException, which is caught, and the scan goes on.
                                    object objToCompare = Convert.ChangeType(fieldValue, fieldType, System.Globalization.CultureInfo.InvariantCulture);
                                    retVal = readerFieldValue.Equals(objToCompare);
                                }
                                catch (InvalidCastException)
                                {
                                }
                                catch (FormatException)
                                {
                                }
                                catch (OverflowException)
                                {
                                }
                                if (retVal)
                                {
                                    rowIndex = i;
                                    outRow = FillRow(rdr);
                                    break;
                                }
                            }
                            ++i;
                        }

                    }

                }
            }

            return outRow;
        }

        #endregion

        #region Another Methods

        private string CreateQuery(int lowerPageBoundary, int rowsPerPage)
		{
			bool sortOverwritten = false;

        	string query = "";

            // A source starting with a quote is used as written; anything else is treated as a
            // table name and wrapped in brackets.
            if (_fromStr.Length > 0 && _fromStr[0] == '\'')
            {
                query = "SELECT " + GetFieldsStr() + " FROM " + _fromStr;
            }
            else
            {
                query = "SELECT " + GetFieldsStr() + " FROM [" + _fromStr + "]";
            }

            // Keyset paging: the page starts after the sort ID reached by the first
            // lowerPageBoundary rows. It uses > for ascending and < for descending, so no OFFSET
            // is needed.
            if ((lowerPageBoundary > 0) && !string.IsNullOrEmpty(_sortID))
            {
                sortOverwritten = true;
                query += " WHERE (" + _sortID;

                if (_sortDesc)
                    query += " < (";
                else
                    query += " > (";

                query += GetPreviousRecsSqlMinMaxStrategy(lowerPageBoundary) + "))";
            }

            // When the keyset condition already opened the WHERE, the caller's filter is joined
            // with AND in parentheses so its own ORs cannot escape.
            if (!string.IsNullOrEmpty(_whereStr))
            {
                if (!sortOverwritten)
                    query += " WHERE " + _whereStr;
                else
                    query += " AND (" + _whereStr + ")";
            }

            if (!string.IsNullOrEmpty(_groupBy))
            {
                query += " GROUP BY " + _groupBy;
            }
            
            query += " ORDER BY " + _sortColumn;

            if (_sortDesc)
                query += " DESC";

            // OFFSET is used only for pages past the start when there is no sort ID for keyset
            // paging.
            var sortIDNotSpecified = lowerPageBoundary > 0 && string.IsNullOrEmpty(_sortID);
            var recordOffsetForLimitOffset = Math.Max(lowerPageBoundary, 0);

            // The cap wins when it ends before the page does. With cap 100, boundary 90 and 20
            // rows per page, 100 < 110 gives LIMIT 10. With boundary 120, Math.Max keeps LIMIT at
            // 0 instead of going negative.
            if (_rowsLimit != Int32.MaxValue && (rowsPerPage < 0 || _rowsLimit < (rowsPerPage + recordOffsetForLimitOffset)))
            {
                query += " LIMIT " + Math.Max(_rowsLimit - recordOffsetForLimitOffset, 0).ToString();
            }
            else if (rowsPerPage > 0)
            {
                query += " LIMIT " + rowsPerPage.ToString();
            }
            else if(sortIDNotSpecified)
            {
                // SQLite блокирует вместе OFFSET без LIMIT, поэтому добавим LIMIT(-1) - что означает бесконечность.
                query += " LIMIT -1";
            }

            // lowerPageBoundary is skipped here only when sortIDNotSpecified holds, which already
            // requires it to be above 0.
            if (sortIDNotSpecified)
            {
                query += " OFFSET " + lowerPageBoundary.ToString();
            }

            return query;

		}

		/// <summary>
		/// Maps result columns by position to _fields. This relies on GetFieldsStr emitting one
		/// select expression per field in the same order. Each raw value is converted by the
		/// field's declared type.
		/// </summary>
		private List<SQLiteFieldValue> FillRow(SQLiteDataReader rdr)
		{
		    var retList = new List<SQLiteFieldValue>(_fields.Count);

		    for (int i = 0; i < _fields.Count; i++)
		    {
		        SQLiteField field = _fields[i];
		        var sqlValue = new SQLiteFieldValue(field.FieldName, SQLiteField.SQLiteValueToNet(field.FieldType, rdr.GetValue(i)));

		        retList.Add(sqlValue);

		    }

            return retList;
		}

		/// <summary>
		/// Each parameter's SQLite type comes from the runtime type of its value, with a null value
		/// typed as string.
		/// </summary>
		private void AddParameters(SQLiteCommand cmd)
		{
            if (_params == null)
            {
                return;
            }

			foreach (var param in _params)
			{
				Type calcedType = null;
			    if(param.Value == null)
			        calcedType = typeof(String);
			    else
				    calcedType = param.Value.GetType();
				SQLiteFieldType type = SQLiteField.GetSQLiteType(calcedType);

			    if (type == SQLiteFieldType.UNKNOWN)
			    {
			        type = SQLiteFieldType.TEXT;
                    // An unknown type is sent as TEXT, and the parameter's value is replaced by
                    // its string form in the shared list, so later queries see the string.
                    param.Value = param.Value.ToString();
			    }

			    cmd.Parameters.Add(new SQLiteParameter(param.Name, type.DBType()));
			}
		}

		/// <summary>
		/// Must run after AddParameters, because it looks each parameter up by name in
		/// cmd.Parameters.
		/// </summary>
		private void SetParameters(SQLiteCommand cmd)
		{
            if (_params == null)
            {
                return;
            }

			foreach (var param in _params)
			{
			    cmd.Parameters[param.Name].Value = SQLiteField.NetValueToSQLite(param.Value);
			}
		}

	    /// <summary>
		/// Retrieve a data page from specified query statement.
		/// </summary>
		/// <returns>Returns list containing retrieved rows</returns>
		private List<List<SQLiteFieldValue>> SupplyPageOfDataMinMaxStrategy(int lowerPageBoundary, int rowsPerPage)
		{
			//Create a buffer for the page of data.
            List<List<SQLiteFieldValue>> rowBuffer = new List<List<SQLiteFieldValue>>(10);

            // The connection and command are disposed when the page is read, so no reader stays
            // open between calls.
            using (var conn = _tableFile.GetConnection())
            {
                using (SQLiteCommand sql = conn.CreateCommand())
                {
                    try
                    {
                        sql.CommandText = CreateQuery(lowerPageBoundary, rowsPerPage);
                        AddParameters(sql);
                        SetParameters(sql);
                        using (var sqlBinaryReader = sql.ExecuteReader())
                        {
                            while (sqlBinaryReader.Read())
                            {
                                rowBuffer.Add(FillRow(sqlBinaryReader));
                            }

                        }
                    }
                    catch (Exception exc)
                    {
                        // Logs the failing SQL with the exception, then rethrows so the caller
                        // still gets the original exception.
                        Log.Write(MultiLang.TR.Translate("AZ6wwg-303", "Request execution error: ") + sql.CommandText, exc);
                        throw;
                    }
                }

            }

            return rowBuffer;
		}

		#endregion

        public void ResetRowCount()
        {
            _rowCountValue = -1;
        }

		/// <summary>
		/// Counts rows matching the filter, ignoring sort, paging and the row cap. With grouping,
		/// it counts groups through a subquery, so grouping by Region with three distinct regions
		/// gives 3. The result is cached until ResetRowCount.
		/// </summary>
		private int RowCount
		{
			get
			{
                if(_rowCountValue != -1)
                {
                    return _rowCountValue;
                }

                using (var conn = _tableFile.GetConnection())
                {
                    using (SQLiteCommand sql = conn.CreateCommand())
                    {
                        string fromSource = (_fromStr.Length > 0 && _fromStr[0] == '\'') ? _fromStr : "[" + _fromStr + "]";
                        if (string.IsNullOrEmpty(_groupBy))
                        {
                            sql.CommandText = "SELECT COUNT(*) FROM " + fromSource;

                            if (!string.IsNullOrEmpty(_whereStr))
                            {
                                sql.CommandText += " WHERE " + _whereStr;
                            }
                        }
                        else
                        {
                            sql.CommandText = "SELECT COUNT(*) FROM (SELECT ROWID FROM " + fromSource;

                            if (!string.IsNullOrEmpty(_whereStr))
                            {
                                sql.CommandText += " WHERE " + _whereStr;
                            }

                            sql.CommandText += " GROUP BY " + _groupBy + ")";
                        }

                        AddParameters(sql);
                        SetParameters(sql);
                        // SQLite returns COUNT(*) as a 64-bit integer, so it is unboxed as long
                        // before narrowing to int.
                        _rowCountValue = (int)(long)sql.ExecuteScalar();

                    }
                }

                return _rowCountValue;
			}
		}

		/// <summary>
		/// Builds the comma-separated select list once and caches it. A null field list returns ""
		/// without caching.
		/// </summary>
		private string GetFieldsStr()
		{
            bool haveAggregatedFields = (_groupByFields != null && _groupByFields.Count > 0);

            if (_fields == null)
                return "";

            if(_fieldsStr != null)
            {
                return _fieldsStr;
            }

            _fieldsStr = "";

            foreach (var field in _fields)
            {
                if (!string.IsNullOrEmpty(_fieldsStr))
                {
                    _fieldsStr += ", ";
                }

                bool needAggregate = false;
                // With grouping, a field that can aggregate and is not a group key (compared
                // case-insensitively) is wrapped in sum(). Grouping by Region over Region and
                // Amount gives "Region, sum(Amount)".
                if (haveAggregatedFields && field.CanAggregate)
                {
                    needAggregate = true;
                    foreach (var group in _groupByFields)
                    {
                        if (string.Equals(field.FieldName, group.FieldName, StringComparison.OrdinalIgnoreCase))
                        {
                            needAggregate = false;
                            break;
                        }
                    }
                }

                if (needAggregate)
                {
                    _fieldsStr += "sum(" + field.SelectFieldExpr + ")";
                }
                else
                {
                    _fieldsStr += field.SelectFieldExpr;
                }

            }

            return _fieldsStr;
		}

		/// <summary>
		/// Builds a subquery that takes the first lowerPageBoundary rows of the sort source in sort
		/// order and returns their largest sort ID, or smallest when descending. With ascending
		/// order and boundary 50, that is the highest ID among rows 1–50. The outer query then
		/// reads IDs above it. This gives the next page only when ordering by _sortColumn also
		/// orders by _sortID.
		/// </summary>
		private string GetPreviousRecsSqlMinMaxStrategy(int lowerPageBoundary)
		{
            string stSql;

            if (_sortDesc)
                stSql = "SELECT MIN(a.ResultSortColumn) FROM (";
            else
                stSql = "SELECT MAX(a.ResultSortColumn) FROM (";

            // Reads from _sortSource with only the filter applied, not from _fromStr, and without
            // grouping.
            stSql += "SELECT " + _sortID + " AS ResultSortColumn FROM " + _sortSource;

            if (!string.IsNullOrEmpty(_whereStr))
                stSql += " WHERE " + _whereStr;

            stSql += " ORDER BY " + _sortColumn;

            if (_sortDesc)
                stSql += " DESC ";

            stSql += " LIMIT " + lowerPageBoundary.ToString();

            stSql += ") a";

            return stSql;
		}


	}
}
