namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public class PoolInfo 
    {

        [Newtonsoft.Json.JsonProperty("isRegistrarReady", Required = Newtonsoft.Json.Required.Always)]
        
        public bool IsRegistrarReady { get; set; }
    
        [Newtonsoft.Json.JsonProperty("lastRegistrarErrorTimestamp", Required = Newtonsoft.Json.Required.Always)]
        
        public long LastRegistrarErrorTimestamp { get; set; }
    
        [Newtonsoft.Json.JsonProperty("leftInRegistrar", Required = Newtonsoft.Json.Required.Always)]
        
        public int LeftInRegistrar { get; set; }
    
        [Newtonsoft.Json.JsonProperty("quantity", Required = Newtonsoft.Json.Required.Always)]
        
        public int Quantity { get; set; }
    
        [Newtonsoft.Json.JsonProperty("registrarErrorCount", Required = Newtonsoft.Json.Required.Always)]
        
        public int RegistrarErrorCount { get; set; }
    
        [Newtonsoft.Json.JsonProperty("registrarId", Required = Newtonsoft.Json.Required.Always)]
        
        public string RegistrarId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("rejectionReason", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        
        public string RejectionReason { get; set; }
    
        [Newtonsoft.Json.JsonProperty("status", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        
        public PoolInfoStatus Status { get; set; }
    }

}
