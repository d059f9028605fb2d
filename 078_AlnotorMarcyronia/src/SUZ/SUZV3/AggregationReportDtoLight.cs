/*
 * Holds an aggregation report for IAggregationReport, made of a participant id and its aggregation
 * units; Newtonsoft.Json treats both keys as required.
 */
using Alnotor.Marcyronia.SUZ.SUZV3.Model;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    public class AggregationReportDtoLight : Model.IAggregationReport 
    {
        public AggregationReportDtoLight()
        {
            // Starts empty so callers can Add units at once. Setting it to null breaks
            // serialization, since Required.Always rejects null.
            AggregationUnits = new System.Collections.ObjectModel.Collection<AggregationUnit>();
        }

        [Newtonsoft.Json.JsonProperty("aggregationUnits", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<AggregationUnit> AggregationUnits { get; set; }
        
        [Newtonsoft.Json.JsonProperty("participantId", Required = Newtonsoft.Json.Required.Always)]
        public string ParticipantId { get; set; }
    }
}
