/*
 * Holds the aggregation report for IAggregationReport as a JSON body. Newtonsoft.Json requires
 * both keys, participantId and aggregationUnits, when reading and writing.
 */
using Alnotor.Marcyronia.SUZ.SUZV3.Model;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    /// <summary>Агрегация</summary>
    /// <remarks>(молочная продукция)</remarks>
    public class AggregationReportDtoMilk : IAggregationReport 
    {
        public AggregationReportDtoMilk()
        {
            // Initialised to an empty collection, so a fresh report serializes with
            // "aggregationUnits": [] rather than failing the Required.Always null check.
            AggregationUnits = new System.Collections.ObjectModel.Collection<AggregationUnit>();
        }

        [Newtonsoft.Json.JsonProperty("aggregationUnits", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<AggregationUnit> AggregationUnits { get; set; }

        [Newtonsoft.Json.JsonProperty("participantId", Required = Newtonsoft.Json.Required.Always)]
        public string ParticipantId { get; set; }
    }
}
