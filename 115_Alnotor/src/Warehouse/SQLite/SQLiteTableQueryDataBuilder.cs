/*
 * Builds query descriptions (SQLiteQueryData) and paged retrievers for one table from a
 * DocumentQuery. With no parent query it starts from the table itself. With a parent it layers the
 * new request on top: selected fields are narrowed to those the parent already selects, group-by
 * lists are concatenated, the parent's sort is inherited when the request gives none, and WHERE
 * clauses are joined as "(parent) AND (child)". Parameter lists go parent first, and newly
 * compiled parameters are numbered from the parent's count plus one. When no sort columns result,
 * "ROWID" becomes the sort key.
 */
using System;
using System.Collections.Generic;
using Alnotor.Warehouse.Documents;
using Alnotor.Parsing;

namespace Alnotor.Warehouse.SQLite
{
    /// <summary>
    /// Класс, предназначенный для построения низкоуровневой команды на получение данных по документу в контексте данной таблици документа
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SQLiteTableQueryDataBuilder
    {

        /// <summary>
        /// Конструктор, с низкоуровневой таблицей с данными (на основе которой все и будет строиться) и именем класса, из нее 
        /// описанного в DOCUMENTS.XML
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="tableFile"></param>
        public SQLiteTableQueryDataBuilder(string tableName, SQLiteTableFile tableFile)
        {
            _tableName = tableName;
            _tableFile = tableFile;
        }

        /// <summary>
        /// Source table. Its EnvironmentTable supplies the schema, and it is passed into every
        /// query object built here.
        /// </summary>
        private SQLiteTableFile _tableFile;
        /// <summary>
        /// Passed in both table-name argument positions of each query that the instance methods
        /// build.
        /// </summary>
        private string _tableName;

        private string TableName
        {
            get { return _tableName; }
        }

        /// <summary>
        /// Метод по входным параметрам - выдает список колонок для выборки
        /// Если что-то задано - то берет колонки, которые перечислены.
        /// Если ничего не задано - все
        /// Обязательным является включение "_id" - системной колонки таблици
        /// </summary>
        /// <returns></returns>
        private List<SQLiteField> GetQueryFields(DocumentQuery dq)
        {
            // These instance wrappers run the static helpers on this builder's table. The cast
            // throws InvalidCastException if EnvironmentTable is not a SQLiteTable.
            return GetQueryFields(dq, (SQLiteTable)_tableFile.EnvironmentTable);
        }

        /// <summary>
        /// Метод по входным данным - выдает список колонок, по которым сортировать при выдачи данных
        /// </summary>
        /// <returns></returns>
        private List<string> GetOrderByList(DocumentQuery dq)
        {
            return GetOrderByList(dq, (SQLiteTable)_tableFile.EnvironmentTable);  
        }

        /// <summary>
        /// Метод по входным данным - выдает список колонок, по которым группировать при выдачи данных
        /// </summary>
        /// <returns></returns>
        private List<SQLiteField> GetGroupByList(DocumentQuery dq)
        {
            return GetGroupByList(dq, (SQLiteTable)_tableFile.EnvironmentTable);
        }

        /// <summary>
        /// Collects every part of a fresh query with no parent. sortID is "ROWID" only when dq
        /// names no sort columns, so the query always has a sort key. The WHERE clause is built
        /// with a null parent.
        /// </summary>
        private void GetCreateTableQueryParams(ILocalScope localScope, DocumentQuery dq, out List<SQLiteField> fields, out string sortID, out List<string> orderByFields, out List<SQLiteField> groupByFields, out string whereExpr, out List<DocumentQueryInternalParameter> paramList)
        {
            //Устанавливаем поля для отображения
            //***********************************
            fields = GetQueryFields(dq);

            if(fields.Count <= 0) throw new Exception(MultiLang.TR.Translate("AZ6wKA-279", "No fields were found for the selection."));


            sortID = "";


            orderByFields = GetOrderByList(dq);


            if (orderByFields.Count <= 0) sortID = "ROWID";

            groupByFields = GetGroupByList(dq);

            GetCreateTableWhereParams(localScope, dq, _tableFile.EnvironmentTable.TableInfo, null, out whereExpr, out paramList);
        }

        /// <summary>
        /// Метод - Общий для создания условия WHERE в текущей выборке и в запросе дополнительном (View)
        /// В первом случае parentQuery == null, во втором - описание первоначального запроса
        /// </summary>
        /// <param name="localScope"></param>
        /// <param name="dq"></param>
        /// <param name="tableInfo"></param>
        /// <param name="parentQuery"></param>
        /// <param name="whereExpr"></param>
        /// <param name="paramList"></param>
        public static void GetCreateTableWhereParams(ILocalScope localScope, DocumentQuery dq, DocumentTableInfo tableInfo, SQLiteQueryData parentQuery, out string whereExpr, out List<DocumentQueryInternalParameter> paramList)
        {
            //Вначале берем параметры первоначального запроса (если он есть)
            paramList = new List<DocumentQueryInternalParameter>();
            // Parent parameters must go in first. SQLiteHybridMath numbers its parameters from
            // paramList.Count + 1, so with two parent parameters the newly compiled ones start at
            // 3.
            if(parentQuery != null && parentQuery.ParamList != null && parentQuery.ParamList.Count > 0)
                paramList.AddRange( parentQuery.ParamList);

            //Теперь обрабатываем запрос в текущем документе
            whereExpr = dq.WhereExpression;
            if (!string.IsNullOrEmpty(whereExpr))
            {
                // A precompiled expression is used word for word, and its QueryParameters are
                // appended unchanged. Otherwise the expression is compiled against tableInfo. Its
                // QueryParameters are made visible through an ActionSessionTemp scope wrapped in a
                // TableLocalScope that carries the table prefix.
                if (dq.WhereCompiled)
                {
                    paramList.AddRange(dq.QueryParameters);
                }
                else
                {
                    //Устанавливаем условие на то
                    if (dq.QueryParameters.Count > 0)
                        localScope = new ActionSessionTemp(localScope, dq.QueryParameters);

                    //Компилируем выражение в условие с параметрами запроса               
                    SQLiteHybridMath hybridMath = new SQLiteHybridMath(tableInfo, paramList.Count + 1);
                    string wherePrefix = dq.GetTableNameForWhereExpression();
                    TableLocalScope newScope = new TableLocalScope(wherePrefix, localScope);
                    whereExpr = hybridMath.CompileExpression(newScope, whereExpr, wherePrefix);


                    paramList.AddRange(hybridMath.Parameters);
                }
            }

            //Прибавляем ограничение по первоначальной выборке - если есть
            if(parentQuery != null && !string.IsNullOrEmpty(parentQuery.WhereExpression))
            {
                // If the child condition is empty, the parent's WHERE is used alone. Otherwise
                // both are wrapped in parentheses and ANDed, e.g. "(Qty > 0) AND (Price < @3)".
                if (string.IsNullOrEmpty(whereExpr)) whereExpr = parentQuery.WhereExpression;
                else whereExpr = "(" + parentQuery.WhereExpression + ") AND (" + whereExpr + ")";
            }            
        }

        /// <summary>
        /// Метод по входным данным - запрос данных таблици
        /// Запрос может быть с выдачей сразу всех данных таблици, однако, при использовании Retriever'a - будет
        /// выдаваться порциями - чтобы не было нехватки памяти и зависаний
        /// Если задан sortID в запросе на данные - он используется для сортировки ВСЕГО в целом (с одного конца)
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

            // The false argument sits in the slot that the static MakeQuery fills from SortDesc.
            SQLiteQueryData queryData = new SQLiteQueryData(
                _tableFile,
                fields,
                TableName,
                orderByFields,
                sortID,
                TableName,
                false,
                whereExpr,
                groupByFields,
                paramList,
                rowsPerPage,
                rowsLimit);
            return queryData;
        }

