namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public class OrderResult 
    {

        [Newtonsoft.Json.JsonProperty("expectedCompleteTimestamp", Required = Newtonsoft.Json.Required.Always)]
        
        public long ExpectedCompleteTimestamp { get; set; }
    
        [Newtonsoft.Json.JsonProperty("omsId", Required = Newtonsoft.Json.Required.Always)]
        
        public string OmsId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("orderId", Required = Newtonsoft.Json.Required.Always)]
        
        public string OrderId { get; set; }
    }

}
