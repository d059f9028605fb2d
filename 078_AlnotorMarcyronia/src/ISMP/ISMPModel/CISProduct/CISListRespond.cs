/*
 * A page of marking-code results returned for a list query, along with an obsolete total count.
 */
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.CISProduct
{
    public class CISListRespond
    {
        [JsonProperty(PropertyName = "results")]
        public CISRespond[] Results { get; set; }
        [JsonProperty(PropertyName = "total")]
        [System.Obsolete("v17.0")]
        public long TotalCount { get; set; }
    }
}
