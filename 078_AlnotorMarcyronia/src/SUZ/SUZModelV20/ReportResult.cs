namespace Alnotor.Marcyronia.SUZ.SUZModelV20
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System = global::System;

    /// <summary>
    /// Report creation summary
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.22.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class ReportResult
    {
        /// <summary>
        /// System identificator
        /// </summary>
        [JsonProperty("omsId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OmsId { get; set; }

        /// <summary>
        /// Report identifier
        /// </summary>
        [JsonProperty("reportId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ReportId { get; set; }

    }
}
