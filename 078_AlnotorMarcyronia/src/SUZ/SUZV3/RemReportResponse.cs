/*
 * Envelope for a report response: a Header, a DataReportResponse body and a ResultReportResponse
 * holding a code and a description. Any of the three may be absent from incoming JSON and then
 * stays null.
 */
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public class RemReportResponse
    {
        [JsonProperty("data", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DataReportResponse Data { get; set; }

        [JsonProperty("header", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Header Header { get; set; }

        [JsonProperty("result", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ResultReportResponse Result { get; set; }
    }
}
