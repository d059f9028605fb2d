using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Alnotor.Marcyronia.TrueApiService
{
    /// <summary>
    /// Write-off request for codes already applied to goods. Same shape as LK_KM_CANCELLATION but a
    /// separate type.
    /// </summary>
    public class LK_APPLIED_KM_CANCELLATION
    {
        public LK_APPLIED_KM_CANCELLATION()
        {
            // The list starts empty, so an unfilled request sends "km_list": [] rather than null.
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
        /// Not sent in the body. It travels with the object so the caller can choose the product
        /// group for the request.
        /// </summary>
        [JsonIgnore]
        public String ProductGroup { get; set; }
    }
}
