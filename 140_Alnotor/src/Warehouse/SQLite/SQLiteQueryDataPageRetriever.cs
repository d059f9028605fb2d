/*
 * Builds SQLite SELECT statements from a source, a field list, a sort, a filter, optional grouping
 * and an optional row cap, and runs them to return pages of rows as lists of field/value pairs.
 * Every query opens its own connection from the SQLiteFile and disposes it afterwards, so nothing
 * stays open between calls. Paging past the first row uses a key-based filter when a sort ID is
 * given, and OFFSET when it is not. The row count is cached until ResetRowCount is called. Each
 * command gets its parameters from the same shared list, added first and then given values.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data;
using MultiLang;
using System.Globalization;

namespace Alnotor.Warehouse.SQLite
{
	/// <summary>
	/// SQLite data retriever class  
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)] 
	public class SQLiteQueryDataPageRetriever : ISQLiteDataPageRetriever, IDataPageRetriever, IDisposable
	{
		/// <summary>
		/// Column order matters: GetFieldsStr emits the select list in this order and FillRow reads
		/// reader ordinal i as _fields[i].
		/// </summary>
		List<SQLiteField> _fields;
		List<SQLiteField> _groupByFields;
		/// <summary>
		/// Select list cache; stays null until GetFieldsStr first builds it, then it is reused for
		/// every query.
		/// </summary>
		String _fieldsStr;
		String _fromStr;
		String _sortColumn;
		/// <summary>
		/// Used verbatim, without brackets, as the FROM of the paging subquery.
		/// </summary>
		String _sortSource;
		String _sortID;
		String _whereStr;
		/// <summary>
		/// Comma-joined group-by field names built by the constructor; empty means no GROUP BY.
		/// </summary>
		String _groupBy;
		bool _sortDesc;
		int _rowCountValue = -1;

		//условие последней строки документа для страничной подгрузки
		int _rowsLimit = int.MaxValue; 
		List<DocumentQueryInternalParameter> _params;

		SQLiteFile _tableFile;


		/// <summary>
		/// Full constructor
		/// </summary>
		public SQLiteQueryDataPageRetriever(SQLiteFile tableFile, List<SQLiteField> fields, String fromStr, String sortColumn, String sortID, String sortSource, bool sortDesc, String whereStr, List<SQLiteField> groupByFields,
			int rowsLimit, List<DocumentQueryInternalParameter> paramList)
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
			_groupBy = "";
			//groupByFields

			if (groupByFields != null && groupByFields.Count > 0)
			{
				// For fields Region and City this yields "Region, City"; the separator is added
				// only once the string is non-empty.
				foreach (var str in groupByFields)
				{
					if (!String.IsNullOrEmpty(_groupBy))
					{
						_groupBy += ", ";
					}
					_groupBy += str.FieldName;
				}
			}
		}

		/// <summary>
		/// Full constructor
		/// </summary>
		public SQLiteQueryDataPageRetriever(SQLiteFile tableFile, List<SQLiteField> fields, String fromStr, String sortColumn, String sortID, String sortSource, bool sortDesc, String whereStr, List<SQLiteField> groupByFields, List<DocumentQueryInternalParameter> paramList) : 
			this(tableFile, fields, fromStr, sortColumn, sortID, 
				sortSource, 
				sortDesc, whereStr, groupByFields,
				int.MaxValue, paramList)
		{
		}

		/// <summary>
		/// Full constructor
		/// </summary>
		public static SQLiteQueryDataPageRetriever Create(SQLiteFile tableFile, List<SQLiteField> fields, String fromStr, List<string> sortByFields, String sortID, String sortSource, bool sortDesc, String whereStr, List<SQLiteField> groupByFields, List<DocumentQueryInternalParameter> paramList)
		{
			return Create(tableFile, fields, fromStr, sortByFields, sortID, sortSource, sortDesc, whereStr, groupByFields, Int32.MaxValue, paramList);
		}

		/// <summary>
		/// Full constructor
		/// </summary>
		public static SQLiteQueryDataPageRetriever Create(SQLiteFile tableFile, List<SQLiteField> fields, String fromStr, List<string> sortByFields, String sortID, String sortSource, bool sortDesc, String whereStr, List<SQLiteField> groupByFields, int rowsLimit, List<DocumentQueryInternalParameter> paramList)
		{
			// Sort columns are joined the same way, e.g. ["Name", "Id"] gives "Name, Id"; with
			// none, the sort ID becomes the ORDER BY column.
			string sortColumn = "";
			if (sortByFields != null && sortByFields.Count > 0)
			{
				foreach (var str in sortByFields)
				{
					if (!String.IsNullOrEmpty(sortColumn))
					{
						sortColumn += ", ";
					}
					sortColumn += str;
				}
			}
			if (String.IsNullOrEmpty(sortColumn))
			{
				if (!String.IsNullOrEmpty(sortID)) sortColumn = sortID;
			}
			return new SQLiteQueryDataPageRetriever(tableFile, fields, fromStr, sortColumn, sortID, sortSource, sortDesc, whereStr, groupByFields, rowsLimit, paramList);
		}

		/// <summary>
		/// Each array element is one row, a List&lt;SQLiteFieldValue&gt;.
		/// </summary>
		public object[] SupplyPageOfData(int lowerPageBoundary, int rowsPerPage)
		{
			var list = SupplyPageOfDataMinMaxStrategy(lowerPageBoundary, rowsPerPage);
			var arr = list.ToArray();
			return arr;
		}

		public List<List<SQLiteFieldValue>> GetPage(int lowerPageBoundary, int rowsPerPage)
		{
			return SupplyPageOfDataMinMaxStrategy(lowerPageBoundary, rowsPerPage);
		}

		/// <summary>
		/// With -1, -1 CreateQuery adds no key filter and no OFFSET, and a LIMIT only when
		/// _rowsLimit is set.
		/// </summary>
		public List<List<SQLiteFieldValue>> GetAll()
		{
			return GetPage(-1, -1);
		}


		/// <summary>
		/// Nothing to release, because every query disposes its own connection, command and reader.
		/// </summary>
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

		public object GetFirstRecord()
		{
			// Returns the first row's List<SQLiteFieldValue> boxed as object, or null when the
			// query yields nothing.
			var list = SupplyPageOfDataMinMaxStrategy(0, 1);
			if (list != null && list.Count > 0)
				return list[0];
			return null;
		}

		/// <summary>
		/// Scans the unpaged query in its sort order and stops at the first match; rowIndex is the
		/// zero-based position within that order, left at -1 with a null result when no row
		/// matches.
		/// </summary>
		public List<SQLiteFieldValue> FindRowByFieldValue(string fieldName, object fieldValue, ref int rowIndex)
		{
			List<SQLiteFieldValue> result = null;
			rowIndex = -1;
			using (SQLiteCustomConnection m_conn = _tableFile.GetConnection())
			{
				using (SQLiteCommand m_cmd = m_conn.CreateCommand())
				{
					m_cmd.CommandText = CreateQuery(-1, -1);
					AddParameters(m_cmd);
					SetParameters(m_cmd);
					using (var rdr = m_cmd.ExecuteReader())
					{
						int recNo = 0;
						var fOrdinal = rdr.GetOrdinal(fieldName);
						while (rdr.Read())
						{
							var val = rdr.GetValue(fOrdinal);
							// Each cell is converted to the runtime type of the stored value
							// before Equals is called, so for example an int argument can match a
							// long column. A NULL cell or a failed conversion skips the row.
							if (val != null && !(val is DBNull))
							{
								var type = val.GetType();
								object val2 = null;
								try
								{
									val2 = Convert.ChangeType(fieldValue, type, CultureInfo.InvariantCulture);
								}
								catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException)
								{
								}
								
								if (val.Equals(val2))
								{
									rowIndex = recNo;
									result = FillRow(rdr);
									break;
								}
							}
							// Rows with NULL in the field are still counted, so the index stays
							// equal to the row's position.
							recNo++;
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// A source beginning with a single quote is inserted as is; any other is bracketed as an
		/// identifier.
		/// </summary>
		string CreateQuery(int lowerPageBoundary, int rowsPerPage)
		{
			bool whereAdded = false;
			string query = "";

			//Add FROM
			if (_fromStr.Length > 0 && _fromStr[0] == '\'')
				query = "SELECT " + GetFieldsStr() + " FROM " + _fromStr;
			else
				query = "SELECT " + GetFieldsStr() + " FROM [" + _fromStr + "]";

			//Add WHERE Sort Column
			if (lowerPageBoundary > 0 && (!String.IsNullOrEmpty(_sortID)))
			{
				// Key-based paging: for boundary 40 in ascending order this adds WHERE (id > (max
				// id among the first 40 rows)), and uses < with the minimum when descending.
				whereAdded = true;
				query += " WHERE (" + _sortID;
				if (_sortDesc)
					query += " < (";
				else
					query += " > (";
				query += GetPreviousRecsSqlMinMaxStrategy(lowerPageBoundary) + "))";
			}

			//Add WHERE param
			if (!String.IsNullOrEmpty(_whereStr))
			{
				// A caller filter joins the key filter with AND, or becomes the only WHERE.
				if (!whereAdded)
				{
					query += " WHERE " + _whereStr;
				}
				else
				{
					query += " AND (" + _whereStr + ")";
				}
			}

			//group by
			if (!String.IsNullOrEmpty(_groupBy))
			{
				query += " GROUP BY " + _groupBy;
			}

			//Add Sort
			query += " ORDER BY " + _sortColumn;
			if (_sortDesc) query += " DESC";

			// OFFSET is the fallback for pages after the first when there is no sort ID to page
			// on.
			bool offsetAdded = lowerPageBoundary > 0 && String.IsNullOrEmpty(_sortID);
			int minBound = Math.Max(lowerPageBoundary, 0);
			bool limitAdded = false;
			// Worked example: _rowsLimit 100, boundary 80, 30 rows per page gives 100 < 110, so
			// LIMIT 20; at boundary 120, Max(-20, 0) gives LIMIT 0 and an empty page.
			if (_rowsLimit != Int32.MaxValue)
			{
				if (rowsPerPage < 0 || _rowsLimit < rowsPerPage + minBound)
				{
					query += " LIMIT " + Math.Max(_rowsLimit - minBound, 0).ToString();
					limitAdded = true;
				}
			}
			
			// SQLite accepts OFFSET only after a LIMIT, so LIMIT -1, meaning no upper bound, is
			// written when there is an offset but no page size.
			if (!limitAdded)
			{
				if (rowsPerPage > 0)
					query += " LIMIT " + rowsPerPage.ToString();
				else if (offsetAdded)
					query += " LIMIT -1";
			}

			if (offsetAdded)
				query += " OFFSET " + lowerPageBoundary.ToString();

			return query;
		}


		/// <summary>
		/// Values that IsEmptyValue reports as empty are left out, so a row can hold fewer entries
		/// than _fields; consumers match entries by FieldName, not by position.
		/// </summary>
		List<SQLiteFieldValue> FillRow(SQLiteDataReader rdr)
		{
			List<SQLiteFieldValue> newRow = new List<SQLiteFieldValue>(_fields.Count);
			
			for (int i = 0; i < _fields.Count; ++i)
			{
				SQLiteField field = _fields[i];
				object value = SQLiteField.SQLiteValueToNet(field.FieldType, rdr.GetValue(i));
				if (!SQLiteField.IsEmptyValue(value))
				{
					SQLiteFieldValue item = new SQLiteFieldValue(field.FieldName, value);
					newRow.Add(item);
				}
			}

			return newRow;
		}

		/// <summary>
		/// Must run before SetParameters, which looks parameters up by name. A null value is typed
		/// as String; a value of unknown type is replaced by its string form in the shared
		/// parameter list, so later commands see the string.
		/// </summary>
		void AddParameters(SQLiteCommand cmd)
		{
			if (_params == null)
				return;

			foreach (var item in _params)
			{
				Type type = null;
				if (item.Value == null)
					type = typeof(String);
				else
					type = item.Value.GetType();

				SQLiteFieldType sqltype = SQLiteField.GetSQLiteType(type);
				if (sqltype == SQLiteFieldType.UNKNOWN)
				{
					sqltype = SQLiteFieldType.TEXT;
					item.Value = item.Value.ToString();
				}
				cmd.Parameters.Add(new SQLiteParameter(item.Name, sqltype.DBType()));
			}
		}

		void SetParameters(SQLiteCommand cmd)
		{
			if (_params == null)
				return;

			foreach (var item in _params)
			{
				cmd.Parameters[item.Name].Value = SQLiteField.NetValueToSQLite(item.Value);
			}
		}

		/// <summary>
		/// Any failure is logged together with the generated SQL and then rethrown to the caller.
		/// </summary>
		List<List<SQLiteFieldValue>> SupplyPageOfDataMinMaxStrategy(int lowerPageBoundary, int rowsPerPage)
		{
			List<List<SQLiteFieldValue>> result = new List<List<SQLiteFieldValue>>(10);

			using (SQLiteCustomConnection m_conn = _tableFile.GetConnection())
			{
				using (SQLiteCommand m_cmd = m_conn.CreateCommand())
				{
					try
					{
						m_cmd.CommandText = CreateQuery(lowerPageBoundary, rowsPerPage);
						AddParameters(m_cmd);
						SetParameters(m_cmd);
						using (var rdr = m_cmd.ExecuteReader())
						{
							while (rdr.Read())
							{
								var row = FillRow(rdr);
								result.Add(row);
							}
						}
					}
					catch (Exception ex)
					{
						Log.Write(TR.Translate("AZ6wwg-303", "Request execution error: ") + m_cmd.CommandText, ex);
						throw;
					}
				}
			}

			return result;
		}

		public void ResetRowCount()
		{ 
			_rowCountValue = -1;
		}

		/// <summary>
		/// The count is cached until ResetRowCount; -1 marks it as not yet computed. It ignores
		/// _rowsLimit and brackets _fromStr as CreateQuery does.
		/// </summary>
		int RowCount
		{
			get
			{
				if (_rowCountValue != -1)
					return _rowCountValue;

				using (SQLiteCustomConnection m_conn = _tableFile.GetConnection())
				{
					using (SQLiteCommand m_cmd = m_conn.CreateCommand())
					{
						string fromSource = (_fromStr.Length > 0 && _fromStr[0] == '\'') ? _fromStr : "[" + _fromStr + "]";
						if (String.IsNullOrEmpty(_groupBy))
						{
							m_cmd.CommandText = "SELECT COUNT(*) FROM " + fromSource;
							if (!String.IsNullOrEmpty(_whereStr))
							{
								m_cmd.CommandText = m_cmd.CommandText + " WHERE " + _whereStr;
							}
						}
						else
						{
							// With grouping, the inner SELECT returns one row per group, so the
							// outer COUNT gives the number of groups rather than the number of
							// source rows.
							m_cmd.CommandText = "SELECT COUNT(*) FROM (SELECT ROWID FROM " + fromSource;
							if (!String.IsNullOrEmpty(_whereStr))
							{
								m_cmd.CommandText = m_cmd.CommandText + " WHERE " + _whereStr;
							}
							m_cmd.CommandText = m_cmd.CommandText + " GROUP BY " + _groupBy + ")";
						}

						AddParameters(m_cmd);
						SetParameters(m_cmd);
						// COUNT(*) comes back as a 64-bit value, and Convert.ToInt32 narrows it to
						// the cached int.
						_rowCountValue = Convert.ToInt32(m_cmd.ExecuteScalar());
					}
				}

				return _rowCountValue;
			}
		}

		/// <summary>
		/// Under grouping, aggregatable fields absent from the group-by list (compared
		/// case-insensitively) are wrapped in sum(). For example, grouping on Region with fields
		/// Region and Amount gives "Region, sum(&lt;Amount expr&gt;)". A null _fields returns ""
		/// and caches nothing.
		/// </summary>
		string GetFieldsStr()
		{

			bool groupByFilled = _groupByFields != null && _groupByFields.Count > 0;
			if (_fields == null)
				return "";

			if (_fieldsStr != null)
				return _fieldsStr;

			_fieldsStr = "";
			foreach (SQLiteField field in _fields)
			{
				if (!String.IsNullOrEmpty(_fieldsStr))
				{
					_fieldsStr += ", ";
				}

				bool addSum = false;
				if (groupByFilled && field.CanAggregate)
				{
					addSum = true;
					foreach (SQLiteField fGr in _groupByFields)
					{
						if (String.Equals(field.FieldName, fGr.FieldName, StringComparison.OrdinalIgnoreCase))
						{
							addSum = false;
							break;
						}
					}
				}
				if (addSum)
                {
					_fieldsStr += ("sum(" + field.SelectFieldExpr + ")");
				}
                else
                {
					_fieldsStr += field.SelectFieldExpr;
				}
			}
			return _fieldsStr;
		}

		/// <summary>
		/// Returns the boundary key: it selects the sort ID of the first lowerPageBoundary rows
		/// under the same filter and order, then takes their MAX when ascending or MIN when
		/// descending. For boundary 50 ascending this is the largest ID among the first 50 rows.
		/// </summary>
		string GetPreviousRecsSqlMinMaxStrategy(int lowerPageBoundary)
		{
			string query;
			if (_sortDesc)
			{
				query = "SELECT MIN(a.ResultSortColumn) FROM (";
			}
			else
			{
				query = "SELECT MAX(a.ResultSortColumn) FROM (";
			}

			query += "SELECT " + _sortID + " AS ResultSortColumn FROM " + _sortSource;

			if (!String.IsNullOrEmpty(_whereStr))
			{
				query += " WHERE " + _whereStr;
			}

			query += " ORDER BY " + _sortColumn;
			// DESC is added here as in the outer query's ORDER BY.
			if (_sortDesc) query += " DESC ";

			//OFFSET
			query += " LIMIT " + lowerPageBoundary.ToString();
			query += ") a";

			return query;
		}
	}
}
