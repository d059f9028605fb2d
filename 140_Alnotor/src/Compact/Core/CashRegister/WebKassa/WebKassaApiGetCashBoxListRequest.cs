/*
 * Request for the cash box list, which carries only the session token and no cash box number.
 */
namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
    public class WebKassaApiGetCashBoxListRequest
    {
        string Token;

        public string TokenValue
        {
            get { return Token; }
            set { Token = value; }
        }
    }
}
