/*
 * Holds the IAggregationReport payload as a participant id plus its aggregation units.
 * Newtonsoft.Json requires both properties when reading and when writing.
 */
using Alnotor.Marcyronia.SUZ.SUZV3.Model;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    /// <summary>Агрегация</summary>
    /// <remarks>(обувь)</remarks>
    public class AggregationReportDtoShoes : IAggregationReport 
    {
        public AggregationReportDtoShoes()
        {
            // Filled with an empty collection so Add works immediately. A null value here would
            // fail the Required.Always check during serialization.
            AggregationUnits = new System.Collections.ObjectModel.Collection<AggregationUnit>();
        }

        [Newtonsoft.Json.JsonProperty("aggregationUnits", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<AggregationUnit> AggregationUnits { get; set; }

        [Newtonsoft.Json.JsonProperty("participantId", Required = Newtonsoft.Json.Required.Always)]
        public string ParticipantId { get; set; }
    }
}
