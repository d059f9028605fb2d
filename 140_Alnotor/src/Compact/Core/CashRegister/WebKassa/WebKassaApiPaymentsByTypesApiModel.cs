/*
 * Pairs a sum with a payment type stored as int, cast to PaymentType without range checks.
 */
namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
	public class WebKassaApiPaymentsByTypesApiModel
	{
		private decimal Sum;
		private int Type;

		public decimal SumValue { get { return Sum; } set { Sum = value; } }
		public PaymentType PaymentTypeValue { get { return (PaymentType)Type; } set { Type = (int)value; } }
	}
}
