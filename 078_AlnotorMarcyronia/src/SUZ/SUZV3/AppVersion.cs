namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using Newtonsoft.Json;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AppVersion {
        
        [JsonProperty("apiVersion", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ApiVersion { get; set; }
    
        [JsonProperty("omsVersion", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OmsVersion { get; set; }
    
    }

}
