/*
 * Lookup request for codes that start with a prefix, with limit and offset for paging through the
 * results.
 */
namespace Alnotor.Marcyronia.ISMP.ISMPModel.TNVED
{
    using Newtonsoft.Json;

    public class TNVEDRequest
    {
        [JsonProperty(PropertyName = "prefix")]
        public string Prefix { get; set; }
        [JsonProperty(PropertyName = "limit")]
        public long Limit { get; set; }
        [JsonProperty(PropertyName = "offset")]
        public long Offset { get; set; }
    }
}