        /// <summary>
        /// Runs AppendTableQueryParams on the parent's info and unpacks the result into the same
        /// out parameters that GetCreateTableQueryParams fills. Callers can then use either path
        /// the same way.
        /// </summary>
        private void GetAppendTableQueryParams(
            SQLiteQueryData queryData, 
            ILocalScope localScope, 
            DocumentQuery dq,
            out List<SQLiteField> fields, 
            out string sortID,
            out List<string> orderByFields, 
            out List<SQLiteField> groupByFields, 
            out string whereExpr, 
            out List<DocumentQueryInternalParameter> paramList)
        {                         
            SQLiteQueryInfo info = AppendTableQueryParams(queryData.GetInfo(), _tableFile.EnvironmentTable, localScope, dq);
            fields = info.Fields;
            sortID = info.SortID;
            orderByFields = info.SortByFields;
            groupByFields = info.GroupByFields;
            whereExpr = info.WhereExpression;
            paramList = info.ParamList;
        }

        private SQLiteQueryData AppendQuery(SQLiteQueryData queryData, ILocalScope localScope, DocumentQuery dq, int rowsPerPage, int rowsLimit)
        {
            List<SQLiteField> fields;
            List<SQLiteField> groupByFields;            
            List<string> orderByFields;
            string whereExpr;
            List<DocumentQueryInternalParameter> paramList;
            string sortID;
            GetAppendTableQueryParams(queryData, localScope, dq, out fields, out sortID, out orderByFields, out groupByFields, out whereExpr, out paramList);

            SQLiteQueryData newQuery = new SQLiteQueryData(
                _tableFile,
                fields, //Будет свое количество колонок - так что можно как угодно подбирать
                TableName,
                orderByFields,
                sortID,
                TableName,
                false,
                whereExpr,
                groupByFields,
                paramList,
                rowsPerPage,
                rowsLimit
                );              

            return newQuery;
        }

