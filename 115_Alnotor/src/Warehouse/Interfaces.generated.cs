using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Xml.Serialization;
using Alnotor.Common;
using Alnotor.Infrastructure;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Com;
using Alnotor.Warehouse.Com.Lazy;
using Alnotor.Warehouse.Plugins;
using Alnotor.Warehouse.SQLite;
namespace Alnotor.Warehouse
{
	/// <summary>
	/// COM interface bound by vtable slot through IUnknown, so the GUID, method order and
	/// signatures must stay fixed, or existing COM callers land on the wrong method.
	/// </summary>
	[Guid("ab634004-f13d-11d0-a459-004095e1daea")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IAsyncEvent
	{
		void SetEventBufferDepth(int lDepth);

		/// <summary>
		/// The depth comes back through the ref argument, not a return value, to match the slot's
		/// COM signature.
		/// </summary>
		void GetEventBufferDepth(ref int plDepth);

		void ExternalEvent(string bstrSource, string bstrMessage, string bstrData);

		void CleanBuffer();
	}
}
namespace Alnotor.Warehouse
{
	public interface ICashRegister
	{
		string Id { get; }
	}
}
namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	public interface ICellExchanger
	{
		CellCollection GetCells(string strWarehouseId);

		void BeginUploadCells(string warehouseId, bool overwrite);

		void UploadCells(CellCollection rows);

		void RemoveCellsByIds(StringCollection Ids);

		void RemoveCellsByBarcodes(StringCollection barcodes);

		void EndUploadCells();

		void ResetUploadCells();

		IDataPageRetriever GetCellsDataPageRetriever(string warehouseId, string whereQuery);
	}
}
namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	public interface ICellExchangerFileCoreSupport
	{
		void UploadTemplateCells(CellCollection cells, string warehouseStorageId, bool overwrite);
	}
}
namespace Alnotor.Warehouse
{

}
namespace Alnotor.Warehouse
{
	/// <summary>
	/// Retrievers are IDisposable, so whoever obtains one from an exchanger disposes it after the
	/// last page is read.
	/// </summary>
	[ComVisible(false)]
	public interface IDataPageRetriever : IDisposable
	{
		/// <summary>
		/// Returns one page of rows as an object array. GetCount gives the total the pages are
		/// taken from.
		/// </summary>
		object[] SupplyPageOfData(int lowerPageBoundary, int rowsPerPage);

		int GetCount();
	}
}
namespace Alnotor.Warehouse
{
}
namespace Alnotor.Warehouse
{
}
namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	public interface IExpandable
	{
		FieldValueCollection Fields { get; }

		PropertyInfo GetProperty(string propertyName, FieldInfoCollection declaredFields);

		PropertyInfo[] GetProperties(FieldInfoCollection declaredFields);

		object GetField(string fieldName);

		void SetField(string fieldName, object value);
	}
}
namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	public interface IExtEditable
	{
		string Comment { get; set; }
	}
}
namespace Alnotor.Warehouse
{
	/// <summary>
	/// Same binding rule as IAsyncEvent: keep the GUID, method order and signatures unchanged.
	/// </summary>
	[Guid("AB634001-F13D-11d0-A459-004095E1DAEA")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IInitDone
	{
		void Init([MarshalAs(UnmanagedType.IDispatch)] object pConnection);

		void Done();

		/// <summary>
		/// Marshaled as a SAFEARRAY of VARIANT passed by reference, so the callee may replace the
		/// whole array, not only fill it.
		/// </summary>
		void GetInfo([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref object[] pInfo);
	}
}
namespace Alnotor.Warehouse
{
	/// <summary>
	/// XmlInclude registers QueryItem with XmlSerializer, so members typed through this interface
	/// can carry QueryItem instances.
	/// </summary>
	[ComVisible(true)]
	[XmlInclude(typeof(QueryItem))]
	public interface IQueryElement
	{
		bool IsGroup { get; }

		bool IsValueItem { get; }
	}
}
namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	public interface ISQLiteDataPageRetriever : IDataPageRetriever, IDisposable
	{
		List<SQLiteField> GetFields();

		/// <summary>
		/// rowIndex is passed by reference so the call can report where the matching row sits.
		/// </summary>
		List<SQLiteFieldValue> FindRowByFieldValue(string fieldName, object fieldValue, ref int rowIndex);
	}
}
namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	public interface ISafeExchanger
	{
		bool IgnoreFileErrors { get; set; }
	}
}
namespace Alnotor.Warehouse
{
	/// <summary>
	/// Same binding rule as IAsyncEvent: keep the GUID, method order and signatures unchanged.
	/// </summary>
	[Guid("ab634005-f13d-11d0-a459-004095e1daea")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IStatusLine
	{
		void SetStatusLine(string bstrStatusLine);

		void ResetStatusLine();
	}
}
namespace Alnotor.Warehouse
{
	public interface IStorageAccessProvider
	{
		void UploadTableData(string tableName, bool overwrite, RowCollection rows);

