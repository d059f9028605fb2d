/*
 * Paging and filter parameters for a GS1 product query: limit, offset, page, an optional product
 * group and a GTIN.
 */
namespace Alnotor.Marcyronia.ISMP.ISMPModel.GS1Product
{
    using Json;
    using Newtonsoft.Json;

    public class GS1ProductRequest
    {
        [JsonProperty(PropertyName = "limit")]
        public long Limit { get; set; }
        [JsonProperty(PropertyName = "offset")]
        public long Offset { get; set; }
        [JsonProperty(PropertyName = "page")]
        public long Page { get; set; }
        /// <summary>
        /// Nullable, so the group filter can be left out; when it is set, it is written through
        /// ISMPCustomsCodeEnumIntConvertor.
        /// </summary>
        [JsonProperty(PropertyName = "pg")]
        [JsonConverter(typeof(ISMPCustomsCodeEnumIntConvertor))]
        public ProductGroup? Pg { get; set; }
        [JsonProperty(PropertyName = "gtin")]
        public string Gtin { get; set; }
    }
}
