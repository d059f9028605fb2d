using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alnotor.Marcyronia.SUZModel
{
    /// <summary>
    /// Body of SUZService.SendAggregation: the aggregation packs of the V1 report.
    /// </summary>
    public class AggregationReport
    {
        [JsonProperty(PropertyName = "aggregationPacks")]
        public List<ReportAggregationPackV2> AggregationPacks { get; set; }
    }
}
