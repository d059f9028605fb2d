/*
 * Reply to an order request that gives the order id and, optionally, an expected completion
 * timestamp.
 */
using Newtonsoft.Json;
using System.Timers;
using Alnotor.Marcyronia.SUZModel;

namespace Alnotor.Marcyronia.SUZModel
{
    public class OrderResponse
    {
        [JsonProperty(PropertyName = "orderId")]
        public string OrderId { get; set; }

        /// <summary>
        /// Nullable, so an absent or null timestamp reads as null rather than 0.
        /// </summary>
        [JsonProperty(PropertyName = "expectedCompleteTimestamp")]
        public long? ExpectedCompleteTimestamp { get; set; }

    }
}
