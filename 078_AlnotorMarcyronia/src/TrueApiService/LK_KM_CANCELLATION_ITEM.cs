/*
 * One km_list element holding a uit or uitu code and a per-item cancellation reason.
 */
using Newtonsoft.Json;
using System;

namespace Alnotor.Marcyronia.TrueApiService
{
    public class LK_KM_CANCELLATION_ITEM
    {
        /// <summary>
        /// Each property is left out of the JSON when null, so an item can send only uit or only
        /// uitu.
        /// </summary>
        [JsonProperty(PropertyName = "uit", NullValueHandling = NullValueHandling.Ignore)]
        public String UIT { get; set; }
        
        [JsonProperty(PropertyName = "uitu", NullValueHandling = NullValueHandling.Ignore)]
        public String UITU { get; set; }

        [JsonProperty(PropertyName = "cancellation_reason", NullValueHandling = NullValueHandling.Ignore)]
        public String CancellationReason { get; set; }

    }
}
