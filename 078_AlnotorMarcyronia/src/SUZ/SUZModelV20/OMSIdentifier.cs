namespace Alnotor.Marcyronia.SUZ.SUZModelV20
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System = global::System;

    /// <summary>
    /// Id of system to pool creation
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.22.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class OMSIdentifier
    {
        /// <summary>
        /// Identifier of remote system
        /// </summary>
        [JsonProperty("omsId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OmsId { get; set; }

    }
}
