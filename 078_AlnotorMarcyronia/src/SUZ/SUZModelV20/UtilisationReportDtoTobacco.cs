using Alnotor.Marcyronia.SUZ.SUZV3;
namespace Alnotor.Marcyronia.SUZ.SUZModelV20
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System = global::System;
    using System.Collections.Generic;

    /// <summary>
    /// Request dto for utilization reporting
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.22.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class UtilisationReportDtoTobacco
    {
        public UtilisationReportDtoTobacco()
        {
            Sntins = new System.Collections.ObjectModel.Collection<string>();
        }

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

        /// <summary>
        /// Snt list for reporting
        /// </summary>
        [JsonProperty("sntins", Required = Required.Always)]
        public System.Collections.Generic.ICollection<string> Sntins { get; set; }

        /// <summary>
        /// Usage type
        /// </summary>
        [JsonProperty("usageType", Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        public UtilisationReportDtoTobaccoUsageType UsageType { get; set; }

    }
}
