/*
 * Extends the shared aggregation report fields with a required production line id and an optional
 * client order number. Newtonsoft.Json throws if a required key is missing or null, and drops
 * productionOrderId from the output when it is null.
 */
using Alnotor.Marcyronia.SUZ.SUZV3.Model;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    /// <summary>Агрегация.</summary>
    public class AggregationReportDtoOtp : IAggregationReport 
    {
        public AggregationReportDtoOtp()
        {
            // An empty collection lets the report be built unit by unit. If the list is left
            // empty, it still serializes as [] because Required.Always only rejects null.
            AggregationUnits = new System.Collections.ObjectModel.Collection<AggregationUnit>();
        }

        [Newtonsoft.Json.JsonProperty("aggregationUnits", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<AggregationUnit> AggregationUnits { get; set; }

        /// <summary>
        /// Required like productionLineId below, so a report with a null participant id cannot be
        /// serialized.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("participantId", Required = Newtonsoft.Json.Required.Always)]
        public string ParticipantId { get; set; }

        /// <summary>Идентификатор линии производства, зарегистрированный в Честном знаке.</summary>
        [Newtonsoft.Json.JsonProperty("productionLineId", Required = Newtonsoft.Json.Required.Always)]
        public string ProductionLineId { get; set; }

        /// <summary>Номер заказа в системе клиента.</summary>
        [Newtonsoft.Json.JsonProperty("productionOrderId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ProductionOrderId { get; set; }
    }
}
