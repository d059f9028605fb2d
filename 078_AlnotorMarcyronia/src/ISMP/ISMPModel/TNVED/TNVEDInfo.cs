/*
 * Holds one code and its text description as returned in a TNVED lookup response.
 */
namespace Alnotor.Marcyronia.ISMP.ISMPModel.TNVED
{
    using Newtonsoft.Json;

    public class TNVEDInfo
    {
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }
        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }
    }
}
