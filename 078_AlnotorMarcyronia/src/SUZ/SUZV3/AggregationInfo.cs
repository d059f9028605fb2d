/*
 * JSON body that describes one aggregation unit and optional context identifiers, read and written
 * by Json.NET. The constructor fills AggregationUnit, which is the only member marked
 * Required.Always, so a new instance already has it. The identifier strings and ProductsInfo are
 * left out of the JSON while they are null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public class AggregationInfo
    {
        
        public AggregationInfo()
        {
            // Without this default, serializing a new instance would throw, because a
            // Required.Always property may not hold null.
            this.AggregationUnit = new AggregationUnit();
        }
        
        [JsonProperty("aggregationUnit", Required = Required.Always)]
        public AggregationUnit AggregationUnit { get; set; }
    
        [JsonProperty("omsId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OmsId { get; set; }
    
        [JsonProperty("participantId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ParticipantId { get; set; }
    
        [JsonProperty("productionLineId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ProductionLineId { get; set; }
    
        [JsonProperty("productionOrderId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ProductionOrderId { get; set; }
    
        [JsonProperty("productsInfo", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<ProductInfo> ProductsInfo { get; set; }
    
    }

}
