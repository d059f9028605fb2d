/*
 * Turns DocumentQuery objects into SQLiteQueryData and page retrievers for one table of a
 * SQLiteTableFile. Without a previous query, the field, group-by, sort and WHERE lists come
 * straight from the DocumentQuery. With a previous query, the new one narrows it: fields are
 * intersected with the old ones, group-by fields are appended, sort is replaced or inherited, and
 * WHERE clauses are joined with AND. Parameters of the earlier query stay first in the list, and
 * new ones are numbered after them. When no sort fields remain, ROWID is used as the sort.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Alnotor.Parsing;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse.SQLite
{
    /// <summary>
    /// Thrown exception when unsuppported SQL query is isn't supported by this Database object.
    /// </summary>
    public class SQLiteUnsupportedComplexQuery : Exception
    {
        public SQLiteUnsupportedComplexQuery() : base() { }
    }

	/// <summary>
	/// Creates SQLiteQueryData from DocumentQuery objects
	/// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
	public class SQLiteTableQueryDataBuilder
	{
		#region private members
			
        /// <summary>
        /// Its EnvironmentTable is cast to SQLiteTable by the instance helpers below, so it must be
        /// one at run time.
        /// </summary>
        private SQLiteTableFile _tableFile;
		private string _tableName;

		#endregion //PRIVATE

        #region ITableQueryDataBuilder Members

		public SQLiteTableQueryDataBuilder(string tableName, SQLiteTableFile tableFile)
            {
			_tableName = tableName;
			_tableFile = tableFile;
            }

		private string TableName
			{
			get { return _tableName; }
			}

		/// <summary>
		/// These three wrappers bind the static helpers to the file's environment table.
		/// </summary>
		private List<SQLiteField> GetQueryFields(DocumentQuery dq)
			{
			return GetQueryFields(dq, (SQLiteTable)_tableFile.EnvironmentTable);
			}

		private List<string> GetOrderByList(DocumentQuery dq)
			{
			return GetOrderByList(dq, (SQLiteTable)_tableFile.EnvironmentTable);
			}

		private List<SQLiteField> GetGroupByList(DocumentQuery dq)
			{
			return GetGroupByList(dq, (SQLiteTable)_tableFile.EnvironmentTable);
			}

		private void GetCreateTableQueryParams(ILocalScope localScope, DocumentQuery dq,
			out List<SQLiteField> fields, out string sortID, out List<string> orderByFields,
			out List<SQLiteField> groupByFields, out string whereExpr, out List<DocumentQueryInternalParameter> paramList)
			{
			// An empty field list can happen when an aggregate names an unknown field; it stops
			// the build with an exception.
			fields = GetQueryFields(dq);
			if (fields.Count <= 0)
				throw new Exception(MultiLang.TR.Translate("AZ6wKA-279", "No fields were found for the selection."));
			sortID = "";
			orderByFields = GetOrderByList(dq);
			// sortID stays empty when explicit order-by fields exist and becomes ROWID otherwise.
			if (orderByFields.Count <= 0) sortID = "ROWID";
			groupByFields = GetGroupByList(dq);
			// No parent query is passed, so parameter numbering starts at 1.
			GetCreateTableWhereParams(localScope, dq, _tableFile.EnvironmentTable.TableInfo, null, out whereExpr, out paramList);
			}

        public static void GetCreateTableWhereParams(ILocalScope localScope, DocumentQuery dq, DocumentTableInfo tableInfo, SQLiteQueryData parentQuery,
                out string whereExpr, out List<DocumentQueryInternalParameter> paramList)
            {
            // Parent parameters go first so that placeholders already present in the parent WHERE
            // keep their positions.
            paramList = new List<DocumentQueryInternalParameter>();
            if (parentQuery != null && parentQuery.ParamList != null && parentQuery.ParamList.Count > 0)
                paramList.AddRange(parentQuery.ParamList);
            whereExpr = dq.WhereExpression;
            if (!string.IsNullOrEmpty(whereExpr))
                {
                // specific query parameters (e.g parameters captured in @(func:self.Tab1@business_DES)) 
                if (dq.WhereCompiled)
                    {
                    // A precompiled WHERE brings its own parameters, which are appended unchanged
                    // after the parent's.
                    paramList.AddRange(dq.QueryParameters);
                    }
                else
                    {
                    // The query's own parameters are made visible to the compiler through an
                    // ActionSessionTemp scope wrapped around the caller's scope.
                    if (dq.QueryParameters.Count > 0)
                        localScope = new ActionSessionTemp(localScope, dq.QueryParameters);
                    // The next free parameter number is passed in. For example, a parent with two
                    // parameters gives 3.
                    var hm = new SQLiteHybridMath(tableInfo, paramList.Count + 1);
                    var tableForWhere = dq.GetTableNameForWhereExpression();
                    var localScopeForWhere = new TableLocalScope(tableForWhere, localScope);
                    whereExpr = hm.CompileExpression(localScopeForWhere, whereExpr, tableForWhere);
                    paramList.AddRange(hm.Parameters);
                    }
                }
            // For example, parent "a = @1" and new "b = @2" give "(a = @1) AND (b = @2)". When the
            // new expression is empty, the parent's is used alone.
            if (parentQuery != null && !string.IsNullOrEmpty(parentQuery.WhereExpression))
                {
                if (string.IsNullOrEmpty(whereExpr))
                    {
                    whereExpr = parentQuery.WhereExpression;
                    }
                else
                    whereExpr = "(" + parentQuery.WhereExpression + ") AND (" + whereExpr + ")";
                }
            }


		private SQLiteQueryData CreateTableQuery(ILocalScope localScope, DocumentQuery dq, int rowsPerPage, int rowsLimit)
			{
			List<SQLiteField> fields, groupByFields;
			string sortID;
			List<string> orderByFields;
			string whereExpr;
			List<DocumentQueryInternalParameter> paramList;
			this.GetCreateTableQueryParams(localScope, dq, out fields, out sortID, out orderByFields, out groupByFields,
				out whereExpr, out paramList);
			// The table name fills both table-name arguments, and the false argument is passed for
			// the constructor's flag.
			return new SQLiteQueryData(_tableFile, fields, TableName, orderByFields, sortID, TableName, false,
				whereExpr, groupByFields, paramList, rowsPerPage, rowsLimit);
			}

		private void GetAppendTableQueryParams(SQLiteQueryData queryData, ILocalScope localScope, DocumentQuery dq,
			out List<SQLiteField> fields, out string sortID, out List<string> orderByFields,
			out List<SQLiteField> groupByFields, out string whereExpr, out List<DocumentQueryInternalParameter> paramList)
			{
			// NOTE: fields cannot be appended
			var queryInfo = AppendTableQueryParams(queryData.GetInfo(), _tableFile.EnvironmentTable, localScope, dq);
			fields = queryInfo.Fields;
			sortID = queryInfo.SortID;
			orderByFields = queryInfo.SortByFields;
			groupByFields = queryInfo.GroupByFields;
			whereExpr = queryInfo.WhereExpression;
			paramList = queryInfo.ParamList;
			}

		private SQLiteQueryData AppendQuery(SQLiteQueryData queryData, ILocalScope localScope, DocumentQuery dq, int rowsPerPage, int rowsLimit)
			{
			List<SQLiteField> fields, groupByFields;
			List<string> orderByFields;
			string sortID;
			string whereExpr;
			List<DocumentQueryInternalParameter> paramList;
			this.GetAppendTableQueryParams(queryData, localScope, dq, out fields,
				out sortID, out orderByFields, out groupByFields, out whereExpr, out paramList);

			return new SQLiteQueryData(_tableFile, fields, TableName, orderByFields, sortID, TableName, false,
				whereExpr, groupByFields, paramList, rowsPerPage, rowsLimit);
			}

		/// <summary>
		/// Получает ретривер выборки по полю для LLF, учитывает уже отобранные в предыдущем запросе
		/// данные и уже загруженные Static Fields
		/// </summary>
		public SQLiteQueryDataPageRetriever GetRetrieverByFieldValue(SQLiteQueryData queryData, string fieldName, object fieldValue)
            {
            // Builds a retriever for the rows whose field equals one value, inside the rows of the
            // previous query if there is one. The previous select list is used, and the ROWID
            // field is added to it when no field in it is a row id.
            var hasRowIdField = false;
            var fields = new List<SQLiteField>();
            if (queryData != null)
                {
                fields = queryData.SelectFields;
                foreach (var field in fields)
                    {
                    if (field.IsRowID)
                        hasRowIdField = true;
                    }
                if (!hasRowIdField)
                    fields.Add(SQLiteTable.GetRowIDField());
                }
            else
                fields = _tableFile.EnvironmentTable.GetStdSelectFieldList();
            string whereStr;
            List<DocumentQueryInternalParameter> paramList= new List<DocumentQueryInternalParameter>();
            if (queryData != null && queryData.ParamList != null && queryData.ParamList.Count > 0)
                paramList.AddRange(queryData.ParamList);

            // The value becomes the last parameter. For example, with two earlier parameters it
            // gets number 3 and the filter reads "Field == @3".
            paramList.Add(new DocumentQueryInternalParameter(paramList.Count + 1, fieldValue));
            whereStr = string.Format("{0} == @{1}", fieldName, paramList.Count);
            // The previous filter stays in force; the new condition is added with AND.
            if (queryData != null && !string.IsNullOrEmpty(queryData.WhereExpression))
                whereStr = "(" + queryData.WhereExpression + ") AND (" + whereStr + ")";
            List<SQLiteField> groupByFields = null;
            if (queryData != null && queryData.GroupByFields != null)
                groupByFields = queryData.GroupByFields;
            var tableName = TableName;


            // Make a new SortBy string
            var sortByStr = "";
            var sortBySourceStr = "";
            // Previous sort names are joined with ", ", so ["Name", "Date"] becomes "Name, Date".
            if (queryData != null && queryData.SortByFields != null && queryData.SortByFields.Count>0)
                {
                foreach (var sortField in queryData.SortByFields)
                    {
                    if (!string.IsNullOrEmpty(sortBySourceStr)) sortBySourceStr += ", ";
                    sortBySourceStr += sortField;
                    }
                }
            // sortByStr stays empty unless there was no previous sort, in which case both strings
            // fall back to ROWID.
            if (string.IsNullOrEmpty(sortBySourceStr))
                {
                sortBySourceStr = "ROWID";
                sortByStr = sortByStr = "ROWID";
                }

            return new SQLiteQueryDataPageRetriever(_tableFile, 
                fields,
                TableName,
                sortBySourceStr,
                sortByStr,
                tableName,
                false,
                whereStr,
                groupByFields,
                paramList);
            }

        public SQLiteQueryData MakeQuery(SQLiteQueryData queryData, ILocalScope localScope, DocumentQuery dq)
            {
            // A page size of 0 is forwarded as given.
            var rowPerPage = 0;
            return MakeQuery(queryData, localScope, dq, rowPerPage);
            }


        public SQLiteQueryData MakeQuery(SQLiteQueryData queryData, ILocalScope localScope, DocumentQuery dq, int rowPerPage)
            {
            // int.MaxValue is passed as the row limit, which stands for no limit.
            return MakeQuery(queryData, localScope, dq, rowPerPage, int.MaxValue);
            }


        public SQLiteQueryData MakeQuery(SQLiteQueryData queryData, ILocalScope localScope, DocumentQuery dq, int rowPerPage, int rowsLimit)
            {
            // With no previous query a fresh query is created; otherwise the DocumentQuery is
            // applied on top of the previous one.
            SQLiteQueryData qdata = null;
            if (queryData == null)
                {
                qdata = CreateTableQuery(localScope, dq, rowPerPage, rowsLimit);
                }
            else
                {
                qdata = AppendQuery(queryData, localScope, dq, rowPerPage, rowsLimit);
                }
            return qdata;
            }

            public SQLiteQueryDataPageRetriever CreateQueryRetriever(SQLiteQueryData queryData, ILocalScope localScope, DocumentQuery dq)
                {
                List<SQLiteField> fields, groupByFields;
                string sortID;
                List<string> orderByFields;
                string whereExpr;
                List<DocumentQueryInternalParameter> paramList;
                // This uses the same parameter building as MakeQuery but returns a retriever made
                // by SQLiteQueryDataPageRetriever.Create.
                if (queryData == null)
                    this.GetCreateTableQueryParams(localScope, dq, out fields, out sortID, out orderByFields, out groupByFields,
                        out whereExpr, out paramList);
                else
                    this.GetAppendTableQueryParams(queryData, localScope, dq, out fields, out sortID, out orderByFields, out groupByFields,
                        out whereExpr, out paramList);
                return SQLiteQueryDataPageRetriever.Create(_tableFile, fields, TableName, orderByFields, sortID, TableName, false, whereExpr, groupByFields, paramList);
                }

            public SQLiteQueryDataPageRetriever CreateLowLevelFieldsRetriever(SQLiteQueryData queryData, ILocalScope localScope, SQLiteField[] reqFields)
                {
                List<SQLiteField> fields, groupByFields;
                string sortID;
                List<string> orderByFields;
                string whereExpr;
                List<DocumentQueryInternalParameter> paramList;
                // An empty DocumentQuery has no fields, sort or WHERE of its own. It therefore
                // only inherits the filter, sort and parameters of queryData, or selects
                // everything when queryData is null.
                var dqry = new DocumentQuery();// пустой, чтобы взять всё (меняем ниже)

                if (queryData == null)
                    this.GetCreateTableQueryParams(localScope, dqry, out fields, out sortID, out orderByFields, out groupByFields,
                        out whereExpr, out paramList);
                else
                    this.GetAppendTableQueryParams(queryData, localScope, dqry, out fields, out sortID, out orderByFields, out groupByFields,
                        out whereExpr, out paramList);
                // specific fields, when Low-Level-Fields is on
                fields.Clear();
                // The computed field list is thrown away and replaced by reqFields. It must still
                // be non-empty beforehand, or the parameter builders throw first.
                foreach (var field in reqFields)
                    fields.Add(field);

                return SQLiteQueryDataPageRetriever.Create(_tableFile, fields, TableName, orderByFields, sortID, TableName, false, whereExpr, groupByFields, paramList);
                }


		#endregion

		#region common query data builder

		private static List<SQLiteField> GetQueryFields(DocumentQuery dq, SQLiteTable table)
			{
			// An aggregate query with exactly two entries holds the function first and the field
			// name second. It yields a single field with the function set, without the ROWID or
			// UID fields.
			if (dq.IsAggreation && dq.AggregateFields.Count == 2)
				{
				// special aggregate - we need to go duplicate with two field sources
				var aggrFunc = dq.AggregateFields[0];
				var aggrFieldName = dq.AggregateFields[1];

				// NOTE: invalid fieldname may be taken when Math is modified after screen designed
				if (!table.Fields.ContainsKey(aggrFieldName))
					{
					// An unknown aggregate field gives an empty list, which the callers turn into
					// an exception.
					return new List<SQLiteField>(); // empty query?
					}
					
				var origField = table.Fields[aggrFieldName].GetCopy();
				origField.AggregateFunc = aggrFunc;

				return new List<SQLiteField> { origField };
				}
			else
				{
				List<SQLiteField> fields = new List<SQLiteField>(table.Fields.Values.Count);

				// No requested fields means every table field. Requested names that are not in the
				// table are skipped silently.
				if (dq.Fields.Count <= 0) // select all
					{
					foreach (SQLiteField field in table.Fields.Values)
						fields.Add(field);
					}
				else // specific columns
					{
					foreach (String fieldname in dq.Fields)
						{
						if (table.Fields.ContainsKey(fieldname))
							fields.Add(table.Fields[fieldname]);
						}
					}

				// NOTE: it is required to set values of key fields
				fields.Add(SQLiteTable.GetRowIDField());

				if (table.HasUIDField)
					fields.Add(SQLiteTable.GetUIDField());

				return fields;
				}
			}

		private static List<SQLiteField> GetGroupByList(DocumentQuery dq, SQLiteTable table)
			{
			List<SQLiteField> fields = new List<SQLiteField>();

			// Group-by names that are not in the table are skipped.
			if (dq.GroupBy != null && dq.GroupBy.Count > 0)
				{
				foreach (String fieldname in dq.GroupBy)
					{
					SQLiteField field = null;
					if (table.Fields.TryGetValue(fieldname, out field))
						fields.Add(field);
					}
				}

			return fields;
			}

		private static List<string> GetOrderByList(DocumentQuery dq, SQLiteTable table)
			{
			List<string> fields = new List<string>();

			// Sort names are passed through without checking them against the table's fields.
			if (dq.SortBy != null && dq.SortBy.Count > 0)
				{
				foreach (String fieldname in dq.SortBy)
					{
					fields.Add(fieldname);
					}
				}

			return fields;
			}

		/// <summary>
		/// Меняется только выборка полей + group by + sort + where
		/// </summary>
		public static SQLiteQueryInfo AppendTableQueryParams(SQLiteQueryInfo queryInfo, SQLiteTableCommon table, ILocalScope localScope, DocumentQuery dq)
			{
			// Builds query info that narrows queryInfo with dq. Fields may shrink but never grow,
			// group-by and WHERE accumulate, and sort is taken from dq when it has one.
			SQLiteQueryInfo newQueryInfo = new SQLiteQueryInfo();

			var newFields = GetQueryFields(dq, (SQLiteTable)table);
			if (newFields.Count <= 0)
				throw new Exception(MultiLang.TR.Translate("AZ6wHg-278", "There are no fields to select."));

			var oldFields = queryInfo.Fields;
			// Only fields already selected by the old query survive. For example, new [A, B,
			// ROWID] and old [B, ROWID] give [B, ROWID]. The i-- keeps the loop from skipping the
			// element that shifts into the removed slot.
			for (int i = 0; i < newFields.Count; i++ )
				{
				if (oldFields.Find(f => f.FieldName == newFields[i].FieldName) == null)
					{
					newFields.RemoveAt(i);
					i--;
					}
				}

			// An intersection that ends up empty is rejected like an empty selection.
			if (newFields.Count <= 0)
				throw new Exception(MultiLang.TR.Translate("AZ6wHg-278", "There are no fields to select."));
			newQueryInfo.Fields = newFields;

			newQueryInfo.GroupByFields = new List<SQLiteField>();
			// Old group-by fields come first and new ones are appended; duplicates are kept.
			newQueryInfo.GroupByFields.AddRange(queryInfo.GroupByFields);
			newQueryInfo.GroupByFields.AddRange(GetGroupByList(dq, (SQLiteTable)table));

			newQueryInfo.SortID = "";
			// Sort precedence is dq's sort first, then the old query's sort, then ROWID through
			// SortID.
			newQueryInfo.SortByFields = GetOrderByList(dq, (SQLiteTable)table);
			if (newQueryInfo.SortByFields.Count <= 0 && queryInfo.SortByFields != null)
			    newQueryInfo.SortByFields.AddRange(queryInfo.SortByFields);
			if (newQueryInfo.SortByFields.Count <= 0)
				newQueryInfo.SortID = "ROWID";

			// NOTE: No where means to select "All" records
			newQueryInfo.ParamList = new List<DocumentQueryInternalParameter>();
			// Old parameters keep numbers 1..n, so a compiled WHERE starts numbering at n + 1.
			if (queryInfo.ParamList != null && queryInfo.ParamList.Count > 0)
				newQueryInfo.ParamList.AddRange(queryInfo.ParamList);
			newQueryInfo.WhereExpression = dq.WhereExpression;
			if (!string.IsNullOrEmpty(newQueryInfo.WhereExpression))
				{
				// specific query parameters (e.g parameters captured in @(func:self.Tab1@business_DES)) 
				if (dq.WhereCompiled)
					{
					newQueryInfo.ParamList.AddRange(dq.QueryParameters);
					}
				else
					{
					if (dq.QueryParameters.Count > 0) // if dataview with dynamic parameters
						localScope = new ActionSessionTemp(localScope, dq.QueryParameters);
					var hm = new SQLiteHybridMath(table.TableInfo, newQueryInfo.ParamList.Count + 1);
					var tableForWhere = dq.GetTableNameForWhereExpression();
					var localScopeForWhere = new TableLocalScope(tableForWhere, localScope);
					newQueryInfo.WhereExpression = hm.CompileExpression(localScopeForWhere, newQueryInfo.WhereExpression, tableForWhere);
					newQueryInfo.ParamList.AddRange(hm.Parameters);
					}
				}

			// NOTE: Query with childs doesn't affect old version - just append a WHERE block
			if (!string.IsNullOrEmpty(queryInfo.WhereExpression))
				{
				// An empty new expression keeps the old WHERE as it is; otherwise both are
				// parenthesized and joined with AND.
				if (string.IsNullOrEmpty(newQueryInfo.WhereExpression))
					{
					newQueryInfo.WhereExpression = queryInfo.WhereExpression;
					}
				else
					newQueryInfo.WhereExpression = "(" + queryInfo.WhereExpression + ") AND (" + newQueryInfo.WhereExpression + ")";
				}

			// The FROM and sort-source strings are carried over unchanged from the old query info.
			newQueryInfo.FromStr=queryInfo.FromStr;
			newQueryInfo.SortSource=queryInfo.SortSource;

			return newQueryInfo;
			}

        public static SQLiteQueryData MakeQuery(SQLiteQueryInfo queryInfo, SQLiteTableFile file, ILocalScope localScope, DocumentQuery dq, int rowPerPage, int rowsLimit)
            {
            SQLiteTableCommon table = file.EnvironmentTable;
			// Single quotes are stripped from the table name, so 'Stock' becomes Stock. The
			// stripped name fills both table-name arguments.
			SQLiteQueryData queryData = new SQLiteQueryData(
                file, queryInfo.Fields, 
                table.TableName.Replace("'", ""), 
                queryInfo.SortByFields, queryInfo.SortID, 
                table.TableName.Replace("'", ""), queryInfo.SortDesc,
                queryInfo.WhereExpression, 
                queryInfo.GroupByFields,
                queryInfo.ParamList, 
                rowPerPage,
                rowsLimit);

			return queryData;
            }

		#endregion
        }
    }
