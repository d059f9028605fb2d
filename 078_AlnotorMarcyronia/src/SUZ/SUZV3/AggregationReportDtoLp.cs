/*
 * Carries an IAggregationReport body for Newtonsoft.Json: a required participant id plus a
 * required list of aggregation units.
 */
using Alnotor.Marcyronia.SUZ.SUZV3.Model;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    public class AggregationReportDtoLp : Model.IAggregationReport
    {
        public AggregationReportDtoLp()
        {
            // An empty list passes the Required.Always check and is written as an empty array.
            // Only a null value throws during serialization.
            AggregationUnits = new System.Collections.ObjectModel.Collection<AggregationUnit>();
        }

        [Newtonsoft.Json.JsonProperty("aggregationUnits", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<AggregationUnit> AggregationUnits { get; set; }
        
        [Newtonsoft.Json.JsonProperty("participantId", Required = Newtonsoft.Json.Required.Always)]
        public string ParticipantId { get; set; }
    }
}
