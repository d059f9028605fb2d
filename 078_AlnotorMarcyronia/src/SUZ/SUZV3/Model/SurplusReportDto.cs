using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alnotor.Marcyronia.SUZ.SUZV3.Model
{
    /// <summary>
    /// Dto для списания осатков
    /// </summary>
    public class SurplusReportDto
    {
        /// <summary>
        /// Конструктор для списания остатков
        /// </summary>
        public SurplusReportDto()
        {
            // Codes has no null handling, so it starts as an empty list to be written as []
            // instead of null.
            Codes = new List<string>();
        }
        /// <summary>
        /// Тип УПД
        /// </summary>
        [JsonProperty("documentType", NullValueHandling = NullValueHandling.Ignore)]
        public string DocumentType { get; set; }
        /// <summary>
        /// Версия УПД
        /// </summary>
        [JsonProperty("documentVersion", NullValueHandling = NullValueHandling.Ignore)]
        public string DocumentVersion { get; set; }
        /// <summary>
        /// Дата УПД
        /// </summary>
        [JsonProperty("documentDate", NullValueHandling = NullValueHandling.Ignore)]
        public string DocumentDate { get; set; }
        /// <summary>
        /// ИНН участника
        /// </summary>
        [JsonProperty("participantInn", NullValueHandling = NullValueHandling.Ignore)]
        public string ParticipantInn { get; set; }
        /// <summary>
        /// КПП участника
        /// </summary>
        [JsonProperty("participantKpp", NullValueHandling = NullValueHandling.Ignore)]
        public string ParticipantKpp { get; set; }
        /// <summary>
        /// Идентификатор ФИАС участника
        /// </summary>
        [JsonProperty("participantFias", NullValueHandling = NullValueHandling.Ignore)]
        public string ParticipantFias { get; set; }
        /// <summary>
        /// Свое имя первичного документа
        /// </summary>
        [JsonProperty("primaryDocumentCustomName", NullValueHandling = NullValueHandling.Ignore)]
        public string PrimaryDocumentCustomName { get; set; }
        /// <summary>
        /// Дата первичного документо
        /// </summary>
        [JsonProperty("primaryDocumentDate", NullValueHandling = NullValueHandling.Ignore)]
        public string PrimaryDocumentDate { get; set; }
        /// <summary>
        /// Номер первичного документа
        /// </summary>
        [JsonProperty("primaryDocumentNumber", NullValueHandling = NullValueHandling.Ignore)]
        public string PrimaryDocumentNumber { get; set; }
        /// <summary>
        /// Коды для списания остатков
        /// </summary>
        [JsonProperty("codes")]
        public List<string> Codes { get; set; }
        /// <summary>
        /// Товарная группа
        /// </summary>
        [JsonIgnore]
        public string ProductGroup { get; set; }
    }
}
