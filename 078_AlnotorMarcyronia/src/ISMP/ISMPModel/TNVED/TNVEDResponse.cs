/*
 * Holds one page of TNVEDInfo records together with the total number of matches.
 */
namespace Alnotor.Marcyronia.ISMP.ISMPModel.TNVED
{
    using Newtonsoft.Json;

    public class TNVEDResponse
    {
        [JsonProperty(PropertyName = "records")]
        public TNVEDInfo[] Records { get; set; }
        [JsonProperty(PropertyName = "total")]
        public long Total { get; set; }
    }
}
