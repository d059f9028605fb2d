/*
 * Describes one order: a message, an order id, a request time and a wait estimation. The three
 * numbers are nullable longs, so a missing JSON field stays null instead of becoming zero, and
 * null values are dropped on output.
 */
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public class RemOrder
    {
        [JsonProperty("message", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }

        [JsonProperty("orderId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? OrderId { get; set; }

        [JsonProperty("requestTime", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? RequestTime { get; set; }

        [JsonProperty("waitEstimation", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? WaitEstimation { get; set; }
    }
}
