/*
 * Holds an IAggregationReport body with a required participant id and a required collection of
 * aggregation units, mapped by Newtonsoft.Json attributes.
 */
using Alnotor.Marcyronia.SUZ.SUZV3.Model;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    /// <summary>Агрегация</summary>
    /// <remarks>(парфюмерия)</remarks>
    public class AggregationReportDtoPerfum : IAggregationReport 
    {
        public AggregationReportDtoPerfum()
        {
            // Created empty so units can be appended directly. A later null assignment would make
            // serialization throw, because the key is Required.Always.
            AggregationUnits = new System.Collections.ObjectModel.Collection<AggregationUnit>();
        }

        [Newtonsoft.Json.JsonProperty("aggregationUnits", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<AggregationUnit> AggregationUnits { get; set; }

        [Newtonsoft.Json.JsonProperty("participantId", Required = Newtonsoft.Json.Required.Always)]
        public string ParticipantId { get; set; }
    }
}
