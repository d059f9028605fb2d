using Alnotor.Printing;

namespace Alnotor.Warehouse.Compact
{
	public enum CRReceiptType
	{
		IN_SALE,
		IN_RETURN,
		OUT_SALE,
		OUT_RETURN,
		OUT_EXT
	}

	public enum CRPrintBarcodeMode
	{
		Always,
		None,
		OnlyEAN
	}

	/// <summary>
	/// Тип выплаты/взноса
	/// </summary>
	public enum CRMoneyOperationType
	{
		/// <summary>
		/// Внесение
		/// </summary>
		Pay,

		/// <summary>
		/// Выплата
		/// </summary>
		Get
	}

	/// <summary>
	/// Кодировка штриход в kkt ккт, зависит от типа взвешивания
	/// детальнее описано в  Документации к драйверу ККТ, функция HardCopy
	/// </summary>
	public enum CRBarcodeType
	{

		/// <summary>
		/// штриход-код EAN-2
		/// </summary>
		EAN_2 = 0x00,

		/// <summary>
		/// штриход-код EAN-8
		/// </summary>
		EAN_8 = 0x01,

		/// <summary>
		/// штриход-код EAN-13
		/// </summary>
		EAN_13 = 0x02
	}
	/// <summary>
	/// Тип КНП
	/// </summary>
	public enum CRTypeCorrect
	{
		/// <summary>
		/// Корр. документ оформлен в связи с... (самостоятельно)
		/// </summary>
		BySelf = 0,

		/// <summary>
		/// Корр. документ оформлен в связи с... (предписанием)
		/// </summary>
		ByOrder = 1,
	}

	/// <summary>
	/// Тип коррекции
	/// </summary>
	public enum CRTypeCorrection
	{
		/// <summary>
		/// Текущая коррекция (операция сегодняшнего дня)
		/// </summary>
		CURRENT = 0,

		/// <summary>
		/// Коррекция за прошлые даты
		/// </summary>
		EARLIER = 1
	}

	/// <summary>
	/// The data of one receipt position. The nullable types, excise sum and marking fields may be
	/// left unset.
	/// </summary>
	public class CashRegPositionArgs
	{
		public string Name { get; set; }
		public string Packing { get; set; }
		public string Barcode { get; set; }
		public double Price { get; set; }
		public double Quantity { get; set; }
		public double Sum { get; set; }
		public double Discount { get; set; }
		public byte Section { get; set; }
		public CRTaxRate TaxRate { get; set; }
		public PositionType? PositionType { get; set; }
		public PositionPaymentType? PaymentType { get; set; }
		public string WareCode { get; set; }
		public CRMarkFormat FormateCode { get; set; }
		public decimal? ExciseSum { get; set; }
		public string WareMadeIn { get; set; }
		public string WareDeclarationNumber { get; set; }
		public string FederalIndustryInternetBroadcastingId { get; set; }

		public string DocumentFoundationDate { get; set; }
		public string NumberFoundationDocument { get; set; }
		public string IndustryProps { get; set; }
	}
}
