/*
 * Envelope for a delete response: a Header, a DataDeleteResponse body and a ResultDeleteResponse
 * holding a code and a description. Any of the three may be absent from incoming JSON and then
 * stays null.
 */
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public class RemDeleteResponse
    {
        [JsonProperty("data", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DataDeleteResponse Data { get; set; }

        [JsonProperty("header", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Header Header { get; set; }

        [JsonProperty("result", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ResultDeleteResponse Result { get; set; }
    }
}
