namespace Alnotor.Marcyronia.SUZ.SUZModelV20
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System = global::System;
    using System.Collections.Generic;

    /// <summary>
    /// Request dto for aggregation reporting
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.22.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class AggregationReportDtoTobacco
    {
        public AggregationReportDtoTobacco()
        {
            AggregationUnits = new System.Collections.ObjectModel.Collection<AggregationUnit>();
        }

        /// <summary>
        /// Provides for units correlation
        /// </summary>
        [JsonProperty("aggregationUnits", Required = Required.Always)]
        public System.Collections.Generic.ICollection<AggregationUnit> AggregationUnits { get; set; }

        /// <summary>
        /// Participant identificator
        /// </summary>
        [JsonProperty("participantId", Required = Required.Always)]
        public string ParticipantId { get; set; }

        /// <summary>
        /// Production line identificator
        /// </summary>
        [JsonProperty("productionLineId", Required = Required.Always)]
        public string ProductionLineId { get; set; }

        /// <summary>
        /// Production order identificator
        /// </summary>
        [JsonProperty("productionOrderId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ProductionOrderId { get; set; }

    }
}
