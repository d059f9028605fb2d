using Alnotor.Marcyronia.SUZ.SUZV3;
namespace Alnotor.Marcyronia.SUZ.SUZModelV20
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System = global::System;
    using System.Collections.Generic;

    /// <summary>
    /// Product code
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.22.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class OrderProduct
    {
        /// <summary>
        /// GTIN code
        /// </summary>
        [JsonProperty("gtin", Required = Required.Always)]
        public string Gtin { get; set; }

        /// <summary>
        /// Included drug flag  (optional – required when ordering including drugs)
        /// </summary>
        [JsonProperty("mrp", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Mrp { get; set; }

        /// <summary>
        /// Products count
        /// </summary>
        [JsonProperty("quantity", Required = Required.Always)]
        public int Quantity { get; set; }

        /// <summary>
        /// Mechanism of codes generation
        /// </summary>
        [JsonProperty("serialNumberType", Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        public OrderProductSerialNumberType SerialNumberType { get; set; }

        /// <summary>
        /// List of code of products
        /// </summary>
        [JsonProperty("serialNumbers", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> SerialNumbers { get; set; }

        /// <summary>
        /// Print type (1-500*375mm, 2-850*700mm, 4-250*20mm, 5-308*20mm, 7-308*30mm, 8-185*16mm)
        /// </summary>
        [JsonProperty("templateId", Required = Required.Always)]
        public int TemplateId { get; set; }

    }
}
