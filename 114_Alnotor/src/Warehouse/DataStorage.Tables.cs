/*
 * Exposes the warehouse's table data over the web service: clients upload a table in a session,
 * apply incremental changes, and read rows back by query, by single row, by count or by page.
 * Uploads follow Begin, then any number of row uploads, then End (or Reset), and each session is
 * an exchange object kept in _tableExchStorage under the table name. Methods lock that store only
 * to look up, add or remove a session, then lock the session object itself while it works, so
 * other tables are not blocked. Tables defined by a server query are refreshed on background
 * threads, tracked by name in _listUploadServerEventsTable, with their last rows and refresh times
 * cached. Reads go to a SQLite file when the table is marked as an SQL table and to the in-memory
 * TableStorage otherwise.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Services;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using System.Security.Principal;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Security.Cryptography;
using System.Web.Configuration;

using Alnotor.Collections;
using Alnotor.Warehouse;
using Alnotor.DataCollection.Xml;
using Alnotor.Infrastructure;
using Alnotor.Warehouse.DataService;
using Alnotor.Hosting;
using Alnotor.Security;

using Alnotor.Warehouse.DataService.Authorization;
using Alnotor.Warehouse.SQLite;

namespace Alnotor.Warehouse
{
	public partial class DataStorage : System.Web.Services.WebService
	{
		private class JobParam
		{
			/// <summary>
			/// Id задания
			/// </summary>
			public string Id;
			/// <summary>
			/// имя метода выдачи документа
			/// </summary>
			public string Method;
			/// <summary>
			/// Информацие о том когда это задание запущено или выполнено
			/// </summary>
			public DateTime? StartTime, EndTime;
			/// <summary>
			/// Период выполнения задания
			/// </summary>
			public TimeSpan Period;
			/// <summary>
			/// Входные параметры
			/// </summary>
			public Dictionary<string, string> Params;
		}

	
		/// <summary>
		/// Opens an upload session for a known table and refuses a second one while a session for
		/// the same name exists. The session must later be closed with EndUploadTable or
		/// ResetUploadTable, or the table stays locked for new uploads.
		/// </summary>
		[WebMethod()]
		[AuthorizationPermit(RoleUserGroup.Users)]
		// все что можно передать по вебу...
		[AuthorizationPermit(RoleUserGroup.AdministratorGroup)]
		public void BeginUploadTable(string tableName, bool overwrite)
		{
			// Set only after this call adds its own session, so a failure such as "already
			// started" never removes another caller's live session.
			bool registered = false;
			try
			{
				ProcessMessage("BeginUploadTable вход");
				if (string.IsNullOrEmpty(tableName))
					throw new ArgumentNullException("tableName");
				// поиск запрошенной таблицы
				DocumentTableInfo docTable = Environment.Instance.Tables.FindByName(tableName);
				if (docTable == null)
				{
					throw new Exception(string.Format("Таблица '{0}' не найдена.", tableName));
				}
				// anf манипуляции с ней, блокируем все хранилиище
				TableExchangeFileCore tableInfo;
				// The lookup and the Add happen under one lock, so two concurrent Begins for the
				// same table cannot both pass the check and both register.
				lock (_tableExchStorage)
				{
                    tableInfo = _tableExchStorage.Get(tableName);
					if (tableInfo != null)
					{
						// и щепка не разлетится пока буду таскать этим носилки, 
						// иначе хана потрачена зря время на инициализацию обновления табличек
						throw new Exception("Обновление данных таблицы уже начато. Закончите текущий процесс обновления и повторите попытку.");
					}

					TableExchangeFileCoreSupport support;
					// Update preparation and session creation run before the Add, so a failure
					// here leaves nothing registered and registered stays false.
					support = new TableExchangeFileCoreSupport();		// здесь мы готовим ID функция из бд и номер поля обновления
					support.PrepareUpdate(docTable, overwrite);
					tableInfo = TableExchangeFileCore.CreateExchangeFileCore(docTable, support);
					_tableExchStorage.Add(tableInfo);
					registered = true;
				} // отпускаем из лап всю эту муть

				// теперь собственно таблица и выполняется процесс обновления.
				lock (tableInfo)
				{
					// Runs under the session's own lock rather than the store lock, so uploads to
					// other tables can proceed while this table is initialised.
					tableInfo.BeginUpdate(overwrite);
				}
			}
			catch (Exception ex)
			{
				// Any failure after this call registered its session drops it, so the client must
				// start again with Begin.
				lock (_tableExchStorage)
				{
					// Drops only the session registered above; after this the client must call
					// Begin again.
					if (registered)
						_tableExchStorage.Remove(tableName);
				}
				ProcessException(ex);
				// The error is logged by ProcessException and then rethrown unchanged to the web
				// caller.
				throw;
			}
			finally
			{
				ProcessMessage("BeginUploadTable выход");
			}
		}

	
		/// <summary>
		/// Adds one batch of rows, sent as serialized XML, to a session that BeginUploadTable
		/// opened.
		/// </summary>
		[WebMethod()]
		[AuthorizationPermit(RoleUserGroup.Users)]
		// все что можно передать по вебу...
		[AuthorizationPermit(RoleUserGroup.AdministratorGroup)]
		public void UploadTableRows(string strTableName, string rowsXml)
		{
			try
			{
				ProcessMessage("UploadTableRows вход");
				// A payload that fails to deserialize or is not a RowCollection throws here,
				// outside intUploadTableRows' catch, so in that case the session stays open.
				RowCollection rows = (RowCollection)serializer.Deserialize(rowsXml);
				intUploadTableRows(strTableName, rows);
			}
			finally
			{
				ProcessMessage("UploadTableRows выход");
			}

		}

		/// <summary>
		/// Uploads already deserialized rows into the open session; it is also what the web method
		/// calls after deserializing.
		/// </summary>
		public void intUploadTableRows(string strTableName, RowCollection rows)
		{
			TableExchangeFileCore tableInfo;
			try
			{
				if (string.IsNullOrEmpty(strTableName))
					throw new ArgumentNullException("strTableName");
				// Only the lookup needs the store lock; the upload below locks just this table's
				// session.
				lock (_tableExchStorage)
				{
                    tableInfo = _tableExchStorage.Get(strTableName);
					if (tableInfo == null)
					{
						throw new Exception("Обновление данных таблицы еще не начато. Для запуска обновления вызовите соотвествующую функцию Begin.");
					}
				}
				// Locking the session serialises batches for the same table, so two concurrent
				// uploads cannot interleave inside UploadRows.
				lock (tableInfo)
				{
					tableInfo.UploadRows(rows);
				}
			}
			catch (Exception ex)
			{
				// Any failure, including a missing session or a rejected batch, removes the
				// session, so the whole upload must restart from Begin.
				lock (_tableExchStorage)
				{
					_tableExchStorage.Remove(strTableName);
				}
				ProcessException(ex);
				throw;
			}
		}


		/// <summary>
		/// Событие, которое возникает на промежуточном сервере после окончания выгрузки таблицы из центрального сервера
		/// </summary>
		public static event EventHandler UploadTableEnded;

	
		/// <summary>
		/// Finishes the upload session for a table and then raises UploadTableEnded.
		/// </summary>
		[WebMethod()]
		[AuthorizationPermit(RoleUserGroup.Users)]
		// все что можно передать по вебу...
		[AuthorizationPermit(RoleUserGroup.AdministratorGroup)]
		public void EndUploadTable(string strTableName)
		{
			TableExchangeFileCore tableInfo;
			try
			{
				ProcessMessage("EndUploadTable вход");
				if (string.IsNullOrEmpty(strTableName))
					throw new ArgumentNullException("strTableName");
				lock (_tableExchStorage)
				{
                    tableInfo = _tableExchStorage.Get(strTableName);
					if (tableInfo == null)
					{
						throw new Exception("Обновление данных таблицы еще не начато. Для запуска обновления вызовите соотвествующую функцию Begin.");
					}
				}
				lock (tableInfo)
				{
					// Commits the upload under the session lock; if this throws, the event below
					// is not raised.
					tableInfo.EndUpdate();
				}

				// The static event is shared by every service instance; its sender is the
				// session's table description, not the service.
				if (UploadTableEnded != null)
					UploadTableEnded(tableInfo.TableInfo, EventArgs.Empty);
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				throw;
			}
			finally
			{
				// Removal runs on success and on failure alike, so after End the table name is
				// free for a new Begin either way.
				lock (_tableExchStorage)
				{
					_tableExchStorage.Remove(strTableName);
				}
				ProcessMessage("EndUploadTable выход");
			}
		}

	
		/// <summary>
		/// Discards an upload session without committing it; no existence check is made, so it can
		/// be called for a table with no session.
		/// </summary>
		[WebMethod()]
		[AuthorizationPermit(RoleUserGroup.Users)]
		// все что можно передать по вебу...
		[AuthorizationPermit(RoleUserGroup.AdministratorGroup)]
		public void ResetUploadTable(string strTableName)
		{
			try
			{
				ProcessMessage("ResetUploadTable вход");
				if (string.IsNullOrEmpty(strTableName))
					throw new ArgumentNullException("strTableName");
				lock (_tableExchStorage)
				{
					// The session object is not locked here, so a batch already running under its
					// own lock is not waited for.
					_tableExchStorage.Remove(strTableName);
				}
			}
			finally
			{
				ProcessMessage("ResetUploadTable выход");
			}
		}


		/// <summary>
		/// Вносит изменения в таблицу
		/// </summary>
		/// <param name="tableName">Имя таблицы</param>
		/// <param name="added">Сериализованная коллекция добавленных строк</param>
		/// <param name="changed">Сериализованная коллекция измененных строк</param>
		/// <param name="removedUids">Коллекция с идентификаторами удаленных строк</param>

		[WebMethod()]
		[AuthorizationPermit(RoleUserGroup.Users)]
		// все что можно передать по вебу...
		[AuthorizationPermit(RoleUserGroup.AdministratorGroup)]
		public void ApplyChangesToTable(string tableName, string added, string changed, string[] removedUids)
		{
			// Changes are applied through a short-lived session that blocks a Begin for this table
			// while they run; there is no catch, so errors propagate without ProcessException
			// logging.
			bool registered = false;
			try
			{
				ProcessMessage("ApplyChangesToTable вход");
				if (string.IsNullOrEmpty(tableName))
					throw new ArgumentNullException("tableName");
				// поиск запрошенной таблицы
				DocumentTableInfo docTable = Environment.Instance.Tables.FindByName(tableName);
				if (docTable == null)
                    throw new Exception(string.Format("Таблица '{0}' не найдена.", tableName));
				// anf манипуляции с ней, блокируем все хранилиище
				TableExchangeFileCore tableInfo = null;
				TableExchangeFileCoreSupport support = null;
				// A temporary session is registered so that a Begin for the same table is refused
				// while the changes are applied. Once registered, it is removed in finally.
				lock (_tableExchStorage)
				{
					tableInfo = _tableExchStorage.Get(tableName);
					if (tableInfo != null)
					{
						// и щепка не разлетится пока будем таскать этим носилки, 
						// иначе хана потрачена зря время на инициализацию обновления табличек
						throw new Exception("Обновление данных таблицы уже начато. Закончите текущий процесс обновления и повторите попытку.");
					}
					
                    support = new TableExchangeFileCoreSupport();		// здесь мы готовим ID функция из бд и номер поля обновления
					// Prepared with overwrite false, since only the given added, changed and
					// removed rows are to be touched.
					support.PrepareUpdate(docTable, false);
                    tableInfo = TableExchangeFileCore.CreateExchangeFileCore(docTable, support);
					_tableExchStorage.Add(tableInfo);
					registered = true;
				}

				// десериализуем части таблицы, из которых нужно сделать изменения
				RowCollection addedTable = serializer.Deserialize(added) as RowCollection;
				RowCollection changedTable = serializer.Deserialize(changed) as RowCollection;
				// сносим таблицу в мобильную базу.
				lock (tableInfo)
				{
					tableInfo.ApplyChanges(addedTable, changedTable, removedUids);
				}
			}
			finally
			{
				// The temporary session is removed whether or not ApplyChanges succeeded, but only
				// if this call registered it.
				lock (_tableExchStorage)
				{
					//освобождаем файл таблички
					if (registered)
						_tableExchStorage.Remove(tableName);
				}
				ProcessMessage("ApplyChangesToTable выход");
			}
		}

	
		/// <summary>
		/// Returns the serialized description of a table, or null when no table has that name.
		/// </summary>
		[WebMethod()]
		[AuthorizationPermit(RoleUserGroup.Users)]
		// все что можно передать по вебу...
		[AuthorizationPermit(RoleUserGroup.AdministratorGroup)]
		public string GetDocumentTableInfo(string tableName)
		{
			try
			{
				ProcessMessage("GetDocumentTableInfo вход");
				DocumentTableInfo docTableInfo = Environment.Instance.Tables.FindByName(tableName);
				// Unknown names yield null rather than an error, unlike the other read methods.
				if (docTableInfo == null)
					return null;
				return serializer.Serialize(docTableInfo);
			}
			finally
			{
				ProcessMessage("GetDocumentTableInfo выход");
			}
		}

        /// <summary>
        /// Проверяем запущена ли отдельный процесс автообновления таблицы
        /// </summary>
        private void UploadServerEventsTable(DocumentTableInfo tableInfo, DeviceInfo deviceInfo)
        {
            // The name is added under the lock before the thread starts, so concurrent requests
            // for the same table start at most one refresh thread.
            lock (_listUploadServerEventsTable)
            {
                if (_listUploadServerEventsTable.Contains(tableInfo.Name))
                    return;
                _listUploadServerEventsTable.Add(tableInfo.Name);
            }

            // A background thread is used so the refresh does not keep the process alive and does
            // not block the requesting call.
            Thread threadExchange = new Thread(_UploadServerEventsTable);
            threadExchange.Name = "UploadServerEventsTable";
            threadExchange.IsBackground = true;
            threadExchange.Start(new object[] {tableInfo, deviceInfo});
        }


        /// <summary>
        /// Автоматически запускаем выгрузку таблицы
        /// </summary>
        private void _UploadServerEventsTable(object objParam)
        {
            // The argument array is built by UploadServerEventsTable as table description first,
            // device description second.
            object[] arrParam = (object[]) objParam;
            DocumentTableInfo tableInfo = (DocumentTableInfo) arrParam[0];
            DeviceInfo deviceInfo = (DeviceInfo) arrParam[1];
            bool begun = false;

            try
            {
                RowCollection rowCollection;
                // If the table has never been refreshed it is loaded now; otherwise it is
                // refreshed only when its update period has elapsed.
                if (!_dictRowCollections.TryGetValue(tableInfo.Name, out rowCollection))
                {
                    bool needCashed;

                    rowCollection = ServerEvents.InvokeGetQueryResult(tableInfo, deviceInfo, ContextSafe, out needCashed);

                    // A null query result means nothing is uploaded; the finally block still
                    // clears the running mark, which ends the polling in SelectTableLines.
                    if (rowCollection == null)
                        return;

                    // Overwrite is true, so the fetched rows replace the table's contents through
                    // the normal Begin, Upload and End sequence.
                    BeginUploadTable(tableInfo.Name, true);
                    // Set after Begin returns, because a failed Begin already removes any session
                    // it registered.
                    begun = true;
                    TableExchangeFileCore tableInfoEx;
                    lock (_tableExchStorage)
                    {
                        tableInfoEx = _tableExchStorage.Get(tableInfo.Name);
                        if (tableInfo == null)
                        {
                            // и щепка не разлетится пока будем таскать этим носилки, 
                            // иначе хана потрачена зря время на инициализацию обновления табличек
                            throw new Exception("Обновление данных таблицы еще не начато. Для запуска обновления вызовите соотвествующую функцию Begin.");
                        }
                    }
                    lock (tableInfoEx)
                    {
                        tableInfoEx.UploadRows(rowCollection);
                    }
                    // The cached rows and time are updated only after End succeeds, so a failed
                    // refresh is retried on the next request.
                    EndUploadTable(tableInfo.Name);

                    _dictRowCollections[tableInfo.Name] = rowCollection;
                    _dictLastUpdateTime[tableInfo.Name] = DateTime.Now;
                }
                else
                {
                    // With UpdatePeriod 60 and a last refresh 45 seconds ago, 45 > 60 is false and
                    // nothing is done; at 61 seconds the table is fetched again.
                    if ((DateTime.Now - _dictLastUpdateTime[tableInfo.Name]).TotalSeconds > tableInfo.UpdatePeriod)
                    {
                        bool needCashed;

                        rowCollection = ServerEvents.InvokeGetQueryResult(tableInfo, deviceInfo, ContextSafe, out needCashed);

                        if (rowCollection == null)
                            return;

                        BeginUploadTable(tableInfo.Name, true);
                        begun = true;
                        TableExchangeFileCore tableInfoEx;
                        lock (_tableExchStorage)
                        {
                            tableInfoEx = _tableExchStorage.Get(tableInfo.Name);
                            if (tableInfoEx == null)
                            {
                                // и щепка не разлетится пока будем таскать этим носилки, 
                                // иначе хана потрачена зря время на инициализацию обновления табличек
                                throw new Exception("Обновление данных таблицы еще не начато. Для запуска обновления вызовите соотвествующую функцию Begin.");
                            }
                        }
                        lock (tableInfoEx)
                        {
                            tableInfoEx.UploadRows(rowCollection);
                        }
                        EndUploadTable(tableInfo.Name);

                        _dictRowCollections[tableInfo.Name] = rowCollection;
                        _dictLastUpdateTime[tableInfo.Name] = DateTime.Now;
                    }
                }
            }
            catch (Exception ex)
            {
                // Clearing the session this refresh opened lets a later Begin for this table be
                // accepted instead of refused as already started.
                if (begun)
                    ResetUploadTable(tableInfo.Name);
                // The error is logged and not rethrown, because no caller waits on this background
                // thread.
                ProcessException(ex, "Ошибка автовыгрузки таблицы " + tableInfo.Name);
            }
            finally
            {
                lock (_listUploadServerEventsTable)
                {
                    // Clearing the mark lets the next request start a new refresh and tells
                    // waiting SelectTableLines calls that no refresh is running.
                    _listUploadServerEventsTable.Remove(tableInfo.Name);
                }
            }
        }

	
		/// <summary>
		/// Returns the rows of a table that match a serialized query, as an XML string, or an empty
		/// string when nothing matches.
		/// </summary>
		[WebMethod()]
		[AuthorizationPermit(RoleUserGroup.Users)]
		// все что можно передать по вебу...
		[AuthorizationPermit(RoleUserGroup.AdministratorGroup)]
		[AuthorizationPermit(RoleUserGroup.Login)]
		public string SelectTableLines(string tableName, string queryXml, string deviceInfoXml)
		{
			try
			{
				ProcessMessage("SelectTableLines вход ");
				if (string.IsNullOrEmpty(tableName))
				{
					throw new Exception("В запросе не указано имя таблицы для отбора строк.");
				}
			
				// The query is loaded before the table lookup, so a bad query is reported even for
				// a valid table name.
				DocumentQuery query = LoadObjectFromString(queryXml) as DocumentQuery;
				if (query == null)
				{
					throw new Exception("Не удалось загрузить запрос для отбора строк в таблице.");
				}

				DocumentTableInfo tableInfo = Environment.Instance.Tables.FindByName(tableName);
				if (tableInfo == null)
				{
					throw new Exception(string.Format("Таблица с именем '{0}' не найдена.", tableName));
				}

				object rowResult = null;

			    DeviceInfo deviceInfo = null;
                // A registered request handler can answer the query itself; when it returns rows
                // they are sent as-is and the stored table is not read, and when it returns null
                // the normal lookup continues.
                if (ServerEvents.IsExiststProcessRequestEvent(tableInfo))
			    {
			        deviceInfo = LoadObjectFromString(deviceInfoXml) as DeviceInfo;
			        RowCollection rowCollection = ServerEvents.InvokeProcessRequest(query, tableInfo, deviceInfo, ContextSafe);

                    if (rowCollection != null)
                    {
                        if (rowCollection.Count > 0)
                        {
                            // Results of more than 100 rows are handed to
                            // ServerCollectionCollector and what it returns is serialized in place
                            // of the rows; for example 100 rows are sent directly and 101 go
                            // through the collector.
                            if (rowCollection.Count > 100)
                            {
                                rowResult = ServerCollectionCollector.AddCollection(rowCollection);
                            }
                            else
                            {
                                rowResult = rowCollection;
                            }
                        }

                        if (rowResult == null)
                        {
                            return "";
                        }
                        return SaveObjectToString(rowResult);
                    }
                }
			    
                // When the table has a server query, a refresh is started (or skipped if one is
                // already running), then the request polls every 100 ms until the SQLite file or
                // the in-memory table exists or no refresh is running any more. Only the first
                // request for a table that was never
                // loaded actually waits. Later requests find the table at once and read the
                // previous data while the refresh runs in the background.
                if (!string.IsNullOrEmpty(tableInfo.Method)) // Тоесть.. запрос на выборку таблички указан. 
			    {
                    // The device description may already be loaded by the request handler branch
                    // above; otherwise it is loaded here.
                    if (deviceInfo == null)
                    {
                        deviceInfo = (DeviceInfo) LoadObjectFromString(deviceInfoXml);
                    }

                    UploadServerEventsTable(tableInfo, deviceInfo);
                    while (true)
                    {
                        if (tableInfo.IsSQLTable)
                        {
                            if (File.Exists(System.IO.Path.Combine(AppInstance.Folders.MainTablesFolder, SQLiteTableFile.GetEnvironmentTableFileName(tableInfo.Name))))
                                break;
                        }
                        else
                        {
                            if (TableStorage.GetTable(tableName) != null)
                                break;
                        }
                        // Without this check a refresh that fetched nothing or failed would leave
                        // the request polling forever.
                        lock (_listUploadServerEventsTable)
                        {
                            if (!_listUploadServerEventsTable.Contains(tableInfo.Name))
                                break;
                        }
                        Thread.Sleep(100);
                    }
			    }


			    // The SQLite file is opened only if it exists; a missing file gives an empty
			    // string.
			    if (tableInfo.IsSQLTable)
                    using (SQLiteTableFile tableSQLite = (SQLiteTableFile)SQLiteFile.GetEnvironmentTableFileByFileName(System.IO.Path.Combine(AppInstance.Folders.MainTablesFolder, SQLiteTableFile.GetEnvironmentTableFileName(tableInfo.Name)), tableInfo, SQLiteFile.OpenType.OpenExists))
                    {
                        if (!tableSQLite.FileExists)
                        {
                            return "";
                        }

                        SQLiteTableQueryDataBuilder dataBuilder = new SQLiteTableQueryDataBuilder(tableInfo.Name, tableSQLite);
                        ActionSession session = null;
                        // When the query's conditions are not compiled, each Where field value is
                        // copied into a session keyed by field name for MakeQuery to use; compiled
                        // queries get a null session.
                        if (!query.WhereCompiled)
                        {
                            session = new ActionSession();
                            foreach (FieldValue fieldValue in query.Where)
                            {
                                session[fieldValue.FieldName] = fieldValue.Value;
                            }
                        }


                        using (SQLiteQueryData queryData = dataBuilder.MakeQuery(null, session, query))
                        {
                            RowCollection result = new RowCollection();

                            // Each row's Index is its position in this result, starting at 0.
                            for (int i = 0; i < queryData.RowCount; i++)
                            {
                                List<SQLiteFieldValue> currentValue = queryData.GetRow(i);
                                Row row = SQLiteTableCommon.GetRowFromValues(tableSQLite.TableInfo.Name, currentValue);
                                row.Index = i;
                                result.Add(row);
                            }

                            if (result.Count > 0)
                            {
                                if (result.Count > 100)
                                {
                                    rowResult = ServerCollectionCollector.AddCollection(result);
                                }
                                else
                                {
                                    rowResult = result;
                                }
                            }
                        }
                    }
                else
                {
                    // In-memory tables are locked while the query runs, so a concurrent upload
                    // cannot change Rows mid-selection.
                    DocumentTable table = TableStorage.GetTable(tableName);
                    if (table == null)
                    {
                        return "";
                    }

                    RowCollection result = null;
                    lock (table)
                    {
                        // A result that is not a RowCollection becomes null and is returned as an
                        // empty string.
                        result = query.SelectLines(table.Rows, new ActionSession()) as RowCollection;
                    }
                    if (result == null)
                    {
                        return "";
                    }

                    if (result.Count > 100)
                    {
                        rowResult = ServerCollectionCollector.AddCollection(result);
                    }
                    else
                    {
                        rowResult = result;
                    }
                }
                // Null here means either zero matching rows or a SQLite query with no result.
                if (rowResult == null)
                {
                    return "";
                }
                return SaveObjectToString(rowResult);
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				throw;
            }
			finally
			{
				ProcessMessage("SelectTableLines выход\r\n");
            }
		}
		 

		/// <summary>
		/// Returns the first row matching a serialized query as an XML string, or an empty string
		/// when none matches.
		/// </summary>
		[WebMethod()]
		[AuthorizationPermit(RoleUserGroup.Users)]
		// все что можно передать по вебу...
		[AuthorizationPermit(RoleUserGroup.AdministratorGroup)]
		[AuthorizationPermit(RoleUserGroup.Login)]
		public string SelectTableLine(string tableName, string queryXml, string deviceInfoXml)
		{
			try
			{
				ProcessMessage("SelectTableLine вход ");

				// Unlike SelectTableLines, the query is checked before the table name.
				DocumentQuery query = LoadObjectFromString(queryXml) as DocumentQuery;
				if (query == null)
				{
					throw new Exception("Не удалось загрузить запрос для отбора строки в таблице.");
				}

				if (string.IsNullOrEmpty(tableName))
				{
					throw new Exception("В запросе не указано имя таблицы для отбора строки.");
				}

				DocumentTableInfo tableInfo = Environment.Instance.Tables.FindByName(tableName);
				if (tableInfo == null)
				{
					throw new Exception(string.Format("Таблица с именем '{0}' не найдена.", tableName));
				}

                object rowResult = null;

                DeviceInfo deviceInfo = null;
                if (ServerEvents.IsExiststProcessRequestEvent(tableInfo))
                {
                    deviceInfo = LoadObjectFromString(deviceInfoXml) as DeviceInfo;
                    RowCollection rowCollection = ServerEvents.InvokeProcessRequest(query, tableInfo, deviceInfo, ContextSafe);

                    if (rowCollection != null)
                    {
                        if (rowCollection.Count > 0)
                        {
                            // Only the first row of the handler's result is returned; an empty
                            // result gives an empty string.
                            rowResult = rowCollection[0];
                        }

                        if (rowResult == null)
                        {
                            return "";
                        }
                        return SaveObjectToString(rowResult);
                    }
                }



                // The SQLite file is looked up under the documents path's Tables folder.
                if (tableInfo.IsSQLTable)
                    using (SQLiteTableFile tableSQLite = (SQLiteTableFile)SQLiteFile.GetEnvironmentTableFileByFileName(System.IO.Path.Combine(System.IO.Path.Combine(PathConfiguration.DocumentsPath, "Tables"), SQLiteTableFile.GetEnvironmentTableFileName(tableInfo.Name)), tableInfo, SQLiteFile.OpenType.OpenExists))
                    {
                        if (!tableSQLite.FileExists)
                        {
                            return "";
                        }

                        SQLiteTableQueryDataBuilder dataBuilder = new SQLiteTableQueryDataBuilder(tableInfo.Name, tableSQLite);
                        ActionSession session = null;
                        if (!query.WhereCompiled)
                        {
                            session = new ActionSession();
                            foreach (FieldValue fieldValue in query.Where)
                            {
                                session[fieldValue.FieldName] = fieldValue.Value;
                            }
                        }

                        using (SQLiteQueryData queryData = dataBuilder.MakeQuery(null, session, query))
                        {
                            // Only row 0 of the query result is read, and it is given Index 0.
                            if (queryData.RowCount > 0)
                            {
                                List<SQLiteFieldValue> currentValue = queryData.GetRow(0);
                                Row row = SQLiteTableCommon.GetRowFromValues(tableSQLite.TableInfo.Name, currentValue);
                                row.Index = 0;
                                rowResult = row;
                            }
                        }
                    }
                else
                {
                    // The in-memory table is looked up by the query's From name, not by the
                    // tableName argument.
                    DocumentTable table = TableStorage.GetTable(query.From);
                    if (table == null)
                    {
                        return "";
                    }

                    lock (table)
                    {
                        rowResult = query.SelectLine(table.Rows, new ActionSession());
                    }
                }

                if (rowResult == null)
                {
                    return "";
                }
                return SaveObjectToString(rowResult);
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				throw;
            }
			finally
			{
				ProcessMessage("SelectTableLine выход\r\n");
			}
		}

	
		/// <summary>
		/// Returns the number of rows in a table, or 0 when its SQLite file or in-memory table does
		/// not exist.
		/// </summary>
		[WebMethod()]
		[AuthorizationPermit(RoleUserGroup.Users)]
		// все что можно передать по вебу...
		[AuthorizationPermit(RoleUserGroup.AdministratorGroup)]
		[AuthorizationPermit(RoleUserGroup.Login)]
		public int GetTableRowsCount(string tableName)
		{
			try
			{
				ProcessMessage("GetTableRowsCount вход ");
				DocumentTableInfo tableInfo = Environment.Instance.Tables.FindByName(tableName);
				if (tableInfo == null)
				{
					throw new Exception(string.Format("Таблица с именем '{0}' не найдена.", tableName));
				}

                if (tableInfo.IsSQLTable)
                    using (SQLiteTableFile tableSQLite = (SQLiteTableFile)SQLiteFile.GetEnvironmentTableFileByFileName(System.IO.Path.Combine(System.IO.Path.Combine(PathConfiguration.DocumentsPath, "Tables"), SQLiteTableFile.GetEnvironmentTableFileName(tableInfo.Name)), tableInfo, SQLiteFile.OpenType.OpenExists))
                    {
                        if (!tableSQLite.FileExists)
                        {
                            return 0;
                        }

                        // The retriever is built with no field list and no filter, so GetCount
                        // counts all rows of the table.
                        using (SQLiteQueryDataPageRetriever pageRetriever = new SQLiteQueryDataPageRetriever(tableSQLite, null, tableName, "", "", "", false, "", null, null))
                        {
                            return  pageRetriever.GetCount();
                        }
                    }
                else
                {
                    int count = 0;
                    DocumentTable table = TableStorage.GetTable(tableName);
                    if (table != null)
                    {
                        // A table that was never loaded into memory counts as 0 rows rather than
                        // raising an error.
                        count = table.Rows.Count;
                    }
                    return count;
                }
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				throw;
            }
			finally
			{
				ProcessMessage("GetTableRowsCount выход\r\n");
            }
		}

	
		/// <summary>
		/// Returns one page of a table's rows, starting at row lowerPageBoundary and holding at
		/// most rowsPerPage rows, as serialized XML.
		/// </summary>
		[WebMethod()]
		[AuthorizationPermit(RoleUserGroup.Users)]
		// все что можно передать по вебу...
		[AuthorizationPermit(RoleUserGroup.AdministratorGroup)]
		[AuthorizationPermit(RoleUserGroup.Login)]
		public string SupplyTableRowsData(string tableName, int lowerPageBoundary, int rowsPerPage)
		{
			try
			{
				ProcessMessage("SupplyTableRowsData вход ");
				DocumentTableInfo tableInfo = Environment.Instance.Tables.FindByName(tableName);
				if (tableInfo == null)
				{
					throw new Exception(string.Format("Таблица с именем '{0}' не найдена.", tableName));
				}

				RowCollection coll = new RowCollection();

                if (tableInfo.IsSQLTable)
                    using (SQLiteTableFile tableSQLite = (SQLiteTableFile)SQLiteFile.GetEnvironmentTableFileByFileName(System.IO.Path.Combine(System.IO.Path.Combine(PathConfiguration.DocumentsPath, "Tables"), SQLiteTableFile.GetEnvironmentTableFileName(tableInfo.Name)), tableInfo, SQLiteFile.OpenType.OpenReadOnly))
                    {
                        if (tableSQLite.FileExists)
                        {
                            SQLiteTableCommon table = tableSQLite.EnvironmentTable;
                            List<SQLiteField> retriveFields = new List<SQLiteField>();
                            // ROWID is added to the fetched fields when the table does not declare
                            // it, because the page retriever is given ROWID as its key and sort
                            // column.
                            bool exitstsROWID = false;
                            foreach (SQLiteField field in table.Fields.Values)
                            {
                                if (string.Compare(field.FieldName, "ROWID", true) == 0)
                                    exitstsROWID = true;
                                retriveFields.Add(field);
                            }
                            if (!exitstsROWID)
                                retriveFields.Add(new SQLiteField("ROWID", typeof (System.Int64), false,false,false));


                            using (SQLiteQueryDataPageRetriever pageRetriever = new SQLiteQueryDataPageRetriever(tableSQLite, retriveFields, tableName, "ROWID", "ROWID", tableName, false, "", null, null))
                            {
                                object[] objs = pageRetriever.SupplyPageOfData(lowerPageBoundary, rowsPerPage);

                                // Row indexes continue from the page start, so the rows of a page
                                // beginning at 20 get indexes 20, 21 and so on.
                                int i = lowerPageBoundary;
                                foreach (List<SQLiteFieldValue> result in objs)
                                {
                                    Row row = SQLiteTableCommon.GetRowFromValues(tableSQLite.TableInfo.Name, result);
                                    row.Index = i;
                                    coll.Add(row);
                                    i++;
                                }
                            }
                        }
                    }
                else
                {
                    DocumentTable tableData = TableStorage.GetTable(tableName);
                    // A start past the last row or a page size of 0 gives an empty string instead
                    // of an empty collection.
                    if (tableData == null || lowerPageBoundary >= tableData.Rows.Count || rowsPerPage == 0)
                    {
                        return "";
                    }
                    // The last index is clamped to the table end: with 12 rows, start 10 and page
                    // size 5, 14 becomes 11, so rows 10 and 11 are returned.
                    int upperBorder = lowerPageBoundary + rowsPerPage - 1;
                    upperBorder = (upperBorder >= tableData.Rows.Count) ? tableData.Rows.Count - 1 : upperBorder;
                    for (int i = lowerPageBoundary; i <= upperBorder; i++)
                    {
                        coll.Add(tableData.Rows[i]);
                    }
                }
				// For SQLite tables whose file is missing, the collection is still empty here and
				// is serialized as such.
				string serOut = SaveObjectToString(coll);
				return serOut;
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				throw;
            }
			finally
			{
				ProcessMessage("SupplyTableRowsData выход\r\n");
			}
		}

	}
}
