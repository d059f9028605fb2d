/*
 * Handles a cell-upload session and the checks a mobile client uses to decide whether it must sync
 * again. A cell upload runs as BeginUploadCells, any number of UploadCells calls, then
 * EndUploadCells or ResetUploadCells. All four share _cellsExch and _cellsUploadPath under
 * _cellsExchlock, and Begin refuses to start while _cellsExch is set. GetClientData merges
 * document availability, the book checks in _intNeedExchangeBooks and the table checks into one
 * NeedExchangeState, while CheckUpdateStatus returns the per-book flags themselves. Template and
 * logo versions are MD5 digests of file contents rendered as Guid strings, and GetCollection and
 * GetCollectionFull serialize collections for the client.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Services;
using Alnotor.Collections;
using Alnotor.Hosting;
using Alnotor.Parsing;
using Alnotor.Warehouse.DataService.Authorization;
using Alnotor.Warehouse;
using ICSharpCode.SharpZipLib.Zip;
using Alnotor.Connectivity;
using Alnotor.Infrastructure;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Класс, описывающий обработку запросов со стороны мобильного приложения
	/// </summary>
	public partial class DataStorage : WebService
	{
		/// <summary>
		/// Opens a cell upload session. The current cells database is copied to the name from
		/// CreateDocumentUploadFileName, and that copy is what the session writes to. The shared
		/// file in MainDataFolder is replaced only in EndUploadCells.
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(Alnotor.Security.RoleUserGroup.DataExchange)]
		[AuthorizationPermit(Alnotor.Security.RoleUserGroup.WarehouseSupport)]
		public void BeginUploadCells(string warehouseId, bool overwrite)
		{
			//чтобы трассировкой управлять на сервере
			try
			{
				ProcessMessage("BeginUploadCells вход");

				// The warehouse is resolved before the lock is taken. An unknown id throws, and
				// the outer catch logs the exception through ProcessException and rethrows it.
				Warehouse warehouse = Environment.Instance.Warehouses.FindById(warehouseId);
				if (warehouse == null) throw new Exception(String.Format("Склад с указанным Id='{0}' не найден.", warehouseId));

				// UploadCells, EndUploadCells and ResetUploadCells take the same lock object to
				// read or clear _cellsExch, so session start cannot interleave with them.
				lock (_cellsExchlock)
				{
					// A non-null _cellsExch means an earlier Begin has not yet reached End or
					// Reset, so a second session is refused instead of replacing the first.
					if (_cellsExch != null)
						throw new Exception(
							"Выгрузка ячеек уже начата. Закончите предыдущую сессию выгрузки.");
					try
					{
						string uploadedName = CreateDocumentUploadFileName("Alnotor.Warehouse.Cells.sqlite");
						string path = System.IO.Path.Combine(AppInstance.Folders.MainDataFolder, uploadedName);
						string parseFileFromListPath = System.IO.Path.Combine(AppInstance.Folders.MainDataFolder, "Alnotor.Warehouse.Cells.sqlite");
						// If no cells database exists yet, nothing is copied, and the exchange
						// core gets a path with no file at it.
						if (System.IO.File.Exists(parseFileFromListPath))
							File.Copy(parseFileFromListPath, path, true);
					// The path is kept for EndUploadCells, which copies this file over the shared
					// one and then deletes it.
					_cellsUploadPath = path;
					_cellsExch = new CellExchangeFileCore(path, new CellExchangeSupport(this));
					// The warehouse's StorageId is passed, not the id the caller sent.
					_cellsExch.BeginUploadCells(warehouse.StorageId, overwrite);
				}
					catch
					{
						// Clearing the field on any setup failure lets the next BeginUploadCells
						// start instead of being refused as a duplicate.
						_cellsExch = null;
						throw;
				}
			}
			}
			catch (Exception ex)
			{
				//чтобы трассировкой управлять на сервере
				ProcessException(ex);
				throw;
			}
			finally
			{
				//чтобы трассировкой управлять на сервере
				ProcessMessage("BeginUploadCells выход");
			}
		}

		/// <summary>
		/// Adds one batch of cells to the open session. The XML goes through the shared serializer
		/// and is cast to CellCollection, so XML of another type throws InvalidCastException.
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(Alnotor.Security.RoleUserGroup.DataExchange)]
		[AuthorizationPermit(Alnotor.Security.RoleUserGroup.WarehouseSupport)]
		public void UploadCells(string uploadingCellsXml)
		{
			//чтобы трассировкой управлять на сервере
			try
			{
				ProcessMessage("UploadCells вход");
				lock (_cellsExchlock)
				{
					// This throws when called before BeginUploadCells, or after an earlier failure
					// cleared the session.
					if (_cellsExch == null)
						throw new Exception(
							"Выгрузка ячеек не начата или прервана с ошибкой. Для начала выгрузки следует вызвать BeginUploadCells.");

					var uc = (CellCollection)serializer.Deserialize(uploadingCellsXml);
					_cellsExch.UploadCells(uc);
				}
			}
			catch (Exception ex)
			{
				// Any failure, including a bad batch or a call with no session, drops the session,
				// and the client has to call BeginUploadCells again.
				_cellsExch = null;
				//чтобы трассировкой управлять на сервере
				ProcessException(ex);
				throw;
			}
			finally
			{
				//чтобы трассировкой управлять на сервере
				ProcessMessage("UploadCells выход");
			}
		}

		/// <summary>
		/// Finishes the session: the exchange core completes the upload file, and that file then
		/// replaces the shared cells database in MainDataFolder.
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(Alnotor.Security.RoleUserGroup.DataExchange)]
		[AuthorizationPermit(Alnotor.Security.RoleUserGroup.WarehouseSupport)]
		public void EndUploadCells()
		{
			//чтобы трассировкой управлять на сервере
			try
			{
				ProcessMessage("EndUploadCells вход");
				lock (_cellsExchlock)
				{
					if (_cellsExch == null)
						throw new Exception(
							"Выгрузка ячеек не начата или прервана с ошибкой. Для начала выгрузки следует вызвать BeginUploadCells.");
						// This must run before the copy so the file is complete when it replaces
						// the shared one. If it throws, the copy is skipped and the finally block
						// still clears the session.
						_cellsExch.EndUploadCells();

					// the file BeginUploadCells made (its name carries that call's time)
					string src = _cellsUploadPath;
					string dest = System.IO.Path.Combine(AppInstance.Folders.MainDataFolder, "Alnotor.Warehouse.Cells.sqlite");

					// Overwrite is true, so an existing database is replaced. The upload file is
					// deleted only after the copy succeeds.
					File.Copy(src, dest, true);
					File.Delete(src);
				}
			}
			catch (Exception ex)
			{
				//чтобы трассировкой управлять на сервере
				ProcessException(ex);
				throw;
			}
			finally
			{
				// Clearing in finally ends the session whether End succeeded or not, so a failed
				// End cannot be retried without a new BeginUploadCells.
				_cellsExch = null;
				ProcessMessage("EndUploadCells выход");
			}
		}

		/// <summary>
		/// Abandons the session through the exchange core's ResetUploadCells. The shared cells file
		/// in MainDataFolder is not touched here.
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(Alnotor.Security.RoleUserGroup.DataExchange)]
		[AuthorizationPermit(Alnotor.Security.RoleUserGroup.WarehouseSupport)]
		public void ResetUploadCells()
		{
			//чтобы трассировкой управлять на сервере
			try
			{
				ProcessMessage("ResetUploadCells вход");
				lock (_cellsExchlock)
				{
					if (_cellsExch == null)
						throw new Exception(
							"Выгрузка ячеек не начата или прервана с ошибкой. Для начала выгрузки следует вызвать BeginUploadCells.");
					_cellsExch.ResetUploadCells();
				}
			}
			catch (Exception ex)
			{
				//чтобы трассировкой управлять на сервере
				ProcessException(ex);
				throw;
			}
			finally
			{
				// As in EndUploadCells, the session is cleared even when the reset throws.
				_cellsExch = null;
				ProcessMessage("ResetUploadCells выход");
			}
		}

		/// <summary>
		/// Connection check for clients. It returns true unless an InfrastructureException escapes,
		/// and when device info is present it marks that device alive in the server statistics.
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(Alnotor.Security.RoleUserGroup.WarehouseWorker)]
		[AuthorizationPermit(Alnotor.Security.RoleUserGroup.DataExchange)]
		[AuthorizationPermit(Alnotor.Security.RoleUserGroup.WarehouseSupport)]
		[AuthorizationPermit(Alnotor.Security.RoleUserGroup.LoginOnly)]
		public bool CheckConnection(string deviceInfoXml)
		{
			// Null or empty info returns true at once, without touching statistics.
			if (string.IsNullOrEmpty(deviceInfoXml))
				return true;

			string strDeviceInfoXML = deviceInfoXml;
			try
			{
				// Any failure here other than InfrastructureException is swallowed, including a
				// bad cast, so the reply stays true.
				DeviceInfo deviceInfo = (DeviceInfo)LoadObjectFromString(strDeviceInfoXML);
				if (deviceInfo != null)
					((Statistics)Statistics.Get().GetServer(verGuid))
						.GetAppInstance(AppInstance)
						.GetDevice(deviceInfo).Alive();
			}
			catch (InfrastructureException)
			{
				throw;
			}
			catch
			{
			}
			return true;
		}

		/// <summary>
		/// Returns the serialized InvokeResult holding the flags that _intNeedExchangeBooks writes,
		/// or an empty string when no args are sent. Device info is optional and stays null when
		/// empty.
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(Alnotor.Security.RoleUserGroup.DataExchange)]
		[AuthorizationPermit(Alnotor.Security.RoleUserGroup.LoginOnly)]
		public string CheckUpdateStatus(string invokeArgsXml, string deviceInfoXml)
		{
			try
			{
				if (string.IsNullOrEmpty(invokeArgsXml))
					return "";

				string strInvokeArgsXml = invokeArgsXml;
				string strDeviceInfoXml = deviceInfoXml;

				InvokeResult ir = new InvokeResult();
				InvokeArgs args = LoadObjectFromString(strInvokeArgsXml) as InvokeArgs;
				DeviceInfo di = null;
				if (!string.IsNullOrEmpty(strDeviceInfoXml))
					di = LoadObjectFromString(strDeviceInfoXml) as DeviceInfo;
				// The bool result is not used here; only the flags written into ir reach the
				// client.
				_intNeedExchangeBooks(di, args, ref ir);
				return SaveObjectToString(ir);
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				throw;
			}
		}

		/// <summary>
		/// Compares each version the client reports in args with the server's current one and flags
		/// what must be re-sent. Most mismatches set res[ARG_ENVIRONMENT]; authorization, label
		/// templates, pallets, products and cash registers set their own keys. Returns true when
		/// any check in this method finds a difference; flags added by the connector exchanger at
		/// the end do not change the return value. Each check runs only for a key the client sent.
		/// </summary>
		private bool _intNeedExchangeBooks(DeviceInfo di, InvokeArgs args, ref InvokeResult res)
		{
			bool needExch = false;
			// With a fresh InvokeResult, as both callers pass, this is false. A result that
			// already holds the environment flag yields true and skips the environment, cells,
			// settings and authorization checks.
			if (res.Contains(ARG_ENVIRONMENT))
				needExch = true;

			// The client's environment stamp counts as current if it equals LastUpdate formatted
			// either in UTC or in local time.
			if (!res.Contains(ARG_ENVIRONMENT) && args.Contains(ARG_ENVIRONMENT) && args.GetString(ARG_ENVIRONMENT) != Environment.Instance.LastUpdate.ToUniversalTime().ToString(PATTERN_DATETIME) && args.GetString(ARG_ENVIRONMENT) != Environment.Instance.LastUpdate.ToString(PATTERN_DATETIME))
			{
				// Each mismatch is logged only when the logNeedExchange app setting equals "true",
				// compared ignoring case.
				if (string.Compare(ConfigurationManager.AppSettings["logNeedExchange"], "true", true) == 0)
					Alnotor.Log.Write(string.Format("ARG_ENVIRONMENT{0} != {1} || {2} != {3}",
						args.GetString(ARG_ENVIRONMENT), Environment.Instance.LastUpdate.ToUniversalTime().ToString(PATTERN_DATETIME),
						args.GetString(ARG_ENVIRONMENT), Environment.Instance.LastUpdate.ToString(PATTERN_DATETIME)));
				needExch = true;
				res[ARG_ENVIRONMENT] = true;
			}

			//сравниваем версии библиотек ячеек 
			if (!res.Contains(ARG_ENVIRONMENT) && args.Contains(ARG_ENVIRONMENT_CELLS))
			{
				// This is an empty string when no cells database exists in DocumentsPath, so any
				// non-empty client value then differs.
				string cellsVer = GetEnvironmentCellsVersion();
				if (args.GetString(ARG_ENVIRONMENT_CELLS) != cellsVer)
				{
					if (string.Compare(ConfigurationManager.AppSettings["logNeedExchange"], "true", true) == 0)
						Alnotor.Log.Write(string.Format("ARG_ENVIRONMENT_CELLS {0} != {1}", args.GetString(ARG_ENVIRONMENT_CELLS), cellsVer));
					needExch = true;
					res[ARG_ENVIRONMENT] = true;
				}
			}

			//проверяем настройки
			if (!res.Contains(ARG_ENVIRONMENT) && args.Contains("DefaultVarsModifyDate"))
			{
				// Settings are versioned by the UTC last-write time of the custom settings file.
				DateTime varsModifyDate = System.IO.File.GetLastWriteTimeUtc(AppInstance.Folders.CustomSettingsPath);
				// Writing the time into a ZipEntry and reading it back reduces it to the DOS
				// date-time precision that entry stores (two-second steps). The compared string is
				// built from that reduced value.
				_ZipEntryForDateRound.DateTime = varsModifyDate;
				varsModifyDate = _ZipEntryForDateRound.DateTime;

				if (args.GetString("DefaultVarsModifyDate") != varsModifyDate.ToString(PATTERN_DATETIME))
				{
					if (string.Compare(ConfigurationManager.AppSettings["logNeedExchange"], "true", true) == 0)
						Alnotor.Log.Write(string.Format("DefaultVars {0} != {1}", args.GetString("DefaultVarsModifyDate"), varsModifyDate.ToString(PATTERN_DATETIME)));
					needExch = true;
					res[ARG_ENVIRONMENT] = true;
				}
			}

			// The authorization check runs only while no environment flag is set, and a mismatch
			// is flagged under its own key.
			if (args.Contains(ARG_AUTHORIZATION)
				&& args.GetString(ARG_AUTHORIZATION) != Authorization.Version
				&& !res.Results.Contains(ARG_ENVIRONMENT))
			{
				if (string.Compare(ConfigurationManager.AppSettings["logNeedExchange"], "true", true) == 0)
					Alnotor.Log.Write(string.Format("ARG_AUTHORIZATION {0} != {1}", args.GetString(ARG_AUTHORIZATION), Authorization.Version));
				needExch = true;
				res[ARG_AUTHORIZATION] = true;
			}

			if (args.Contains("LabelTemplates"))
			{
				string labelTemplatesVer = GetLabelTemplatesVersion();
				// A null or empty server version, for example when there are no .lbl files, skips
				// the check whatever the client sent.
				if (!String.IsNullOrEmpty(labelTemplatesVer) && args.GetString("LabelTemplates") != labelTemplatesVer)
				{
					if (string.Compare(ConfigurationManager.AppSettings["logNeedExchange"], "true", true) == 0)
						Alnotor.Log.Write(string.Format("LabelTemplates {0} != {1}", args.GetString("LabelTemplates"), labelTemplatesVer));
					needExch = true;
					res["LabelTemplates"] = true;
				}
			}

			if (args.Contains("FormTemplates"))
			{
				string formTemplatesVer = GetFormTemplatesVersion();
				// A form template mismatch is flagged under ARG_ENVIRONMENT, not under a key of
				// its own.
				if (!String.IsNullOrEmpty(formTemplatesVer) && args.GetString("FormTemplates") != formTemplatesVer)
				{
					if (string.Compare(ConfigurationManager.AppSettings["logNeedExchange"], "true", true) == 0)
						Alnotor.Log.Write(string.Format("FormTemplates {0} != {1}", args.GetString("FormTemplates"), formTemplatesVer));
					needExch = true;
					res[ARG_ENVIRONMENT] = true;
				}
			}

			// With none of the logo files present, no logo check runs, whatever version the client
			// reports.
			if (args.Contains("Logo") && GetLogoExist())
			{
				string logoVer = GetLogoVersion();
				if (!String.IsNullOrEmpty(logoVer) && args.GetString("Logo") != logoVer)
				{
					if (string.Compare(ConfigurationManager.AppSettings["logNeedExchange"], "true", true) == 0)
						Alnotor.Log.Write(string.Format("Logo {0} != {1}", args.GetString("Logo"), logoVer));
					needExch = true;
					res[ARG_ENVIRONMENT] = true;
				}
			}

			if (args.Contains("Pallets") && args.GetString("Pallets") != PalletsBook.Version)
			{
				if (string.Compare(ConfigurationManager.AppSettings["logNeedExchange"], "true", true) == 0)
					Alnotor.Log.Write(string.Format("Pallets {0} != {1}", args.GetString("Pallets"), PalletsBook.Version));
				needExch = true;
				res["Pallets"] = true;
			}

			if (args.Contains("Products"))
			{
				// The full version string from the products book is compared, not
				// ProductsBook.Version.
				var prodBookVer = ProductsBook.GetProductsFullVersion();
				var argProductsBookVer = args.GetString("Products");
				if (args.GetString("Products") != prodBookVer)
				{
					bool checkDifference = false;
					// While the book is not busy, any difference counts. While it is busy, a
					// difference counts only if an update file version is set and the client's
					// base version equals ProductsBook.Version. The base version is the client
					// string with any "_upd_" suffix cut off: "42_upd_7" becomes "42", which is
					// flagged only if the book version is "42".
					if (!ProductsBook.IsBusy)
						checkDifference = true;
					else if(argProductsBookVer != null && !string.IsNullOrEmpty(ProductsBook.UpdateFileVersion))
					{
						//if current version store is the same as proposed - then check differences
						int upd_index = argProductsBookVer.IndexOf("_upd_");
						string potentialVer = upd_index < 0 ? argProductsBookVer : argProductsBookVer.Substring(0, upd_index);
						if (potentialVer == ProductsBook.Version)
							checkDifference = true;
					}

					if(checkDifference)
					{
						if (string.Compare(ConfigurationManager.AppSettings["logNeedExchange"], "true", true) == 0)
							Alnotor.Log.Write(string.Format("Products {0} != {1}", args.GetString("Products"), ProductsBook.GetProductsFullVersion()));
						needExch = true;
						res["Products"] = true;
					}
				}
			}

			if (args.Contains("CashRegisters") && args.GetString("CashRegisters") != CashRegistersBook.Version)
			{
				if (string.Compare(ConfigurationManager.AppSettings["logNeedExchange"], "true", true) == 0)
					Alnotor.Log.Write(string.Format("CashRegisters {0} != {1}", args.GetString("CashRegisters"), CashRegistersBook.Version));
				needExch = true;
				res["CashRegisters"] = true;
			}

			// Casting to object makes the null test a plain reference comparison, bypassing any
			// overloaded == operator.
			IConnectorExchanger connectorExchanger = GetConnectorsExchanger();
			if ((object)connectorExchanger != null)
				connectorExchanger.NeedExchangeBooks(args, res, di);

			return needExch;
		}

		/// <summary>
		/// Returns the Cells table version of the database under DocumentsPath, or "" when that
		/// file is missing. The delegate that opens the file for select and reads the version is
		/// what GetSQLiteTableVersion receives.
		/// </summary>
		private string GetEnvironmentCellsVersion()
		{
			string cellsFileName = System.IO.Path.Combine(PathConfiguration.DocumentsPath, "Alnotor.Warehouse.Cells.sqlite");
			if(!File.Exists(cellsFileName))
				return "";

			return SQLite.SQLiteTableCommon.GetSQLiteTableVersion("Cells", () =>
			{
				using (SQLite.SQLiteFile sqlite = SQLite.SQLiteFile.GetCellsFileByFileName(cellsFileName, SQLite.SQLiteFile.OpenType.Select))
					return sqlite.Cells.Version.ToString();
			});
		}

		/// <summary>
		/// Lightweight poll that returns the user's messages serialized. The reply is an empty
		/// string when the device info is missing, the server is too busy, there are no messages,
		/// or an error other than InfrastructureException occurs.
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(Alnotor.Security.RoleUserGroup.DataExchange)]
		[AuthorizationPermit(Alnotor.Security.RoleUserGroup.LoginOnly)]
		public string GetClientDataMini(string deviceInfo)
		{
			try
			{
				ProcessMessage("GetClientDataMini вход ");
				DeviceInfo di = LoadObjectFromString(deviceInfo) as DeviceInfo;
				if (di == null)
					return "";

				// A busy reply is sent before the device is marked alive, so busy polls do not
				// refresh statistics.
				if (_capturing.IsServerTooBusy(di))
					return "";

				((Statistics)Statistics.Get().GetServer(verGuid))
					.GetAppInstance(AppInstance)
					.GetDevice(di).Alive();

				MessageCollection messages = MessageCenter.GetMessagesForUser(di.UserId);
				if (messages.Count == 0)
					return "";

				return SaveObjectToString(messages);
			}
			catch (InfrastructureException ex)
			{
				// InfrastructureException is logged and rethrown, unlike other errors, which end
				// in the empty reply.
				ProcessException(ex);
				throw;
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				return "";
			}
			finally
			{
				ProcessMessage("GetClientDataMini выход\r\n");
			}
		}

		/// <summary>
		/// Full poll: replies with an InvokeResult whose Result says whether the client must sync,
		/// together with the user's messages.
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(Alnotor.Security.RoleUserGroup.DataExchange)]
		[AuthorizationPermit(Alnotor.Security.RoleUserGroup.LoginOnly)]
		public string GetClientData(string deviceInfo, string invokeArgsXml)
		{
			// Result starts at None, so the busy reply below carries None and no messages.
			InvokeResult result = new InvokeResult();
			result.Result = NeedExchangeState.None;
			DeviceInfo di = null;
			try
			{
				ProcessMessage("GetClientData вход ");
				di = LoadObjectFromString(deviceInfo) as DeviceInfo;
				// Missing device info gives an empty string, while a busy server gives a
				// serialized result, so the client can tell the two apart.
				if (di == null)
					return "";

				if (_capturing.IsServerTooBusy(di))
					return SaveObjectToString(result);

				((Statistics)Statistics.Get().GetServer(verGuid))
					.GetAppInstance(AppInstance)
					.GetDevice(di).Alive();

				InvokeArgs args = LoadObjectFromString(invokeArgsXml) as InvokeArgs;
				if (args == null)
					return "";

				// The "onlypersonal" value is unboxed as bool. A value of another type throws and
				// ends in the empty reply.
				NeedExchangeState state = _intNeedExchangeDocuments(di, (bool)args["onlypersonal"]);
				MessageCollection messages = MessageCenter.GetMessagesForUser(di.UserId);
				result["messages"] = messages;

				// When documents already need an update, nothing more is checked. Otherwise books
				// are checked, and tables only when the books show no change. Any difference sets
				// NeedUpdate, replacing None or NeedLocalDocInfo.
				if (state != NeedExchangeState.NeedUpdate)
				{
					InvokeResult booksResult = new InvokeResult();
					bool needExch = _intNeedExchangeBooks(di, args, ref booksResult);
					if (!needExch)
					{
						List<string> changedTables = new List<string>();
						List<string> removedTables = new List<string>();
						// The table name lists are not used afterwards; only the returned flag
						// matters here.
						needExch = _intNeedExchangeTables(di, args, ref changedTables, ref removedTables, true);
					}

					if (needExch)
						state = NeedExchangeState.NeedUpdate;
				}

				result.Result = state;
				return SaveObjectToString(result);
			}
			catch (InfrastructureException ex)
			{
				ProcessException(ex);
				throw;
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				return "";
			}
			finally
			{
				ProcessMessage("GetClientData выход\r\n");
			}
		}

		/// <summary>
		/// Versions the label templates by hashing every file in the instance and platform template
		/// folders with MD5. The concatenated per-file digests are hashed again, and those 16 bytes
		/// become a Guid string. The result is cached in _strLabelTemplatesVersion until a watcher
		/// event clears it, and _objLock is shared with the form and logo versions.
		/// </summary>
		private string GetLabelTemplatesVersion()
		{
			lock (_objLock)
			{
				if (!String.IsNullOrEmpty(_strLabelTemplatesVersion))
					return _strLabelTemplatesVersion;

				// Null is returned without caching when the instance folder is missing or holds no
				// .lbl file at any depth.
				if (!Directory.Exists(AppInstance.Folders.LabelTemplatesFolder))
					return null;

				if (Directory.GetFiles(AppInstance.Folders.LabelTemplatesFolder, "*.lbl", System.IO.SearchOption.AllDirectories).Length == 0)
					return null;

				//Включаю наблюдение за папками шаблонов этикеток
				if (!_fIsWatching)
				{
					_fswPlatform = new System.IO.FileSystemWatcher(FolderInfo.GetPlatformLabelTemplatesDir());
					_fswPlatform.Created += new System.IO.FileSystemEventHandler(watcher_Event);
					_fswPlatform.Changed += new System.IO.FileSystemEventHandler(watcher_Event);
					_fswPlatform.Deleted += new System.IO.FileSystemEventHandler(watcher_Event);
					_fswPlatform.IncludeSubdirectories = true;
					_fswPlatform.EnableRaisingEvents = true;

					_fswAppInstance = new System.IO.FileSystemWatcher(AppInstance.Folders.LabelTemplatesFolder);
					_fswAppInstance.Created += new System.IO.FileSystemEventHandler(watcher_Event);
					_fswAppInstance.Changed += new System.IO.FileSystemEventHandler(watcher_Event);
					_fswAppInstance.Deleted += new System.IO.FileSystemEventHandler(watcher_Event);
					_fswAppInstance.IncludeSubdirectories = true;
					_fswAppInstance.EnableRaisingEvents = true;
					_fIsWatching = true;
				}

				byte[] allHash;
				using (var md5 = System.Security.Cryptography.MD5.Create())
				{
					var allBytes = new List<Byte>();
					var templatesFiles = new List<string>();
					templatesFiles.AddRange(System.IO.Directory.GetFiles(AppInstance.Folders.LabelTemplatesFolder,"*.*",System.IO.SearchOption.AllDirectories));
					templatesFiles.AddRange(System.IO.Directory.GetFiles(FolderInfo.GetPlatformLabelTemplatesDir(), "*.*", System.IO.SearchOption.AllDirectories));
					foreach (var fileName in templatesFiles)
					{
						using (FileStream fs = System.IO.File.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
						{
							allHash = md5.ComputeHash(fs);
							allBytes.AddRange(allHash);
						}
					}

					// The second pass hashes 16 bytes per file: three files give 48 bytes, which
					// are reduced to the final 16.
					allHash = md5.ComputeHash(allBytes.ToArray());
				}

				_strLabelTemplatesVersion = new Guid(allHash).ToString();
				return _strLabelTemplatesVersion;
			}
		}

		/// <summary>
		/// Uses the same two-pass MD5 scheme over top-level .css files in DocumentsPath and every
		/// file under FormTemplatesPath. The result is not cached, so the files are read on each
		/// call, and null is returned when neither place holds a file.
		/// </summary>
		private string GetFormTemplatesVersion()
		{
			lock (_objLock)
			{
				var templatesFiles = new List<string>();

                if (System.IO.Directory.Exists(PathConfiguration.DocumentsPath))
                    templatesFiles.AddRange(System.IO.Directory.GetFiles(PathConfiguration.DocumentsPath, "*.css", System.IO.SearchOption.TopDirectoryOnly));

                if (System.IO.Directory.Exists(PathConfiguration.FormTemplatesPath))
                    templatesFiles.AddRange(System.IO.Directory.GetFiles(PathConfiguration.FormTemplatesPath, "*.*", System.IO.SearchOption.AllDirectories));

				if (templatesFiles.Count == 0)
					return null;

				byte[] allHash;
				using (var md5 = System.Security.Cryptography.MD5.Create())
				{
					var allBytes = new List<Byte>();
					foreach (var fileName in templatesFiles)
					{
						using (FileStream fs = System.IO.File.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
						{
							//не учитываем файл версии при высчитывании общей версии. тк шаблон формы при обновлении на сервере перезаписывается со старой версией. если не будет совпадать версия файла на сервера и клиенте, клиент будет перекачивать файлы шаблонов склада на устроуство
							if (Path.GetFileName(fileName) != "version.txt")
							{
								allHash = md5.ComputeHash(fs);
								allBytes.AddRange(allHash);
							}
						}
					}

					allHash = md5.ComputeHash(allBytes.ToArray());
				}

				return new Guid(allHash).ToString();
			}
		}

		/// <summary>
		/// True when at least one of the three logo files exists in DocumentsPath; the loop stops
		/// at the first one found.
		/// </summary>
		private bool GetLogoExist()
		{
			bool isExist = false;
			if (Directory.Exists(PathConfiguration.DocumentsPath))
			{
				string[] imgNames = new string[] { "logotype.png", "logocaption.png", "logologin.png" };
				foreach (var img in imgNames)
				{
					isExist = System.IO.File.Exists(Path.Combine(PathConfiguration.DocumentsPath, img));
					if (isExist)
						break;
				}
			}

			return isExist;
		}

		/// <summary>
		/// Hashes the logo files that exist, in the fixed order of the name list, then hashes the
		/// digests again and returns them as a Guid string. Returns an empty string when the folder
		/// or all the files are missing, and the result is not cached.
		/// </summary>
		private string GetLogoVersion()
		{
			lock (_objLock)
			{
				string[] fileNames = new string[] { "logotype.png", "logocaption.png", "logologin.png" };
				if (Directory.Exists(PathConfiguration.DocumentsPath))
				{
					var docFiles = new List<string>(fileNames.Length);
					foreach (var name in fileNames)
					{
						var path = Path.Combine(PathConfiguration.DocumentsPath, name);
						if (File.Exists(path))
							docFiles.Add(path);
					}
					if (docFiles.Count > 0)
					{
						byte[] allHash;
						var md5 = System.Security.Cryptography.MD5.Create();
						try
						{
							List<byte> allBytes = new List<byte>();
							foreach (var fileName in docFiles)
							{
								using (FileStream fs = System.IO.File.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
								{
									allHash = md5.ComputeHash(fs);
									allBytes.AddRange(allHash);
								}
							}

							allHash = md5.ComputeHash(allBytes.ToArray());
							Guid g = new Guid(allHash);
							return g.ToString();
						}

						finally
						{
							// Disposing in finally releases the MD5 instance as a using block
							// would, including on the early return above.
							if (md5 != null)
								((IDisposable)md5).Dispose();
						}
					}
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Because this handler is static, the version cache it clears is static too. The next
		/// GetLabelTemplatesVersion call then rehashes the folders.
		/// </summary>
		private static void watcher_Event(object sender, FileSystemEventArgs e)
		{
			//Обнуляем кэш версии для переформирования
			_strLabelTemplatesVersion = null;
		}

		/// <summary>
		/// Decides from documents alone. It returns NeedUpdate when the personal key has documents,
		/// or the group key does and onlyPersonal is false. Otherwise it returns NeedLocalDocInfo
		/// or None.
		/// </summary>
		private NeedExchangeState _intNeedExchangeDocuments(DeviceInfo deviceInfo, bool onlyPersonal)
		{
			var res = NeedExchangeState.None;
			if (deviceInfo == null)
				return res;

			// The key-to-document counts are filled on first use, when they are still null.
			if (DocumentStorage.IsKeyToDocNull())
				DocumentStorage.FillKeyToDocCount();

			// When server document counts are hidden, a user with no entry in
			// distributedDocsInformings, or whose entry is false, gets NeedLocalDocInfo; an entry
			// of true leaves None.
			if (!Environment.Instance.ShowServerDocumentsCount)
			{
				bool needLocalDocInfo;
				if (distributedDocsInformings.TryGetValue(deviceInfo.UserId, out needLocalDocInfo))
				{
					if (!needLocalDocInfo)
						res = NeedExchangeState.NeedLocalDocInfo;
				}
				else
					res = NeedExchangeState.NeedLocalDocInfo;
			}

			// An unknown user gets the state from above, without the document checks.
			User user = Environment.Instance.Users.FindById(deviceInfo.UserId);
			if (user == null)
				return res;

			// The keys are plain string concatenations: group id + user id + warehouse id for the
			// personal check, and group id + warehouse id for the group check.
			if (CheckDocAvailability(user.GroupId + deviceInfo.UserId + deviceInfo.WarehouseId, false))
				return NeedExchangeState.NeedUpdate;
			if (!onlyPersonal && CheckDocAvailability(user.GroupId + deviceInfo.WarehouseId, true))
				return NeedExchangeState.NeedUpdate;

			return res;
		}

		//КешКоллекцийДокументов
		[WebMethod]
		[AuthorizationPermit(Alnotor.Security.RoleUserGroup.DataExchange)]
		[AuthorizationPermit(Alnotor.Security.RoleUserGroup.LoginOnly)]
		[AuthorizationPermit(Alnotor.Security.RoleUserGroup.WarehouseSupport)]
		//Возвращает всю коллекцию документов - как файл
		public string GetCollectionFull(string guidCollection)
		{
			// A cached string from TryGetDocumentCollection is returned as it is. Otherwise the
			// collection is fetched by guid. Any exception yields null, and nothing is logged.
			try
			{
				string coll = TryGetDocumentCollection(guidCollection);
				if (!string.IsNullOrEmpty(coll))
					return coll;

				object param;
				IList l = ServerCollectionCollector.GetCollection(guidCollection, out param);
				if (l == null)
					return null;

				// Query result rows are copied into a RowCollection before being serialized
				// together with the collector's param.
				if (l is OneC_QueryResult)
				{
					RowCollection rc = new RowCollection();
					foreach (Row r in (OneC_QueryResult)l)
						rc.Add(r);
					return SaveObjectToString(rc, param);
				}

				return SaveObjectToString(l, param);
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Метод, возвращает коллекцию данных в виде строки
		/// </summary>
		/// <param name="strObject">Строка, по которой выполняется запрос</param>
		/// <param name="strDeviceInfoXml">Информация о конкретном устройстве</param>
		/// <returns></returns>
		[WebMethod]
		[AuthorizationPermit(Alnotor.Security.RoleUserGroup.DataExchange)]
		[AuthorizationPermit(Alnotor.Security.RoleUserGroup.LoginOnly)]
		[AuthorizationPermit(Alnotor.Security.RoleUserGroup.WarehouseSupport)]
		public string GetCollection(string strObject, string strDeviceInfoXml)
		{
			// Resolves the list for strObject in this order: the GetCollection server event, then
			// the GetProductsList event, then the whole products book when no products handler is
			// set and the request is empty, and finally the packings of a product whose id equals
			// strObject.
			DeviceInfo deviceInfo = null;
			try
			{
				if (!string.IsNullOrEmpty(strDeviceInfoXml))
					deviceInfo = (DeviceInfo)serializer.Deserialize(strDeviceInfoXml);

				ProcessMessage("GetCollection вход", deviceInfo);

				IList l = null;
				if (!string.IsNullOrEmpty(ServerEvents.GetCollection))
				{
					object collection = ServerEvents.InvokeGetServerCollection(strObject, deviceInfo, Context);
					// A ServerCollectionInfo from the event is returned at once as an online
					// PackedProduct collection, with an empty Param replaced by the request
					// string.
					if (collection is ServerCollectionInfo)
					{
						var coll = collection as ServerCollectionInfo;
						if (string.IsNullOrEmpty(coll.Param))
							coll.Param = strObject;

						var aggregator = new PackedProductCollection();
						l = ServerCollectionCollector.AddOnlineCollection<PackedProduct>(coll, aggregator);

						return SaveObjectToString(l);
					}
					// A plain list from the event is kept but is overwritten if a products-list
					// handler is configured.
					if (collection is IList)
                        l = collection as IList;
				}
				if (!string.IsNullOrEmpty(ServerEvents.GetProductsList))
				{
					//Если прописан обработчик для списка товаров - тогда выполняем его
					bool sqliteBasedTable;
					l = ServerEvents.InvokeGetProductsList(ServerEvents.GetProductsList, Environment.Instance.ProductSchema.AllFields, deviceInfo, strObject, ContextSafe,out sqliteBasedTable);
				}

				if (string.IsNullOrEmpty(ServerEvents.GetProductsList)
					&& string.IsNullOrEmpty(strObject)
					)
					l = ProductsBook.Products;

				// The packing lookup runs only when nothing was found yet and the request is not
				// empty; an unknown id falls through to the null reply.
				if (l == null && !string.IsNullOrEmpty(strObject))
				{
					//Этот запрос - от подтягивания упаковок на лукапе
					Product product = ProductsBook.Products.FindById(strObject);
					if (product != null)
						return SaveObjectToString(ServerCollectionCollector.AddCollection(product.Packings, null));
				}

				if (l == null)
					return null;

				// PackedProduct, Row and Product collections are registered with
				// ServerCollectionCollector before serialization; any other list is serialized as
				// it is.
				IList resultCollection = null;
				//Поддержка документов в спец-коллекциях
				if (l is PackedProductCollection)
					resultCollection = ServerCollectionCollector.AddCollection<PackedProduct>((PackedProductCollection)l);
				else if (l is RowCollection)
					resultCollection = ServerCollectionCollector.AddCollection<Row>((RowCollection)l);
				else if (l is ProductCollection)
					resultCollection = ServerCollectionCollector.AddCollection<Product>((ProductCollection)l);
				else
					resultCollection = l;

				return SaveObjectToString(resultCollection);
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				throw;
			}
			finally
			{
				ProcessMessage("GetCollection выход", deviceInfo);
			}
		}
	}
}
