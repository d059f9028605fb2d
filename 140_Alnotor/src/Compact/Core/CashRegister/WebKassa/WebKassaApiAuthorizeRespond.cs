/*
 * Reply to Authorize; WebKassaApi stores AuthToken and sends it with later requests.
 */
namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
    public class WebKassaApiAuthorizeRespond
    {
        string Token;

        public string AuthToken
        {
            get { return Token; }
        }
    }
}
