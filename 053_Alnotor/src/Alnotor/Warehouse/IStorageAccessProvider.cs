using System;
using System.Collections.Generic;
using Alnotor.IO;

namespace Alnotor.Warehouse {
	/// <summary>
	/// Provides access to data stored in back-end
	/// </summary>
	public interface IStorageAccessProvider {
		/// <summary>
		/// Provides universal way to upload table data
		/// </summary>
		/// <param name="tableName">Table name provided in UI or WebService protocol. Do not xlate mobile channel type uploadTable.ChannelName. Rather understand like SQL data type in ODBC API</param>
		/// <param name="overwrite">True if overwrite on existing table is enough</param>
		/// <param name="rows">Data rows</param>


		void UploadTableData(string tableName, bool overwrite, RowCollection rows);

		/// <summary>
		/// Gets a warehouse list
		/// </summary>
		/// <returns></returns>
		WarehouseCollection GetWarehouses();
		/// <summary>
		/// Gets a list of currently supported document types
		/// </summary>
		/// <returns></returns>
		DocumentTypeCollection GetDocumentTypes();

		/// <summary>
		/// Gets all table infos
		/// </summary>
		/// <returns></returns>
		DocumentTableInfoCollection GetTableInfos();
		/// <summary>
		/// Upload a document into back-end
		/// </summary>
		/// <param name="document">document object to upload</param>
		void UploadDocument(Document document);

		/// <summary>
		/// Gets an environment from back-end
		/// </summary>
		/// <returns></returns>
		Environment GetEnvironment();


		/// <summary>
		/// This method shouldn't be in published version
		/// Gets all the products
		/// </summary>
		/// <returns></returns>
		/// <remarks>This method shouldn't be in published version. Improve performance instead</remarks>
		ProductCollection GetProducts();
		/// <summary>
		/// This method shouldn't be in published version
		/// </summary>
		/// <returns></returns>
		/// <remarks>This method shouldn't be in published version</remarks>
		PalletCollection GetPallets();

		/// <summary>
		/// Set pallets into datacollection database
		/// </summary>
		/// <param name="pallets"></param>
		/// <remarks>Be positive that quantity is not important at this stage.</remarks>
		void SetPallets(PalletCollection pallets);

		#region Arrays As Interface ===================--------------------------


		/// <summary>
		/// Holds field's sizes, used by some providers
		/// </summary>
		/// <remarks>For example, Special4 connector need this information and not know how to get it from destination db. So, it will get it* by this property from connector</remarks>
		System.Collections.Generic.IDictionary<System.String, System.Int32> FieldSize { get; set; }

		/// <summary>
		/// Provides universal way to upload new rows
		/// </summary>
		/// <param name="values">values for row</param>
		void AddCellToUploadArr(object[] values);

		/// <summary>
		/// Provides universal way to upload new rows
		/// </summary>
		/// <param name="values">values for row</param>
		void AddProductToUploadArr(object[] values);

		/// <summary>
		/// Provides universal way to upload new rows
		/// </summary>
		/// <param name="values">values for row</param>
		void AddRowToUploadTableArr(object[] values);

		/// <summary>
		/// Starts upload for cells
		/// </summary>
		/// <param name="schema">column names</param>
		/// <param name="overwrite">True if overwrite on existed is needed</param>
		/// 
		void BeginUploadCellsArr(string[] schema, bool overwrite);

		/// <summary>
		/// Starts upload for products
		/// </summary>
		/// <param name="schema">column names</param>
		/// <param name="anyway"></param>
		/// <param name="overwriteProducts"></param>
		/// <param name="fullTextSearch"></param>
		/// <param name="allowGenerateIds"></param>
		/// 
		void BeginUploadProductsArr(string[] schema, bool anyway, bool overwriteProducts, bool fullTextSearch, bool allowGenerateIds);

		/// <summary>
		/// Starts upload for table
		/// </summary>
		/// <param name="schema">column names</param>
		/// <param name="tableName">destination table name</param>
		/// <param name="overwrite">True if overwrite on existed is needed</param>
		/// 
		void BeginUploadTableArr(string[] schema, string tableName, bool overwrite);

		/// <summary>
		/// Finishes upload for cells
		/// </summary>
		/// <returns>True if succeeded</returns>
		bool EndUploadCellsArr();

		/// <summary>
		/// Finishes upload for product
		/// </summary>
		/// <returns>True if succeeded</returns>
		bool EndUploadProductsArr();

		/// <summary>
		/// Finishes upload for table
		/// </summary>
		/// <returns>True if succeeded</returns>
		bool EndUploadTableArr();

		/// <summary>
		/// Resets upload for products
		/// </summary>
		/// 
		void ResetUploadProductsArr();


		#endregion Array As Interface === -------------


		/// <summary>
		/// Starts upload for products
		/// </summary>
		/// <param name="anyway"></param>
		/// <param name="overwriteProducts"></param>
		/// <param name="fullTextSearch"></param>
		/// 
		void BeginUploadProducts(bool anyway, bool overwriteProducts, bool fullTextSearch);

		/// <summary>
		/// Initializes product schema
		/// </summary>
		/// <param name="schema"></param>
		/// 
		void InitProductSchema(string[] schema, bool allowGenerateIds);

		/// <summary>
		/// Add new users into current shema
		/// </summary>
		/// <param name="users"></param>
		/// <param name="overwriteAllExisting"></param>
		void SetUsers(UserCollection users, bool overwriteAllExisting);

		#region Events
		/// <summary>
		/// On table uploading started event
		/// </summary>
		event EventHandler<TableExchangeEventArgs> UploadingTableBegining;


		/// <summary>
		/// On table uploading stop
		/// </summary>
		event EventHandler<TableExchangeEventArgs> UploadingTableEnding;


		/// <summary>
		/// On new row added
		/// </summary>
		event EventHandler<TableExchangeEventArgs> UploadingTableRowAdded;

		/// <summary>
		/// Before new row added
		/// </summary>
		event EventHandler<TableExchangeEventArgs> UploadingTableRowAdding;
		#endregion
	}
}
