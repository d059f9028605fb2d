namespace Alnotor.Marcyronia.SUZ.SUZModelV20
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System = global::System;

    /// <summary>
    /// Product information
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.22.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class Product
    {
        /// <summary>
        /// Identifier of product nomenclature which represents unity of product attributes for scanner
        /// </summary>
        [JsonProperty("gtin", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Gtin { get; set; }

        /// <summary>
        /// Name of attribute
        /// </summary>
        [JsonProperty("name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        /// <summary>
        /// Values ​​of all attributes of the product
        /// </summary>
        [JsonProperty("productAttributes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public object ProductAttributes { get; set; }

    }
}
