/*
 * Serves warehouse terminal requests (document lists, single documents, products and table
 * lookups) from a SQL Server database, and writes finished documents back to it. Each event method
 * first checks whether its configured handler name starts with "serverevent_", matched
 * case-insensitively. If it does, the method packs the request with ServerEventParams and sends it
 * through InvokeMethod to a stored procedure. Otherwise it builds SQL from the mapping collections
 * and runs it through DbHelper. Every path connects using the connection string built from the
 * DataSource, IntegratedSecurity, UserId, Password and InitialCatalog properties, and InvokeMethod
 * runs raw SQL or procedures as query, scalar or nonquery.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Alnotor.Barcoding;
using Alnotor.Collections;
using Alnotor.Connectivity.MSSQL;
using Alnotor.Connectivity.MSSQL.DB;
using Alnotor.Licensing;
using static Alnotor.Log;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Design;

namespace Alnotor.Connectivity.SqlServer
{
	// The designer's attributes and members (the connection string setting, the script editor's text and result
	// type) come from 115's settings copy of this class, which stays out of the build.
	[ConnectorCheckingForm("Alnotor.Warehouse.Design.SqlServerConnectorCheckingForm, Alnotor.ZalvaVik.Design")]
	[ConnectorInvokeParams("Alnotor.Warehouse.Design.SqlServerAllParamsForm, Alnotor.ZalvaVik.Design")]
	[System.Runtime.InteropServices.ComVisible(false), DisplayTypeName("MsSql server")]
	public class SqlServerConnector : ConnectorTypical, IDisposable
	{
		/// <summary>
		/// Set to true by the constructor and to false by Dispose, and reported by Initialized;
		/// Initialize and Deinitialize leave it unchanged.
		/// </summary>
		private bool _isInitialized;
		/// <summary>
		/// Holds every connection setting behind the public properties; ConnectionString is rebuilt
		/// from it on each call, so a changed setting takes effect on the next database call.
		/// </summary>
		private SqlConnectionStringBuilder _stringBuilder = new SqlConnectionStringBuilder();

		/// <summary>
		/// Свойство, содержащее список сопоставлений таблиц.
		/// </summary>
		public SQLMappingCollection MappingTables { get; } = new SQLMappingCollection();

		/// <summary>
		/// Свойство, содержащее сопоставления запросов к таблицам Номенклатура и Упаковка.
		/// </summary>
		public ProductMappingCollection ProductMapping { get; } = new ProductMappingCollection();

		/// <summary>
		/// Each entry is found by comparing its NameMS with the document type name, ignoring case;
		/// it supplies the header, item and extra-table SQL for reading and finishing documents.
		/// </summary>
		public DocumentMappingCollection DocumentMapping { get; } = new DocumentMappingCollection();

		/// <summary>
		/// Конструктор класса SQLServerConnector.
		/// </summary>
		public SqlServerConnector()
		{
			this._isInitialized = true;
		}

		public string DataSource
		{
			get
			{
				return this._stringBuilder.DataSource;
			}
			set
			{
				this._stringBuilder.DataSource = value;
			}
		}

		/// <summary>
		/// Свойство для определения необходимости аутентификации с использованием учетной записи в SQL Server; значение false означает, что используется именованная учетная запись на сервере.
		///  Если задано значение true, то для свойств UserID и Password задается пустое значение; если задано значение false, то свойства UserID и Password должны содержать значения, соответствующие именованной учетной записи.
		/// </summary>
		public bool IntegratedSecurity
		{
			get
			{
				return this._stringBuilder.IntegratedSecurity;
			}
			set
			{
				this._stringBuilder.IntegratedSecurity = value;
			}
		}

		/// <summary>
		/// Имя пользователя.
		/// </summary>
		[Description("Имя пользователя.")]
		public string UserId
		{
			get
			{
				return this._stringBuilder.UserID;
			}
			set
			{
				this._stringBuilder.UserID = value;
			}
		}

		/// <summary>
		/// Пароль.
		/// </summary>
		[Description("Пароль.")]
		public string Password
		{
			get
			{
				// With integrated security on, any stored password is hidden and an empty string
				// is returned.
				if (this.IntegratedSecurity) return string.Empty;

				return this._stringBuilder.Password;
			}
			set
			{
				// The value is dropped while IntegratedSecurity is true, so IntegratedSecurity
				// must be set to false before Password, or the password is lost.
				if (!this.IntegratedSecurity)
					this._stringBuilder.Password = value;
			}
		}

		/// <summary>
		/// Каталог.
		/// </summary>
		[Description("Каталог.")]
		public string InitialCatalog
		{
			get
			{
				return this._stringBuilder.InitialCatalog;
			}
			set
			{
				this._stringBuilder.InitialCatalog = value;
			}
		}

		/// <inheritdoc />
		/// <summary>
		/// Освобождение всех ресурсов.
		/// </summary>
		public void Dispose()
		{
			_isInitialized = false;
		}

		/// <inheritdoc />
		/// <summary>
		/// Проверка лицензии по списку поддерживаемых внешних систем. Используется в конфигуратор
		/// </summary>
		/// <param name="supportedSystems">Список поддерживаемых внешних систем</param>
		/// <exception cref="LicensingException">Лицензионные ограничения</exception>
		public override void CheckLicenseLimitations(List<LicenseExternalSystem> supportedSystems)
		{
			// Several license entries may have the "mssql" type; the check passes as soon as any
			// of them allows remote calls.
			bool IsSqlServerSupported = false;
			foreach (LicenseExternalSystem extSystem in supportedSystems)
				if (extSystem.Type.ToLower() == "mssql")
				{
					// The type is lowercased before the comparison, so "MSSQL" and "MsSql" both
					// count.
					IsSqlServerSupported = true;
					// если разрешены вызовы к внешним системам
					if (extSystem.RemoteCallsEnabled == true)
						return; // проверка пройдена
				}
			// если MSSQL поддерживается в лицензии, то надо написать про невозможность вызовов к внешним системам
			if (IsSqlServerSupported)
			{
				// Reached only when at least one mssql entry exists and none of them allows remote
				// calls, so this message differs from the one for no SQL Server entry at all.
				throw new LicensingException("Лицензия не поддерживает внешние вызовы к MS SQL Server.");

			}
			else // пишем про отсутствие поддержки MS SQL Server
			{
				throw new LicensingException("Лицензия не поддерживает работу с MS SQL Server.");
			}

		}

		[Description("Строка подключения к базе ZalvaVik.")]
		public string ZalvaVikConnectionString { get; set; }

		/// <summary>
		/// Получить текст для дерева
		/// </summary>
		public override string GetDisplayTextForAction(InvokeMethodAction action)
		{
			// Builds a label such as "rows = select ..." from the session variable and the "query"
			// parameter, with "?" and "???" standing in for missing values.
			var t = string.IsNullOrEmpty(action.SessionVariable) ? "?" : action.SessionVariable;
			t += " = ";
			// The note about an undefined call type is added without a separator, then the query
			// text follows it.
			if (string.IsNullOrEmpty(action.MethodName))
				t += "не определен тип вызова";
			// Throws if Parameters is null.
			var p = action.Parameters.FindByName("query");
			if (p == null)
				t += "???";
			else
				t += p.Value;
			return t;
		}

		/// <summary>
		/// Получить результат метода
		/// </summary>
		public override Type GetResultType(InvokeMethodAction action)
		{
			var method = action.MethodName;
			// A null MethodName throws here. A "stored_" prefix means a stored procedure; with an
			// "@return" parameter the result is always InvokeResult.
			if (action.MethodName.StartsWith("stored_"))
			{
				if (action.Parameters.FindByName("@return") != null)
					return typeof(InvokeResult);
				// 7 is the length of "stored_", so "stored_query" is treated as "query".
				method = action.MethodName.Substring(7);
			}
			if (method == "query")
				return typeof(RowCollection);
			if (method == "scalar")
				return typeof(object);
			if (method == "nonquery")
				return typeof(int);
			// Any other method name gives null.
			return null;
		}

		/// <summary>
		/// Read-only; it is derived from _stringBuilder, so it changes only through the individual
		/// connection properties.
		/// </summary>
		public string ConnectionString
		{
			get
			{
				return this._stringBuilder.ConnectionString;
			}
		}

		/// <summary>
		/// Reports the flag that the constructor and Dispose set.
		/// </summary>
		public override bool Initialized
		{
			get
			{
				return _isInitialized;
			}
		}

		[DocumentEventProcessor(EventType = EventType.ListDocuments)]
		public override object GetDocumentsList(DeviceInfo di, string documentTypeName)
		{
			Log.Write("Запрос списка документов,  documentTypeName: " + documentTypeName, LogType.Info);

			// A handler name such as "ServerEvent_GetDocumentsList" is matched ignoring case, and
			// the request then goes to a stored procedure instead of the mapped SQL.
			if (this.GetDocumentsListHandler != null && this.GetDocumentsListHandler.ToLower().StartsWith("serverevent_"))
			{
				var invokeParams = ServerEventParams.GetDocumentListParameters(this.GetSerializer(), documentTypeName,
					di, true);
				return this.InvokeMethod(this.GetDocumentsListHandler, invokeParams);
			}
			try
			{
				var query = DbHelper.GetDocumentListSQL(this.DocumentMapping, documentTypeName);

				// Null when no mapping matches; DbHelper then receives a null map.
				var map = this.DocumentMapping.FirstOrDefault(x => x.NameMS.ToUpper() == documentTypeName.ToUpper());

				using (var dbHelper = new DbHelper(this.ConnectionString))
				{
					var ds =
						dbHelper.GetExtTableCollection<DocumentDescriptionCollection, DocumentDescription>(
							query, map);
					// The database rows do not carry the type name, so it is copied onto each
					// description for the client.
					foreach (DocumentDescription dd in ds)
					{
						dd.DocumentTypeName = documentTypeName;
					}
					return ds;
				}
			}
			catch (Exception ex)
			{
				// Any failure is logged and yields an empty collection instead of an exception for
				// the caller.
				Log.Write(ex);
				return new DocumentDescriptionCollection();
			}
		}

		[DocumentEventProcessor(EventType = EventType.GetDocument)]
		public override object GetDocument(DeviceInfo di, string documentTypeName, string identity, GetDocumentMode mode)
		{
			Log.Write(
				$"Запрос документа, identity: {identity}, searchMode: {mode}, " +
				"documentTypeName: " + documentTypeName, LogType.Info);
			// The server-event branch runs before any mapping lookup, so a document type with no
			// mapping still works through a stored procedure.
			if (this.GetDocumentHandler != null && this.GetDocumentHandler.ToLower().StartsWith("serverevent_"))
			{
				var invokeParams = ServerEventParams.GetDocumentByIdentityParameters(this.GetSerializer(), identity,
					(int)mode, documentTypeName, di, true);
				return this.InvokeMethod(this.GetDocumentHandler, invokeParams);
			}
			try
			{
				var map = this.DocumentMapping.FirstOrDefault(x => x.NameMS.ToUpper() == documentTypeName.ToUpper());

				string queryMain = null;
				// ByCode searches with the mapping's id query; every other mode, such as a barcode
				// search, uses the barcode query.
				if (mode == GetDocumentMode.ByCode)
				{
					queryMain = DbHelper.GetDocumentSQL(map.SQLSearchByIdDoc, identity, (int)mode);
				}
				else
				{
					queryMain = DbHelper.GetDocumentSQL(map.SQLSearchByBarcodeDoc, identity, (int)mode);
				}

				using (var dbHelper = new DbHelper(this.ConnectionString))
				{
					// основные реквизиты документа берутся из map
					var doc = dbHelper.GetExtTable<Document>(queryMain, map);
					doc.DocumentTypeName = documentTypeName;

					// строим фактическую табличную часть
					var itemMap = map.DeclaredItems.FirstOrDefault();
					// Only the first declared-item mapping is used, and the item query is built
					// from the same identity and mode as the header query.
					var queryGoods = DbHelper.GetDocumentSQL(itemMap.SQLTemplate, identity, (int)mode);
					var goods = dbHelper.GetExtTableCollection<DocumentItemCollection, DocumentItem>(
						queryGoods, itemMap);
					doc.DeclaredItems.AddRange(goods);

					// строим ПВХ
					foreach (var currentMap in map.ExtTableMapping)
					{
						// Each extra mapping yields one DocumentTable named after its NameMS, so a
						// mapping with no rows still adds an empty table.
						var queryExt = DbHelper.GetDocumentSQL(currentMap.SQLTemplate, identity, (int)mode);
						var extRows =
							dbHelper.GetExtTableCollection<RowCollection, Row>(queryExt, currentMap);
						var table = new DocumentTable {Name = currentMap.NameMS};
						table.Rows.AddRange(extRows);
						doc.Tables.Add(table);
					}

					return doc;
				}
			}
			catch (Exception ex)
			{
				Log.Write(ex);
				return new DocumentDescriptionCollection();
			}
		}

		[DocumentEventProcessor(EventType = EventType.DocumentFinished)]
		public override object DocumentFinished(DeviceInfo di, string documentTypeName, Document doc)
		{
			// Read before the server-event branch only for the log line; the server-event handler
			// is called whether or not the document is finished.
			var isFinished = doc.Finished;
			Log.Write($"DocumentFinished:  isFinished: {isFinished}", LogType.Info);

			if (this.DocumentFinishedHandler != null && this.DocumentFinishedHandler.ToLower().StartsWith("serverevent_"))
			{
				var invokeParams = ServerEventParams.GetDocumentEventParameters(this.GetSerializer(), doc.Id, di, true, false);
				return this.InvokeMethod(this.DocumentFinishedHandler, invokeParams);
			}

			// только для документов с установленным флагом Finished
			if (isFinished == false)
				return doc;

			// выбираем сопоставление для документа
			var map = this.DocumentMapping.FirstOrDefault(x => x.NameMS.ToUpper() == documentTypeName.ToUpper());

			// A document type without a mapping is returned unchanged, and nothing is written or
			// deleted.
			if (map == null)
				return doc;

			var queryList = new List<SQLQuery>();

			// документ
			var queryRawText = doc.CreatedOnPDA ? map.SQLFinishDocInsert : map.SQLFinishDocUpdate;
			// CreatedOnPDA picks insert texts for documents created on the terminal and update
			// texts for the rest; an empty text skips that step.
			if (!String.IsNullOrEmpty(queryRawText))
			{
				var queryParsed = DbHelper.BuildQuery(queryRawText, map, doc);
				queryList.Add(queryParsed);
			}

			// элементы текущей табличной части
			var currentItemsRawText = doc.CreatedOnPDA
				? map.SQLFinishCurrentItemInsert
				: map.SQLFinishCurrentItemUpdate;
			if (!String.IsNullOrEmpty(currentItemsRawText))
			{
				var currentItemsParsed = this.GetSQLForDocumentItems(currentItemsRawText,
					map.CurrentItems.Count > 0 ? map.CurrentItems[0] : null, doc.CurrentItems, doc);
				queryList.AddRange(currentItemsParsed);
			}

			// элементы сканированной табличной части
			var declaredItemsRawText = doc.CreatedOnPDA
				? map.SQLFinishDeclaredItemInsert
				: map.SQLFinishDeclaredItemUpdate;
			if (!String.IsNullOrEmpty(declaredItemsRawText))
			{
				var declaredItemsParsed = this.GetSQLForDocumentItems(declaredItemsRawText,
					map.DeclaredItems.Count > 0 ? map.DeclaredItems[0] : null, doc.DeclaredItems, doc);
				queryList.AddRange(declaredItemsParsed);
			}

			// дополнительные табличные части
			foreach (DocumentTable extTable in doc.Tables)
			{
				// Extra tables are matched to mappings by name, ignoring case; a table with no
				// mapping or no SQL text is skipped.
				var extMap = map.ExtTableMapping.FirstOrDefault(x => x.NameMS.ToUpper() == extTable.Name.ToUpper());

				var extRawText = extMap == null ? null : (doc.CreatedOnPDA ? extMap.SQLFinishInsert : extMap.SQLFinishUpdate);
				if (extMap != null && !String.IsNullOrEmpty(extRawText))
					foreach (Row extRow in extTable.Rows)
					{
						var extParsed = DbHelper.BuildQuery(extRawText, extMap, extRow, doc);
						queryList.Add(extParsed);
					}
			}

			// All queries go to DbHelper in one ExecSQL call; for example, a terminal-created
			// document with a header insert text and 3 declared items yields 4 queries.
			if (queryList.Count > 0)
			{
				using (var dbHelper = new DbHelper(this.ConnectionString))
				{
					dbHelper.ExecSQL(queryList);
				}
				// The local document is deleted only after ExecSQL returns, and only when there
				// was at least one query; if ExecSQL throws, the document is kept.
				BaseRuntimeContext.Current.DocumentsManager.Delete(doc);
			}
			return doc;
		}

		[EventProcessor(EventType = EventType.GetProductByPartOfName)]
		public override object GetProductByPartOfName(DeviceInfo di, string searchStr)
		{
			Log.Write("GetProductByPartOfName,  searchStr: " + searchStr, LogType.Info);
			// Empty ids because a name search matches on searchStr alone.
			var productId = string.Empty;
			var packingId = string.Empty;

			if (this.GetProductsByPartOfNameHandler != null && this.GetProductsByPartOfNameHandler.ToLower().StartsWith("serverevent_"))
			{
				var invokeParams = ServerEventParams.GetSearchParameters(this.GetSerializer(), searchStr, di, true);
				return this.InvokeMethod(this.GetProductsByPartOfNameHandler, invokeParams);
			}
			return this.GetProductsFromDB(productId, packingId, SearchProductMode.ByName, searchStr);
		}

		[EventProcessor(EventType = EventType.ListProducts)]
		public override object GetProductsList(DeviceInfo di, string searchStr)
		{
			Log.Write("GetProductsList,  searchStr: " + searchStr, LogType.Info);
			var productId = string.Empty;
			var packingId = string.Empty;

			if (this.GetProductsListHandler != null && this.GetProductsListHandler.ToLower().StartsWith("serverevent_"))
			{
				var invokeParams = ServerEventParams.GetSearchParameters(this.GetSerializer(), searchStr, di, true);
				return this.InvokeMethod(this.GetProductsListHandler, invokeParams);
			}
			// Passes no search mode and an empty search string, so searchStr reaches
			// GetProductsFromDB as the parentId argument.
			return this.GetProductsFromDB(productId, packingId, null, string.Empty, searchStr);
		}

		[EventProcessor(EventType = EventType.ProductNotFound)]
		public override object GetProduct(DeviceInfo di, string productId, string packingId, SearchProductMode searchMode, BarcodeData barcodeData)
		{
			Log.Write($"Запрос номенклатуры,  productId: {productId}, packingId: {packingId}, searchMode: {searchMode}", LogType.Info);

			// Each search mode checks its own handler; ByCode and ById share
			// GetProductByIdHandler, and a mode whose handler is not a server event falls through
			// to the database.
			switch (searchMode)
			{
				case SearchProductMode.ByCode:
				case SearchProductMode.ById:
					if (this.GetProductByIdHandler != null && this.GetProductByIdHandler.ToLower().StartsWith("serverevent_"))
					{
						var invokeParams = ServerEventParams.GetProductParameters(this.GetSerializer(), productId, packingId, (int)searchMode, di, true);
						return this.InvokeMethod(this.GetProductByIdHandler, invokeParams);
					}
					break;
				case SearchProductMode.ByBarcode:
					if (this.GetProductByIdentityHandler != null && this.GetProductByIdentityHandler.ToLower().StartsWith("serverevent_"))
					{
						var invokeParams = ServerEventParams.GetProductByBarcodeParameters(this.GetSerializer(), productId, packingId, (int)searchMode, di, barcodeData, true);
						return this.InvokeMethod(this.GetProductByIdentityHandler, invokeParams);
					}
					break;
				case SearchProductMode.ByName:
					if (this.GetProductsByPartOfNameHandler != null && this.GetProductsByPartOfNameHandler.ToLower().StartsWith("serverevent_"))
					{
						var invokeParams = ServerEventParams.GetProductParameters(this.GetSerializer(), productId, packingId, (int)searchMode, di, true);
						return this.InvokeMethod(this.GetProductsByPartOfNameHandler, invokeParams);
					}
					break;
				case SearchProductMode.ByPackingBarcode:
					if (this.GetPackingByIdsHandler != null && this.GetPackingByIdsHandler.ToLower().StartsWith("serverevent_"))
					{
						var invokeParams = ServerEventParams.GetProductParameters(this.GetSerializer(), productId, packingId, (int)searchMode, di, true);
						return this.InvokeMethod(this.GetPackingByIdsHandler, invokeParams);
					}
					break;
			}

			return this.GetProductsFromDB(productId, packingId, searchMode);
		}

		[EventProcessor(EventType = EventType.TableRequest)]
		public override object ProcessTableRequest(DeviceInfo di, DocumentQuery dq, DocumentTableInfo tableInfo)
		{
			// Unlike the document lookups, this match on NameMS is exact and case-sensitive.
			var currentMapping = MappingTables.FirstOrDefault(x => x.NameMS == tableInfo.Name);

			var q = string.Empty;

			try
			{
				// A null mapping throws here, and the error is logged by the catch, which returns
				// an empty collection.
				if (string.IsNullOrEmpty(currentMapping.SQLTemplate))
				{
					q = DbHelper.GetMapSQL(tableInfo, dq, currentMapping);
					Log.Write("[TableRequest] Сформирован SQL запрос: " + q + " \r\n исходный запрос MS: " + q, LogType.Info);
				}
				else
				{
					// A filled template is used as it stands, so the DocumentQuery filter plays no
					// part in it.
					q = currentMapping.SQLTemplate;
					Log.Write("[TableRequest] SQL запрос из шаблона: " + q, LogType.Info);
				}

				using (var dbHelper = new DbHelper(this.ConnectionString))
				{
					return dbHelper.GetExtTableCollection<RowCollection, Row>(q, currentMapping);
				}
			}
			catch (Exception ex)
			{
				Log.Write("[TableRequest]", ex);
				return new RowCollection();
			}
		}

		#region реализация абстрактных методов

		/// <summary>
		/// Runs one SQL command chosen by methodName: "query"/"executereader" returns a
		/// RowCollection, "scalar"/"executescalar" returns one value, and
		/// "nonquery"/"executenonquery" returns the affected row count. A "stored_" prefix turns
		/// the text into a procedure call, and a "serverevent_" prefix rebuilds the arguments for a
		/// known event procedure and runs it as nonquery. args[0] must be an InvokeArgs whose
		/// "query" or "Query" entry holds the SQL text or procedure name; its other entries become
		/// parameters.
		/// </summary>
		public override object InvokeMethod(string methodName, object[] args)
		{
			var command = new SqlCommand();

			if (args.Length == 0)
			{
				throw new Exception("No arguments. Query must be argument with key='query'");
			}

			// Timeout is in milliseconds and CommandTimeout is in seconds; for example, 30000
			// becomes 30, 1500 becomes 1, and anything below 1000 keeps the SqlCommand default.
			if (this.Timeout >= 1000)
			{
				command.CommandTimeout = this.Timeout / 1000;
			}

			bool serverEvent = false;
			string docId = null;
			string methodStr = string.Empty;

			// For example, "stored_GetStock" becomes method "GetStock"; after this the CommandText
			// is a procedure name, and only here is an "@return" argument treated as a return
			// value.
			if (methodName.ToLower().StartsWith("stored_"))
			{
				methodName = methodName.Substring("stored_".Length);
				methodStr = methodName;
				command.CommandType = CommandType.StoredProcedure;
			}
			else if (methodName.ToLower().StartsWith("serverevent_"))
			{
				// "serverevent_GetDocument" becomes "GetDocument", the name of the procedure to
				// call; methodStr keeps it after methodName is replaced by "nonquery" below.
				methodName = methodName.Substring("serverevent_".Length);
				methodStr = methodName;
				command.CommandType = CommandType.StoredProcedure;
				serverEvent = true;

				// The procedure name goes under "query", and the positional args are renamed to
				// the procedure's parameter names, so each event must receive its arguments in the
				// order used below.
				var invokeArg = new InvokeArgs();
				invokeArg["query"] = methodName;

				// An unrecognised event name gets no extra parameters and is called with "query"
				// alone.
				if (string.Compare(methodName, "GetDocumentsList", true) == 0)
				{
					if (args.Length > 1)
					{
						invokeArg["userId"] = args[0];
						invokeArg["documentTypeName"] = args[1];
						if (args.Length > 2)
						{
							invokeArg["sessionXml"] = args[2];
						}
					}
					else
					{
						throw new Exception("Wrong parameters for event GetDocumentsList");
					}
				}
				else if (string.Compare(methodName, "GetDocument", true) == 0)
				{
					if (args.Length > 3)
					{
						invokeArg["userId"] = args[0];
						invokeArg["documentId"] = args[1];
						invokeArg["documentTypeName"] = args[2];
						invokeArg["mode"] = args[3];
						if (args.Length > 4)
						{
							invokeArg["sessionXml"] = args[4];
						}
					}
					else
					{
						throw new Exception("Wrong parameters for event GetDocument");
					}
				}
				else if (string.Compare(methodName, "GetProduct", true) == 0)
				{
					if (args.Length > 3)
					{
						invokeArg["productId"] = args[0];
						invokeArg["packingId"] = args[1];
						invokeArg["userId"] = args[2];
						invokeArg["mode"] = args[3];
						if (args.Length > 4)
						{
							invokeArg["sessionXml"] = args[4];
						}
					}
					else
					{
						throw new Exception("Wrong parameters for event GetProduct");
					}
				}
				else if (string.Compare(methodName, "DocumentCompleted", true) == 0)
				{
					if (args.Length > 0)
					{
						invokeArg["documentId"] = args[0];
						if (args.Length > 1)
						{
							invokeArg["sessionXml"] = args[1];
						}
					}
					else
					{
						throw new Exception("Wrong parameters for event DocumentCompleted");
					}
				}
				else if (string.Compare(methodName, "DocumentCompletedXml", true) == 0)
				{
					if (args.Length > 0)
					{
						// The id is kept in docId so the local document can be deleted after the
						// procedure reports success.
						var id = args[0] as string;
						docId = id;

						var doc = DocumentStorage.Documents.FindById(id);
						if (doc != null)
						{
							var xml = BaseRuntimeContext.Current.Serializer.Serialize(doc);

							// The XML declaration is cut off before binding; for example, "<?xml
							// version=\"1.0\"?><Document/>" becomes "<Document/>".
							if (xml.StartsWith("<?xml"))
							{
								var iFirst = xml.IndexOf("?>");
								xml = xml.Substring(iFirst + 2);
							}

							invokeArg["documentXml"] = xml;
							if (args.Length > 1)
							{
								invokeArg["sessionXml"] = args[1];
							}
						}
						else
						{
							return null;
						}
					}
					else
					{
						throw new Exception("Wrong parameters for event DocumentCompletedXml");
					}
				}

				// Every server event runs as a nonquery, and the original args[0] is overwritten
				// with the rebuilt arguments.
				methodName = "nonquery";
				args[0] = invokeArg;
			}

			SqlParameter returnParam = null;
			string sql = string.Empty;

			try
			{
				InvokeArgs query = args[0] as InvokeArgs;

				if (query == null)
				{
					throw new Exception("Invoke args cannot be null.");
				}

				// Only the exact spellings "query" and "Query" are accepted; for example, "QUERY"
				// fails here.
				if (!(query.ArgList.Contains("query") || query.ArgList.Contains("Query")))
				{
					throw new Exception("Query must be argument with key='query'.");
				}

				// The lowercase key is tried first, and "Query" is used only when that gives null
				// or an empty string.
				sql = query["query"] as string;

				if (string.IsNullOrEmpty(sql))
				{
					sql = query["Query"] as string;
				}

				if (string.IsNullOrEmpty(sql))
				{
					throw new Exception("Query cannot be null or empty string.");
				}

				foreach (string key in query.ArgList.Keys)
				{
					if (key != "query" && key != "Query")
					{
						var value = query[key];

						// A key "qty" becomes parameter "@qty"; a key already starting with "@" is
						// only trimmed.
						string argName = key.Trim();
						if (!key.StartsWith("@")) argName = "@" + argName;


						// An "@return" key declares an int return-value parameter for stored
						// procedures only; in a plain text command it is bound like any other
						// argument.
						if (argName.ToLower() == "@return" && command.CommandType == CommandType.StoredProcedure)
						{
							returnParam = command.Parameters.Add(argName, SqlDbType.Int);
							returnParam.Direction = ParameterDirection.ReturnValue;
						}
						else
						{
							// The SQL type comes from the runtime type of the value, through
							// TypeConvertor.
							if (value != null)
							{
								command.Parameters.Add(argName, TypeConvertor.ToSqlDbType(value.GetType())).Value = value;
							}
							else
							{
								// A null value is not bound; every occurrence of its name in the
								// SQL text is replaced with the literal NULL.
								sql = sql.Replace(argName, "NULL");
							}
						}
					}
				}

				// Event procedures report back through an output parameter: an int "@result" for
				// DocumentCompletedXml and an XML "@resultXml" for all the others.
				if (serverEvent)
				{
					if (string.Compare(methodStr, "DocumentCompletedXml", true) == 0)
					{
						command.Parameters.Add("@result", SqlDbType.Int).Direction = ParameterDirection.Output;
					}
					else
					{
						var xmlResult = command.Parameters.Add("@resultXml", SqlDbType.Xml);
						// 1024 * 1024 * 8 gives 8388608, the largest XML result that can be read
						// back.
						xmlResult.Size = 1024 * 1024 * 8;
						xmlResult.Direction = ParameterDirection.Output;
					}
				}
			}
			catch (Exception ex)
			{
				Log.Write(ex);
			}
			command.CommandText = sql;
			// The method names are matched ignoring case, so "Scalar" and "EXECUTESCALAR" choose
			// the same branch.
			if (string.Compare(methodName, "scalar", true) == 0
				|| string.Compare(methodName, "executescalar", true) == 0)
			{
				using (var conn = new SqlConnection(this._stringBuilder.ConnectionString))
				{
					conn.Open();
					command.Connection = conn;

					var value = command.ExecuteScalar();
					// DBNull is turned into null, and ExecuteScalar also returns null when there
					// are no rows, so callers cannot tell these two cases apart.
					if (value == DBNull.Value) value = null;

					return value;
				}
			}
			else if (string.Compare(methodName, "nonquery", true) == 0 || string.Compare(methodName, "executenonquery", true) == 0)
			{
				using (var conn = new SqlConnection(this._stringBuilder.ConnectionString))
				{
					conn.Open();
					// The nonquery runs in its own transaction and is committed before any output
					// parameter is read.
					var transaction = conn.BeginTransaction();
					command.Connection = conn;
					command.Transaction = transaction;

					var result = command.ExecuteNonQuery();

					transaction.Commit();

					// Only now are the output parameters read, after the command has finished.
					if (serverEvent)
					{
						if (string.Compare(methodStr, "DocumentCompletedXml", true) == 0)
						{
							// A result of 1 means the procedure accepted the document, so the
							// local copy found by docId is deleted; any other value keeps it, and
							// the row count is returned.
							if ((int)(command.Parameters["@result"].Value) == 1)
							{
								var doc = BaseRuntimeContext.Current.DocumentsManager.AllDocuments.FindById(docId);
								if (doc != null)
								{
									BaseRuntimeContext.Current.DocumentsManager.Delete(doc);
								}
							}
						}
						else
						{
							// Null or empty XML is returned as is; other XML gets a declaration
							// prepended when it has none.
							var xml = command.Parameters["@resultXml"].Value as string;
							if (!string.IsNullOrEmpty(xml))
							{
								if (!xml.StartsWith("<?xml"))
								{
									xml = "<?xml version=\"1.0\"?>" + xml;
								}
							}
							return xml;
						}

					}

					return result;
				}
			}
			else if (string.Compare(methodName, "query", true) == 0 ||
					 string.Compare(methodName, "executereader", true) == 0)
			{
				using (var conn = new SqlConnection(this._stringBuilder.ConnectionString))
				{
					conn.Open();
					command.Connection = conn;
					SqlDataReader r = command.ExecuteReader();

					var schema = r.GetSchemaTable();
					RowCollection rows = new RowCollection();

					while (r.Read())
					{
						Row row = new Row();

						for (int i = 0; i < r.VisibleFieldCount; i++)
						{
							var value = r[i];

							if (value == DBNull.Value) value = null;
							// Column names are lowercased, so "ProductId" is stored as
							// "productid", and DBNull becomes null.
							row.Fields[r.GetName(i).ToLower()] = value;
						}

						rows.Add(row);
					}

					// The reader must be closed before the return-value parameter can be read,
					// since SqlClient fills output and return values only after the result set has
					// been used up.
					r.Close();

					// With an "@return" parameter the rows are wrapped in an InvokeResult that
					// carries the procedure's int return value under "return".
					if (returnParam != null)
					{
						var ret = new InvokeResult { Result = rows };
						ret.AddArg("return", (int)returnParam.Value);
						return ret;
					}

					return rows;
				}
			}
			else
			{
				// The message reports methodName after any prefix has been removed.
				throw new Exception(String.Format("Не удалось распознать тип комманды {0}: должен быть scalar, nonquery или query", methodName));
			}
		}

		/// <summary>
		/// The connector has nothing to set up or tear down here; Initialized depends only on the
		/// constructor and Dispose.
		/// </summary>
		public override void Initialize()
		{
		}

		public override void Deinitialize()
		{
		}
		#endregion

		#region вспомогательные методы
		/// <summary>
		/// Builds one query per item by expanding rawSQL against the item, the item mapping (which
		/// may be null) and the document; an empty rawSQL is logged and yields an empty list.
		/// </summary>
		private IEnumerable<SQLQuery> GetSQLForDocumentItems(string rawSQL, DocumentItemMapping mapping, DocumentItemCollection items, Document doc)
		{
			var queryList = new List<SQLQuery>();
			// запрос Факт
			if (string.IsNullOrEmpty(rawSQL))
			{
				Log.Write("DocumentFinished: не заполнен запрос модификации табличной части \"Факт\"!", LogType.Info);
			}
			else
			{
				// With 0 items the list stays empty, so the caller adds nothing for this table
				// section.
				foreach (IExpandable item in items)
				{
					var query = DbHelper.BuildQuery(rawSQL, mapping, item as IExpandable, doc);
					queryList.Add(query);
				}
			}
			return queryList;
		}

		/// <summary>
		/// Runs the product query from the first product mapping; the null searchMode from
		/// GetProductsList together with parentId selects a child listing, and any failure is
		/// logged and returns an empty RowCollection.
		/// </summary>
		private RowCollection GetProductsFromDB(string productId, string packingId, SearchProductMode? searchMode, string searchStr = "", string parentId = null)
		{
			try
			{
				// Only the first product mapping is used; with none, map is null and is passed on
				// to DbHelper.GetProductSQL.
				var map = ProductMapping.FirstOrDefault();

				var q = DbHelper.GetProductSQL(map, productId, packingId, searchMode, searchStr, parentId);

				using (var dbHelper = new DbHelper(this.ConnectionString))
				{
					return dbHelper.GetExtTableCollection<RowCollection, Row>(q, map);
				}
			}
			catch (Exception ex)
			{
				Log.Write(ex);
				return new RowCollection();
			}
		}
		#endregion
	}
}
