/*
 * A single interface over the client's server side: update checks, remote collections named by a
 * guid string, product, packing and cell lookups, remote method calls, connection and license
 * checks, messages, label printing, document exchange, server-hosted documents, server time, and
 * the loading of books, tables, environment and authorization. Types of the enclosing Warehouse
 * namespace, such as ServerObjectType, resolve here without a using because this namespace is
 * nested in it. Several long calls take a timeout and a CancellationToken, so callers can bound or
 * cancel them.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Alnotor.Infrastructure;

namespace Alnotor.Warehouse.Compact
{
	public interface IDataStorageService
	{
		string UpdateServiceUrl { get; set; }

		bool IsMainUpdate(string strVersionClient);

		string IsUserUpdate(string strPreset, DateTime dtClient);

		/// <summary>
		/// The answer arrives through the result callback; the method itself returns nothing.
		/// </summary>
		void NeedUpdateStr(string str1, DateTime lastUpdDate, Action<bool> result);

		/// <summary>
		/// Busy has a public setter, so callers, and not only the implementation, can change it.
		/// </summary>
		bool Busy { get; set; }

		string GetUpdateAppBasePath();

		string GetServerUrl();

		InvokeResult CheckUpdateStatus(InvokeArgs invokeArgs, int timeout, CancellationToken cancelToken);

		void Abort();

		void ResetDataService();

		void CreateWebService(AppInstanceInfo info, bool relogin);

		/// <summary>
		/// The collection methods name a remote collection by the guid string they take as their
		/// first argument, so the same string must reach each of them.
		/// </summary>
		object GetCollectionSum(string guidCollection, string fieldName);

		Row GetCollectionFind(string guid, string fieldName, object value);

		object CollectionInvokeRemote(string guidCollection, string methodName, InvokeArgs args);

		System.Collections.ArrayList GetCollectionItems(string guidCollection, int nIndex, int nCount);

		int GetCollectionCount(string guidCollection);

		int GetCollectionIndexOf(string guidCollection, object obj);

		System.Collections.ICollection GetCollectionQuery(string guidCollection, DocumentQuery dq);

		System.Collections.IList CreateServerHostedCollection();

		CollectionBase GetCollection(string guidCollection);

		int GetProductsCount();

		CollectionBase FindProductsPacked(string strQuery);

		void RefreshProductsFile();

		string GetProductsVersion();

		IdReplacementCollection SetUserProducts(ProductCollection userProducts);

		PackedProductCollection GetProductFindByMarkingAndId(string code, bool onlyBase);

		PackedProductCollection GetProductsByPackingBarcode(string barcode);

		ProductCollection GetProductsByBarcode(string barcode);

		/// <summary>
		/// Returns object rather than a typed collection. inclClassIds and exclClassIds are two
		/// StringCollections of class ids passed along with the search.
		/// </summary>
		object GetProductsByIdentity(string identity, bool ignoreBaseBarcodes, bool quickSearch, StringCollection inclClassIds, StringCollection exclClassIds);

		Packing GetPackingById(string productId, string packingId);

		ProductCollection GetProductsByIds(StringCollection productIds, StringCollection packingIds);

		Product GetProductByIds(string productId, string packingId);

		Product GetProductById(string id);

		Cell GetCellByIdentity(string code, string warehouseId);

		Cell GetCellById(string code, string warehouseId);

		/// <summary>
		/// Unlike InvokeServerMethod, which takes only a name, this call takes arguments, a
		/// timeout, a flag for the returned object and a CancellationToken.
		/// </summary>
		object InvokeRemoteMethod(string remoteMethodName, InvokeArgs args, int timeoutMs, bool needBackObject, CancellationToken cancelToken);

		bool IsRemoteEventSubscribed(string eventName);

		object InvokeServerMethod(string name);

		/// <summary>
		/// There are three connection checks: one with no timeout, one with a timeout, and
		/// CheckNewConnection, which checks a url given by the caller.
		/// </summary>
		bool CheckConnection();

		bool CheckConnection(int timeout);

		bool CheckNewConnection(string url, int timeout);

		bool CheckServiceConnectionLowLevel(int timeout);

		void GetDataServerConnectionStatus();

		void AddLicense(string licenseFileName, string licContent);

		string CheckLicenseForDevice(string deviceId, string documentTypeName);

		bool GetLicenseFilesForDevice(string[] currentFiles);

		void MessagesDelivered(List<string> devIds);

		void MessageReaded(Message m);

		string SendMessage(Message m);

		string GetLabelTemplate(string labelName);

		PrinterCollection GetPrintersInfo();

		bool PrintLabelWithMapping(string warehouseId, string documentTypeName, string userName, string templateName, string[] keys, object[] values, int labelsCount);

		bool PrintLabel(string printerId, string templateName, string[] keys, object[] values, int count);

		void ReleaseDocuments(StringCollection stringColl);

		void SetInProcessDocument(Document document);

		/// <summary>
		/// GetDocumentByBarcode and GetDocumentForProcessingById both take a zip flag and return a
		/// StringCollection.
		/// </summary>
		StringCollection GetDocumentByBarcode(string barcode, string docTypeName, bool zip);

		string[] CheckRemovingDocumentsFromTerminal(string[] documentIds);

		StringCollection GetDocumentsForProcessing(bool onlyPersonal);

		StringCollection GetDocumentForProcessingById(string documentId, string documentTypeName, bool zip);

		string[] SubmitDocuments(string[] ids);

		List<string> DownloadDocumentByDocLink(string url, DocumentDescription newDescr, Action<int> onProgress);

		List<string> SetDocumentFromTerminal(DocumentDescriptionCollection finishedDocs);

		/// <summary>
		/// Besides its object result, it sets notFound through an out parameter.
		/// </summary>
		object GetDocumentFromServerByBarcode(string barcode, DocumentType docType, out bool notFound);

		StringCollection GetDocumentIdsForProcessing(bool onlyPersonal);

		bool DownloadDocuments(int stateNum, out int count, StringCollection loadedStrs);

		void DownloadTwoDocumentsInZip(string devInfo, int stateNum, out int count, StringCollection loadedStrs, List<string> submittedDocs, List<string> notSubmittedDocFiles, int allCount, int prevCount);

		bool CanDocumentBeReleased();

		DocumentDescriptionCollection GetServerHostedDescriptions(string docTypeName);

		InvokeResult ServerHostedAcceptInDocument(InvokeArgs args);

		InvokeResult ServerHostedDeleteFromDocument(InvokeArgs args);

		/// <summary>
		/// The short name resolves to Alnotor.Warehouse.Compact.OpenSHDocumentResult, not the
		/// identical enum in Alnotor.Warehouse.
		/// </summary>
		OpenSHDocumentResult ServerHostedOpenServerHostedDocument(string documentId);

		void ServerHostedCloseServerHostedDocument(string documentId, bool finished);

		/// <summary>
		/// Field access on a server-hosted document names the object by ServerObjectType, the
		/// document uid and the object uid. Values travel as FieldValue in both directions.
		/// </summary>
		FieldValue ServerHostedGetFieldValue(ServerObjectType objType, string documentUid, string objUid, string fieldName);

		void ServerHostedSetFieldValue(ServerObjectType objectType, string documentUid, string objUid, FieldValue fv);

		void ServerHostedLock(string[] uids);

		void ServerHostedUnlock(string[] uids);

		/// <summary>
		/// Like InvokeRemoteMethod, it takes a timeout and a CancellationToken, and it returns
		/// OperationResult from the Execution namespace, written in full.
		/// </summary>
		Alnotor.Execution.OperationResult ServerHostedExecuteOperation(string documentId, string operationName, InvokeArgs args, int timeout, CancellationToken cancelToken);

		FieldValue ServerHostedInvokeMethod(ServerObjectType objectType, string documentUid, string objUid, string methodName, InvokeArgs args);

		int ServerHostedGetLineIndexFromSelection(string uid, string lineuid);

		object ServerHostedSelectLine(string docUid, DocumentQuery q);

		object ServerHostedSelectLines(string docUid, DocumentQuery q);

		/// <summary>
		/// Lines are read from a selection by its uid, through an index and a count.
		/// </summary>
		object ServerHostedGetLinesFromSelection(string uid, int index, int count);

		int GetTimeZone();

		DateTime GetCurrentDateTime();

		bool LoadLabelTemplates();

		/// <summary>
		/// LoadProducts, LoadTables and DownloadDocuments each take an int stateNum alongside their
		/// other arguments.
		/// </summary>
		bool LoadProducts(bool fullUpdate, int stateNum);

		bool LoadTables(int stateNum, InvokeArgs verInfo);

		void LoadDocumentProducts(string documentId);

		bool LoadEnvironment(bool autoUpdate, int timeout, CancellationToken cancelToken);

		void GetClientDataMini(int waitResponseTimeout);

		void GetClientData(InvokeArgs args, int waitResponseTimeout);

		bool LoadPalletsBook();

		bool LoadCashRegistersBook();

		bool LoadCellsBook();

		void SetDeviceInfo();

		bool IsDeviceRegistered(string deviceId);

		void SaveClientErrorLog(string deviceId, string logText);

		System.Drawing.Image LoadImageByUrl(string url);

		/// <summary>
		/// This overload adds a timeout; both overloads return a System.Drawing.Image.
		/// </summary>
		System.Drawing.Image LoadImageByUrl(string url, int timeout);

		int[] GetDistributedDocumentsCountForTypes(string[] docTypeNames);

		/// <summary>
		/// Takes the same bool, timeout and CancellationToken as LoadEnvironment.
		/// </summary>
		bool LoadAuthorization(bool fAutoUpdate, int timeout, CancellationToken cancelToken);

		/// <summary>
		/// Table reads take a DocumentQuery. SelectTableLines returns a collection, and
		/// SelectTableLine returns one object.
		/// </summary>
		System.Collections.ICollection SelectTableLines(string tableName, DocumentQuery query);

		object SelectTableLine(string tableName, DocumentQuery query);

		object GetTablePropertyValue(string tableName, string propertyName);
	}
}
