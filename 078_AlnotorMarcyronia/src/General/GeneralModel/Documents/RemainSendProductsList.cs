/*
 * Holds one entry of a remains-import product list using snake_case JSON keys. Every value,
 * including the declaration and certificate dates, is a plain string, so no date parsing or format
 * check happens at this level. Whatever text arrives is passed through unchanged.
 */
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.General.GeneralModel.Documents
{
    public class RemainSendProductsList
    {
        [JsonProperty(PropertyName = "ki")] //При обращении к документу импорта остатков в % Гтин
        public string ki { get; set; }

        [JsonProperty(PropertyName = "kitu")] //При обращении к документу импорта остатков в % Серия
        public string kitu { get; set; }

        [JsonProperty(PropertyName = "country")]
        public string Country { get; set; }

        [JsonProperty(PropertyName = "declaration_number")]
        public string DeclarationNumber { get; set; }

        [JsonProperty(PropertyName = "declaration_date")]
        public string DeclarationDate { get; set; }

        [JsonProperty(PropertyName = "certificate_type")]
        public string CertificateType { get; set; }

        [JsonProperty(PropertyName = "certificate_number")]
        public string CertificateNumber { get; set; }

        [JsonProperty(PropertyName = "certificate_date")]
        public string CertificateDate { get; set; }
    }
}
