/*
 * One response error: a numeric code and its text, exposed read-only.
 */
namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
	public class WebKassaRespondError
	{
		private int Code;
		private string Text;

		public int ErrorCode { get { return Code; } }
		public string ErrorDescription { get { return Text; } }
	}
}
