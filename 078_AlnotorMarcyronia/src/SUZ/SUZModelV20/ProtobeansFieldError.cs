namespace Alnotor.Marcyronia.SUZ.SUZModelV20
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.22.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class ProtobeansFieldError
    {
        [JsonProperty("fieldError", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string FieldError { get; set; }

        [JsonProperty("fieldName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string FieldName { get; set; }

    }
}
