/*
 * Groups four decimal totals: sales, purchases, sale returns and purchase returns. Because they
 * are non-nullable, any total that is not set reads as 0.
 */
namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
	public class WebKassaApiNonNullableType
	{
		private decimal Sell;
		private decimal Buy;
		private decimal ReturnSell;
		private decimal ReturnBuy;

		public decimal SellValue { get { return Sell; } set { Sell = value; } }
		public decimal BuyValue { get { return Buy; } set { Buy = value; } }
		public decimal ReturnSellValue { get { return ReturnSell; } set { ReturnSell = value; } }
		public decimal ReturnBuyValue { get { return ReturnBuy; } set { ReturnBuy = value; } }
	}
}
