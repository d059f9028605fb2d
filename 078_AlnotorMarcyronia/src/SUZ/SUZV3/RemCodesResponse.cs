/*
 * Envelope for a codes response: a Header, a DataCodesResponse body and a ResultCodesRespone
 * holding a code and a description. Each part stays null when absent.
 */
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public class RemCodesResponse
    {
        [JsonProperty("data", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DataCodesResponse Data { get; set; }

        [JsonProperty("header", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Header Header { get; set; }

        [JsonProperty("result", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ResultCodesRespone Result { get; set; }
    }
}
