/*
 * Carries a report for an order. It holds participant and order identifiers, the aggregation
 * packs, and code lists split into printed, verified and rejected. No collection is initialised,
 * so each one is null unless it is set or present in the JSON, and a null one is omitted on
 * output. OrderId here is a string, unlike the nullable long in RemOrder.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public class ReportDto
    {
        [JsonProperty("aggregationPacks", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<AggregationPack> AggregationPacks { get; set; }

        [JsonProperty("inn", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Inn { get; set; }

        [JsonProperty("orderId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OrderId { get; set; }

        [JsonProperty("participantName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ParticipantName { get; set; }

        [JsonProperty("printedSntins", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<string> PrintedSntins { get; set; }

        [JsonProperty("productionOrderId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ProductionOrderId { get; set; }

        /// <summary>
        /// Unlike the printed and verified string lists, each rejected entry also carries its
        /// rejection type.
        /// </summary>
        [JsonProperty("rejectedSntins", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<RejectedSntin> RejectedSntins { get; set; }

        [JsonProperty("verifiedSntins", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<string> VerifiedSntins { get; set; }
    }
}
