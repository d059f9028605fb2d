/*
 * Builds the parts of SQLite select queries over one table of an SQLiteTableFile, then wraps them
 * in SQLiteQueryData or a page retriever. Those parts are the selected fields, sort order,
 * grouping, a WHERE string and its numbered parameters. A query either starts fresh from a
 * DocumentQuery or refines a parent query. A refining query keeps only fields the parent selects,
 * inherits the parent's grouping and parameters, falls back to the parent's sort, and ANDs its own
 * filter onto the parent's. Parameter numbers continue after the parent's, so the combined WHERE
 * string and parameter list stay aligned, and ROWID is the sort when none is given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data.SQLite;
using System.Linq;

using Alnotor;
using Alnotor.Parsing;

using MultiLang;

using System.Runtime.InteropServices;

namespace Alnotor.Warehouse.SQLite
{
    /// <summary>
    /// ComVisible(false) keeps this class hidden from COM clients.
    /// </summary>
    [ComVisible(false)]
    public class SQLiteTableQueryDataBuilder
    {

        /// <summary>
        /// Source of the environment table whose field map and table info drive field lookup and
        /// WHERE compilation; it is also handed to every query object and retriever built by the
        /// instance methods.
        /// </summary>
        private SQLiteTableFile _tableFile;
        /// <summary>
        /// Passed as both table-name arguments to each query object and retriever built by the
        /// instance methods.
        /// </summary>
        private string _tableName;

		public SQLiteTableQueryDataBuilder(string tableName, SQLiteTableFile tableFile)
		{
			_tableName = tableName;
            _tableFile = tableFile;
		}

		private string TableName
		{
			get
			{
				return _tableName;
			}
		}


		private List<SQLiteField> GetQueryFields(DocumentQuery dq)
		{
			return GetQueryFields(dq, _tableFile.EnvironmentTable);
		}

		private List<string> GetOrderByList(DocumentQuery dq)
		{
			return GetOrderByList(dq, _tableFile.EnvironmentTable);
		}

		private List<SQLiteField> GetGroupByList(DocumentQuery dq)
		{
			return GetGroupByList(dq, _tableFile.EnvironmentTable);
		}

		/// <summary>
		/// Fills every part of a fresh, parentless query from dq. It throws if the field list is
		/// empty, sets sortID to ROWID only when dq names no sort fields, and compiles the WHERE
		/// string with no parent, so parameter numbering starts at 1.
		/// </summary>
		private void GetCreateTableQueryParams(ILocalScope localScope, DocumentQuery dq, out List<SQLiteField> fields, out string sortID, out List<string> orderByFields, out List<SQLiteField> groupByFields, out string whereExpr, out List<DocumentQueryInternalParameter> paramList)
		{
			fields = GetQueryFields(dq);

			if (fields.Count <= 0)
			{
				throw new Exception(TR.Translate(@"AZ6wKA-279", @"No fields were found for the selection."));
			}


			sortID = "";
			orderByFields = GetOrderByList(dq);
			if (orderByFields.Count <= 0)
			{ //sort by rowid for non-predefined order
				sortID = "ROWID";
			}
			groupByFields = GetGroupByList(dq);

			GetCreateTableWhereParams(localScope, dq, this._tableFile.EnvironmentTable.TableInfo, null, out whereExpr, out paramList);

		} // GetCreateTableQueryParams



		public static void GetCreateTableWhereParams(ILocalScope localScope, DocumentQuery dq, DocumentTableInfo tableInfo, SQLiteQueryData parentQuery, out string whereExpr, out List<DocumentQueryInternalParameter> paramList)
        {
			paramList = new List<DocumentQueryInternalParameter>();
            if ((parentQuery != null) && (parentQuery.ParamList != null))
            {// where parameters from the parent query
                if (parentQuery.ParamList.Count > 0)
                {
                    paramList.AddRange(parentQuery.ParamList);
                }
            }
			// where parameters from the curretn query
			whereExpr = dq.WhereExpression;
			if (!string.IsNullOrEmpty(whereExpr))
			{ // where parameters from the curretn query
				if (dq.WhereCompiled)
				{
					paramList.AddRange(dq.QueryParameters);
				}
				else
				{
					if (dq.QueryParameters.Count > 0)
					{
						// Wraps the caller's scope so names in the expression can resolve to the
						// query's parameters during compilation; only the local variable is
						// replaced.
						localScope = new ActionSessionTemp(localScope, dq.QueryParameters);
					}

					// Numbering starts after the parameters already collected: with two parent
					// parameters the compiled ones begin at 3, matching their positions in
					// paramList.
					SQLiteHybridMath hybridMath = new SQLiteHybridMath(tableInfo, paramList.Count + 1);
					string mainTableName = dq.GetTableNameForWhereExpression();
					TableLocalScope tableScope = new TableLocalScope(mainTableName, localScope);
					whereExpr = hybridMath.CompileExpression(tableScope, whereExpr, mainTableName);

					paramList.AddRange(hybridMath.Parameters);

				} // if (dq.WhereCompiled) else 
			}// if        (!string.IsNullOrEmpty(whereExpr))
            // where string from the parent query
            if ((parentQuery != null) && (!string.IsNullOrEmpty(parentQuery.WhereExpression))) 
			{ 
				if (string.IsNullOrEmpty(whereExpr))
				{
					whereExpr = parentQuery.WhereExpression;
				}
				else
				{
					whereExpr = "(" + parentQuery.WhereExpression + ") AND (" + whereExpr + ")";
				}
			}
		} // GetCreateTableWhereParams


		/// <summary>
		/// Parentless query: rows per page and the row limit are passed through untouched, the
		/// table name fills both name arguments, and the descending flag is false.
		/// </summary>
		private SQLiteQueryData CreateTableQuery(ILocalScope localScope, DocumentQuery dq, int rowsPerPage, int rowsLimit)
		{
			List<SQLiteField> fields;

			List<SQLiteField> groupByFields;

			string sortID;
			List<string> orderByFields;
			string whereExpr;
			List<DocumentQueryInternalParameter> paramList;

			GetCreateTableQueryParams(localScope, dq, out fields, out sortID, out orderByFields, out groupByFields, out whereExpr, out paramList);
			SQLiteQueryData res = new SQLiteQueryData(_tableFile, fields, TableName, orderByFields, sortID, TableName, false, whereExpr, groupByFields, paramList, rowsPerPage, rowsLimit);
			return res;
		} // CreateTableQuery


        /// <summary>
        /// Refines queryData through AppendTableQueryParams and unpacks the resulting info into
        /// separate out values, so both query objects and retrievers can be built from the same
        /// steps.
        /// </summary>
        private void GetAppendTableQueryParams(SQLiteQueryData queryData, ILocalScope localScope, DocumentQuery dq, out List<SQLiteField> fields, out string sortID, out List<string> orderByFields, out List<SQLiteField> groupByFields, out string whereExpr, out List<DocumentQueryInternalParameter> paramList)
        {
			SQLiteQueryInfo queryInfo = AppendTableQueryParams(queryData.GetInfo(), this._tableFile.EnvironmentTable, localScope, dq);

			fields = queryInfo.Fields;
            sortID = queryInfo.SortID;
            orderByFields = queryInfo.SortByFields;
            groupByFields = queryInfo.GroupByFields;
            whereExpr = queryInfo.WhereExpression;
            paramList = queryInfo.ParamList;

        } // GetAppendTableQueryParams


        private SQLiteQueryData AppendQuery(SQLiteQueryData queryData, ILocalScope localScope, DocumentQuery dq, int rowsPerPage, int rowsLimit)
        {

            List<SQLiteField> fields;
            List<SQLiteField> groupByFields;
            string sortID;
            List<string> orderByFields;
            string whereExpr;
            List<DocumentQueryInternalParameter> paramList;

            GetAppendTableQueryParams(queryData, localScope, dq, out fields, out sortID, out orderByFields, out groupByFields, out whereExpr, out paramList);
			
			SQLiteQueryData res = new SQLiteQueryData(_tableFile, fields, TableName, orderByFields, sortID, TableName, false, whereExpr, groupByFields, paramList, rowsPerPage, rowsLimit);
            return res;
        } // AppendQuery

		public SQLiteQueryDataPageRetriever GetRetrieverByFieldValue(SQLiteQueryData queryData, string fieldName, object fieldValue)
		{
			
			bool rowidFieldFound = false;
			List<SQLiteField> fields = null;
			if (queryData != null)
			{
				fields = queryData.SelectFields;
				foreach (var f in fields)
				{
					if (f.IsRowID)
					{
						rowidFieldFound = true;
					}
				}
				if (!rowidFieldFound)
				{
					fields.Add(SQLiteTable.GetRowIDField());
				}
			}
			else
			{
				fields = _tableFile.EnvironmentTable.GetStdSelectFieldList();
			}

			List<DocumentQueryInternalParameter> paramList = new List<DocumentQueryInternalParameter>();
			if ((queryData != null) && (queryData.ParamList != null))
			{
				if (queryData.ParamList.Count > 0)
				{
					paramList.AddRange(queryData.ParamList);
				}
			}

			// The new parameter's number equals the list count after adding it, which is why the
			// format below reads paramList.Count.
			paramList.Add(new DocumentQueryInternalParameter(paramList.Count + 1, fieldValue));
			string whereExpr = string.Format("{0} == @{1}", fieldName, paramList.Count);

			// where string from the parent query
			if ((queryData != null) && (!string.IsNullOrEmpty(queryData.WhereExpression)))
			{
				whereExpr = "(" + queryData.WhereExpression + ") AND (" + whereExpr + ")";
			}

			List<SQLiteField> groupByFields = null;
			if ((queryData != null) && (queryData.GroupByFields != null))
			{
				groupByFields = queryData.GroupByFields;
			}


			string tmpSortID = "";
			string tmpSortFields = "";
			// Sort fields are joined into one comma-separated string, e.g. [a, b] becomes "a, b";
			// with none, both the sort string and the sort id fall back to ROWID.
			if ((queryData != null) && (queryData.SortByFields != null) && (queryData.SortByFields.Count > 0))
			{
				foreach (string fld in queryData.SortByFields)
				{
					if (tmpSortFields != "")
					{
						tmpSortFields += ", ";
					}
					tmpSortFields += fld;
				}
			}

			if (string.IsNullOrEmpty(tmpSortFields))
			{
				tmpSortID = "ROWID";
				tmpSortFields = "ROWID";
			}



			SQLiteQueryDataPageRetriever result = new SQLiteQueryDataPageRetriever(_tableFile, fields, TableName,
				tmpSortFields, tmpSortID, TableName, false, whereExpr, groupByFields, paramList);


			return result;
		}

		/// <summary>
		/// Passes -1 as rows per page and, through the next overload, int.MaxValue as the row
		/// limit.
		/// </summary>
		public SQLiteQueryData MakeQuery(SQLiteQueryData queryData, ILocalScope localScope, DocumentQuery dq) {

			int rowPerPage = 0;
		 
			rowPerPage = -1;

			return MakeQuery(queryData, localScope, dq, rowPerPage);
		}


		public SQLiteQueryData MakeQuery(SQLiteQueryData queryData, ILocalScope localScope, DocumentQuery dq, int rowPerPage)
		{
			return MakeQuery(queryData, localScope, dq, rowPerPage, int.MaxValue);
		}

        /// <summary>
        /// A null queryData starts a new query from the table; otherwise dq refines queryData.
        /// </summary>
        public SQLiteQueryData MakeQuery(SQLiteQueryData queryData, ILocalScope localScope, DocumentQuery dq, int rowPerPage, int rowsLimit) {
            SQLiteQueryData res = null;

			if (queryData == null)
			{
				res = CreateTableQuery(localScope, dq, rowPerPage, rowsLimit);
			}
			else
			{
				res = AppendQuery(queryData, localScope, dq, rowPerPage, rowsLimit);
			}
			return res;
        } // MakeQuery


		/// <summary>
		/// Makes the same choice between fresh and refined parameters as MakeQuery, but returns a
		/// page retriever from SQLiteQueryDataPageRetriever.Create instead of a query object.
		/// </summary>
		public SQLiteQueryDataPageRetriever CreateQueryRetriever(SQLiteQueryData queryData, ILocalScope localScope, DocumentQuery dq)
		{
			List<SQLiteField> fields;
			List<SQLiteField> groupByFields;
			string sortID;
			List<string> orderByFields;
			string whereExpr;
			List<DocumentQueryInternalParameter> paramList;

			SQLiteQueryDataPageRetriever res = null;

			if (queryData == null)
			{
				GetCreateTableQueryParams(localScope, dq, out fields, out sortID, out orderByFields, out groupByFields, out whereExpr, out paramList);
			}
			else
			{
				GetAppendTableQueryParams(queryData, localScope, dq, out fields, out sortID, out orderByFields, out groupByFields, out whereExpr, out paramList);
			}
			
			res = SQLiteQueryDataPageRetriever.Create(_tableFile, fields, TableName, orderByFields, sortID, TableName, false, whereExpr, groupByFields, paramList);

			return res;
		}

		/// <summary>
		/// Uses a newly constructed DocumentQuery for the filter, sort and grouping steps, then
		/// discards the derived field list and selects exactly reqFields. The list being cleared
		/// was freshly built by GetQueryFields, so the table's own field map is untouched.
		/// </summary>
		public SQLiteQueryDataPageRetriever CreateLowLevelFieldsRetriever(SQLiteQueryData queryData, ILocalScope localScope, SQLiteField[] reqFields)
		{
			List<SQLiteField> fields;
			List<SQLiteField> groupByFields;
			string sortID;
			List<string> orderByFields;
			string whereExpr;
			List<DocumentQueryInternalParameter> paramList;

			SQLiteQueryDataPageRetriever res = null;
			DocumentQuery dq = new DocumentQuery();
			if (queryData == null)
			{
				GetCreateTableQueryParams(localScope, dq, out fields, out sortID, out orderByFields, out groupByFields, out whereExpr, out paramList);
			}
			else
			{
				GetAppendTableQueryParams(queryData, localScope, dq, out fields, out sortID, out orderByFields, out groupByFields, out whereExpr, out paramList);
			}
			// Now change the fields. Use only the required fields!			
			fields.Clear();
			foreach (SQLiteField field in reqFields)
			{
				fields.Add(field);
			}
			
			res = SQLiteQueryDataPageRetriever.Create(_tableFile, fields, TableName, orderByFields, sortID, TableName, false, whereExpr, groupByFields, paramList);
			
			return res;
		}


		/// <summary>
		/// Selects all table fields when dq names none, otherwise only names found in the table,
		/// silently skipping unknown ones. ROWID is appended every time, plus the UID field when
		/// the table has one, so the result is never empty.
		/// </summary>
		private static List<SQLiteField> GetQueryFields(DocumentQuery dq, SQLiteTable table)
		{

			List<SQLiteField> fields = new List<SQLiteField>(table.Fields.Values.Count);
			if (dq.Fields.Count <= 0)
			{
				foreach (SQLiteField item in table.Fields.Values)
				{ 
					fields.Add(item);
				}
			}
			else
			{
				foreach (string fn in dq.Fields)
				{
					if (table.Fields.ContainsKey(fn))
					{
						fields.Add(table.Fields[fn]);
					}
				}
			}

			fields.Add(SQLiteTable.GetRowIDField());

			if (table.HasUIDField)
			{
				fields.Add(SQLiteTable.GetUIDField());
			}
			return fields;
		} // GetQueryFields



		/// <summary>
		/// Keeps only group-by names that exist in the table, in dq's order; an empty list means no
		/// grouping.
		/// </summary>
		private static List<SQLiteField> GetGroupByList(DocumentQuery dq, SQLiteTable table)
		{			
			List<SQLiteField> res = new List<SQLiteField>();
			if ((dq.GroupBy != null) && (dq.GroupBy.Count > 0))
			{
				foreach (string fn in dq.GroupBy)
				{
					SQLiteField fld = null;
					if (table.Fields.TryGetValue(fn, out fld))
					{
						res.Add(fld);
					}
				}
			}
			
			return res;
		} // GetGroupByList

		/// <summary>
		/// Copies sort names as given, without checking them against the table.
		/// </summary>
		private static List<string> GetOrderByList(DocumentQuery dq, SQLiteTable table)
		{			
			List<string> res = new List<string>();
			if ((dq.SortBy != null) && (dq.SortBy.Count > 0))
			{
				foreach (string fn in dq.SortBy)
				{
					res.Add(fn);
				}
			}
			
			return res;
		}





		/// <summary>
		/// Derives a child query from a parent's info. The child's fields are those it would select
		/// on its own, narrowed to names the parent also selects, and it throws if nothing is left.
		/// Grouping is the parent's list followed by the child's. The child's sort replaces the
		/// parent's, the parent's sort applies when the child has none, and ROWID is the last
		/// fallback.
		/// </summary>
		public static SQLiteQueryInfo AppendTableQueryParams(SQLiteQueryInfo queryInfo, SQLiteTableCommon table, ILocalScope localScope, DocumentQuery dq)
		{
			SQLiteQueryInfo newInfo = new SQLiteQueryInfo();


			List<SQLiteField> newFields = GetQueryFields(dq, table);


			if (newFields.Count <= 0)
			{
				throw new Exception(TR.Translate(@"AZ6wHg-278", @"There are no fields to select."));
			}


			// remove non existant fields in the parent query
			List<SQLiteField> pfields = queryInfo.Fields;
			// Removes in place without advancing i, so the element that shifts into slot i is
			// still checked.
			int i = 0;
			while (i < newFields.Count)
			{					
				if (pfields.Find(f => f.FieldName == newFields[i].FieldName) == null)
				{
					newFields.RemoveAt(i);
				}
				else
				{
					i++;
				}
			}


			if (newFields.Count <= 0)
			{
				throw new Exception(TR.Translate(@"AZ6wHg-278", @"There are no fields to select."));
			}

			newInfo.Fields = newFields;

			newInfo.GroupByFields = new List<SQLiteField>();

			// parent
			newInfo.GroupByFields.AddRange(queryInfo.GroupByFields);

			newInfo.GroupByFields.AddRange(GetGroupByList(dq, table));


			newInfo.SortID = "";
			newInfo.SortByFields = GetOrderByList(dq, table);
			if ((newInfo.SortByFields.Count <= 0) && (queryInfo.SortByFields != null))
			{
				newInfo.SortByFields.AddRange(queryInfo.SortByFields);
			}

			if (newInfo.SortByFields.Count <= 0)
			{ //sort by rowid for non-predefined order
				newInfo.SortID = "ROWID";
			}

                // where parameters
                newInfo.ParamList = new List<DocumentQueryInternalParameter>();
                if (queryInfo.ParamList != null)
                {
                    // where parameters from the parent
                    if (queryInfo.ParamList.Count > 0)
                    {
                        newInfo.ParamList.AddRange(queryInfo.ParamList);
                    }
                }

                newInfo.WhereExpression = dq.WhereExpression;
                if (!string.IsNullOrEmpty(newInfo.WhereExpression))
			{ 
				// where parameters
				if (dq.WhereCompiled)
				{					
					newInfo.ParamList.AddRange(dq.QueryParameters);
				}
				else
				{

					if (dq.QueryParameters.Count > 0)
					{
						localScope = new ActionSessionTemp(localScope, dq.QueryParameters);
					}

					// Child parameters are numbered after the parent's: with three parent
					// parameters the first compiled one is number 4.
					SQLiteHybridMath hybridMath = new SQLiteHybridMath(table.TableInfo, newInfo.ParamList.Count + 1);
					string mainTableName = dq.GetTableNameForWhereExpression();
					TableLocalScope tableScope = new TableLocalScope(mainTableName, localScope);
					newInfo.WhereExpression = hybridMath.CompileExpression(tableScope, newInfo.WhereExpression, mainTableName);

					newInfo.ParamList.AddRange(hybridMath.Parameters);

				} // if (dq.WhereCompiled) else 
			}// if        (!string.IsNullOrEmpty(whereExpr))
			// where string from the parent query
			if (!string.IsNullOrEmpty(queryInfo.WhereExpression))
			{ 
				if (string.IsNullOrEmpty(newInfo.WhereExpression)) 
				{
					newInfo.WhereExpression = queryInfo.WhereExpression;
				}
				else
				{
					newInfo.WhereExpression = "(" + queryInfo.WhereExpression + ") AND (" + newInfo.WhereExpression + ")";
				}
			}

            // The FROM text and sort source are carried over from the parent unchanged.
            newInfo.FromStr = queryInfo.FromStr;

			newInfo.SortSource = queryInfo.SortSource;

			return newInfo;
		}// AppendTableQueryParams


		/// <summary>
		/// Builds a query object straight from prepared info, with single quotes stripped from the
		/// table name, e.g. 'Orders' becomes Orders, and the sort direction taken from the info.
		/// </summary>
		public static SQLiteQueryData MakeQuery(SQLiteQueryInfo queryInfo, SQLiteTableFile file, ILocalScope localScope, DocumentQuery dq, int rowPerPage, int rowsLimit)
		{
			SQLiteTableCommon table = file.EnvironmentTable;
			SQLiteQueryData result = new SQLiteQueryData(file,
				queryInfo.Fields, table.TableName.Replace("'", ""),
				queryInfo.SortByFields, queryInfo.SortID, table.TableName.Replace("'", ""),
				queryInfo.SortDesc,
				queryInfo.WhereExpression,
				queryInfo.GroupByFields,
				queryInfo.ParamList,
				rowPerPage, rowsLimit);
			return result;
		}
    }


    /// <summary>
    /// Exception type with no message or data of its own; no code in this document throws it.
    /// </summary>
    public class SQLiteUnsupportedComplexQuery : System.Exception
    {
        public SQLiteUnsupportedComplexQuery()
        {
        }
    }
}
