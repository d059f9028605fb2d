using Alnotor.Marcyronia.SUZ.SUZV3;
namespace Alnotor.Marcyronia.SUZ.SUZModelV20
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System = global::System;
    using System.Collections.Generic;

    /// <summary>
    /// DTO for displaying buffer state
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.22.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class BufferInfo
    {
        /// <summary>
        /// Count of codes available for printing/usage
        /// </summary>
        [JsonProperty("availableCodes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? AvailableCodes { get; set; }

        /// <summary>
        /// State of buffer
        /// </summary>
        [JsonProperty("bufferStatus", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public BufferInfoBufferStatus? BufferStatus { get; set; }

        /// <summary>
        /// GTIN of product
        /// </summary>
        [JsonProperty("gtin", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Gtin { get; set; }

        /// <summary>
        /// Count of codes left in the buffer
        /// </summary>
        [JsonProperty("leftInBuffer", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? LeftInBuffer { get; set; }

        /// <summary>
        /// System identificator
        /// </summary>
        [JsonProperty("omsId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OmsId { get; set; }

        /// <summary>
        /// Production order identificator
        /// </summary>
        [JsonProperty("orderId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OrderId { get; set; }

        /// <summary>
        /// Information about pools related to the buffer
        /// </summary>
        [JsonProperty("poolInfos", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<PoolInfo> PoolInfos { get; set; }

        /// <summary>
        /// Shows should buffer be filled with new pool
        /// </summary>
        [JsonProperty("poolsExhausted", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? PoolsExhausted { get; set; }

        /// <summary>
        /// Total count of codes downloaded from Markiruem in the buffer
        /// </summary>
        [JsonProperty("totalCodes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? TotalCodes { get; set; }

        /// <summary>
        /// Count of codes ussed/locked for any purposes
        /// </summary>
        [JsonProperty("unavailableCodes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? UnavailableCodes { get; set; }
    }
}
