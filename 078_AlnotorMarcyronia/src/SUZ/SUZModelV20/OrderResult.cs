namespace Alnotor.Marcyronia.SUZ.SUZModelV20
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System = global::System;

    /// <summary>
    /// Order summary
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.22.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class OrderResult
    {
        /// <summary>
        /// Lead time  (date / time when the order will expect value)
        /// </summary>
        [JsonProperty("expectedCompleteTimestamp", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? ExpectedCompleteTimestamp { get; set; }

        /// <summary>
        /// System identifier
        /// </summary>
        [JsonProperty("omsId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OmsId { get; set; }

        /// <summary>
        /// Order ID
        /// </summary>
        [JsonProperty("orderId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OrderId { get; set; }

    }
}
