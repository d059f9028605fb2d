/*
 * Wrapper for a response whose "result" is a single NK_FEED object, along with the API version
 * number.
 */
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.TrueApiService
{
    public class NK_FEED_STATUS_ROOT
    {
        //http://api.m.honest-sign.ru/api-doc/index.html#/CatalogGood/getCatalogGoodByIdUsingGET
        [JsonProperty(PropertyName = "result")]
        public NK_FEED Result { get; set; }

        [JsonProperty(PropertyName = "apiversion")]
        public int VersionAPI { get; set; }
    }
}