		WarehouseCollection GetWarehouses();

		DocumentTypeCollection GetDocumentTypes();

		DocumentTableInfoCollection GetTableInfos();

		void UploadDocument(Document document);

		Environment GetEnvironment();

		ProductCollection GetProducts();

		PalletCollection GetPallets();

		void SetPallets(PalletCollection pallets);

		IDictionary<string, int> FieldSize { get; set; }

		void AddCellToUploadArr(object[] values);

		void AddProductToUploadArr(object[] values);
		void AddRowToUploadTableArr(object[] values);

		void BeginUploadCellsArr(string[] schema, bool overwrite);

		void BeginUploadProductsArr(string[] schema, bool anyway, bool overwriteProducts, bool fullTextSearch, bool allowGenerateIds);

		void BeginUploadTableArr(string[] schema, string tableName, bool overwrite);

		bool EndUploadCellsArr();

		bool EndUploadProductsArr();

		bool EndUploadTableArr();

		void ResetUploadProductsArr();

		void BeginUploadProducts(bool anyway, bool overwriteProducts, bool fullTextSearch);

		void InitProductSchema(string[] schema, bool allowGenerateIds);

		void SetUsers(UserCollection users, bool overwriteAllExisting);

		event EventHandler<TableExchangeEventArgs> UploadingTableBegining;
		event EventHandler<TableExchangeEventArgs> UploadingTableEnding;
		event EventHandler<TableExchangeEventArgs> UploadingTableRowAdded;
		event EventHandler<TableExchangeEventArgs> UploadingTableRowAdding;
	}
}
namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	public interface ITableExchangeFileCoreSupport
	{
		string GetTableFileName(DocumentTableInfo tableInfo);

		void EndUpdateFile(DocumentTable table, DocumentTableInfo tableInfo);

		DocumentTable GetObject(DocumentTableInfo tableInfo);

		void SaveObject(DocumentTable table, DocumentTableInfo tableInfo);
	}
}
namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	public interface ITableExchanger
	{
		void BeginUploadTable(string tableName, bool overwrite);

		void UploadTableRows(string tableName, RowCollection rows);

		void EndUploadTable(string tableName);

		void ResetUpload(string tableName);

		DocumentTableInfo GetDocumentTableInfo(string tableName);

		IDataPageRetriever GetTableDataPageRetriever(string tableName);

		void ApplyChangesToTable(string tableName, RowCollection added, RowCollection changed, string[] removedUids);

		IDataPageRetriever FindTableRows(string tableName, string fieldName, object value);

		IDataPageRetriever SelectTableRows(string tableName, DocumentQuery documentQuery);

		Row FindTableRow(string tableName, string fieldName, object value);

		void ClearTable(string tableName);

		void SetTables(DocumentTableCollection tables, bool completeReplace);

		DocumentTable GetTable(string strTableName);

		string GetVersion(string tableName);
	}
}
namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	public interface ITerminal : IDisposable
	{
		void Connect();

		bool Connected { get; }

		void Disconnect();

		bool DeviceFileExists(string filePath);

		bool DeviceDirectoryExists(string dirPath);

		/// <summary>
		/// Both copy methods take the local name first and the remote name second, whichever way
		/// the file moves.
		/// </summary>
		void CopyFileToDevice(string localFileName, string remoteFileName, bool overwrite);

		void CopyFileFromDevice(string localFileName, string remoteFileName, bool overwrite);

		void DeleteDeviceFile(string filePath);

		void DeleteDeviceDirectory(string path, bool recursive);

		void CreateDeviceDirectory(string path);

		string[] EnumFiles(string path, string pattern);

		string[] EnumDirectories(string path, string pattern);

		long GetDeviceFileSize(string path);

		DateTime GetLastWriteTime(string strFile);

		string GetDeviceId();

		string CombinePath(string path1, string path2);
	}
}
namespace Alnotor.Warehouse
{
	/// <summary>
	/// Inherit is listed first, so an unset field (value 0) means inherit, not false.
	/// </summary>
	public enum InheritableBool
	{
		Inherit,
		True,
		False
	}
}
namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	public enum KeyToActionViewType
	{
		None,
		InMenu,
		ButtonInHeader,
		FloatingActionButton,
		Search
	}
}
namespace Alnotor.Warehouse
{
	public enum LengthUnits
	{
		Pixels,
		Percents
	}
}
namespace Alnotor.Warehouse
{
	/// <summary>
	/// No is value 0, so the default of this enum means no lock.
	/// </summary>
	public enum LockType
	{
		No,
		Operation,
		AllOperations
	}
}
namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	public enum NeedExchangeForDocumentType
	{
		No,
		Yes,
		OnlyForServer
	}
}
namespace Alnotor.Warehouse
{
	public delegate void OnRetriveList(IList list);
}
namespace Alnotor.Warehouse
{
	public delegate void OnServerListNotFound(NotFoundArgs args);
}
namespace Alnotor.Warehouse
{
	/// <summary>
	/// Editor and converter are named by string, so the design assembly is loaded only when a
	/// designer asks for them, and this assembly needs no reference to it.
	/// </summary>
	[Editor("Alnotor.Warehouse.Design.PinpadOperationTypeEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
	[TypeConverter("Alnotor.Warehouse.Design.PinpadOperationTypeConverter, Alnotor.ZalvaVik.Design")]
	public enum PinpadOperationType
	{
		/// <summary>
		/// Покупка
		/// </summary>
		Purchase,

		/// <summary>
		/// Отмена оплаты
		/// </summary>
		PaymentReversal,

		/// <summary>
		/// Сверка итогов
		/// </summary>
		Reconciliation
	}
}
namespace Alnotor.Warehouse
{
	/// <summary>
	/// Values start at 1 (FullPrepayment = 1 through CreditPayment = 7), so
	/// default(PositionPaymentType) is 0, which is not a defined member. It shares the
	/// CROperationType editor and converter with PositionType.
	/// </summary>
	[Editor("Alnotor.Warehouse.Design.CROperationTypeEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
	[TypeConverter("Alnotor.Warehouse.Design.CROperationTypeConverter, Alnotor.ZalvaVik.Design")]
	public enum PositionPaymentType
	{
		/// <summary>
		/// Полная предварительная оплата до момента передачи предмета расчета
		/// </summary>
		FullPrepayment = 1,

		/// <summary>
		/// Частичная предварительная оплата до момента передачи предмета расчета
		/// </summary>
		Prepayment,

		/// <summary>
		/// Аванс 
		/// </summary>
		Advance,

		/// <summary>
		/// Полная оплата в момент передачи предмета расчета
		/// </summary>
		Payment,

		/// <summary>
		/// Частичная оплата предмета расчета в момент его передачи с последующей оплатой в кредит 
		/// </summary>
		PartialPayment,

		/// <summary>
		/// Передача предмета расчета без его оплаты в момент его передачи с последующей оплатой в кредит 
		/// </summary>
		ProductOnCredit,

		/// <summary>
		/// Оплата предмета расчета после его передачи с оплатой в кредит
		/// </summary>
		CreditPayment
	}
}
namespace Alnotor.Warehouse
{
	/// <summary>
	/// Backed by long and numbered from 1 (Goods = 1 through AnotherType = 13), so 0 is not a
	/// defined member.
	/// </summary>
	[Editor("Alnotor.Warehouse.Design.CROperationTypeEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
	[TypeConverter("Alnotor.Warehouse.Design.CROperationTypeConverter, Alnotor.ZalvaVik.Design")]
	public enum PositionType : long
	{
		/// <summary>
		/// Товар
		/// </summary>
		Goods = 1,

		/// <summary>
		/// Подакцизный товар
		/// </summary>
		ExciseGoods,

		/// <summary>
		/// Работа
		/// </summary>
		Job,

		/// <summary>
		/// Услуга
		/// </summary>
		Service,

		/// <summary>
		/// Ставка азартной игры
		/// </summary>
		GamblingRate,

		/// <summary>
		/// Выигрыш азартной игры
		/// </summary>
		GamblingWinnings,

		/// <summary>
		/// Лотерейный билет
		/// </summary>
		LotteryRate,

		/// <summary>
		/// Выигрыш лотереи
		/// </summary>
		LotteryWinnigs,

		/// <summary>
		/// Предоставление РИД
		/// </summary>
		ResultIntelligence,

		/// <summary>
		/// Платеж
		/// </summary>
		Payment,

		/// <summary>
		/// Агентское вознаграждение
		/// </summary>
		AgencyFee,

		/// <summary>
		/// Составной предмет расчета 
		/// </summary>
		CompositePosition,

		/// <summary>
		/// Иной тип предмета расчета
		/// </summary>
		AnotherType
	}
}
namespace Alnotor.Warehouse
{
	/// <summary>
	/// Values are explicit, so reordering members does not change what is stored or passed.
	/// </summary>
	public enum PrintSlipType
	{
		DoNotPrint = 0,
		PrintBeforeRegister = 1,
		PrintAfterRegister = 2,
	}
	/// <summary>
	/// All is 3, which equals PrintersBinding | Bluetooth (1 | 2). WiFi is 4, so a bitwise test
	/// against All does not include WiFi.
	/// </summary>
	public enum PrintersSource
	{
		PrintersBinding = 1,
		Bluetooth = 2,
		All = 3,
		WiFi = 4
	}
}
namespace Alnotor.Warehouse
{
	/// <summary>
	/// None is -1 and Or is 0, so default(QueryItemGroupType) is Or, not None.
	/// </summary>
	public enum QueryItemGroupType
	{
		Or,
		And,
		Not,
		None = -1
	}
}
namespace Alnotor.Warehouse
{
	public enum RfidReadMode
	{
		StartProcUpdStop,
		StartProcStopUpd,
		StartStopProcUpd,
	}
}
namespace Alnotor.Warehouse
{
	public enum RfidTriggerMode
	{
		OnStartOffStop,
		OnOffStartOnOffStop
	}
}
namespace Alnotor.Warehouse
{
	public enum StorageType
	{
		/// <summary>
		/// Первый код (EAN13)
		/// </summary>
		FirstStorage = 0,

		/// <summary>
		/// Второй код (DataMatrix)
		/// </summary>
		SecondStorage,

		/// <summary>
		/// Код, тип которого не поддерживается програмой ZalvaVik. 
		/// Опрделен только SSCC-код Gs1-128.
		/// </summary>
		SSCC
	}
}
namespace Alnotor.Warehouse
{
	public enum StringConvertionType
	{
		None,
		ToLower,
		ToUpper
	}
}
namespace Alnotor.Warehouse
{
	public enum SymbolSizeType
	{
		Normal,
		UpperCase,
		LowerCase
	}
}
namespace Alnotor.Warehouse
{
	/// <summary>
	/// A struct lays out its fields in declared order, so reordering them changes the native
	/// layout. The name is marshaled as a pointer to a wide-character string.
	/// </summary>
	internal struct TerminateProcessParams
	{
		public uint dwProcessHandle;

		[MarshalAs(UnmanagedType.LPWStr)]
		public string wszProcessName;
	}
}
namespace Alnotor.Warehouse
{
	/// <summary>
	/// False = 0 aliases No and True = 1 aliases YesForListBox. YesForListBoxAndAction is 2. With
	/// shared values, Enum.ToString may return either name, so compare by value, not by name.
	/// </summary>
	public enum UseOnlyDocumentProducts
	{
		No,
		YesForListBox,
		YesForListBoxAndAction,
		False = 0,
		True = 1
	}
}
namespace Alnotor.Warehouse
{
	public enum VideoStretching
	{
		Fit,
		Stretch
	}
}
namespace Alnotor.Warehouse.Com.Lazy
{
	[ComVisible(false)]
	public interface ILazyCollection
	{
		void LoadAll();
	}
}
