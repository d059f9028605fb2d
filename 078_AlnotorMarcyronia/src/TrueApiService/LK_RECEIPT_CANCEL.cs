/*
 * Request body naming an earlier receipt document by participant inn and lk_receipt_id; JsonIgnore
 * keeps ProductGroup out of the JSON.
 */
using Newtonsoft.Json;
using System;

namespace Alnotor.Marcyronia.TrueApiService
{
    public class LK_RECEIPT_CANCEL
    {
        [JsonProperty(PropertyName = "inn")]
        public String INN { get; set; }

        [JsonProperty(PropertyName = "lk_receipt_id")]
        public String DocumentId { get; set; }

        [JsonIgnore]
        public String ProductGroup { get; set; }
    }
}
