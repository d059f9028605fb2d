/*
 * Order request body that holds OrderProductBicycle lines, two method-type enums and optional
 * strings, serialized by Json.NET. It implements IOrderRequest, so code can fill Products without
 * knowing the concrete type.
 */
using System.Collections.Generic;
using Alnotor.Marcyronia.SUZ.SUZV3.Model;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public class OrderDtoBicycle : IOrderRequest
    {
        
        public OrderDtoBicycle()
        {
            // Starts empty so lines can be added at once, and a new order writes "products" as an
            // empty array instead of failing its Required.Always check.
            Products = new System.Collections.ObjectModel.Collection<OrderProductBicycle>();
        }
        
        [JsonProperty("contactPerson", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ContactPerson { get; set; }
    
        /// <summary>
        /// Written as the member name. Because the enum is not nullable, an unset value is the
        /// enum's zero value, which Required.Always does not reject.
        /// </summary>
        [JsonProperty("createMethodType", Required = Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Alnotor.Marcyronia.SUZ.SUZV3.OrderDtoBicycleCreateMethodType CreateMethodType { get; set; }
    
        [JsonProperty("productionOrderId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ProductionOrderId { get; set; }
    
        /// <summary>
        /// When reading, JSON that lacks "products" or holds null throws instead of replacing the
        /// constructor's empty collection with null.
        /// </summary>
        [JsonProperty("products", Required = Required.Always)]
        public System.Collections.Generic.ICollection<OrderProductBicycle> Products { get; set; }

        
        [JsonProperty("releaseMethodType", Required = Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Alnotor.Marcyronia.SUZ.SUZV3.OrderDtoBicycleReleaseMethodType ReleaseMethodType { get; set; }
    
        [JsonProperty("serviceProviderId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ServiceProviderId { get; set; }
    
    }

}