        /// <summary>
        /// Получает новый инстанс, сортированный по порядку полей в запросе
        /// queryData может быть null - если так, то берутся стандартные поля таблицы
        /// </summary>
        /// <param name="queryData"></param>
        /// <param name="fieldName"></param>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        public SQLiteQueryDataPageRetriever GetRetrieverByFieldValue(SQLiteQueryData queryData, string fieldName, object fieldValue)
        {
            //Вначале добавляем _id - в выборку
            //Находим среди полей выборки
            bool hasRowID = false;
            List<SQLiteField> fields = null;

            // With a parent, its selected fields are reused, and the row-id field is appended to
            // the list SelectFields returns if no field has IsRowID. Without a parent, the table's
            // standard field list is used.
            if (queryData != null)
            {
                fields = queryData.SelectFields;
                foreach (SQLiteField df in fields)
                {
                    if (df.IsRowID) hasRowID = true;
                }
                if (!hasRowID)
                    fields.Add(SQLiteTable.GetRowIDField());
            }
            else
            {                
                fields = _tableFile.EnvironmentTable.GetStdSelectFieldList();
            }            
            
            List<DocumentQueryInternalParameter> paramList = new List<DocumentQueryInternalParameter>();
            if (queryData != null)
            {
                if (queryData.ParamList != null && queryData.ParamList.Count > 0)
                {
                    paramList.AddRange(queryData.ParamList);
                }                                
            }
            // The looked-up value becomes the last parameter. With two parent parameters it is
            // number 3, the condition reads "Price == @3", and it is ANDed after the parent's
            // WHERE as "(parent) AND (Price == @3)".
            paramList.Add(new DocumentQueryInternalParameter(paramList.Count + 1, fieldValue));

            string whereExpr = fieldName + " == @" + paramList.Count;

            if (queryData != null)
            {
                if (!string.IsNullOrEmpty(queryData.WhereExpression)) whereExpr = "(" + queryData.WhereExpression + ") AND (" + whereExpr + ")";
            }

            List<SQLiteField> groupByFields = null;
            if (queryData != null && queryData.GroupByFields != null)
            {                
                groupByFields = queryData.GroupByFields;
            }

            string sortID = "";
            string sortBy = "";            
            if (queryData != null)
            {
                // Parent sort columns are joined into one string, so Name and Date give "Name,
                // Date". sortID stays empty whenever such columns exist.
                if (queryData.SortByFields != null && queryData.SortByFields.Count > 0)
                {
                    foreach (string sf in queryData.SortByFields)
                    {
                        if (!string.IsNullOrEmpty(sortBy)) sortBy += ", ";
                        sortBy += sf;                        
                    }
                }
            }
            // With no inherited sort, "ROWID" serves as both the sort text and sortID.
            if (string.IsNullOrEmpty(sortBy))
            {
                sortID = "ROWID";
                sortBy = sortID;
            }

            SQLiteQueryDataPageRetriever newQuery = new SQLiteQueryDataPageRetriever(
                _tableFile,
                fields,
                TableName,
                sortBy,
                sortID,
                TableName,
                false,
                whereExpr,
                groupByFields,
                paramList                
                );

            return newQuery;
        }

