namespace Alnotor.Marcyronia.SUZ.SUZModelV20
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System = global::System;
    using System.Collections.Generic;

    /// <summary>
    /// Products response DTO
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.22.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class ProductsDto
    {
        /// <summary>
        /// Id of remote MDLP system
        /// </summary>
        [JsonProperty("omsId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OmsId { get; set; }

        /// <summary>
        /// Information about product
        /// </summary>
        [JsonProperty("products", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Product> Products { get; set; }

    }
}
