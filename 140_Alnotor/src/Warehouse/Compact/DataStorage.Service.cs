using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Alnotor.Infrastructure;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// The rest of the client's SOAP proxy to the data server (in no part; written from its callers): the data server's
	/// web methods the exchange calls, as 114's DataStorage declares them, and the client's data service over them
	/// (IDataStorageService, MainApp.DataStorageService). Each call names this terminal (its DeviceInfo).
	/// </summary>
	[System.Web.Services.WebServiceBinding(Name = "DataStorageSoap", Namespace = Ns)]
	public partial class DataStorage : IDataStorageService
	{
		const string Ns = "http://alnotor.ru/EasyWarehouse";

		public string GetDeviceId()
		{
			return CommonDevice.GetDeviceId();
		}

		static string DeviceInfoXml
		{
			get { return DataExchanging.SaveObjectToString(AdvancedOps.FillDeviceInfo()); }
		}

		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/CheckConnection", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public bool CheckConnection(string deviceInfoXml)
		{
			return (bool)Invoke("CheckConnection", new object[] { deviceInfoXml })[0];
		}

		/// <summary>CheckConnection within the timeout (ms); throwOnError false: a failure answers false. The check's
		/// timeout is its own: the calls after it keep the service's.</summary>
		public bool CheckConnection(string deviceInfoXml, int timeout, bool throwOnError)
		{
			int serviceTimeout = Timeout;
			try
			{
				if (timeout > 0)
					Timeout = timeout;
				return CheckConnection(deviceInfoXml);
			}
			catch (Exception ex)
			{
				if (throwOnError)
					throw;
				Log.Write(ex);
				return false;
			}
			finally
			{
				Timeout = serviceTimeout;
			}
		}

		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/GetCurrentDateTime", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public string GetCurrentDateTime()
		{
			return (string)Invoke("GetCurrentDateTime", new object[0])[0];
		}

		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/GetEnvironment", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public string GetEnvironment(string deviceInfoXml)
		{
			return (string)Invoke("GetEnvironment", new object[] { deviceInfoXml })[0];
		}

		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/GetAuthorization", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public string GetAuthorization(string deviceInfoXml)
		{
			return (string)Invoke("GetAuthorization", new object[] { deviceInfoXml })[0];
		}

		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/SetUserProducts", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public string SetUserProducts(string userProductsStr)
		{
			return (string)Invoke("SetUserProducts", new object[] { userProductsStr })[0];
		}

		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/SetDocumentFromTerminal", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public bool SetDocumentFromTerminal(string strDocument, string deviceInfoXml)
		{
			return (bool)Invoke("SetDocumentFromTerminal", new object[] { strDocument, deviceInfoXml })[0];
		}

		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/ReleaseDocuments", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public void ReleaseDocuments(string stringCollXml, string deviceInfoXml)
		{
			Invoke("ReleaseDocuments", new object[] { stringCollXml, deviceInfoXml });
		}

		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/CheckUpdateStatus", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public string CheckUpdateStatus(string invokeArgsXml, string deviceInfoXml)
		{
			return (string)Invoke("CheckUpdateStatus", new object[] { invokeArgsXml, deviceInfoXml })[0];
		}

		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/GetLicenseFilesForDevice", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public string GetLicenseFilesForDevice(string deviceInfoXml, string[] alreadyAvaibleNames)
		{
			return (string)Invoke("GetLicenseFilesForDevice", new object[] { deviceInfoXml, alreadyAvaibleNames })[0];
		}

		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/GetDistributedDocumentsCountForTypes", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public int[] GetDistributedDocumentsCountForTypes(string[] docTypeNames, string deviceInfoString)
		{
			return (int[])Invoke("GetDistributedDocumentsCountForTypes", new object[] { docTypeNames, deviceInfoString })[0];
		}

		/// <summary>A web method of the data server's UpdateService (UpdateServiceUrl), which its data service lacks.</summary>
		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/IsMainUpdate", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public bool IsMainUpdate(string strVersionClient)
		{
			return (bool)new DataStorage { Url = UpdateServiceUrl, Timeout = Timeout }.Invoke("IsMainUpdate", new object[] { strVersionClient })[0];
		}

		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/GetPalletsBook", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public string GetPalletsBook(string deviceInfoXml)
		{
			return (string)Invoke("GetPalletsBook", new object[] { deviceInfoXml })[0];
		}

		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/GetCashRegistersBook", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public string GetCashRegistersBook()
		{
			return (string)Invoke("GetCashRegistersBook", new object[0])[0];
		}

		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/GetLabelTemplatesAsZip", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public string GetLabelTemplatesAsZip(string deviceInfoXml)
		{
			return (string)Invoke("GetLabelTemplatesAsZip", new object[] { deviceInfoXml })[0];
		}

		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/GetDocumentsForProcessing", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public string GetDocumentsForProcessing(string deviceInfoString, bool onlyPersonal)
		{
			return (string)Invoke("GetDocumentsForProcessing", new object[] { deviceInfoString, onlyPersonal })[0];
		}

		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/GetDocumentIdsForProcessing", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public string GetDocumentIdsForProcessing(string deviceInfoString, bool onlyPersonal)
		{
			return (string)Invoke("GetDocumentIdsForProcessing", new object[] { deviceInfoString, onlyPersonal })[0];
		}

		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/GetDocumentsInZip", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public string[] GetDocumentsInZip(string[] documentIds, string deviceInfoString)
		{
			return (string[])Invoke("GetDocumentsInZip", new object[] { documentIds, deviceInfoString })[0];
		}

		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/SubmitDocuments", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public string[] SubmitDocuments(string[] ids, string deviceInfoXml)
		{
			return (string[])Invoke("SubmitDocuments", new object[] { ids, deviceInfoXml })[0];
		}

		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/GetPrintersInfo", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public string GetPrintersInfo()
		{
			return (string)Invoke("GetPrintersInfo", new object[0])[0];
		}

		/// <summary>A label printed on a printer of the server's printers book (by its id).</summary>
		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/PrintLabel", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public bool PrintLabel(string printerId, string templateName, string[] keys, object[] values, int count)
		{
			return (bool)Invoke("PrintLabel", new object[] { printerId, templateName, keys, values, count })[0];
		}

		/// <summary>A label printed on the printer the server maps to the warehouse, document type and user.</summary>
		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/PrintLabelWithMapping", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public bool PrintLabelWithMapping(string warehouseId, string documentTypeName, string userName, string templateName, string[] keys, object[] values, int labelsCount)
		{
			return (bool)Invoke("PrintLabelWithMapping", new object[] { warehouseId, documentTypeName, userName, templateName, keys, values, labelsCount })[0];
		}

		#region IDataStorageService

		public string UpdateServiceUrl { get; set; }

		public bool Busy { get; set; }

		/// <summary>The data server of the application instance (its DataServerUrl), and its update service beside it
		/// (UpdateService.asmx, as the designer's terminal settings name it).</summary>
		public void CreateWebService(AppInstanceInfo info, bool relogin)
		{
			Url = info.DataServerUrl;
			UpdateServiceUrl = Url == null ? null : Url.Substring(0, Url.LastIndexOf('/') + 1) + "UpdateService.asmx";
		}

		public string GetServerUrl()
		{
			return Url;
		}

		/// <summary>The proxy keeps no local data between exchanges: nothing to drop.</summary>
		public void ResetDataService()
		{
		}

		public bool CheckConnection()
		{
			return CheckConnection(DeviceInfoXml);
		}

		public bool CheckConnection(int timeout)
		{
			return CheckConnection(DeviceInfoXml, timeout, false);
		}

		/// <summary>The server's time (it answers UTC).</summary>
		DateTime IDataStorageService.GetCurrentDateTime()
		{
			return DateTime.Parse(GetCurrentDateTime(), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal);
		}

		/// <summary>
		/// The configuration of the server is written where the client reads it (its documents folder) and, with autoUpdate,
		/// loaded.
		/// </summary>
		public bool LoadEnvironment(bool autoUpdate, int timeout, CancellationToken cancelToken)
		{
			if (timeout > 0)
				Timeout = timeout;
			File.WriteAllText(Path.Combine(PathConfiguration.DocumentsPath, "Alnotor.Warehouse.Environment.xml"), GetEnvironment(DeviceInfoXml));
			LoadAuthorization(false, timeout, cancelToken);
			if (autoUpdate)
				Environment.Update();
			return true;
		}

		/// <summary>The users of the server, written where the client reads them and, with fAutoUpdate, loaded.</summary>
		public bool LoadAuthorization(bool fAutoUpdate, int timeout, CancellationToken cancelToken)
		{
			if (timeout > 0)
				Timeout = timeout;
			File.WriteAllText(Path.Combine(PathConfiguration.DocumentsPath, "Alnotor.Warehouse.Authorization.xml"), GetAuthorization(DeviceInfoXml));
			if (fAutoUpdate)
				Authorization.Update();
			return true;
		}

		/// <summary>The products made on the device; the server answers the ids it gave them.</summary>
		public IdReplacementCollection SetUserProducts(ProductCollection userProducts)
		{
			return (IdReplacementCollection)DataExchanging.LoadObjectFromString(SetUserProducts(DataExchanging.SaveObjectToString(userProducts)))
				?? new IdReplacementCollection();
		}

		/// <summary>
		/// Each finished document goes to the server; one it took is handed over and leaves the device. The ids it took.
		/// </summary>
		public List<string> SetDocumentFromTerminal(DocumentDescriptionCollection finishedDocs)
		{
			List<string> taken = new List<string>();
			foreach (DocumentDescription description in finishedDocs)
			{
				if (!SetDocumentFromTerminal(DataExchanging.SaveObjectToString(DocumentStorage.GetDocument(description)), DeviceInfoXml))
					continue;
				DocumentStorage.RemoveDocument(description);
				taken.Add(description.Id);
			}
			return taken;
		}

		/// <summary>Which of the device's books (by their versions in invokeArgs) the server has newer.</summary>
		public InvokeResult CheckUpdateStatus(InvokeArgs invokeArgs, int timeout, CancellationToken cancelToken)
		{
			if (timeout > 0)
				Timeout = timeout;
			return (InvokeResult)DataExchanging.LoadObjectFromString(CheckUpdateStatus(DataExchanging.SaveObjectToString(invokeArgs), DeviceInfoXml));
		}

		/// <summary>
		/// The licence files of this device that it lacks (the server answers them zipped, in Base64, or nothing) are
		/// unpacked into the configuration folder; false when there were none.
		/// </summary>
		public bool GetLicenseFilesForDevice(string[] currentFiles)
		{
			string zip = GetLicenseFilesForDevice(DeviceInfoXml, currentFiles);
			if (string.IsNullOrEmpty(zip))
				return false;
			using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(zip)))
				new ICSharpCode.SharpZipLib.Zip.FastZip().ExtractZip(stream, PathConfiguration.ConfigurationPath, ICSharpCode.SharpZipLib.Zip.FastZip.Overwrite.Always, null, null, null, false, true);
			return true;
		}

		/// <summary>How many documents of each type the server holds for this device.</summary>
		public int[] GetDistributedDocumentsCountForTypes(string[] docTypeNames)
		{
			return GetDistributedDocumentsCountForTypes(docTypeNames, DeviceInfoXml);
		}

		public void ReleaseDocuments(StringCollection stringColl)
		{
			ReleaseDocuments(DataExchanging.SaveObjectToString(stringColl), DeviceInfoXml);
		}

		/// <summary>The printers of the server's printers book.</summary>
		PrinterCollection IDataStorageService.GetPrintersInfo()
		{
			return (PrinterCollection)DataExchanging.LoadObjectFromString(GetPrintersInfo()) ?? new PrinterCollection();
		}

		/// <summary>
		/// The server's pallets book, written where the client reads it (its documents folder) and loaded; false when the
		/// server has none (it answers an empty text).
		/// </summary>
		public bool LoadPalletsBook()
		{
			string book = GetPalletsBook(DeviceInfoXml);
			if (book.Length == 0)
				return false;
			File.WriteAllText(Path.Combine(PathConfiguration.DocumentsPath, "Alnotor.Warehouse.PalletsBook.xml"), book);
			PalletsBook.Update();
			return true;
		}

		/// <summary>The server's cash registers book, written where the client reads it and loaded; false when the server has none.</summary>
		public bool LoadCashRegistersBook()
		{
			string book = GetCashRegistersBook();
			if (book.Length == 0)
				return false;
			File.WriteAllText(Path.Combine(PathConfiguration.DocumentsPath, "Alnotor.Warehouse.CashRegistersBook.xml"), book);
			CashRegistersBook.Update();
			return true;
		}

		/// <summary>
		/// The server's label templates (zipped, in Base64, with their version.txt, which LabelTemplate.Version reads)
		/// are unpacked into the client's label templates folder.
		/// </summary>
		public bool LoadLabelTemplates()
		{
			using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(GetLabelTemplatesAsZip(DeviceInfoXml))))
				new ICSharpCode.SharpZipLib.Zip.FastZip().ExtractZip(stream, PathConfiguration.LabelTemplatesPath, ICSharpCode.SharpZipLib.Zip.FastZip.Overwrite.Always, null, null, null, false, true);
			return true;
		}

		/// <summary>
		/// The documents the server gives this device (its own only while it has active ones): the server answers each
		/// document's XML and, last, their descriptions; each is written to the documents folder under its description.
		/// </summary>
		public bool DownloadDocuments(int stateNum, out int count, StringCollection loadedStrs)
		{
			count = 0;
			StringCollection answer = (StringCollection)DataExchanging.LoadObjectFromString(GetDocumentsForProcessing(DeviceInfoXml, DocumentStorage.ActiveDocumentsAvaible));
			if (answer == null)
				return true;
			DocumentDescriptionCollection descriptions = (DocumentDescriptionCollection)DataExchanging.LoadObjectFromString(answer[answer.Count - 1]);
			foreach (DocumentDescription description in descriptions)
			{
				DocumentStorage.Persist(answer[count++], description);
				DocumentStorage.AddDescription(description);
				loadedStrs.Add(description.Id);
			}
			return true;
		}

		/// <summary>The ids of the documents the server gives this device now (its own only while it has active ones); none, empty.</summary>
		StringCollection IDataStorageService.GetDocumentIdsForProcessing(bool onlyPersonal)
		{
			return (StringCollection)DataExchanging.LoadObjectFromString(GetDocumentIdsForProcessing(DeviceInfoXml, onlyPersonal)) ?? new StringCollection();
		}

		/// <summary>The documents of the ids that this device took: the server keeps them as given to it. Returns the ids it took.</summary>
		string[] IDataStorageService.SubmitDocuments(string[] ids)
		{
			return SubmitDocuments(ids, DeviceInfoXml);
		}

		/// <summary>
		/// A round of the documents' download, in two steps. The documents of the ids (those the server gave this device,
		/// GetDocumentIdsForProcessing) come each zipped (GetDocumentsInZip: its XML as &lt;id&gt;.xml) and are written to
		/// zip files in the documents folder (notSubmittedDocFiles; the caller deletes them after its rounds). Then they are
		/// submitted, and each document the server took is unpacked under its description and listed in submittedDocs.
		/// count is prevCount and the documents loaded.
		/// </summary>
		void IDataStorageService.DownloadTwoDocumentsInZip(string devInfo, int stateNum, out int count, StringCollection loadedStrs, List<string> submittedDocs, List<string> notSubmittedDocFiles, int allCount, int prevCount)
		{
			count = prevCount;
			var files = new Dictionary<string, string>();
			foreach (string zip in GetDocumentsInZip((string[])new System.Collections.ArrayList(loadedStrs).ToArray(typeof(string)), devInfo))
			{
				string file = Path.Combine(PathConfiguration.DocumentsPath, Guid.NewGuid().ToString() + ".zip");
				File.WriteAllBytes(file, Convert.FromBase64String(zip));
				notSubmittedDocFiles.Add(file);
				using (var zipFile = new ICSharpCode.SharpZipLib.Zip.ZipFile(file))
					files[Path.GetFileNameWithoutExtension(zipFile[0].Name)] = file;
			}
			if (files.Count == 0)
				return;

			foreach (string id in SubmitDocuments(new List<string>(files.Keys).ToArray(), devInfo))
			{
				string xml;
				using (var zipFile = new ICSharpCode.SharpZipLib.Zip.ZipFile(files[id]))
				using (var reader = new StreamReader(zipFile.GetInputStream(0), System.Text.Encoding.UTF8))
					xml = reader.ReadToEnd();
				var description = new DocumentDescription((Document)DataExchanging.LoadObjectFromString(xml));
				DocumentStorage.Persist(xml, description);
				DocumentStorage.AddDescription(description);
				submittedDocs.Add(id);
				count++;
			}
		}

		/// <summary>
		/// The lines of a server's table the query selects (HybridTable's and ServerTable's search on the server): the
		/// server answers them, or, past a hundred, a collection it keeps, which the client pages through by its id
		/// (CollectionBase's remote proxy: GetCollectionCount, GetCollectionItems); none, null.
		/// </summary>
		System.Collections.ICollection IDataStorageService.SelectTableLines(string tableName, DocumentQuery query)
		{
			return (System.Collections.ICollection)DataExchanging.LoadObjectFromString(SelectTableLines(tableName, DataExchanging.SaveObjectToString(query), DeviceInfoXml));
		}

		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/SelectTableLines", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public string SelectTableLines(string tableName, string queryXml, string deviceInfoXml)
		{
			return (string)Invoke("SelectTableLines", new object[] { tableName, queryXml, deviceInfoXml })[0];
		}

		/// <summary>The first line of a server's table the query selects (HybridTable.Find, SelectLine); none, null.</summary>
		object IDataStorageService.SelectTableLine(string tableName, DocumentQuery query)
		{
			return DataExchanging.LoadObjectFromString(SelectTableLine(tableName, DataExchanging.SaveObjectToString(query), DeviceInfoXml));
		}

		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/SelectTableLine", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public string SelectTableLine(string tableName, string queryXml, string deviceInfoXml)
		{
			return (string)Invoke("SelectTableLine", new object[] { tableName, queryXml, deviceInfoXml })[0];
		}

		/// <summary>A page (count items from index) of a collection the server keeps; null when the server holds none of that id.</summary>
		System.Collections.ArrayList IDataStorageService.GetCollectionItems(string guidCollection, int nIndex, int nCount)
		{
			var page = (System.Collections.ICollection)DataExchanging.LoadObjectFromString(GetCollectionItems(guidCollection, nIndex, nCount));
			return page == null ? null : new System.Collections.ArrayList(page);
		}

		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/GetCollectionItems", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public string GetCollectionItems(string guidCollection, int index, int count)
		{
			return (string)Invoke("GetCollectionItems", new object[] { guidCollection, index, count })[0];
		}

		/// <summary>A property of a server's table as the server writes it (ServerTable.Count, HybridTable's Version and LastChangeDate); none, null.</summary>
		object IDataStorageService.GetTablePropertyValue(string tableName, string propertyName)
		{
			return GetTablePropertyValue(tableName, propertyName, DeviceInfoXml);
		}

		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/GetTablePropertyValue", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public string GetTablePropertyValue(string tableName, string propertyName, string deviceInfoXml)
		{
			return (string)Invoke("GetTablePropertyValue", new object[] { tableName, propertyName, deviceInfoXml })[0];
		}

		/// <summary>
		/// A collection the server gives for the text (ChildPackingsListItemCollection: a product's id, whose packings the
		/// server keeps and the client pages through by the collection's id); none, null.
		/// </summary>
		CollectionBase IDataStorageService.GetCollection(string guidCollection)
		{
			return (CollectionBase)DataExchanging.LoadObjectFromString(GetCollection(guidCollection, DeviceInfoXml));
		}

		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/GetCollection", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public string GetCollection(string strObject, string strDeviceInfoXml)
		{
			return (string)Invoke("GetCollection", new object[] { strObject, strDeviceInfoXml })[0];
		}

		/// <summary>The products the server finds for the query (ProductSelectForm's search on the server), kept there and paged.</summary>
		CollectionBase IDataStorageService.FindProductsPacked(string strQuery)
		{
			return (CollectionBase)DataExchanging.LoadObjectFromString(FindProductsPacked(strQuery, DeviceInfoXml));
		}

		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/GetCollectionCount", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public int GetCollectionCount(string guidCollection)
		{
			return (int)Invoke("GetCollectionCount", new object[] { guidCollection })[0];
		}

		/// <summary>The server's products book files for the devices are made current (before its version is asked).</summary>
		void IDataStorageService.RefreshProductsFile()
		{
			RefreshProductsFile(DeviceInfoXml);
		}

		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/GetProductsVersion", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public string GetProductsVersion()
		{
			return (string)Invoke("GetProductsVersion", new object[0])[0];
		}

		/// <summary>
		/// The server's zip of the whole products book (fullUpdate) or of its update (in Base64) is written to the books
		/// folder under the name the products manager unpacks, and the book is loaded from it; false when the server has none.
		/// </summary>
		public bool LoadProducts(bool fullUpdate, int stateNum)
		{
			string zip = BeginGetProductsBookZip(DeviceInfoXml, fullUpdate);
			if (string.IsNullOrEmpty(zip))
				return false;
			File.WriteAllBytes(Path.Combine(PathConfiguration.BooksPath, fullUpdate ? "ProductsBook.zip" : "ProductsUpdate.zip"), Convert.FromBase64String(zip));
			return ProductsManager.UpdateFromArc(false);
		}

		/// <summary>
		/// The tables the server has newer than the device's (verInfo: their versions) come zipped (in Base64) and are
		/// unpacked into the client's tables folder, from which its table storage is read again.
		/// </summary>
		public bool LoadTables(int stateNum, InvokeArgs verInfo)
		{
			string zip = BeginGetTablesZip(DataExchanging.SaveObjectToString(verInfo), DeviceInfoXml);
			if (zip.Length > 0)
				using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(zip)))
					new ICSharpCode.SharpZipLib.Zip.FastZip().ExtractZip(stream, PathConfiguration.TablesPath, ICSharpCode.SharpZipLib.Zip.FastZip.Overwrite.Always, null, null, null, false, true);
			TableStorage.Initialize(PathConfiguration.TablesPath);
			return true;
		}

		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/BeginGetTablesZip", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public string BeginGetTablesZip(string invokeArgsXml, string deviceInfoXml)
		{
			return (string)Invoke("BeginGetTablesZip", new object[] { invokeArgsXml, deviceInfoXml })[0];
		}

		/// <summary>The device's log goes to the server.</summary>
		[System.Web.Services.Protocols.SoapDocumentMethod(Ns + "/SaveClientErrorLog", RequestNamespace = Ns, ResponseNamespace = Ns)]
		public void SaveClientErrorLog(string deviceId, string logText)
		{
			Invoke("SaveClientErrorLog", new object[] { deviceId, logText });
		}

		#endregion

		#region IDataStorageService members the exchange with the data server does not reach (not written)

		string IDataStorageService.GetUpdateAppBasePath() => throw new NotSupportedException();
		string IDataStorageService.IsUserUpdate(string strPreset, DateTime dtClient) => throw new NotSupportedException();
		void IDataStorageService.NeedUpdateStr(string str1, DateTime lastUpdDate, Action<bool> result) => throw new NotSupportedException();
		object IDataStorageService.GetCollectionSum(string guidCollection, string fieldName) => throw new NotSupportedException();
		Row IDataStorageService.GetCollectionFind(string guid, string fieldName, object value) => throw new NotSupportedException();
		object IDataStorageService.CollectionInvokeRemote(string guidCollection, string methodName, InvokeArgs args) => throw new NotSupportedException();
		int IDataStorageService.GetCollectionIndexOf(string guidCollection, object obj) => throw new NotSupportedException();
		System.Collections.ICollection IDataStorageService.GetCollectionQuery(string guidCollection, DocumentQuery dq) => throw new NotSupportedException();
		System.Collections.IList IDataStorageService.CreateServerHostedCollection() => throw new NotSupportedException();
		PackedProductCollection IDataStorageService.GetProductFindByMarkingAndId(string code, bool onlyBase) => throw new NotSupportedException();
		PackedProductCollection IDataStorageService.GetProductsByPackingBarcode(string barcode) => throw new NotSupportedException();
		ProductCollection IDataStorageService.GetProductsByBarcode(string barcode) => throw new NotSupportedException();
		object IDataStorageService.GetProductsByIdentity(string identity, bool ignoreBaseBarcodes, bool quickSearch, StringCollection inclClassIds, StringCollection exclClassIds) => throw new NotSupportedException();
		Packing IDataStorageService.GetPackingById(string productId, string packingId) => throw new NotSupportedException();
		ProductCollection IDataStorageService.GetProductsByIds(StringCollection productIds, StringCollection packingIds) => throw new NotSupportedException();
		Product IDataStorageService.GetProductByIds(string productId, string packingId) => throw new NotSupportedException();
		Product IDataStorageService.GetProductById(string id) => throw new NotSupportedException();
		Cell IDataStorageService.GetCellByIdentity(string code, string warehouseId) => throw new NotSupportedException();
		Cell IDataStorageService.GetCellById(string code, string warehouseId) => throw new NotSupportedException();
		object IDataStorageService.InvokeRemoteMethod(string remoteMethodName, InvokeArgs args, int timeoutMs, bool needBackObject, CancellationToken cancelToken) => throw new NotSupportedException();
		bool IDataStorageService.IsRemoteEventSubscribed(string eventName) => throw new NotSupportedException();
		object IDataStorageService.InvokeServerMethod(string name) => throw new NotSupportedException();
		bool IDataStorageService.CheckNewConnection(string url, int timeout) => throw new NotSupportedException();
		bool IDataStorageService.CheckServiceConnectionLowLevel(int timeout) => throw new NotSupportedException();
		void IDataStorageService.GetDataServerConnectionStatus() => throw new NotSupportedException();
		void IDataStorageService.AddLicense(string licenseFileName, string licContent) => throw new NotSupportedException();
		string IDataStorageService.CheckLicenseForDevice(string deviceId, string documentTypeName) => throw new NotSupportedException();
		void IDataStorageService.MessagesDelivered(List<string> devIds) => throw new NotSupportedException();
		void IDataStorageService.MessageReaded(Message m) => throw new NotSupportedException();
		string IDataStorageService.SendMessage(Message m) => throw new NotSupportedException();
		string IDataStorageService.GetLabelTemplate(string labelName) => throw new NotSupportedException();
		void IDataStorageService.SetInProcessDocument(Document document) => throw new NotSupportedException();
		StringCollection IDataStorageService.GetDocumentByBarcode(string barcode, string docTypeName, bool zip) => throw new NotSupportedException();
		string[] IDataStorageService.CheckRemovingDocumentsFromTerminal(string[] documentIds) => throw new NotSupportedException();
		StringCollection IDataStorageService.GetDocumentsForProcessing(bool onlyPersonal) => throw new NotSupportedException();
		StringCollection IDataStorageService.GetDocumentForProcessingById(string documentId, string documentTypeName, bool zip) => throw new NotSupportedException();
		List<string> IDataStorageService.DownloadDocumentByDocLink(string url, DocumentDescription newDescr, Action<int> onProgress) => throw new NotSupportedException();
		object IDataStorageService.GetDocumentFromServerByBarcode(string barcode, DocumentType docType, out bool notFound) => throw new NotSupportedException();
		bool IDataStorageService.CanDocumentBeReleased() => throw new NotSupportedException();
		DocumentDescriptionCollection IDataStorageService.GetServerHostedDescriptions(string docTypeName) => throw new NotSupportedException();
		InvokeResult IDataStorageService.ServerHostedAcceptInDocument(InvokeArgs args) => throw new NotSupportedException();
		InvokeResult IDataStorageService.ServerHostedDeleteFromDocument(InvokeArgs args) => throw new NotSupportedException();
		OpenSHDocumentResult IDataStorageService.ServerHostedOpenServerHostedDocument(string documentId) => throw new NotSupportedException();
		void IDataStorageService.ServerHostedCloseServerHostedDocument(string documentId, bool finished) => throw new NotSupportedException();
		FieldValue IDataStorageService.ServerHostedGetFieldValue(ServerObjectType objType, string documentUid, string objUid, string fieldName) => throw new NotSupportedException();
		void IDataStorageService.ServerHostedSetFieldValue(ServerObjectType objectType, string documentUid, string objUid, FieldValue fv) => throw new NotSupportedException();
		void IDataStorageService.ServerHostedLock(string[] uids) => throw new NotSupportedException();
		void IDataStorageService.ServerHostedUnlock(string[] uids) => throw new NotSupportedException();
		Alnotor.Execution.OperationResult IDataStorageService.ServerHostedExecuteOperation(string documentId, string operationName, InvokeArgs args, int timeout, CancellationToken cancelToken) => throw new NotSupportedException();
		FieldValue IDataStorageService.ServerHostedInvokeMethod(ServerObjectType objectType, string documentUid, string objUid, string methodName, InvokeArgs args) => throw new NotSupportedException();
		int IDataStorageService.ServerHostedGetLineIndexFromSelection(string uid, string lineuid) => throw new NotSupportedException();
		object IDataStorageService.ServerHostedSelectLine(string docUid, DocumentQuery q) => throw new NotSupportedException();
		object IDataStorageService.ServerHostedSelectLines(string docUid, DocumentQuery q) => throw new NotSupportedException();
		object IDataStorageService.ServerHostedGetLinesFromSelection(string uid, int index, int count) => throw new NotSupportedException();
		int IDataStorageService.GetTimeZone() => throw new NotSupportedException();
		void IDataStorageService.LoadDocumentProducts(string documentId) => throw new NotSupportedException();
		void IDataStorageService.GetClientDataMini(int waitResponseTimeout) => throw new NotSupportedException();
		void IDataStorageService.GetClientData(InvokeArgs args, int waitResponseTimeout) => throw new NotSupportedException();
		bool IDataStorageService.LoadCellsBook() => throw new NotSupportedException();
		void IDataStorageService.SetDeviceInfo() => throw new NotSupportedException();
		bool IDataStorageService.IsDeviceRegistered(string deviceId) => throw new NotSupportedException();
		System.Drawing.Image IDataStorageService.LoadImageByUrl(string url) => throw new NotSupportedException();
		System.Drawing.Image IDataStorageService.LoadImageByUrl(string url, int timeout) => throw new NotSupportedException();

		#endregion
	}
}
