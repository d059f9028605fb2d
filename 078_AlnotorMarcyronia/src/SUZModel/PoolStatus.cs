using Newtonsoft.Json;
using System.Timers;
using Alnotor.Marcyronia.SUZModel;

namespace Alnotor.Marcyronia.SUZModel
{
    /// <summary>
    /// Сведения о составе пула и его текущий статус 
    /// </summary>
    public class PoolStatus
    {

        /// <summary>
        /// номер заказа (формируется СУЗ)
        /// </summary>
        [JsonProperty(PropertyName = "orderId")]
        public string OrderId { get; set; }

        /// <summary>
        /// номер строки заказа (формируется СУЗ)
        /// </summary>
        [JsonProperty(PropertyName = "orderLineId")]
        public string OrderLineId { get; set; }

        /// <summary>
        /// код товара GTIN, в составе которого выпускаются коды маркировки
        /// </summary>
        [JsonProperty(PropertyName = "gtin")]
        public string Gtin { get; set; }

        /// <summary>
        /// статус
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public PoolStatusEnum? Status { get; set; }

        /// <summary>
        /// исходный размер пула 
        /// </summary>
        [JsonProperty(PropertyName = "quantity")]
        public long? Quantity { get; set; }

        /// <summary>
        /// остаток неиспользованных кодов в пуле
        /// </summary>
        [JsonProperty(PropertyName = "left")]
        public long? Left { get; set; }

        /// <summary>
        /// описание ошибки для кода REJECTED
        /// </summary>
        [JsonProperty("rejectionReason", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string RejectionReason { get; set; }
    }
}
