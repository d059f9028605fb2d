/*
 * Maps a certificate's type, number, date and well number to snake_case JSON keys. The date is
 * kept as a string, so no parsing or formatting happens here.
 */
using System;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.TrueApiService
{
    public class CertificateDocumentData
    {
        [JsonProperty("certificate_type")]
        public string Type { get; set; }

        [JsonProperty("certificate_number")]
        public string Number { get; set; }
        [JsonProperty("certificate_date")]
        public string Date { get; set; }

        [JsonProperty("well_number")]
        public string WellNumber { get; set; }
    }
}
