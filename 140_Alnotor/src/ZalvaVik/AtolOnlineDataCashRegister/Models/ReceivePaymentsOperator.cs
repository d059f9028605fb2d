// The payment agent's receiving operator, in no part: written from PayingAgent, its caller.
using Newtonsoft.Json;

namespace ZalvaVik.AtolOnlineDataCashRegister.Models
{
    public class ReceivePaymentsOperator
    {
        [JsonProperty("phones", NullValueHandling = NullValueHandling.Ignore)]
        public string[] Phones { get; private set; }
    }
}
