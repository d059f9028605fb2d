/*
 * Base of the requests that carry both the session token and the cash box unique number.
 * WebKassaApi sets these two values through the properties, while WebKassaApiChangeOFDTokenRequest
 * passes them to the second constructor.
 */
namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
    public class WebKassaApiCommonRequestBase
    {
        string Token;
        string CashBoxUniqueNumber;

        /// <summary>
        /// Lets callers create the request first and set both values afterwards.
        /// </summary>
        public WebKassaApiCommonRequestBase()
        { }

        public WebKassaApiCommonRequestBase(string token, string cashBoxUniqueNumber)
        {
            Token = token;
            CashBoxUniqueNumber = cashBoxUniqueNumber;
        }

        public string TokenValue
        {
            get { return Token; }
            set { Token = value; }
        }

        public string CashBoxUniqueNumberValue
        {
            get { return CashBoxUniqueNumber; }
            set { CashBoxUniqueNumber = value; }
        }
    }
}
