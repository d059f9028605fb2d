using Alnotor.Marcyronia.SUZ.SUZV3;
namespace Alnotor.Marcyronia.SUZ.SUZModelV20
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System = global::System;
    using System.Collections.Generic;

    /// <summary>
    /// Code order summary info
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.22.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class OrderSummaryInfo
    {
        /// <summary>
        /// Buffer state
        /// </summary>
        [JsonProperty("buffers", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<BufferInfo> Buffers { get; set; }

        /// <summary>
        /// Order creation time
        /// </summary>
        [JsonProperty("createdTimestamp", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedTimestamp { get; set; }

        /// <summary>
        /// System identificator
        /// </summary>
        [JsonProperty("omsId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OmsId { get; set; }

        /// <summary>
        /// Order identificator
        /// </summary>
        [JsonProperty("orderId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OrderId { get; set; }

        /// <summary>
        /// Status of order
        /// </summary>
        [JsonProperty("orderStatus", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public OrderSummaryInfoOrderStatus? OrderStatus { get; set; }

    }
}
