namespace Alnotor.Marcyronia.SUZ.SUZModelV20
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System = global::System;
    using System.Collections.Generic;

    /// <summary>
    /// Order creation
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.22.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class OrderDtoTobacco
    {
        public OrderDtoTobacco()
        {
            Products = new System.Collections.ObjectModel.Collection<OrderProduct>();
        }

        /// <summary>
        /// Expected start date in timestamp format
        /// </summary>
        [JsonProperty("expectedStartDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ExpectedStartDate { get; set; }

        /// <summary>
        /// The factory actual address
        /// </summary>
        [JsonProperty("factoryAddress", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string FactoryAddress { get; set; }

        /// <summary>
        /// The factory country origin
        /// </summary>
        [JsonProperty("factoryCountry", Required = Required.Always)]
        public string FactoryCountry { get; set; }

        /// <summary>
        /// The factory id
        /// </summary>
        [JsonProperty("factoryId", Required = Required.Always)]
        public string FactoryId { get; set; }

        /// <summary>
        /// The production factory name
        /// </summary>
        [JsonProperty("factoryName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string FactoryName { get; set; }

        /// <summary>
        /// Purchase number
        /// </summary>
        [JsonProperty("poNumber", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string PoNumber { get; set; }

        /// <summary>
        /// Product code of product
        /// </summary>
        [JsonProperty("productCode", Required = Required.Always)]
        public string ProductCode { get; set; }

        /// <summary>
        /// Values ​​of all attributes of the product
        /// </summary>
        [JsonProperty("productDescription", Required = Required.Always)]
        public string ProductDescription { get; set; }

        /// <summary>
        /// The production line id
        /// </summary>
        [JsonProperty("productionLineId", Required = Required.Always)]
        public string ProductionLineId { get; set; }

        /// <summary>
        ///  Product code
        /// </summary>
        [JsonProperty("products", Required = Required.Always)]
        public System.Collections.Generic.ICollection<OrderProduct> Products { get; set; }

    }
}
