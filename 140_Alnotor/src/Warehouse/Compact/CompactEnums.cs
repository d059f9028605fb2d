/*
 * Enumerations for the compact client: the states of the action application and of the application
 * flow, cash register options, printing, storage and screen settings. Most are plain numbered
 * choices. ConnectorState and ExchangeObjectsFlags are bit sets, some enums give a second name to
 * a number already in use, and PositionPaymentType and PositionType start at 1, so their default
 * of 0 has no name.
 */
using System;
using System.Xml.Serialization;

namespace Alnotor.Warehouse.Compact
{
	public enum ActionsApplicationState
	{
		None = 0,
		Working = 1,
		Interrupted = 2,
		HardInterrupted = 3,
		Finished = 4,
		Disposed = 5
	}

	public enum ApplicationState
	{
		Normal = 0,
		Interrupted = 1,
		InterruptedNoSave = 2,
		LocalFinish = 3,
		Finish = 4,
		Abort = 5,
		[Obsolete("устаревшее, ошибки из документа убрали")]
		Error = 6,
		InternalError = 7,
		ReleaseDocument = 8,
		DocumentFinish = 9,
		BackFinish = 10,
		// the server's operation results (OperationResult.IsSuccess); their numbers are in no part, chosen
		Continue = 11,
		RestartFrame = 12,
		Stop = 13
	}

	public enum CRCorrectionType
	{
		Own = 0,
		Direction = 1
	}

	public enum CRMarkFormat
	{
		None = 0,
		Unknown = 1,
		Ean8 = 2,
		Ean13 = 3,
		Itf14 = 4,
		Gs10 = 5,
		GS1m = 6,
		Short = 7,
		Fur = 8,
		Egais20 = 9,
		Egais30 = 10
	}

	public enum CROperationType
	{
		Sale = 0,
		Purchase = 1,
		RefundSale = 2,
		RefundPurchase = 3,
		CorrectionSale = 4,
		CorrectionPurchase = 5,
		PrintTemplate = 6,
		PrintSlip = 7,
		PrintOFDStatus = 8
	}

	/// <summary>
	/// Backed by long, and each value equals the number in its name. By value, Twelve (12) falls
	/// between Ten and Eighteen even though it is declared last. No is -1, apart from Zero's 0.
	/// </summary>
	public enum CRTaxRate : long
	{
		No = -1,
		Zero = 0,
		Ten = 10,
		Eighteen = 18,
		Twenty = 20,
		TenHundreedTen = 110,
		EighteenHundreedEighteen = 118,
		TwentyHundreedTwenty = 120,
		Twelve = 12
	}

	public enum CameraType
	{
		Imager = 0,
		Camera = 1
	}

	public enum CombineType
	{
		And = 0,
		Or = 1
	}

	/// <summary>
	/// Powers of two under Flags, so states combine; for example, Initialized | Enabled = 10. No
	/// member is 0, so default(ConnectorState) has no name.
	/// </summary>
	[Flags]
	[XmlType(Namespace = "http://alnotor.example/EasyWarehouse")]
	public enum ConnectorState
	{
		NotInitialized = 1,
		Initialized = 2,
		Disabled = 4,
		Enabled = 8
	}

	/// <summary>
	/// CurrentItems shares 1 with Current, so a switch may list only one of them, and Enum.ToString
	/// on 1 may return either name.
	/// </summary>
	public enum DocumentLines
	{
		Declared = 0,
		Current = 1,
		Buffer = 2,
		CurrentAndDeclared = 3,
		// 050's name of the current lines
		CurrentItems = Current
	}

	public enum ExchangeMessageState
	{
		Information = 0,
		OK = 1,
		Canceled = 2,
		Error = 3,
		Process = 4
	}

	/// <summary>
	/// All is int.MaxValue, which sets every bit except the sign bit, so (All &amp; Books) == Books
	/// holds for every member here.
	/// </summary>
	[Flags]
	public enum ExchangeObjectsFlags
	{
		None = 0,
		Documents = 1,
		Books = 2,
		Other = 4,
		All = int.MaxValue
	}

	public enum FieldEditType
	{
		DocumentField = 0,
		DocumentColumn = 1,
		Session = 2
	}

	public enum KeyToActionViewType
	{
		None = 0,
		InMenu = 1,
		ButtonInHeader = 2,
		FloatingActionButton = 3,
		Search = 4
	}

	[XmlType(Namespace = "http://alnotor.example/EasyWarehouse")]
	public enum NeedExchangeState
	{
		No = 0,
		NeedCalculationDistributedDocuments = 1,
		NeedExchange = 2
	}

	/// <summary>
	/// Has the same names and numbers as Alnotor.Warehouse.OpenSHDocumentResult. Code in this
	/// namespace, such as IDataStorageService, resolves the short name to this enum.
	/// </summary>
	[XmlType(Namespace = "http://alnotor.example/EasyWarehouse")]
	public enum OpenSHDocumentResult
	{
		Success = 0,
		DemoMode = 1,
		DocumentNotFound = 2,
		NotServerHosted = 3,
		AlreadyFinished = 4,
		UnknownError = 5
	}

	public enum PositionPaymentType
	{
		FullPrepayment = 1,
		Prepayment = 2,
		Advance = 3,
		Payment = 4,
		PartialPayment = 5,
		ProductOnCredit = 6,
		CreditPayment = 7
	}

	public enum PositionType : long
	{
		Goods = 1,
		ExciseGoods = 2,
		Job = 3,
		Service = 4,
		GamblingRate = 5,
		GamblingWinnings = 6,
		LotteryRate = 7,
		LotteryWinnigs = 8,
		ResultIntelligence = 9,
		Payment = 10,
		AgencyFee = 11,
		CompositePosition = 12,
		AnotherType = 13
	}

	public enum PrintSlipType
	{
		DoNotPrint = 0,
		PrintBeforeRegister = 1,
		PrintAfterRegister = 2
	}

	/// <summary>
	/// All (3) is PrintersBinding (1) | Bluetooth (2). WiFi (4) is not among its bits, and the enum
	/// has no Flags attribute.
	/// </summary>
	public enum PrintersSource
	{
		None = 0,
		PrintersBinding = 1,
		Bluetooth = 2,
		All = 3,
		WiFi = 4
	}

	public enum StorageType
	{
		FirstStorage = 0,
		SecondStorage = 1,
		SSCC = 2
	}

	public enum SymbolSizeType
	{
		Normal = 0,
		UpperCase = 1,
		LowerCase = 2
	}

	/// <summary>
	/// False and True reuse 0 and 1, the numbers of No and YesForListBox. A test against True
	/// therefore matches 1 only, not YesForListBoxAndAction (2).
	/// </summary>
	public enum UseOnlyDocumentProducts
	{
		No = 0,
		YesForListBox = 1,
		YesForListBoxAndAction = 2,
		False = 0,
		True = 1
	}

	public enum VideoState
	{
		None = 0,
		Playing = 1,
		Paused = 2,
		Stopped = 3,
		Error = 4
	}

	public enum VideoStretching
	{
		Fit = 0,
		Stretch = 1
	}
}
