/*
 * Builds SQL Server query text from configured templates and mapping descriptions, and runs it
 * through ADO.NET, translating between entity field names and external column names in both
 * directions. One path turns template parameters into uniquely named SqlParameters filled from an
 * entity or its parent (BuildQuery), and ExecSQL then runs a list of such queries as one batch in
 * one transaction. A second path pastes quoted, escaped literals straight into templates
 * (FillParams and the Get...SQL methods) or builds a SELECT from a query tree (GetMapSQL).
 * GetExtTable and GetExtTableCollection run the finished text and copy reader columns into
 * entities through the same mapping. The instance holds only the connection string, and each call
 * opens and closes its own connection.
 */
using Alnotor.Connectivity.MSSQL;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using Alnotor.Collections;
using Alnotor.Warehouse;
using Alnotor.Connectivity.MSSQL.Interfaces;

namespace Alnotor.Connectivity.MSSQL.DB
{
    public class DbHelper : IDisposable
    {
        const string SQL_PARAM_PREFIX = "@";

        // Префикс для параметра SQL запроса, значение которого надо взять у родительской сущности. Родительской сущностью является для ТДС - ТД, а для ТД - документ, к которому привязана ТД.
        public const string SQL_PARAM_PARENT_PREFIX = "@doc_";

        // Параметры запросов к БД
        const string QUERY_PARAM_BY_PRODUCT_ID = "@prodId";
        const string QUERY_PARAM_BY_PACKING_ID = "@packId";
        /// <summary>
        /// Same text as QUERY_PARAM_BY_DOCUMENT_BARCODE below; the two are used by different
        /// template families.
        /// </summary>
        const string QUERY_PARAM_BY_BARCODE = "@barcode";
        const string QUERY_PARAM_BY_PRODUCT_NAME = "@prodName";

        const string QUERY_PARAM_BY_PRODUCT_PARENT_ID = "@parentId";

        const string QUERY_PARAM_BY_DOCUMENT_ID = "@docId";
        const string QUERY_PARAM_BY_DOCUMENT_BARCODE = "@barcode";

        private string _connectionString = "";

        /// <summary>
        /// Rejects null and empty strings, so every method that opens a connection can rely on a
        /// non-empty string.
        /// </summary>
        public DbHelper( string connectionString )
        {
            if ( string.IsNullOrEmpty( connectionString ) )
                throw new ArgumentNullException( "Не заполнена строка подключения к БД" );

            this._connectionString = connectionString;
        }

        #region IDisposable Members
        /// <summary>
        /// Holds no unmanaged state: connections are created and disposed inside each call.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion

