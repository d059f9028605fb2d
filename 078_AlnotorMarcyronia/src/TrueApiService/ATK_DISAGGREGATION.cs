/*
 * Disaggregation request body: the participant INN plus a list of {"atk": ...} entries. The list
 * starts empty rather than null, and ProductGroup is kept out of the JSON.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace Alnotor.Marcyronia.TrueApiService
{
    public class ATK_DISAGGREGATION
    {
        public ATK_DISAGGREGATION()
        {
            ProductsList = new List<ATK_DOCUMENT_ATK>();
        }

        #region Json

        [JsonProperty("trade_participant_inn")]
        public string? TradeParticipantInn { get; set; }
        [JsonProperty("products_list")]
        public List<ATK_DOCUMENT_ATK> ProductsList { get; set; }
        #endregion

        [JsonIgnore]
        public string? ProductGroup { get; set; }
    }
}