        /// <summary>
        /// Делает запрос по данному документному запросу
        /// </summary>
        /// <param name="queryData"></param>
        /// <param name="dq"></param>
        /// <returns></returns>
        public SQLiteQueryData MakeQuery(SQLiteQueryData queryData, ILocalScope localScope, DocumentQuery dq)
        {            
            // The default page size of 0 is forwarded unchanged to SQLiteQueryData.
            int rowPerPage = 0; 
            return MakeQuery(queryData, localScope, dq, rowPerPage);
        }

        /// <summary>
        /// Делает запрос по данному документному запросу
        /// </summary>
        /// <param name="queryData"></param>
        /// <param name="dq"></param>
        /// <returns></returns>
        public SQLiteQueryData MakeQuery(SQLiteQueryData queryData, ILocalScope localScope, DocumentQuery dq, int rowPerPage)
        {
            // Int32.MaxValue is passed as the row limit.
            return MakeQuery(queryData, localScope, dq, rowPerPage, Int32.MaxValue);
        }

        /// <summary>
        /// Делает запрос по данному документному запросу
        /// </summary>
        /// <param name="queryData"></param>
        /// <param name="dq"></param>
        /// <returns></returns>
        public SQLiteQueryData MakeQuery(SQLiteQueryData queryData, ILocalScope localScope, DocumentQuery dq, int rowPerPage, int rowsLimit)
        {
            SQLiteQueryData retValue = null;
            // A null parent builds a fresh query on this table. Otherwise the request is layered
            // over queryData.
            if (queryData == null) retValue = CreateTableQuery(localScope, dq, rowPerPage, rowsLimit);
            else retValue = AppendQuery(queryData, localScope, dq, rowPerPage, rowsLimit);

            return retValue;
        }

        /// <summary>
        /// Makes the same fresh-or-layered choice as MakeQuery, but returns a page retriever made
        /// by SQLiteQueryDataPageRetriever.Create, which takes no page size or row limit.
        /// </summary>
        public SQLiteQueryDataPageRetriever CreateQueryRetriever(SQLiteQueryData queryData, ILocalScope localScope, DocumentQuery dq)
        {
            List<SQLiteField> fields;
            List<SQLiteField> groupByFields;
            string sortID;
            List<string> orderByFields;
            string whereExpr;
            List<DocumentQueryInternalParameter> paramList;
            if (queryData == null)
            {
                GetCreateTableQueryParams(localScope, dq, out fields, out sortID, out orderByFields, out groupByFields, out whereExpr, out paramList);
            }
            else
            {
                GetAppendTableQueryParams(queryData, localScope, dq, out fields, out sortID, out orderByFields, out groupByFields, out whereExpr, out paramList);
            }
            
            SQLiteQueryDataPageRetriever ret = SQLiteQueryDataPageRetriever.Create(
                _tableFile, 
                fields,
                TableName,
                orderByFields,
                sortID,
                TableName,
                false,
                whereExpr,
                groupByFields,
                paramList
                );

            return ret;
        }

        /// <summary>
        /// Создает ретривер по переданному набору полей (с учетом особенностей базового)
        ///  - пользователем с полной ответственностью за правильность его использования !!! 
        /// </summary>
        /// <param name="queryData"></param>
        /// <param name="localScope"></param>
        /// <param name="reqFields"></param>
        /// <returns></returns>
        public SQLiteQueryDataPageRetriever CreateLowLevelFieldsRetriever(SQLiteQueryData queryData, ILocalScope localScope, SQLiteField[] reqFields)
        {
            List<SQLiteField> fields;
            List<SQLiteField> groupByFields;
            string sortID;
            List<string> orderByFields;
            string whereExpr;
            List<DocumentQueryInternalParameter> paramList;
            // A new DocumentQuery is passed to the shared builders, so WHERE, grouping and sort
            // come from its defaults and from queryData. Those builders still check their own
            // field choice and can throw before reqFields is applied.
            DocumentQuery dq = new DocumentQuery();
            if (queryData == null)
            {
                GetCreateTableQueryParams(localScope, dq, out fields, out sortID, out orderByFields, out groupByFields, out whereExpr, out paramList);
            }
            else
            {
                GetAppendTableQueryParams(queryData, localScope, dq, out fields, out sortID, out orderByFields, out groupByFields, out whereExpr, out paramList);                
            }
            // The list was just built by GetQueryFields, so clearing it leaves the parent's field
            // list as it was. reqFields replaces it completely, no row-id field is added, and a
            // null array throws in the foreach.
            fields.Clear();
            foreach (var f in reqFields)
            {
                fields.Add(f);
            }

            SQLiteQueryDataPageRetriever ret = SQLiteQueryDataPageRetriever.Create(
                _tableFile,
                fields,
                TableName,
                orderByFields,
                sortID,
                TableName,
                false,
                whereExpr,
                groupByFields,
                paramList
                );

            return ret;
        }

