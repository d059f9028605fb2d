/*
 * Status reply for an order: its id, the overall status as text, and a list of OrderLine entries.
 */
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using Alnotor.Marcyronia.SUZModel;

namespace Alnotor.Marcyronia.SUZModel
{
    public class OrderResponseStatus
    {
        [JsonProperty(PropertyName = "orderId")]
        public string OrderId { get; set; }
        
        /// <summary>
        /// Stays null, not empty, when the reply has no orderLines, so callers must check for null
        /// before iterating.
        /// </summary>
        [JsonProperty("orderLines", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<OrderLine> OrderLines { get; set; }

        /// <summary>
        /// Kept as raw text, unlike OrderLine.PoolStatus, which is mapped to an enum.
        /// </summary>
        [JsonProperty(PropertyName = "orderStatus")]
        public string OrderStatus { get; set; }
    }
}
