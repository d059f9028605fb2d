namespace Alnotor.Marcyronia.SUZ.SUZModelV20
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System = global::System;
    using System.Collections.Generic;

    /// <summary>
    /// New codes general information
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.22.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class CodesDto
    {
        /// <summary>
        /// Block identificator
        /// </summary>
        [JsonProperty("blockId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string BlockId { get; set; }

        /// <summary>
        /// Codes from block
        /// </summary>
        [JsonProperty("codes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> Codes { get; set; }

        /// <summary>
        /// System identificator
        /// </summary>
        [JsonProperty("omsId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OmsId { get; set; }

    }
}
