namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ReportResult 
    {

        [Newtonsoft.Json.JsonProperty("omsId", Required = Newtonsoft.Json.Required.Always)]
        
        public string OmsId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("reportId", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        
        public string ReportId { get; set; }
    }

}