        /// <summary>
        /// Empty dq.Fields selects every table field. Otherwise the named fields are taken in dq
        /// order and unknown names are skipped, so {Price, Nope} gives Price only. The row-id field
        /// is then always appended, plus the UID field when the table has one.
        /// </summary>
        private static List<SQLiteField> GetQueryFields(DocumentQuery dq, SQLiteTable table)
        {
            List<SQLiteField> fields = new List<SQLiteField>(table.Fields.Values.Count);
            if (dq.Fields.Count <= 0)
            {
                foreach (SQLiteField fld in table.Fields.Values)
                    fields.Add(fld);
            }
            else
            {
                foreach (string st in dq.Fields)
                {
                    if (table.Fields.ContainsKey(st))
                        fields.Add(table.Fields[st]);
                }
            }
            fields.Add(SQLiteTable.GetRowIDField());

            if (table.HasUIDField)
                fields.Add(SQLiteTable.GetUIDField());
            return fields;
        }

        /// <summary>
        /// Group-by names not found among the table's fields are dropped without error.
        /// </summary>
        private static List<SQLiteField> GetGroupByList(DocumentQuery dq, SQLiteTable table)
        {
            List<SQLiteField> list = new List<SQLiteField>();
            if (dq.GroupBy != null && dq.GroupBy.Count > 0)
            {
                foreach (string dqg in dq.GroupBy)
                {
                    SQLiteField field = null;
                    if (table.Fields.TryGetValue(dqg, out field)) list.Add(field);                    
                }
            }

            return list;
        }

        /// <summary>
        /// Sort names are copied as given, with no check against the table, unlike group-by names.
        /// A null or empty SortBy gives an empty list.
        /// </summary>
        private static List<string> GetOrderByList(DocumentQuery dq, SQLiteTable table)
        {
            List<string> list = new List<string>();
            if (dq.SortBy != null && dq.SortBy.Count > 0)
            {
                foreach (string dqs in dq.SortBy)
                {
                    list.Add(dqs);                    
                }
            }
            return list;
        }