        public static SQLQuery BuildQuery( string rawSQL, TableMapping mapping, IExpandable entity, IExpandable parentEntity = null )
        {
            //находим все имена параметров SQL запроса
            string[] paramList = GetSQLParamList( rawSQL );

            //словарь параметров запроса
            Dictionary<string, object> queryParams = new Dictionary<string, object>();

            // paramList is distinct, so each name is renamed once and dictionary keys never
            // repeat.
            foreach ( var sqlParam in paramList )
            {
                string parameterName = sqlParam;
                object parameterValue = null;


                //если параметр имеет префикс, значит его значение осбытся у родительской сущности. Родительской сущностью является для ТДС - ТД, а для ТД - документ, к которому привязана ТД.
                if ( sqlParam.ToUpper().StartsWith( DbHelper.SQL_PARAM_PARENT_PREFIX.ToUpper() ) )
                {
                    // Only templates that use the parent prefix need a parent; others may pass
                    // null.
                    if ( parentEntity == null )
                        throw new ArgumentNullException( "[GetDocumentFinishSQL] parentEntity is null" );

                    // The prefix is removed as typed in the constant, so "@doc_id" asks the parent
                    // for "id".
                    parameterValue = parentEntity.GetField( parameterName.Replace( DbHelper.SQL_PARAM_PARENT_PREFIX, "" ) );
                }
                else
                {
                    //очищаем внешнее имя параметра от префикса @ (если установлен)
                    string paramName = parameterName.Replace( DbHelper.SQL_PARAM_PREFIX, "" );

                    //пропускаем пользовательские параметры, разработчик заполняет их вручную (если необходимо)
                    if ( paramName.StartsWith( "_" ) )
                        continue;

                    //если задан мэппинг - переводим внешнее и имя во внутреннее
                    if ( mapping != null )
                    {
                        // A name with no mapping entry is passed to GetField unchanged.
                        var currFieldDescr = mapping.Fields.FirstOrDefault( x => x.ExternalName == paramName );
                        if ( currFieldDescr != null )
                            paramName = currFieldDescr.AlnotorName;
                    }

                    //получаем значение параметра из сущности
                    parameterValue = entity.GetField( paramName );
                }

                //новое внутренее имя параметра (с добавлением 32 случайных символов для обеспечения уникального)
                string newInternalName = parameterName + "_" + Guid.NewGuid().ToString( "N" );

                //заменяем старое имя в sql запросе новым
                rawSQL = Regex.Replace( rawSQL, @"(?<!\w)" + Regex.Escape( parameterName ) + @"(?!\w)", newInternalName );

                //добавляем в список запросов параметров
                queryParams.Add( newInternalName, parameterValue );
            }

            // The unique names let ExecSQL join several built queries into one command without
            // their parameters clashing.
            return new SQLQuery()
            {
                Params = queryParams,
                SQL = rawSQL
            };
        }

        // Получение скрипта списка документов документов
        public static string GetDocumentListSQL( DocumentMappingCollection mappingCollection, string documentTypeName )
        {
            //Ищем тип документа в конфиге
            DocumentMapping documentMapping = mappingCollection.FirstOrDefault( x => x.NameMS.ToUpper() == documentTypeName.ToUpper() );
            // Returns the stored template as-is; no parameters are filled here.
            return documentMapping.SQLTemplate;
        }

        /// <summary>
        /// searchMode 0 fills the document-id parameter and any other value fills the barcode
        /// parameter; identity is inserted as a quoted literal by FillParams.
        /// </summary>
        public static string GetDocumentSQL( string sqlTemplate, string identity, int searchMode )
        {
            string queryParamByDocumentId = searchMode == 0 ? (DbHelper.QUERY_PARAM_BY_DOCUMENT_ID) : (DbHelper.QUERY_PARAM_BY_DOCUMENT_BARCODE);
            return FillParams( sqlTemplate, new Dictionary<string, object>() {                
                { queryParamByDocumentId , identity },
            } );                              
        }

        /// <summary>
        /// A null searchMode means "list everything", optionally under parentId; any value means a
        /// search, where productId, packingId and searchStr are used according to the mode.
        /// </summary>
        public static string GetProductSQL( IProductMapping productMapping, string productId, string packingId, SearchProductMode? searchMode, string searchStr = null, string parentId = null )
        {
            String SQL = "";

            if ( !searchMode.HasValue )
            {
                // Пустое значенией searchMode передается в том случае,
                // когда вызывается GetProductList.
                // Метод должен вернуть все доступные товары
                SQL = GetSQLProductList( productMapping, parentId );
            }
            else
            {
                //Выполняем поиск
                SQL = GetSQLSearchProduct( productMapping, productId, packingId, searchMode, searchStr );
            }
            return SQL;
        }

        /// <summary>
        /// Runs the query and returns one TRow per result row; GetRowCollection closes the reader
        /// before the connection is disposed.
        /// </summary>
        public TEntity GetExtTableCollection<TEntity, TRow>( string query, ITableMapping mapping )
          where  TEntity : Alnotor.Warehouse.ThreadSafeCollection<TRow>, new()
          where  TRow : IExpandable, new()
        {
            if ( String.IsNullOrEmpty( query ) )
                throw new ArgumentNullException( "[GetExtTable] SQL запрос не может быть пустым!" );

            using ( SqlConnection connection = new SqlConnection( _connectionString ) )
            using ( SqlCommand command = new SqlCommand( query, connection ) )
            {
                connection.Open();
                var reader = command.ExecuteReader();
                return GetRowCollection<TEntity, TRow>( reader, mapping );
            }
        }

