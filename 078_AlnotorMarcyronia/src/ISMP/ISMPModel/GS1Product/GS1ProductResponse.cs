/*
 * Holds one page of GS1 product results together with the total count and an error code string
 * from the response.
 */
namespace Alnotor.Marcyronia.ISMP.ISMPModel.GS1Product
{
    using Newtonsoft.Json;

    public class GS1ProductResponse
    {
        [JsonProperty(PropertyName = "errorCode")]
        public string ErrorCode { get; set; }
        [JsonProperty(PropertyName = "results")]
        public GS1Product[] Products { get; set; }
        [JsonProperty(PropertyName = "total")]
        public long Total { get; set; }
    }
}
