using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Services;

using Alnotor.Infrastructure;
using Alnotor.Security;
using Alnotor.Warehouse.DataService.Authorization;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// The data server's core helpers (in no part; written from their callers in the other DataStorage files):
	/// the database instance it serves, its start, logging, the XML of the objects it sends and receives,
	/// document counts and backups.
	/// </summary>
	public partial class DataStorage
	{
		/// <summary>
		/// The database instance this data server serves; set by InitializeService.
		/// </summary>
		public static AppInstance AppInstance { get; private set; }

		static UserAddedProducts userAddedProducts;

		/// <summary>
		/// The products the users added (the book Alnotor.Warehouse.UserAddedProducts.xml of the data folder).
		/// </summary>
		static UserAddedProducts UserAddedProducts
		{
			get
			{
				lock (Lock.CctorSyncRoot)
				{
					if (userAddedProducts == null)
					{
						string path = Path.Combine(AppInstance.Folders.MainDataFolder, "Alnotor.Warehouse.UserAddedProducts.xml");
						if (File.Exists(path))
							userAddedProducts = serializer.DeserializeFile(path) as UserAddedProducts;
						if (userAddedProducts == null)
							userAddedProducts = new UserAddedProducts();
					}
					return userAddedProducts;
				}
			}
		}

		/// <summary>
		/// The serializer of the model's objects, set at start.
		/// </summary>
		public static Alnotor.DataCollection.Xml.XmlSerializer Serializer
		{
			get { return serializer; }
		}

		/// <summary>
		/// The serializer of the data exchanged with connectors, set at start.
		/// </summary>
		public static Alnotor.DataCollection.Xml.XmlSerializer ConnectivitySerializer
		{
			get { return connectivitySerializer; }
		}

		/// <summary>
		/// Starts the data server for the database instance the host hands over (its serialized form):
		/// the first request of a server; later calls find it started and return.
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Service)]
		public void InitializeService(string strAppInstance)
		{
			try
			{
				ProcessMessage("InitializeService вход ");
				lock (Lock.CctorSyncRoot)
				{
					if (AppInstance == null)
					{
						AppInstance instance = AppInstance.Deserialize(strAppInstance);
						Main.AppInstance = instance;
						PathConfiguration.MainPath = instance.Folders.MainDataFolder;
						AppInstance = instance;
						BaseRuntimeContext.Current.Init(WarehouseModel.Serializer, new PluginManager(), new DefaultProductsManager());
					}
				}
				cctorDataStorage();
				BaseRuntimeContext.Current.OnEndInit();
				IsInitialized = true;
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				throw;
			}
			finally
			{
				ProcessMessage("InitializeService выход\r\n");
			}
		}

		/// <summary>
		/// Signs a client in (the 1C connector's Login, IUserAuthenticateClient): the authentication module has already
		/// checked the login and password the request carries and refused a wrong one; the answer is the access token
		/// the user now holds (the identity the module gives a signed-in user), or null when the database asks for none.
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Operator)]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.DatabaseManager)]
		public string Authenticate(string login, string password, string authMethodName, object[] authMethodArgs, bool savePermanently)
		{
			return new SettingsWarper().UseAuth() ? User.Identity.Name : null;
		}

		/// <summary>
		/// A page of a collection the server keeps (ServerCollectionCollector: a proxy sent in place of a long list holds
		/// only its id and count): the items from index, at most count, in a collection of the kept one's type, written
		/// with its context (null when the id holds none). The clients' page retrievers read the proxy's items by it.
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Mobile)]
		[AuthorizationPermit(RoleUserGroup.Supervisors)]
		[AuthorizationPermit(RoleUserGroup.Admins)]
		[AuthorizationPermit(RoleUserGroup.DataExchange)]
		public string GetCollectionItems(string guidCollection, int index, int count)
		{
			object context;
			IList list = ServerCollectionCollector.GetCollection(guidCollection, out context);
			if (list == null)
				return null;
			IList page = (IList)Activator.CreateInstance(list.GetType());
			for (int i = index; i < list.Count && i < index + count; i++)
				page.Add(list[i]);
			return SaveObjectToString(page, context);
		}

		/// <summary>
		/// The number of items of a collection the server keeps (0 when the id holds none).
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Mobile)]
		[AuthorizationPermit(RoleUserGroup.Supervisors)]
		[AuthorizationPermit(RoleUserGroup.Admins)]
		[AuthorizationPermit(RoleUserGroup.DataExchange)]
		public int GetCollectionCount(string guidCollection)
		{
			IList list = ServerCollectionCollector.GetCollection(guidCollection);
			return list == null ? 0 : list.Count;
		}

		/// <summary>
		/// A property of a server's table as text (the clients' ServerTable.GetTablePropertyValue): Count, its lines as
		/// GetTableRowsCount counts them; Version and LastChangeDate (round-trip form), as its DocumentTable holds them,
		/// a SQLite table's Version as its file holds it (read as the tables' exchange reads it); null for a table the
		/// server holds none of or another property.
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Users)]
		[AuthorizationPermit(RoleUserGroup.AdministratorGroup)]
		[AuthorizationPermit(RoleUserGroup.Login)]
		public string GetTablePropertyValue(string tableName, string propertyName, string deviceInfoXml)
		{
			if (propertyName == "Count")
				return GetTableRowsCount(tableName).ToString();
			DocumentTableInfo info = Environment.Instance.Tables.FindByName(tableName);
			if (propertyName == "Version" && info != null && info.IsSQLTable)
			{
				string file = new TableExchangeFileCoreSupport().GetResultTableFileName(info);
				if (!File.Exists(file))
					return null;
				return SQLite.SQLiteTableCommon.GetSQLiteTableVersion(info.Name, () =>
				{
					using (var tableFile = SQLite.SQLiteFile.GetEnvironmentTableFileByFileName(file, info, SQLite.SQLiteFile.OpenType.ReadOnly))
						return tableFile.EnvironmentTable.Version.ToString();
				});
			}
			DocumentTable table = TableStorage.GetTable(tableName);
			if (table == null)
				return null;
			if (propertyName == "Version")
				return table.Version;
			if (propertyName == "LastChangeDate")
				return table.LastChangeDate.ToString("o");
			return null;
		}

		/// <summary>
		/// Keeps a file attached to a document (the client's SetDocuments sends each attachment before the documents)
		/// in the document's own folder (DocumentStorage.GetPath).
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Mobile)]
		[AuthorizationPermit(RoleUserGroup.Supervisors)]
		public void SetDocumentAttachment(string documentId, string filename, byte[] data)
		{
			File.WriteAllBytes(Path.Combine(DocumentStorage.GetPath(documentId, true), Path.GetFileName(filename)), data);
		}

		/// <summary>
		/// A file attached to a document, as SetDocumentAttachment kept it; null when the document has no such file.
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Mobile)]
		[AuthorizationPermit(RoleUserGroup.Supervisors)]
		[AuthorizationPermit(RoleUserGroup.Admins)]
		public byte[] GetDocumentAttachment(string documentId, string filename)
		{
			string path = Path.Combine(DocumentStorage.GetPath(documentId, false), Path.GetFileName(filename));
			return File.Exists(path) ? File.ReadAllBytes(path) : null;
		}

		/// <summary>
		/// Whether the "processMessages" setting asks for the entry and exit of each call in the log.
		/// </summary>
		static bool ProcessMessages
		{
			get
			{
				if (_processMessages == null)
				{
					bool value;
					_processMessages = bool.TryParse(ConfigurationManager.AppSettings["processMessages"], out value) && value;
				}
				return _processMessages.Value;
			}
		}

		/// <summary>
		/// Whether document backups are kept (the "enableDocumentBackups" setting; off unless true, as Backup reads it).
		/// </summary>
		static bool EnableDocumentBackups
		{
			get
			{
				if (_enableDocumentBackups == null)
				{
					bool value;
					_enableDocumentBackups = bool.TryParse(ConfigurationManager.AppSettings["enableDocumentBackups"], out value) && value;
				}
				return _enableDocumentBackups.Value;
			}
		}

		static void ProcessMessage(string message)
		{
			if (ProcessMessages)
				Log.Write(message, Log.LogType.Debug);
		}

		static void ProcessMessage(string message, string deviceInfoXml)
		{
			if (ProcessMessages)
				Log.Write(message + " " + deviceInfoXml, Log.LogType.Debug);
		}

		static void ProcessMessage(string message, DeviceInfo deviceInfo)
		{
			if (ProcessMessages)
				Log.Write(message + (deviceInfo != null ? " " + deviceInfo.DeviceId + " " + deviceInfo.UserId : ""), Log.LogType.Debug);
		}

		static void ProcessException(Exception exception)
		{
			Log.Write("Ошибка сервера данных", exception);
		}

		static void ProcessException(Exception exception, string message)
		{
			Log.Write(message, exception);
		}

		/// <summary>
		/// The client's address of the request ("" without one).
		/// </summary>
		public static string GetClientIp(HttpContext context)
		{
			return context == null ? "" : context.Request.UserHostAddressSafe();
		}

		static object LoadObjectFromString(string objectXml)
		{
			if (string.IsNullOrEmpty(objectXml))
				return null;
			try
			{
				return serializer.Deserialize(objectXml);
			}
			catch (Exception ex)
			{
				Log.Write("Не удалось десериализовать строку " + objectXml, ex);
				throw;
			}
		}

		object LoadObjectFromString(string objectXml, Type type)
		{
			object obj = LoadObjectFromString(objectXml);
			if (obj != null && !type.IsInstanceOfType(obj))
				throw new ArgumentException(string.Format("Ожидался объект типа {0}, получен {1}", type.Name, obj.GetType().Name));
			return obj;
		}

		static string SaveObjectToString(object obj)
		{
			return SaveObjectToString(obj, null);
		}

		/// <summary>
		/// The object's XML, written with the serializer's context (a document's serialization options; true or
		/// false stands for lazy collections or not).
		/// </summary>
		static string SaveObjectToString(object obj, object context)
		{
			if (obj == null)
				return "";
			try
			{
				if (context is bool)
					context = new DocumentSerializationContext((bool)context);
				return context == null ? serializer.Serialize(obj) : serializer.Serialize(obj, context);
			}
			catch (Exception ex)
			{
				Log.Write(string.Format("Не удалось сериализовать объект '{0}({1})' в строку.", obj, obj.GetType().Name), ex);
				throw;
			}
		}

		static byte[] SaveObjectToBytes(object obj)
		{
			return Encoding.UTF8.GetBytes(SaveObjectToString(obj));
		}

		static object LoadObjectFromBytes(byte[] data)
		{
			return LoadObjectFromString(Encoding.UTF8.GetString(data));
		}

		/// <summary>
		/// The content of an XML file of the data folder ("" when there is none).
		/// </summary>
		static string LoadXmlContent(string fileName)
		{
			if (!File.Exists(fileName))
				return "";
			return File.ReadAllText(fileName, Encoding.UTF8);
		}

		static void SaveXmlContent(string fileName, string content)
		{
			File.WriteAllText(fileName, content, Encoding.UTF8);
		}

		/// <summary>
		/// A file name of the data folder for an upload of fileName in progress, unique for the upload.
		/// </summary>
		static string CreateDocumentUploadFileName(string fileName)
		{
			return string.Format("{0}.{1}.upload", fileName, DateTime.Now.ToString(PATTERN_DATETIME));
		}

		static void BackupDocument(Document document, string backupType)
		{
			if (EnableDocumentBackups)
				Backup.BackupDocument(document, backupType);
		}

		/// <summary>
		/// Counts a document in the number of documents waiting for its appointment (DocumentStorage's key).
		/// </summary>
		internal static void IncreaseDocCount(Document document)
		{
			DocumentStorage.ChangeKeyToDocCount(document, 1);
		}

		internal static void DecreaseDocCount(Document document)
		{
			DocumentStorage.ChangeKeyToDocCount(document, -1);
		}

		/// <summary>
		/// Forgets the removal time noted for a document.
		/// </summary>
		internal static void RemoveFromRemovingTimeTable(string documentId)
		{
			lock (docIdToRemoveTime.SyncRoot)
			{
				docIdToRemoveTime.Remove(documentId);
			}
		}

		/// <summary>
		/// Licence check of a device for a document type: "" when licensed, else why not (demo).
		/// </summary>
		static string intCheckLicenseForDevice(string deviceId, string documentTypeName, Alnotor.Connectivity.IConnectivityBase connector)
		{
			return intCheckLicenseForAutoExchange(deviceId, documentTypeName, connector);
		}

		internal static string intCheckLicenseForRemoteCalls(string deviceId, Alnotor.Connectivity.IConnectivityBase connector, string documentTypeName, string unused = null)
		{
			return Alnotor.Connectivity.ConnectivityManagement.CheckLicenseForRemoteCalls(deviceId, connector, documentTypeName);
		}

		internal static string intCheckLicenseForAutoExchange(string deviceId, string documentTypeName, Alnotor.Connectivity.IConnectivityBase connector = null)
		{
			return Alnotor.Connectivity.ConnectivityManagement.CheckLicenseForAutoExchange(deviceId);
		}

		/// <summary>
		/// Stops the scheduled jobs of this server.
		/// </summary>
		void UninitSchedulerService()
		{
			if (schedulerService != null)
			{
				schedulerService.StopService();
				schedulerService = null;
			}
			BaseRuntimeContext.Current.Dispose();
		}

		/// <summary>
		/// Reads the products into memory at start (a thread of its own).
		/// </summary>
		static void PreloadProducts()
		{
			try
			{
				ProductsBook.Update();
			}
			catch (Exception ex)
			{
				ProcessException(ex, "Предзагрузка товаров");
			}
		}

		/// <summary>
		/// The state of a connector as the server reports it (flags; the client's names in the XML).
		/// </summary>
		[Flags]
		public enum ConnectorState
		{
			None = 0,
			[System.Xml.Serialization.XmlEnum("NotInitialized")]
			IsNotInitialized = 1,
			[System.Xml.Serialization.XmlEnum("Initialized")]
			IsInitialized = 2,
			[System.Xml.Serialization.XmlEnum("Disabled")]
			IsDisabled = 4,
			[System.Xml.Serialization.XmlEnum("Enabled")]
			IsEnabled = 8
		}

		/// <summary>
		/// Whether a terminal has to exchange (the client's names in the XML): nothing changed, the documents
		/// waiting for it are to be counted, or an exchange is needed.
		/// </summary>
		public enum NeedExchangeState
		{
			[System.Xml.Serialization.XmlEnum("No")]
			None = 0,
			[System.Xml.Serialization.XmlEnum("NeedCalculationDistributedDocuments")]
			NeedLocalDocInfo = 1,
			[System.Xml.Serialization.XmlEnum("NeedExchange")]
			NeedUpdate = 2,
			NotChanged = None
		}

		/// <summary>
		/// The products of the server-hosted document the device works on (null without one).
		/// </summary>
		static ProductCollection GetServerHostedDocumentProducts(string deviceInfoXml)
		{
			return GetServerHostedDocumentProducts(LoadObjectFromString(deviceInfoXml) as DeviceInfo);
		}

		static ProductCollection GetServerHostedDocumentProducts(DeviceInfo deviceInfo)
		{
			if (deviceInfo == null || !deviceInfo.ServerHostedDocument)
				return null;
			return ServerDocumentsProductsManager.GetDocumentProductsBook(deviceInfo.DocumentId);
		}

		/// <summary>
		/// Products whose barcode is the given one: those of the device's server-hosted document first.
		/// </summary>
		static ProductCollection _GetProductsByBarcode(string barcode, string deviceInfoXml)
		{
			var result = new ProductCollection();
			ProductCollection documentProducts = GetServerHostedDocumentProducts(deviceInfoXml);
			if (documentProducts != null)
				result.AddRange(documentProducts.FindByBarcode(barcode));
			result.AddRange(ProductsBook.Products.FindByBarcode(barcode));
			return result;
		}

		static PackedProductCollection _GetProductsByPackingBarcode(string barcode, string deviceInfoXml)
		{
			var result = new PackedProductCollection();
			ProductCollection documentProducts = GetServerHostedDocumentProducts(deviceInfoXml);
			if (documentProducts != null)
				result.AddRange(documentProducts.FindByPackingBarcode(barcode));
			result.AddRange(ProductsBook.Products.FindByPackingBarcode(barcode));
			return result;
		}

		/// <summary>
		/// A product written for a terminal: only the given packing, and its base packing unless withoutBasePacking.
		/// </summary>
		static string SaveCutProductToString(Product product, Packing packing, bool withoutBasePacking)
		{
			product.TurnOnSmallSerializing(packing, withoutBasePacking);
			try
			{
				return SaveObjectToString(product);
			}
			finally
			{
				product.TurnOffSmallSerializing();
			}
		}

		static string SaveCutProductsToString(ProductCollection products, bool withoutBasePacking)
		{
			foreach (Product product in products)
				product.TurnOnSmallSerializing(null, withoutBasePacking);
			try
			{
				return SaveObjectToString(products);
			}
			finally
			{
				foreach (Product product in products)
					product.TurnOffSmallSerializing();
			}
		}

		/// <summary>
		/// A found product in its packing written for a terminal, with the barcode it was found by.
		/// </summary>
		static string SaveCutPackedProductToString(PackedProduct packedProduct, string barcode)
		{
			packedProduct.TurnOnSmallSerializing(barcode);
			try
			{
				return SaveObjectToString(packedProduct);
			}
			finally
			{
				packedProduct.TurnOffSmallSerializing();
			}
		}

		static string SaveCutPackedProductsToString(PackedProductCollection packedProducts, string barcode)
		{
			foreach (PackedProduct packedProduct in packedProducts)
				packedProduct.TurnOnSmallSerializing(barcode);
			try
			{
				return SaveObjectToString(packedProducts);
			}
			finally
			{
				foreach (PackedProduct packedProduct in packedProducts)
					packedProduct.TurnOffSmallSerializing();
			}
		}

		/// <summary>
		/// A server-hosted document handed to a terminal for editing: it stays on the server (not captured), the
		/// terminal gets its description and the document.
		/// </summary>
		string GetServerHostedDocumentForEdit(Document document, User user)
		{
			var docXmls = new StringCollection();
			docXmls.Add(SaveObjectToString(new DocumentDescription(document)));
			docXmls.Add(SaveObjectToString(document, true));
			return SaveObjectToString(docXmls);
		}

		/// <summary>
		/// A document packed for a terminal: its XML zipped, in base 64.
		/// </summary>
		string PackDocument(Document document, string deviceInfoString)
		{
			string xml = SaveObjectToString(document, true);
			using (var compressedStream = new MemoryStream())
			{
				using (var zipStream = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(compressedStream))
				{
					zipStream.SetLevel(ModelOptions.ZipLevel);
					zipStream.UseZip64 = ICSharpCode.SharpZipLib.Zip.UseZip64.Off;
					zipStream.IsStreamOwner = false;
					AddZipEntryData(zipStream, document.Id + ".xml", Encoding.UTF8.GetBytes(xml));
				}
				return Convert.ToBase64String(compressedStream.ToArray());
			}
		}

		/// <summary>
		/// The documents of the ids that GetDocumentIdsForProcessing gave the device, each zipped (PackDocument), for the
		/// client's download in zip (written from its DownloadTwoDocumentsInZip, in no part): a document no longer held
		/// for the device's user (released, or given to another) is left out.
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(Security.RoleUserGroup.Administrator)]
		[AuthorizationPermit(Security.RoleUserGroup.User)]
		public string[] GetDocumentsInZip(string[] documentIds, string deviceInfoString)
		{
			var di = (DeviceInfo)LoadObjectFromString(deviceInfoString);
			var zips = new List<string>();
			foreach (string id in documentIds)
			{
				var held = _capturing.captureDocs[id] as DocumentCapturingInfo;
				Document document = DocumentStorage.Documents.FindById(id);
				if (held != null && held.UserId == di.UserId && document != null)
					zips.Add(PackDocument(document, deviceInfoString));
			}
			return zips.ToArray();
		}

		/// <summary>
		/// The whole document collection kept under the id, with the documents' lines (null when the id holds no
		/// documents).
		/// </summary>
		static string TryGetDocumentCollection(string guidCollection)
		{
			object context;
			var documents = ServerCollectionCollector.GetCollection(guidCollection, out context) as DocumentCollection;
			if (documents == null)
				return null;
			return SaveObjectToString(documents, false);
		}

		/// <summary>
		/// The first connector that takes part in the terminals' exchange (null without one).
		/// </summary>
		static Alnotor.Connectivity.IConnectorExchanger GetConnectorsExchanger()
		{
			foreach (Alnotor.Connectivity.IConnector connector in ServerEvents.ConnectivityManager.Connectors)
			{
				var exchanger = connector as Alnotor.Connectivity.IConnectorExchanger;
				if (exchanger != null)
					return exchanger;
			}
			return null;
		}

		/// <summary>
		/// Whether the device's tables differ from the server's (the tables to send and to remove are filled).
		/// </summary>
		static bool _intNeedExchangeTables(DeviceInfo di, InvokeArgs args, ref List<string> changedTables, ref List<string> removedTables, bool isCheck)
		{
			bool delayedExchange = false;
			return BaseRuntimeContext.Current.TablesManager.IntNeedExchangeTables(di, args, ref changedTables, ref removedTables, isCheck, ref delayedExchange);
		}

		/// <summary>
		/// Writes the server-hosted documents (edited in memory) to their files.
		/// </summary>
		static void SaveChangedServerHostedDocuments()
		{
			foreach (Document document in DocumentStorage.Documents.FindByServerHosted(true))
			{
				try
				{
					DocumentStorage.Persist(document);
				}
				catch (Exception ex)
				{
					ProcessException(ex, "Сохранение документа " + document.Id);
				}
			}
		}

		/// <summary>
		/// Removes a document from the server: from the documents and their counts, its file, and its products;
		/// raiseEvent tells the accounting system (the DocumentRemoved event).
		/// </summary>
		public static void RemoveDocument(Document storageDoc, string documentId, bool raiseEvent)
		{
			if (storageDoc == null)
				storageDoc = DocumentStorage.Documents.FindById(documentId);
			if (storageDoc == null)
				return;
			lock (DocumentStorage.GetDocumentLock(documentId))
			{
				if (!storageDoc.InProcess && !storageDoc.Finished)
					DecreaseDocCount(storageDoc);
				DocumentStorage.Current.Delete(storageDoc);
				RemoveFromRemovingTimeTable(documentId);
			}
			if (raiseEvent)
				RaiseRemoveDocumentEvent(new string[] { documentId }, GetClientIp(ContextSafe));
		}

		public static void RaiseRemoveDocumentEvent(string[] ids, string clientIp)
		{
			if (!string.IsNullOrEmpty(ServerEvents.DocumentRemoved))
				ServerEvents.InvokeDocumentCall(ServerEvents.DocumentRemoved, ids, clientIp, null);
		}

		/// <summary>
		/// A Windows client of a database whose desktops need no paid licence: one client at a time; the first one
		/// of the session is the current client, the others are refused for the session.
		/// </summary>
		internal static string CheckLicenseForWinClient(string deviceId, string documentTypeName)
		{
			lock (Lock.CctorSyncRoot)
			{
				if (sessionBannedWinClientIds == null)
					sessionBannedWinClientIds = new List<string>();
				if (currentWinClientId == null && !sessionBannedWinClientIds.Contains(deviceId))
					currentWinClientId = deviceId;
				if (currentWinClientId == deviceId)
					return string.Empty;
				if (!sessionBannedWinClientIds.Contains(deviceId))
					sessionBannedWinClientIds.Add(deviceId);
				return string.Format("Windows-клиент '{0}' не лицензирован: сервер уже работает с Windows-клиентом '{1}'.", deviceId, currentWinClientId);
			}
		}
	}
}
