/*
 * Envelope for a close response: a Header, a DataCloseResponse body and a ResultCloseResponse
 * holding a code and a description. Any of the three may be absent from incoming JSON and then
 * stays null.
 */
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public class RemCloseResponse
    {
        [JsonProperty("data", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DataCloseResponse Data { get; set; }

        [JsonProperty("header", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Header Header { get; set; }

        [JsonProperty("result", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ResultCloseResponse Result { get; set; }
    }
}
