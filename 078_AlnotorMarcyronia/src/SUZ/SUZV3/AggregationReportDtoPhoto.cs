/*
 * Holds the aggregation report sent as JSON through IAggregationReport. It has two keys,
 * participantId and aggregationUnits, and both must be present and non-null.
 */
using Alnotor.Marcyronia.SUZ.SUZV3.Model;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    /// <summary>Агрегация</summary>
    /// <remarks>(фотографии)</remarks>
    public class AggregationReportDtoPhoto : IAggregationReport
    {
        public AggregationReportDtoPhoto()
        {
            // Starts as an empty collection. With no units added, it is still serialized as an
            // empty array, and only a null value violates Required.Always.
            AggregationUnits = new System.Collections.ObjectModel.Collection<AggregationUnit>();
        }

        [Newtonsoft.Json.JsonProperty("aggregationUnits", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<AggregationUnit> AggregationUnits { get; set; }

        [Newtonsoft.Json.JsonProperty("participantId", Required = Newtonsoft.Json.Required.Always)]
        public string ParticipantId { get; set; }
    }
}
