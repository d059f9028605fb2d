// The exchange interfaces of 115 (device/folder/server exchangers), moved here from Interfaces.generated.cs:
// they belong with 115's exchange code, which the model (Alnotor.Warehouse.Com) compiles with them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using Alnotor.Common;
using Alnotor.Warehouse.SQLite;
using Alnotor.Infrastructure;
using Alnotor.Connectivity;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	public interface ICommonExchanger
	{
		AppInstanceMode Mode { get; }

		/// <summary>
		/// Load data to memori in compact terminals.
		/// </summary>
		void PreloadProducts();

		void BeginUploadProducts(bool anyway, bool overwriteExisting, bool generateFullTextSearch);

		void UploadProducts(ProductCollection products);

		void EndUploadProducts();

		void RemoveProduct(string strProductId);

		void RemoveProducts(ProductCollection products);

		void ClearProducts();

		ProductsBook GetProducts();

		ProductCollection GetProducts(int nIndex, int nCount);

		Product GetProductByIndex(int index);

		int GetProductsCount();

		string GetProductsVersion();

		Product GetProductById(string id, string docId);

		int GetProductIndexById(string productId);

		IList FindProductsByName(string name);

		IList FindProductsByMarking(string marking);

		IList FindProductsByBarcode(string barcode);

		ProductCollection FindProductsAnyPropContainsWord(string word);

		ProductCollection FindProductsByProp(string propName, object value);

		void SetDocuments(DocumentCollection documents);

		DocumentCollection GetDocuments(StringCollection idList, string docType, bool checkForFinish);

		DocumentCollection FindDocuments(DocumentCollection list, DocumentQuery query);

		DocumentCollection FindDocumentsByAnyPropContainsWord(DocumentCollection list, string word);

		DocumentCollection FindDocumentsByProp(DocumentCollection list, string propName, object value);

		void RemoveDocument(string documentId);

		void SetInProcessDocument(Document document);

		void SetDocumentType(DocumentType docType, string strDocTypeName);

		void SetProductSchema(ProductSchema productSchema);

		void SetOperation(Operation operation, string strOperationName);

		void SetWarehouses(WarehouseCollection warehouses);

		ConnectorState GetConnectorState(string strConnectorId);

		Environment GetEnvironment();

		void SetEnvironment(Environment environment);

		EnvironmentUpdateInfo GetEnvironmentUpdateInfo();

		ProductCollection GetUserAddedProducts(bool filterReplaced);

		void UpdateUserAddedProducts(StringCollection barcodes);

		Authorization GetAuthorization();

		void SetAuthorization(Authorization authorization);

		PalletsBook GetPallets();

		void SetPallets(PalletsBook palletsBook);

		PrintersBook GetPrintersBook();

		void SetPrintersBook(PrintersBook book);

		CashRegistersBook GetCashRegistersBook();

		void SetCashRegistersBook(CashRegistersBook book);

		StringCollection GetAvailableLabelNames();

		LabelTemplate GetLabelTemplate(string name);

		void SetLabelTemplates(LabelTemplateCollection templates, bool isFoolCollection);

		void SetTablesInfo(DocumentTableInfoCollection infos);

		ServerEvents GetServerEventsBook();

		void SetServerEventsBook(ServerEvents book);

		ServerTasks GetServerTasksBook();

		void SetServerTasksBook(ServerTasks book);

		StringCollection GetClientLogNames();

		string GetServerErrorsLog();

		GlobalVars GetGlobalVars();

		void SetGlobalVars(GlobalVars globalVars);

		DeviceInfoCollection GetDevices();

		void UploadBase();

		void UploadLicenses();

		void UploadProducts();

		bool CheckConnection();
	}

	/// <summary>
	/// ComVisible(false) keeps this out of the exported type library, while the GUID and IUnknown
	/// layout still fix its slot order for interop.
	/// </summary>
	[ComVisible(false)]
	[Guid("3127CA40-446E-11CE-8135-00AA004BB851")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IErrorLog
	{
		void AddError(string pszPropName, ref ExcepInfo pExepInfo);
	}

	[ComVisible(false)]
	public interface IExchangeFactory
	{
		AppInstanceMode Mode { get; }

		ICommonExchanger CreateCommonExchanger();

		ITableExchanger CreateTableExchanger();

		ICellExchanger CreateCellExchanger();
	}
}
