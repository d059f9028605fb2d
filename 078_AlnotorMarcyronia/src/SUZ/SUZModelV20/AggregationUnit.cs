using Alnotor.Marcyronia.SUZ.SUZV3;
namespace Alnotor.Marcyronia.SUZ.SUZModelV20
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System = global::System;
    using System.Collections.Generic;

    /// <summary>
    /// Info about packaging units
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.22.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class AggregationUnit
    {
        public AggregationUnit()
        {
            Sntins = new System.Collections.ObjectModel.Collection<string>();
        }

        /// <summary>
        /// Count of aggregated items
        /// </summary>
        [JsonProperty("aggregatedItemsCount", Required = Required.Always)]
        public int AggregatedItemsCount { get; set; }

        /// <summary>
        /// Aggregation type
        /// </summary>
        [JsonProperty("aggregationType", Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        public AggregationUnitAggregationType AggregationType { get; set; }

        /// <summary>
        /// Capacity of aggregation unit
        /// </summary>
        [JsonProperty("aggregationUnitCapacity", Required = Required.Always)]
        public int AggregationUnitCapacity { get; set; }

        /// <summary>
        /// Aggregation unit sntins
        /// </summary>
        [JsonProperty("sntins", Required = Required.Always)]
        public System.Collections.Generic.ICollection<string> Sntins { get; set; }

        /// <summary>
        /// Serial number of aggregation unit
        /// </summary>
        [JsonProperty("unitSerialNumber", Required = Required.Always)]
        public string UnitSerialNumber { get; set; }

    }
}
