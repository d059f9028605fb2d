/*
 * Request body naming an earlier GTIN receipt document by participant inn, lk_receipt_id and
 * version.
 */
using Newtonsoft.Json;
using System;

namespace Alnotor.Marcyronia.TrueApiService
{
    public class LK_GTIN_RECEIPT_CANCEL
    {
        [JsonProperty(PropertyName = "inn")]
        public String INN { get; set; }        

        [JsonProperty(PropertyName = "lk_gtin_receipt_id")]
        public String DocumentId { get; set; }

        [JsonProperty(PropertyName = "version")]
        public Int32 Version { get; set; }

        /// <summary>
        /// JsonIgnore keeps the product group out of the serialized body.
        /// </summary>
        [JsonIgnore]
        public String ProductGroup { get; set; }

    }
}
