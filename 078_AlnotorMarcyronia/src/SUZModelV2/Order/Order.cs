/*
 * Order body that pairs product lines with a list of OrderDetails. Neither list is created here,
 * so both stay null until assigned.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alnotor.Marcyronia.SUZModelV2.Order
{
    public class Order
    {
        [JsonProperty(PropertyName = "products")]
        public List<OrderProduct> Products { get; set; }

        [JsonProperty(PropertyName = "orderDetails")]
        public List<OrderDetails> OrderDetails { get; set; }
    }
}
