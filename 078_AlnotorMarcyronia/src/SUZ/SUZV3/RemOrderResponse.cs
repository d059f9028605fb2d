/*
 * Envelope for an order response: a Header, a DataOrderResponse body and a ResultOrderResponse.
 * Unlike the other results, that result carries only a code. Any part may be absent and then stays
 * null.
 */
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public class RemOrderResponse
    {
        [JsonProperty("data", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DataOrderResponse Data { get; set; }

        [JsonProperty("header", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Header Header { get; set; }

        [JsonProperty("result", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ResultOrderResponse Result { get; set; }
    }
}
