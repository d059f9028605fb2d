// A request's "service" block (the callback address), in no part: written from IRequest and the requests, its callers.
using Newtonsoft.Json;

namespace ZalvaVik.AtolOnlineDataCashRegister.Models
{
    public class Service
    {
        [JsonProperty("callback_url", NullValueHandling = NullValueHandling.Ignore)]
        public string CallbackUrl { get; set; }
    }
}
