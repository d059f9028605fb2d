using Alnotor.Marcyronia.SUZ.SUZV3;
namespace Alnotor.Marcyronia.SUZ.SUZModelV20
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System = global::System;

    /// <summary>
    /// Information pool summary status
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.22.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class PoolInfo
    {
        /// <summary>
        /// Shows that we can download codes from registrar
        /// </summary>
        [JsonProperty("isRegistrarReady", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsRegistrarReady { get; set; }

        /// <summary>
        /// Last registrar error timestamp
        /// </summary>
        [JsonProperty("lastRegistrarErrorTimestamp", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? LastRegistrarErrorTimestamp { get; set; }

        /// <summary>
        /// Count of codes left in the pool
        /// </summary>
        [JsonProperty("leftInRegistrar", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? LeftInRegistrar { get; set; }

        /// <summary>
        /// Count of codes related to the pool
        /// </summary>
        [JsonProperty("quantity", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Quantity { get; set; }

        /// <summary>
        /// Registrar errors count
        /// </summary>
        [JsonProperty("registrarErrorCount", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? RegistrarErrorCount { get; set; }

        /// <summary>
        /// Registrar identificator
        /// </summary>
        [JsonProperty("registrarId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string RegistrarId { get; set; }

        /// <summary>
        /// Rejection reason
        /// </summary>
        [JsonProperty("rejectionReason", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string RejectionReason { get; set; }

        /// <summary>
        /// Pool status
        /// </summary>
        [JsonProperty("status", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public PoolInfoStatus? Status { get; set; }

    }
}
