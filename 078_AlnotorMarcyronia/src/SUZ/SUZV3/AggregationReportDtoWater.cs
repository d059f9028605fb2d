/*
 * Shapes a water aggregation report for Newtonsoft.Json: a participant id and its aggregation
 * units, both of them required keys.
 */
using System.Collections.Generic;
using Alnotor.Marcyronia.SUZ.SUZV3.Model;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    public class AggregationReportDtoWater : IAggregationReport
    {
        public AggregationReportDtoWater()
        {
            // Starts empty so units can be added at once; a null list would fail the
            // Required.Always check on read or write.
            AggregationUnits = new System.Collections.ObjectModel.Collection<AggregationUnit>();
        }

        [Newtonsoft.Json.JsonProperty("aggregationUnits", Required = Newtonsoft.Json.Required.Always)]
        
        public ICollection<AggregationUnit> AggregationUnits { get; set; }
    
        [Newtonsoft.Json.JsonProperty("participantId", Required = Newtonsoft.Json.Required.Always)]
        
        public string ParticipantId { get; set; }
    }

}
