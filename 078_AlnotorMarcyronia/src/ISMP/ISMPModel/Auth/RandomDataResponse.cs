/*
 * Reply body with uuid and data fields, keyed the same as TokenRequest's matching fields.
 */
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.Auth
{
    public class RandomDataResponse
    {
        [JsonProperty(PropertyName = "uuid")]
        public string UUID { get; set; }
        [JsonProperty(PropertyName = "data")]
        public string Data { get; set; }
    }
}
