/*
 * Envelope for a status response: a Header, a DataStatusResponse body and a ResultStatusResponse
 * holding a code and a description. Any of the three may be absent from incoming JSON and then
 * stays null.
 */
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public class RemStatusResponse
    {
        [JsonProperty("data", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DataStatusResponse Data { get; set; }

        [JsonProperty("header", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Header Header { get; set; }

        [JsonProperty("result", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ResultStatusResponse Result { get; set; }
    }
}
