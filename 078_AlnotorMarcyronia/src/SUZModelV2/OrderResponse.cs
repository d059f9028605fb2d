/*
 * Reply to a V2 order request. Unlike SUZModel.OrderResponse, expectedCompletionTime is a plain
 * int, so a missing value reads as 0.
 */
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZModelV2
{
    public class OrderResponse
    {
        [JsonProperty(PropertyName = "orderId")]
        public string OrderId { get; set; }

        [JsonProperty(PropertyName = "expectedCompletionTime")]
        public int ExpectedCompletionTime { get; set; }
    }
}
