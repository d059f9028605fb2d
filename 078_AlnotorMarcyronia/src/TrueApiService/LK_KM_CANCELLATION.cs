using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Alnotor.Marcyronia.TrueApiService
{
    /// <summary>
    /// Write-off of marking codes, with the same JSON shape as LK_APPLIED_KM_CANCELLATION.
    /// </summary>
    public class LK_KM_CANCELLATION
    {
        public LK_KM_CANCELLATION()
        {
            // Starts empty, so "km_list" serializes as [] until codes are added.
            Products = new List<LK_KM_CANCELLATION_ITEM>();
        }

        /// <summary>
        /// ИНН участника (импортера для импорта/экспорта, производителя для СГП)
        /// </summary>
        [JsonProperty(PropertyName = "trade_participant_inn")]
        public String TradeParticipantINN { get; set; }

        /// <summary>
        /// Дата документа основания списания (2020-02-24)
        /// </summary>
        [JsonProperty(PropertyName = "cancellation_doc_date")]
        public String CancellationDocDate { get; set; }
        /// <summary>
        /// Номер документа основания списания
        /// </summary>
        [JsonProperty(PropertyName = "cancellation_doc_number")]
        public String CancellationDocNumber { get; set; }

        /// <summary>
        /// Пр.причина списания(только для массового списания в ru – поле null)
        /// </summary>
        [JsonProperty(PropertyName = "cancellation_reason", NullValueHandling = NullValueHandling.Ignore)]
        public String CancellationReason { get; set; }

        /// <summary>
        /// Список кодов маркировки для списания
        /// </summary>
        [JsonProperty(PropertyName = "km_list")]
        public List<LK_KM_CANCELLATION_ITEM> Products { get; set; }

        /// <summary>
        /// Not serialized. The caller uses it for routing.
        /// </summary>
        [JsonIgnore]
        public String ProductGroup { get; set; }
    }
}