        /// <summary>
        /// Merges a child request into a copy built from the parent's SQLiteQueryInfo. Every list
        /// in the result is new, so the parent's lists are not changed.
        /// </summary>
        public static SQLiteQueryInfo AppendTableQueryParams(SQLiteQueryInfo queryInfo, SQLiteTableCommon table, ILocalScope localScope, DocumentQuery dq)
        {
            SQLiteQueryInfo currentInfo = new SQLiteQueryInfo();
            //Устанавливаем поля для отображения
            //***********************************
            List<SQLiteField> newFields = GetQueryFields(dq, (SQLiteTable)table);
            if (newFields.Count <= 0) throw new Exception(MultiLang.TR.Translate("AZ6wHg-278", "There are no fields to select."));

            List<SQLiteField> oldFields = queryInfo.Fields;
            int i = 0;
            // Keeps only requested fields that the parent already selects, matched by FieldName,
            // in the request's order. For parent {Name, Price} and request {Price, Qty}, only
            // Price is kept, and the appended system fields survive only if the parent selected
            // them. An empty result throws.
            while (i < newFields.Count)
            {
                var newField = oldFields.Find(f => f.FieldName == newFields[i].FieldName);
                if (newField == null) newFields.RemoveAt(i);
                else i++;
            }

            if (newFields.Count <= 0) throw new Exception(MultiLang.TR.Translate("AZ6wHg-278", "There are no fields to select."));

            currentInfo.Fields = newFields;


            //Устанавливаем условия группировки
            //***********************************
            currentInfo.GroupByFields = new List<SQLiteField>();
            // Parent group-by fields come first, then the child's.
            if (queryInfo.GroupByFields != null) currentInfo.GroupByFields.AddRange(queryInfo.GroupByFields);
            currentInfo.GroupByFields.AddRange(GetGroupByList(dq, (SQLiteTable)table));    

            currentInfo.SortID = "";

            //Устанавливаем условия сортировки
            //***********************************
            currentInfo.SortByFields = GetOrderByList(dq, (SQLiteTable)table);
            // A child sort replaces the parent's completely. Only when the child names none is the
            // parent's copied, and "ROWID" is used when both are empty.
            if (currentInfo.SortByFields.Count <= 0)
            {
                if (queryInfo.SortByFields != null) currentInfo.SortByFields.AddRange(queryInfo.SortByFields);
            }

            if (currentInfo.SortByFields.Count <= 0)
                currentInfo.SortID = "ROWID";

            //Устанавливаем условия отбора
            //***********************************
            currentInfo.ParamList = new List<DocumentQueryInternalParameter>();
            if(queryInfo.ParamList != null && queryInfo.ParamList.Count > 0) currentInfo.ParamList.AddRange(queryInfo.ParamList);

            currentInfo.WhereExpression = dq.WhereExpression;

            // Same WHERE logic as GetCreateTableWhereParams. Compiled parameter numbers continue
            // after the parent's parameters already in ParamList.
            if (!string.IsNullOrEmpty(currentInfo.WhereExpression))
            {
                if (dq.WhereCompiled)
                {
                    currentInfo.ParamList.AddRange(dq.QueryParameters);
                }
                else
                {
                    //Устанавливаем условие на то
                    if (dq.QueryParameters.Count > 0)
                        localScope = new ActionSessionTemp(localScope, dq.QueryParameters);

                    //Компилируем выражение в условие с параметрами запроса               
                    SQLiteHybridMath hybridMath = new SQLiteHybridMath(table.TableInfo, currentInfo.ParamList.Count + 1);
                    string wherePrefix = dq.GetTableNameForWhereExpression();
                    TableLocalScope newScope = new TableLocalScope(wherePrefix, localScope);
                    currentInfo.WhereExpression = hybridMath.CompileExpression(newScope, currentInfo.WhereExpression, wherePrefix);

                    currentInfo.ParamList.AddRange(hybridMath.Parameters);
                }
            }
            if(!string.IsNullOrEmpty(queryInfo.WhereExpression))
            {
                if (string.IsNullOrEmpty(currentInfo.WhereExpression)) currentInfo.WhereExpression = queryInfo.WhereExpression;
                else currentInfo.WhereExpression = "(" + queryInfo.WhereExpression + ") AND (" + currentInfo.WhereExpression + ")";
            }

            // The FROM text and the sort source come from the parent unchanged.
            currentInfo.FromStr = queryInfo.FromStr;
            currentInfo.SortSource = queryInfo.SortSource;
            
            return currentInfo;
        }
        
        /// <summary>
        /// Builds a query directly from an already merged SQLiteQueryInfo, for example one from
        /// AppendTableQueryParams. Single quotes are removed from the environment table name, so
        /// 'Goods' becomes Goods. SortDesc is passed where the instance builders pass false.
        /// </summary>
        public static SQLiteQueryData MakeQuery(SQLiteQueryInfo queryInfo, SQLiteTableFile file, ILocalScope localScope, DocumentQuery dq, int rowPerPage, int rowsLimit)
        {
            SQLiteTableCommon table = file.EnvironmentTable;
            SQLiteQueryData newQuery = new SQLiteQueryData(
                file,
                queryInfo.Fields,
                table.TableName.Replace("'", ""),
                queryInfo.SortByFields,
                queryInfo.SortID,
                table.TableName.Replace("'", ""),
                queryInfo.SortDesc,
                queryInfo.WhereExpression,
                queryInfo.GroupByFields,
                queryInfo.ParamList,
                rowPerPage,
                rowsLimit);
            return newQuery;
        }
    }
}
