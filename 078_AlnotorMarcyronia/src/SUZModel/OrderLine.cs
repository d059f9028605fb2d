/*
 * One line of an order status reply, listed in OrderResponseStatus.OrderLines. Both members are
 * left out of the JSON while null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Timers;
using Alnotor.Marcyronia.SUZModel;

namespace Alnotor.Marcyronia.SUZModel
{
    public class OrderLine
    {

        /// <summary>
        /// номер строки заказа, присваиваемй на стороне СУЗ
        /// </summary>
        [JsonProperty("orderLineId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OrderLineId { get; set; }

        /// <summary>
        /// Nullable, so a missing poolStatus stays null instead of becoming the enum's zero value.
        /// Names are mapped by StringEnumConverter.
        /// </summary>
        [JsonProperty("poolStatus", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public OrderLinePoolStatusEnum? PoolStatus { get; set; }
    }
}
