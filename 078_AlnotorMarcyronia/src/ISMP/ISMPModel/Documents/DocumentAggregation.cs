/*
 * Models an aggregation request for one participant as a tree: each AggregationUnit lists its own
 * codes in Sntins and may nest further AggregationUnit entries under the same JSON name.
 */
namespace Alnotor.Marcyronia.ISMP.ISMPModel.Documents
{
    using Newtonsoft.Json;

    public class DocumentAggregation
    {
        [JsonProperty(PropertyName = "participantId")]
        public string ParticipantId { get; set; }
        [JsonProperty(PropertyName = "aggregationUnits")]
        public AggregationUnit[] AggregationUnits { get; set; }
    }

    public class AggregationUnit
    {
        [JsonProperty(PropertyName = "unitSerialNumber")]
        public string UnitSerialNumber { get; set; }
        [JsonProperty(PropertyName = "aggregationType")]
        public AggregationType AggregationType { get; set; }
        [JsonProperty(PropertyName = "sntins")]
        public string[] Sntins { get; set; }
        /// <summary>
        /// Recursive child units; a null or empty array ends that branch of the tree.
        /// </summary>
        [JsonProperty(PropertyName = "aggregationUnits")]
        public AggregationUnit[] AggregationUnits { get; set; }
    }
}
