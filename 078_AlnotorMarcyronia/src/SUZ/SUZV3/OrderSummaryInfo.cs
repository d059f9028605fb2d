namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public class OrderSummaryInfo 
    {

        [Newtonsoft.Json.JsonProperty("buffers", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        
        public System.Collections.Generic.ICollection<BufferInfo> Buffers { get; set; }
    
        [Newtonsoft.Json.JsonProperty("createdTimestamp", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        
        public long? CreatedTimestamp { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public System.DateTime? OrderCreationDate
        {
            get
            {
                if (CreatedTimestamp == null)
                    return null;

                var ret = new System.DateTime(1970, 01, 01, 0, 0, 0, 0, System.DateTimeKind.Utc);
                ret = ret.AddMilliseconds(CreatedTimestamp.Value).ToLocalTime();
                return ret;
            }
        }
    
        [Newtonsoft.Json.JsonProperty("declineReason", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        
        public string DeclineReason { get; set; }
    
        [Newtonsoft.Json.JsonProperty("orderId", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        
        public string OrderId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("orderStatus", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        
        public OrderSummaryInfoOrderStatus? OrderStatus { get; set; }
    }

}
