/*
 * Summarizes one operation type: sums per payment type, plus discount, markup, amount taken,
 * change, operation count and VAT.
 */
namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
	public class WebKassaApiOperationTypeSummaryApiModel
	{
		/// <summary>
		/// There is no setter for this array. When it is null, PaymentsByTypesApiModelCount reports
		/// 0.
		/// </summary>
		private WebKassaApiPaymentsByTypesApiModel[] PaymentsByTypesApiModel;
		private decimal Discount;
		private decimal Markup;
		private decimal Taken;
		private decimal Change;
		private int Count;
		private decimal VAT;

		/// <summary>
		/// Has no null or bounds check. Loop from 0 to PaymentsByTypesApiModelCount - 1; a null
		/// array or an out-of-range index throws.
		/// </summary>
		public WebKassaApiPaymentsByTypesApiModel GetPaymentsByTypesApiModel(int index)
		{
			return PaymentsByTypesApiModel[index];
		}

		public int PaymentsByTypesApiModelCount { get { return PaymentsByTypesApiModel == null ? 0 : PaymentsByTypesApiModel.Length; } }

		public decimal DiscountValue { get { return Discount; } set { Discount = value; } }
		public decimal MarkupValue { get { return Markup; } set { Markup = value; } }
		public decimal TakenValue { get { return Taken; } set { Taken = value; } }
		public decimal ChangeValue { get { return Change; } set { Change = value; } }
		public int CountValue { get { return Count; } set { Count = value; } }
		public decimal VATValue { get { return VAT; } set { VAT = value; } }
	}
}
