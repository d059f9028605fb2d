/*
 * Pairs a payment sum with a type stored as long, cast to PaymentType without range checks.
 */
namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
	public class WebKassaApiPaymentType
	{
		private decimal Sum;
		private long PaymentType;

		public decimal SumValue { get { return Sum; } set { Sum = value; } }
		public PaymentType PaymentTypeValue { get { return (PaymentType)PaymentType; } set { PaymentType = (long)value; } }
	}
}
