/*
 * Single {"ki": ...} entry in the aggregation and transformation products lists.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Alnotor.Marcyronia.TrueApiService
{
    public class ATK_DOCUMENT_KI
    {
        #region Json
        [JsonProperty("ki")]
        public string KI { get; set; }
        #endregion
    }
}
