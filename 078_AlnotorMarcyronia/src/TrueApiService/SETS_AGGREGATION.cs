/*
 * Request body that lists aggregation units for one participant. The product group travels with
 * the object but is kept out of the JSON.
 */
using Alnotor.Marcyronia.TrueApiService;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alnotor.Marcyronia.TrueApiService
{
    public class SETS_AGGREGATION
    {
        public SETS_AGGREGATION()
        {
            this.AggregationUnits = new List<AGGREGATION_UNIT>();
        }

        [JsonProperty(PropertyName = "participantId")]
        public string ParticipantId { get; set; }

        [JsonProperty(PropertyName = "aggregationUnits")]
        public List<AGGREGATION_UNIT> AggregationUnits { get; set; }

        /// <summary>
        /// JsonIgnore keeps this value out of the serialized body, so it is present only in memory.
        /// </summary>
        [JsonIgnore]
        public string ProductGroup { get; set; }
    }
}
