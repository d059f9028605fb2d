namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public class OrdersSummaries 
    {

        [Newtonsoft.Json.JsonProperty("omsId", Required = Newtonsoft.Json.Required.Always)]
        
        public string OmsId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("orderInfos", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        
        public System.Collections.Generic.ICollection<OrderSummaryInfo> OrderInfos { get; set; }
    }

}
