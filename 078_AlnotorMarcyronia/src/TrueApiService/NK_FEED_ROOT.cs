/*
 * Wrapper for a catalog response that holds a list of NK_FEED items under "result" and the API
 * version under "apiversion".
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alnotor.Marcyronia.TrueApiService
{
    public class NK_FEED_ROOT
    {
        /// <summary>
        /// Result starts as an empty list, so a response with no "result" key still gives a list to
        /// loop over.
        /// </summary>
        public NK_FEED_ROOT()
        {
            this.Result = new List<NK_FEED>();
        }

        //http://api.m.honest-sign.ru/api-doc/index.html#/CatalogGood/getCatalogGoodsUsingGET
        [JsonProperty(PropertyName = "result")]
        public List<NK_FEED> Result { get; set; }

        [JsonProperty(PropertyName = "apiversion")]
        public int VersionAPI { get; set; }
    }
}
