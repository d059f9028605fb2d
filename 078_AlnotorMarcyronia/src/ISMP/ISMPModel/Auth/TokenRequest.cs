/*
 * Request body with uuid, data and inn fields; the first two share RandomDataResponse's JSON keys.
 */
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.Auth
{
    public class TokenRequest
    {
        [JsonProperty(PropertyName = "uuid")]
        public string UUID { get; set; }
        [JsonProperty(PropertyName = "data")]
        public string Data { get; set; }
        [JsonProperty(PropertyName = "inn")]
        public string INN { get; set; }
    }
}
