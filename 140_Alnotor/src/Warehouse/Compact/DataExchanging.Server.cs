namespace Alnotor.Warehouse.Compact
{
	using System.Collections;
	using System.Threading;
	using Alnotor.Infrastructure;

	/// <summary>
	/// The exchange's server calls as the client's model and exchange make them (written from their callers): each
	/// goes to the data service of the current connection, MainApp.DataStorageService; server-hosted objects are
	/// named by one uid, which stands for the document and the object.
	/// </summary>
	public static partial class DataExchanging
	{
		private static IDataStorageService Service
		{
			get { return MainApp.DataStorageService; }
		}

		public static bool LoadEnvironment(bool autoUpdate, bool withTimeout)
		{
			return Service.LoadEnvironment(autoUpdate, withTimeout ? Alnotor.Web.InvokeTimeouts.GetTimeout("GetEnvironment") : -1, CancellationToken.None);
		}

		public static bool LoadAuthorization(bool autoUpdate, bool withTimeout)
		{
			return Service.LoadAuthorization(autoUpdate, withTimeout ? Alnotor.Web.InvokeTimeouts.GetTimeout("GetAuthorization") : -1, CancellationToken.None);
		}

		/// <summary>
		/// A label printed on a printer of the server (the server printer's print).
		/// </summary>
		public static bool PrintLabel(string printerId, string templateName, string[] keys, object[] values, int count)
		{
			return Service.PrintLabel(printerId, templateName, keys, values, count);
		}

		/// <summary>
		/// A label printed on the printer the server maps to the document's warehouse, type and user.
		/// </summary>
		public static bool PrintLabelWithMapping(string documentTypeName, string templateName, string[] keys, object[] values, int count)
		{
			Document document = ActionSession.ActiveSession == null ? null : ActionSession.ActiveSession.Document;
			return Service.PrintLabelWithMapping(document == null ? "" : document.WarehouseId, documentTypeName, document == null ? "" : document.UserName, templateName, keys, values, count);
		}

		/// <summary>The printers of the data server (the printer choice lists them).</summary>
		public static Printer[] GetPrintersInfo()
		{
			PrinterCollection printers = Service.GetPrintersInfo();
			Printer[] result = new Printer[printers.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = printers[i];
			return result;
		}

		public static bool LoadPalletsBook()
		{
			return Service.LoadPalletsBook();
		}

		public static bool LoadCashRegistersBook()
		{
			return Service.LoadCashRegistersBook();
		}

		public static bool UploadDeviceInfo()
		{
			Service.SetDeviceInfo();
			return true;
		}

		public static bool SaveErrorLog(string deviceId)
		{
			Service.SaveClientErrorLog(deviceId, System.IO.File.ReadAllText(Log.FilePath));
			return true;
		}

		/// <summary>Asks for the licence files of this device (lic*.xml of the configuration) that it lacks.</summary>
		public static bool LoadLicenses()
		{
			string[] files = System.IO.Directory.GetFiles(PathConfiguration.ConfigurationPath, "lic*.xml");
			for (int i = 0; i < files.Length; i++)
				files[i] = System.IO.Path.GetFileName(files[i]);
			return Service.GetLicenseFilesForDevice(files);
		}

		/// <summary>
		/// The versions of the configuration's tables for the server to say which are newer, each under "#Table:" and its
		/// name (the key the server's tables manager reads, as the client's CorruptionRecovery names it); a table the
		/// device's table storage does not hold has none ("").
		/// </summary>
		public static void FillVersionsForCheckNeedTables(InvokeArgs args, bool onlyServerTables)
		{
			foreach (DocumentTableInfo info in Environment.Tables)
				if (!onlyServerTables || info.ServerSideTable)
					args.AddArg("#Table:" + info.Name, TableStorage.GetTable(info) == null ? "" : new HybridTable(info).Version);
		}

		/// <summary>
		/// The versions of the device's books under the names the data server's CheckUpdateStatus compares
		/// (the configuration's time as UTC dd.MM.yyyy HH-mm-ss, as the debugger sends it); it answers which are newer.
		/// </summary>
		public static void FillVersionsForCheckNeedExchangeBooks(InvokeArgs args)
		{
			args.AddArg("Environment", Environment.LastUpdate.ToUniversalTime().ToString("dd.MM.yyyy HH-mm-ss"));
			args.AddArg("EnvironmentCells", Environment.GetEnvironmentCellsVersion());
			args.AddArg("FormTemplates", Environment.GetFormTemplatesVersion());
			args.AddArg("Logo", Environment.GetLogoVersion());
			args.AddArg("Authorization", Authorization.Version);
			args.AddArg("Pallets", PalletsBook.Version);
			args.AddArg("CashRegisters", CashRegistersBook.Version);
			args.AddArg("LabelTemplates", LabelTemplate.Version);
			if (MainApp.DeviceSideInventory)
				args.AddArg("Products", ProductsManager.Version);
		}

		/// <summary>
		/// Asks the server's time. No part sets the device clock or keeps the server's time for a reader, so the
		/// answer only tells that the server was reached.
		/// </summary>
		public static bool SyncTime()
		{
			Service.GetCurrentDateTime();
			return true;
		}

		/// <summary>
		/// No data server call or client store of a classifiers book is in any part (the products carry their
		/// classifier ids), so there is nothing to load, as with the units book.
		/// </summary>
		public static bool LoadClassifiersBook()
		{
			return true;
		}

		/// <summary>
		/// The counts of the documents the server holds for this device, by document type (the service knows the
		/// device, deviceInfo is not sent again); true when one of them changed.
		/// </summary>
		public static bool UpdateServerDocumentsInfo(string deviceInfo)
		{
			string[] names = new string[Environment.DocumentTypes.Count];
			for (int i = 0; i < names.Length; i++)
				names[i] = Environment.DocumentTypes[i].Name;
			int[] counts = Service.GetDistributedDocumentsCountForTypes(names);
			bool changed = false;
			for (int i = 0; i < names.Length; i++)
			{
				changed |= DocumentStorage.GetDistibutedDocumentsCount(names[i]) != counts[i];
				DocumentStorage.SetDistibutedDocumentsCount(names[i], counts[i]);
			}
			return changed;
		}

		/// <summary>The products made on the device go to the server; the ids it gives replace the device's.</summary>
		public static bool UploadNewProducts()
		{
			IdReplacementCollection replacements = Service.SetUserProducts(ProductsManager.NewProducts);
			if (replacements == null)
				return false;
			ProductsManager.NewProducts.Clear();
			ProductsManager.PersistNewProducts();
			return true;
		}

		/// <summary>The finished documents of the type go to the server; count is how many it took.</summary>
		public static bool UploadDocuments(DocumentType documentType, out int count)
		{
			DocumentDescriptionCollection finished = DocumentStorage.GetDescriptions(documentType.Name).FindByFinished(true);
			count = Service.SetDocumentFromTerminal(finished).Count;
			return true;
		}

		/// <summary>The documents the server has for this device (deviceInfo) are loaded; count is how many.</summary>
		public static bool DownloadDocuments(string deviceInfo, out int count)
		{
			return Service.DownloadDocuments(0, out count, new StringCollection());
		}

		public static bool ReleaseDocuments(DocumentDescriptionCollection documents)
		{
			StringCollection ids = new StringCollection();
			foreach (DocumentDescription description in documents)
				ids.Add(description.Id);
			Service.ReleaseDocuments(ids);
			return true;
		}

		public static void ReleaseDocument(Document document)
		{
			StringCollection ids = new StringCollection();
			ids.Add(document.Id);
			Service.ReleaseDocuments(ids);
		}

		public static Cell GetCellByIdentity(string code, string warehouseId)
		{
			return Service.GetCellByIdentity(code, warehouseId);
		}

		public static Cell GetCellById(string code, string warehouseId)
		{
			return Service.GetCellById(code, warehouseId);
		}

		public static Product GetProductById(string id)
		{
			return Service.GetProductById(id);
		}

		public static Product GetProductByIds(string productId, string packingId)
		{
			return Service.GetProductByIds(productId, packingId);
		}

		public static ProductCollection GetProductsByIds(StringCollection productIds, StringCollection packingIds)
		{
			return Service.GetProductsByIds(productIds, packingIds);
		}

		public static Packing GetPackingById(string productId, string packingId)
		{
			return Service.GetPackingById(productId, packingId);
		}

		public static object GetProductsByIdentity(string identity, bool ignoreBaseBarcodes, bool quickSearch, StringCollection inclClassIds, StringCollection exclClassIds)
		{
			return Service.GetProductsByIdentity(identity, ignoreBaseBarcodes, quickSearch, inclClassIds, exclClassIds);
		}

		public static Alnotor.Execution.OperationResult SHExecuteOperation(string documentId, string operationName, InvokeArgs args, int timeout, CancellationToken cancelToken)
		{
			return Service.ServerHostedExecuteOperation(documentId, operationName, args, timeout, cancelToken);
		}

		public static void SHCloseServerHostedDocument(string documentId, bool finished)
		{
			Service.ServerHostedCloseServerHostedDocument(documentId, finished);
		}

		public static object SHGetFieldValue(ServerObjectType objectType, string uid, string fieldName)
		{
			FieldValue value = Service.ServerHostedGetFieldValue(objectType, uid, uid, fieldName);
			return value == null ? null : value.Value;
		}

		public static void SHSetFieldValue(ServerObjectType objectType, string uid, string fieldName, object value)
		{
			Service.ServerHostedSetFieldValue(objectType, uid, uid, new FieldValue(fieldName, value));
		}

		/// <summary>The arguments go by their position ("0", "1", ...).</summary>
		public static object SHInvokeMethod(ServerObjectType objectType, string uid, string methodName, object[] args)
		{
			InvokeArgs invokeArgs = new InvokeArgs();
			for (int i = 0; args != null && i < args.Length; i++)
				invokeArgs.AddArg(i.ToString(), args[i]);
			FieldValue value = Service.ServerHostedInvokeMethod(objectType, uid, uid, methodName, invokeArgs);
			return value == null ? null : value.Value;
		}

		public static int SHGetLineIndexFromSelection(string selectionUid, IServerHostedItem line)
		{
			return Service.ServerHostedGetLineIndexFromSelection(selectionUid, line.Uid);
		}

		public static IList SHGetLinesFromSelection(string selectionUid, int index, int count)
		{
			return Service.ServerHostedGetLinesFromSelection(selectionUid, index, count) as IList;
		}

		public static ServerHostedDocumentItemCollection SHSelectLines(Document document, DocumentQuery query)
		{
			return Service.ServerHostedSelectLines(document.Id, query) as ServerHostedDocumentItemCollection;
		}

		public static ServerHostedTableRowCollection SHSelectTableLines(Document document, DocumentQuery query)
		{
			return Service.ServerHostedSelectLines(document.Id, query) as ServerHostedTableRowCollection;
		}

		public static object SHSelectLine(Document document, DocumentQuery query)
		{
			return Service.ServerHostedSelectLine(document.Id, query);
		}

		/// <summary>A product accepted into a server-hosted document (AcceptInDocumentAction); null when no answer came.</summary>
		public static InvokeResult SHAcceptInDocument(InvokeArgs args)
		{
			return Service.ServerHostedAcceptInDocument(args);
		}
	}
}
