using System;
using Alnotor.Marcyronia.General.GeneralModel;
using Alnotor.Marcyronia.Json;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.CISRequest
{
    /// <summary>
    /// Summary of one order in a list reply; most fields are nullable because the registry may omit
    /// them.
    /// </summary>
    public class MarkingCodeOrderInfo    
    {
        /// <summary>
        /// Идентификатор заказа
        /// </summary>
        [JsonProperty(PropertyName = "order_id")]
        public string OrderId { get; set; }

        /// <summary>
        /// Дата создания в ISMP  UNIX timestamp с точностью до миллисекунды
        /// </summary>
        [JsonProperty(PropertyName = "order_creation_date")]
        [JsonConverter(typeof(ISMPCustomDateTimeUnixTimeConverter))]
        public DateTime? OrderCreationDate { get; set; }

        /// <summary>
        /// Количество gtin
        /// </summary>
        [JsonProperty(PropertyName = "gtin_total_quantity")]
        public long? GtinTotalQuantity { get; set; }

        /// <summary>
        /// Кол-во кодов
        /// </summary>
        [JsonProperty(PropertyName = "code_total_quantity")]
        public long? CodeTotalQuantity { get; set; }

        /// <summary>
        /// Тип поставки
        /// </summary>
        [JsonProperty(PropertyName = "delivery_type")]
        public DeliveryType? DeliveryType { get; set; }

        /// <summary>
        /// Адрес доставки
        /// </summary>
        [JsonProperty(PropertyName = "delivery_address")]
        public string DeliveryAddress { get; set; }

        /// <summary>
        /// Статус запроса
        /// </summary>
        [JsonProperty(PropertyName = "order_status")]
        public OrderStatus OrderStatus { get; set; }

        /// <summary>
        /// Тип ввода в оборот
        /// </summary>
        [JsonProperty(PropertyName = "production_type")]
        public ProductionType? ProductionType { get; set; }

        /// <summary>
        /// ИНН участника оборота производителя
        /// </summary>
        [JsonProperty(PropertyName = "participant_inn")]
        public string ParticipantInn { get; set; }

        /// <summary>
        /// Наименование участника оборота производителя
        /// </summary>
        [JsonProperty(PropertyName = "participant_name")]
        public string ParticipantName { get; set; }
    }
}
