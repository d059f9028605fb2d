/*
 * Aggregation request body: the participant INN plus a list of {"ki": ...} entries. The
 * constructor makes the list start empty rather than null, and ProductGroup is kept out of the
 * JSON.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace Alnotor.Marcyronia.TrueApiService
{
    public class ATK_AGGREGATION
    {
        public ATK_AGGREGATION()
        {
            ProductsList = new List<ATK_DOCUMENT_KI>();
        }

        #region Json

        [JsonProperty("trade_participant_inn")]
        public string? TradeParticipantInn { get; set; }
        [JsonProperty("products_list")]
        public List<ATK_DOCUMENT_KI> ProductsList { get; set; }
        #endregion

        [JsonIgnore]
        public string? ProductGroup { get; set; }
    }
}
