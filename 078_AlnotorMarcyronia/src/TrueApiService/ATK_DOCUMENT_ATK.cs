/*
 * Single {"atk": ...} entry in the disaggregation products list.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Alnotor.Marcyronia.TrueApiService
{
    public class ATK_DOCUMENT_ATK
    {
        #region Json
        [JsonProperty("atk")]
        public string ATK { get; set; }
        #endregion
    }
}
