/*
 * Reply to a report submission, carrying only the id given to the report.
 */
using Newtonsoft.Json;
using Alnotor.Marcyronia.SUZModel;

namespace Alnotor.Marcyronia.SUZModelV2
{
    public class ReportResponse
    {
        [JsonProperty(PropertyName = "reportId")]
        public string ReportId { get; set; }
    }
}
