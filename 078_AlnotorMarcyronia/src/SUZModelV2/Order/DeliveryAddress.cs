/*
 * Delivery address as five free-text strings, used by both SUZModel.Order and OrderDetails. None
 * of them sets NullValueHandling, so how nulls are written is left to the serializer settings.
 */
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZModelV2.Order
{
	public class DeliveryAddress
    {
        [JsonProperty(PropertyName = "city")]
        public string City { get; set; }

        [JsonProperty(PropertyName = "street")]
        public string Street { get; set; }

        [JsonProperty(PropertyName = "building")]
        public string Building { get; set; }

        [JsonProperty(PropertyName = "office")]
        public string Office { get; set; }

        [JsonProperty(PropertyName = "note")]
        public string Note { get; set; }
    }
}
