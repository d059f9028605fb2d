/*
 * Request for CashBox/ChangeToken. It holds the base token, the cash box number and the new
 * numeric OFD token, and all three are fixed at construction.
 */
using CodeBetter.Json;

namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
    [SerializeIncludingBase]
    public class WebKassaApiChangeOFDTokenRequest
        : WebKassaApiCommonRequestBase
    {
        long OFDToken;

        public WebKassaApiChangeOFDTokenRequest(string token, string cashBoxUniqueNumber, long ofdToken)
            : base(token, cashBoxUniqueNumber)
        {
            OFDToken = ofdToken;
        }
    }
}
