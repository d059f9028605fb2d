using System;
using Alnotor.Marcyronia.General.GeneralModel;
using Alnotor.Marcyronia.Json;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.CISRequest
{
    /// <summary>
    /// Ответ ИСМП на запрос получения документа по его идентификатору
    /// </summary>
    public class CISOrderStatusRespond    
    {
        /// <summary>
        /// Same identifier as returned in CISOrderRespond.OrderId.
        /// </summary>
        [JsonProperty(PropertyName = "order_id")]
        public string OrderId { get; set; }

        /// <summary>
        /// Non-nullable, so a reply without "order_status" leaves the enum's default value rather
        /// than null.
        /// </summary>
        [JsonProperty(PropertyName = "order_status")]
        public OrderStatus OrderStatus { get; set; }

        /// <summary>
        /// Дата создания в ISMP  UNIX timestamp с точностью до миллисекунды
        /// </summary>
        [JsonProperty(PropertyName = "order_creation_date")]
        [JsonConverter(typeof(ISMPCustomDateTimeUnixTimeConverter))]
        public DateTime? OrderCreationDate { get; set; }

        /// <summary>
        /// Документ создавший ордер
        /// </summary>
        [JsonProperty(PropertyName = "document_information")]
        public CISOrderDocument Document { get; set; }
    }
}
