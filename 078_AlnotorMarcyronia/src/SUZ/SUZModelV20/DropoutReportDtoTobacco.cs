using Alnotor.Marcyronia.SUZ.SUZV3;
namespace Alnotor.Marcyronia.SUZ.SUZModelV20
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System = global::System;
    using System.Collections.Generic;

    /// <summary>
    /// Request dto for withdrawal reporting
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.22.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class DropoutReportDtoTobacco
    {
        public DropoutReportDtoTobacco()
        {
            Sntins = new System.Collections.ObjectModel.Collection<string>();
        }

        /// <summary>
        /// Address where product was applied
        /// </summary>
        [JsonProperty("address", Required = Required.Always)]
        public string Address { get; set; }

        /// <summary>
        /// Dropout reason
        /// </summary>
        [JsonProperty("dropoutReason", Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        public DropoutReportDtoTobaccoDropoutReason DropoutReason { get; set; }

        /// <summary>
        /// Participant identificator
        /// </summary>
        [JsonProperty("participantId", Required = Required.Always)]
        public string ParticipantId { get; set; }

        /// <summary>
        /// Production line identificator
        /// </summary>
        [JsonProperty("productionLineId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ProductionLineId { get; set; }

        /// <summary>
        /// Production order identificator
        /// </summary>
        [JsonProperty("productionOrderId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ProductionOrderId { get; set; }

        /// <summary>
        /// Snt list for reporting
        /// </summary>
        [JsonProperty("sntins", Required = Required.Always)]
        public System.Collections.Generic.ICollection<string> Sntins { get; set; }

        /// <summary>
        /// Source document date
        /// </summary>
        [JsonProperty("sourceDocDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SourceDocDate { get; set; }

        /// <summary>
        /// Source document number
        /// </summary>
        [JsonProperty("sourceDocNum", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SourceDocNum { get; set; }

        /// <summary>
        /// Global code inclusion
        /// </summary>
        [JsonProperty("withChild", Required = Required.Always)]
        public bool WithChild { get; set; }

    }
}
