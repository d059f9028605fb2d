namespace Alnotor.Marcyronia.SUZ.SUZModelV20
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System = global::System;

    /// <summary>
    /// Token information
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.22.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class TokenDto
    {
        /// <summary>
        /// System identificator
        /// </summary>
        [JsonProperty("omsId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OmsId { get; set; }

        /// <summary>
        /// Token value
        /// </summary>
        [JsonProperty("token", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Token { get; set; }

    }
}