        //Выполнение скрипта, при необходимости - в рамках транзакции
        public void ExecSQL( IEnumerable<SQLQuery> queryList )
        {
            //выполняем запрос в транзакции
            using ( SqlConnection connection = new SqlConnection( _connectionString ) )
            {
                // The transaction is begun on the same open connection and passed to the command,
                // so all statements in the batch commit or roll back together.
                connection.Open();
                using ( SqlTransaction transaction = connection.BeginTransaction() )
                {
                    try
                    {
                        // All queries run as one batch, in list order, separated by CRLF.
                        var SQLToExecute = String.Join( "\r\n", queryList.Select( s => s.SQL ).ToArray() );

                        using ( SqlCommand command = new SqlCommand( SQLToExecute, connection, transaction ) )
                        {
                            foreach ( var query in queryList )
                            {
                                Log.Write( "ExecSQL:  Значения параметров запроса:", Log.LogType.Detail );
                                foreach ( var param in query.Params )
                                {
                                    // PrepareParamValue turns null and DateTime.MinValue into
                                    // DBNull so they reach the server as NULL.
                                    var sqlParam = new SqlParameter( param.Key, PrepareParamValue( param.Value ) );
                                    sqlParam.IsNullable = true;
                                    command.Parameters.Add( sqlParam );
                                    Log.Write( string.Format( "ExecSQL:  {0} = {1}", param.Key, param.Value ), Log.LogType.Detail );
                                }
                            }

                            command.ExecuteNonQuery();
                            Log.Write( "ExecSQL:  Запрос выполнен успешно:\r\n" + SQLToExecute, Log.LogType.Detail );
                        }

                        transaction.Commit();
                        Log.Write( "ExecSQL:  Транзакция успешно завершена!", Log.LogType.Detail );

                    }
                    catch ( Exception ex )
                    {
                        Log.Write( ex );
                        // Any failure while building or executing rolls back the whole batch, is
                        // logged, and is rethrown to the caller.
                        transaction.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Example: a DateTime field never set (DateTime.MinValue) is sent as NULL rather than as a
        /// date value.
        /// </summary>
        private object PrepareParamValue( object value )
        {
            if ( value == null )
            {
                return DBNull.Value;
            }

            if ( value is DateTime && ( DateTime )value == DateTime.MinValue )
            {
                return DBNull.Value;
            }

            return value;
        }

        /// <summary>
        /// Runs the query and folds its result into a single entity via FillEntityFields.
        /// </summary>
        public TEntity GetExtTable<TEntity>( string query, ITableMapping mapping ) where TEntity : IExpandable, new()
        {
            if ( String.IsNullOrEmpty( query ) )
                throw new ArgumentNullException( "[GetExtTable] SQL запрос не может быть пустым!" );

            using ( SqlConnection connection = new SqlConnection( _connectionString ) )
            using ( SqlCommand command = new SqlCommand( query, connection ) )
            {
                connection.Open();
                var reader = command.ExecuteReader();
                return FillEntityFields<TEntity>( reader, mapping );
            }
        }

        /// <summary>
        /// Создаем sql запрос на получение йстрочек справочника
        /// </summary>
        /// <returns>Запрос</returns>
        public static String GetMapSQL( DocumentTableInfo tableInfo, DocumentQuery dq, ITableMapping tableMapping )
        {

            //Параметры запроса
            string FieldsSQL = "*";
            // NameExt is used verbatim as the FROM target.
            string TableSQL = tableMapping.NameExt;
            string WhereSQL = ParseQueryExpression( dq.WhereRootElement, tableMapping );
            string GroupSQL = ParseGroupBy( dq.GroupBy, tableMapping );
            string SortSQL = ParseSortBy( dq.SortBy, tableMapping );

            // Selects only mapped fields that tableInfo asks for, by their external names.
            // Example: tableInfo {"Code"} with Code→ART gives "SELECT ART FROM goods".
            string[] msFields = tableMapping.Fields.Where( x => tableInfo.Fields.Contains( x.AlnotorName ) ).Select( s => s.ExternalName ).ToArray();

            FieldsSQL = ( msFields == null ) ? ( "*" ) : ( String.Join( ", ", msFields ) );

            if ( !String.IsNullOrEmpty( WhereSQL ) )
                WhereSQL = " WHERE " + WhereSQL;

            if ( !String.IsNullOrEmpty( GroupSQL ) )
                GroupSQL = " GROUP BY " + GroupSQL;


            if ( !String.IsNullOrEmpty( SortSQL ) )
                SortSQL = " ORDER BY " + SortSQL;

            return "SELECT " + FieldsSQL + " FROM " + TableSQL + WhereSQL + GroupSQL + SortSQL;
        }
        /// <summary>
        /// Maps entity names to external column names, keeping the mapping's order rather than the
        /// input order; names without a mapping entry are dropped.
        /// </summary>
        static string[] GetMappedFields( IEnumerable<object> msFields, ITableMapping tableMapping )
        {
            return tableMapping.Fields.Where( x => msFields.Contains( x.AlnotorName ) ).Select( s => s.ExternalName ).ToArray();
        }

        /// <summary>
        /// Produces the ORDER BY list from the mapped sort fields, joined with ", ".
        /// </summary>
        private static string ParseSortBy( StringCollection sortFields, ITableMapping tableMapping )
        {
            string[] sortMSFields = GetMappedFields( sortFields.ToArray(), tableMapping );
            if ( sortMSFields != null )
                return string.Join( ", ", sortMSFields );

            return "";
        }

        /// <summary>
        /// Produces the GROUP BY list from the mapped group fields, joined with ", ".
        /// </summary>
        private static String ParseGroupBy( StringCollection groupFields, ITableMapping tableMapping )
        {
            string[] groupMSFields = GetMappedFields(groupFields.ToArray(),tableMapping);
            if (groupMSFields != null )
                return string.Join(", ", groupMSFields );
            
            return "";
        }

        /// <summary>
        /// Парсит условия отбора
        /// </summary>
        /// <param name="whereExpression">whereExpression</param>
        /// <returns>выражение</returns>
        private static String ParseQueryExpression( Object whereExpression, ITableMapping tableMapping )
        {
            string queryExpression = "";

            // A group joins its elements with its GroupTypeStr and recurses into nested groups,
            // which get parentheses. Example: AND{A=1, OR{B=2, C=3}} gives "[A] = '1' AND ([B] =
            // '2' OR [C] = '3')".
            if ( whereExpression is QueryItemGroup )
            {

                QueryItemGroup q = whereExpression as QueryItemGroup;

                //Для всех элементов возмем выражение
                foreach ( var expressionItem in q.Elements )
                {
                    string currentExpression = "";
                    if ( expressionItem is QueryItemGroup )
                    {
                        currentExpression = "(" + ParseQueryExpression( expressionItem, tableMapping ) + ")";
                    }
                    else
                    {
                        currentExpression = ParseQueryItem( expressionItem as QueryItem, tableMapping );
                    }

                    // The operator goes only between elements, so the first element has none in
                    // front of it.
                    queryExpression += ( string.IsNullOrEmpty( queryExpression ) ) ? ( currentExpression ) : ( " " + q.GroupTypeStr + " " + currentExpression );

                }
            }
            else
            {
                queryExpression = ParseQueryItem( whereExpression as QueryItem, tableMapping );
            }
            return queryExpression;
        }


        /// <summary>
        /// Парсит условия для одного поля.
        /// </summary>
        /// <param name="queryItem">Элемент запроса (условие).</param>
        /// <returns>Готовое условие запроса.</returns>
        private static String ParseQueryItem( QueryItem queryItem, ITableMapping tableMapping )
        {
            String fieldName = tableMapping.Fields.FirstOrDefault( x => x.AlnotorName == queryItem.LeftValue )?.ExternalName;
            String comparison = ParseComparison( queryItem.ComparisonTypeStr );
            String compareWith = ( queryItem.ComparisonTypeStr.ToUpper() == "CONTAINS" ) ? ( "'%" + EscapeSqlLiteral( queryItem.RightValue?.ToString() ) + "%'" ) : ( "'" + EscapeSqlLiteral( queryItem.RightValue?.ToString() ) + "'" );

            return "[" + fieldName + "] " + comparison + " " + compareWith;
        }

        private static String ParseComparison( string comparison )
        {
            // Normalises the operator and then allows only the listed ones, so any other text is
            // rejected rather than written into the SQL. Example: "contains" becomes "LIKE" and
            // "not contains" becomes "NOT LIKE".
            string sqlComparison = comparison.ToUpper().Replace( "==", "=" ).Replace( "CONTAINS", "LIKE" ).Trim();

            switch ( sqlComparison )
            {
                case "=":
                case "<>":
                case "!=":
                case "<":
                case ">":
                case "<=":
                case ">=":
                case "!<":
                case "!>":
                case "LIKE":
                case "NOT LIKE":
                    return sqlComparison;
            }

            throw new ArgumentException( "[ParseComparison] Недопустимый оператор сравнения: " + comparison );
        }

        //получение сущности (заполнение полей)
        TEntity FillEntityFields<TEntity>( SqlDataReader reader, ITableMapping tableMapping )
          where  TEntity : IExpandable, new()
        {

            TEntity entity = new TEntity();

            try
            {
                while ( reader.Read() )
                {
                    for ( int i = 0; i < reader.FieldCount; i++ )
                    {
                        string fieldName = reader.GetName( i );
                        string clearenceFieldName = tableMapping.Fields.FirstOrDefault( x => x.ExternalName == fieldName )?.AlnotorName;
                        if ( !String.IsNullOrEmpty( clearenceFieldName ) )
                            entity.SetField( clearenceFieldName, reader.GetValue( i ) );
                    }
                }
            }
            catch ( Exception ex )
            {
                Log.Write( ex );
            }
            finally
            {
                reader.Close();
            }
            return entity;
        }


        //получение коллекции TRow (заполнение полей)
        TEntity GetRowCollection<TEntity, TRow>( SqlDataReader reader, ITableMapping tableMapping )
          where TEntity : Alnotor.Warehouse.ThreadSafeCollection<TRow>, new()
          where TRow : IExpandable, new()
        {

            TEntity rowCollection = new TEntity();

            try
            {
                while ( reader.Read() )
                {
                    TRow entity = new TRow();
                    for ( int i = 0; i < reader.FieldCount; i++ )
                    {
                        string fieldName = reader.GetName( i );
                        string clearenceFieldName = tableMapping.Fields.FirstOrDefault( x => x.ExternalName == fieldName )?.AlnotorName;
                        if ( !String.IsNullOrEmpty( clearenceFieldName ) )
                            entity.SetField( clearenceFieldName, reader.GetValue( i ) );
                    }
                    rowCollection.Add( entity );
                }
            }
            catch ( Exception ex )
            {
                Log.Write( ex );
            }
            finally
            {
                reader.Close();
            }
            return rowCollection;
        }


        //Получение скрипта поиска продуктов
        static String GetSQLSearchProduct( IProductMapping productMapping, string productId, String packingId, SearchProductMode? searchMode, string searchStr )
        {
            string SQL = String.Empty;

            if ( searchMode.HasValue )
            {
                // Each mode picks a template and the parameters to paste into it; a mode not
                // listed leaves SQL empty.
                switch ( searchMode.Value )
                {
                    // Uses the product-id template and fills @prodId with productId.
                    case SearchProductMode.ByBarcode:
                        {
                            SQL = FillParams( productMapping.SQLByProductId, new Dictionary<string, object>
              {
                { QUERY_PARAM_BY_PRODUCT_ID, productId }
              } );
                            break;
                        }
                    // Uses the identity template and fills @barcode with productId.
                    case SearchProductMode.ByBarcodeOrName:
                        {
                            SQL = FillParams( productMapping.SQLByProductIdentity, new Dictionary<string, object>
              {
                {QUERY_PARAM_BY_BARCODE, productId}
              } );
                            break;
                        }
                    case SearchProductMode.ByIdentity:
                    case SearchProductMode.ByIdentityAndPack:
                        {
                            SQL = FillParams( productMapping.SQLByProductAndPackId, new Dictionary<string, object>
              {
                
                { QUERY_PARAM_BY_PRODUCT_ID, productId },
                { QUERY_PARAM_BY_PACKING_ID, packingId }
              } );
                            break;
                        }
                    // Shares the product-and-pack template and its parameters with the identity
                    // modes.
                    case SearchProductMode.ByName:
                        {
                            SQL = FillParams( productMapping.SQLByProductAndPackId, new Dictionary<string, object>
              {
                
                {QUERY_PARAM_BY_PRODUCT_ID, productId},
                {QUERY_PARAM_BY_PACKING_ID, packingId}
              } );
                            break;
                        }
                    case SearchProductMode.ByPart:
                        {
                            // Wraps searchStr in % only when the template contains LIKE, so "milk"
                            // becomes "%milk%" for a LIKE template and stays exact for an "="
                            // template.
                            String werSearchStr = ( productMapping.SQLByProductName.ToUpper().IndexOf( "LIKE" ) > -1 ) ? ( "%" + searchStr + "%" ) : ( searchStr );

                            SQL = FillParams( productMapping.SQLByProductName, new Dictionary<string, object>
              {
                { QUERY_PARAM_BY_PRODUCT_NAME, werSearchStr }
              } );
                            break;
                        }
                }
            }
            return SQL;
        }

        //Получение скрипта списка продуктов
        static String GetSQLProductList( IProductMapping productMapping, string parentId )
        {
            // A null parentId is pasted as '' by FillParams.
            return FillParams( productMapping.SQLGetProductList, new Dictionary<string, object>
      {
        { QUERY_PARAM_BY_PRODUCT_PARENT_ID, parentId }
      } );
        }


        //Заполнение параметров SQL запроса
        static string FillParams( string SQL, Dictionary<string, object> paramList )
        {
            if ( string.IsNullOrEmpty( SQL ) )
                throw new ArgumentNullException( "[FillParams] SQL запрос не может быть пустым!" );

            string resultSQL = SQL;

            foreach ( var param in paramList )
            {
                if ( string.IsNullOrEmpty( param.Key ) )
                    throw new ArgumentNullException( "[FillParams] Параметр SQL запроса не может быть пустым!" );


                resultSQL = resultSQL.Replace( param.Key, "'" + EscapeSqlLiteral( param.Value?.ToString() ) + "'" );
            }
            return resultSQL;
        }

        //Экранирование кавычек в строковом литерале SQL
        static string EscapeSqlLiteral( string value )
        {
            // Doubling single quotes keeps the value inside its surrounding quotes, so O'Neil
            // becomes O''Neil.
            return value == null ? null : value.Replace( "'", "''" );
        }

        //Получение списка параметров SQL запроса
        static string[] GetSQLParamList( string sql )
        {

            // Получение списка имен параметров SQL запроса
            return Regex.Matches( sql, @"(?<!\w)@\w+" ).Cast<Match>().Select( s => s.Value ).Distinct().ToArray();
        }
    }

}
