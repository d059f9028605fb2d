/*
 * Models a wheelchairs order for Newtonsoft.Json, with the same keys as the water order. Required
 * create and release method types are written as enum names, alongside a required list of
 * OrderProductWheelchairs. Contact person, production order id and service provider id are
 * optional and are dropped from the output when null. Through IOrderRequest, callers see a
 * separate OrderProductBicycle collection instead of these lines.
 */
using System.Collections.Generic;
using Alnotor.Marcyronia.SUZ.SUZV3.Model;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    public class OrderDtoWheelchairs : IOrderRequest
    {
        public OrderDtoWheelchairs()
        {
            // Fills only the public list; code reaching this object as IOrderRequest finds a null
            // Products until it is set.
            Products = new System.Collections.ObjectModel.Collection<OrderProductWheelchairs>();
        }

        [Newtonsoft.Json.JsonProperty("contactPerson", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        
        public string ContactPerson { get; set; }
    
        [Newtonsoft.Json.JsonProperty("createMethodType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderDtoWheelchairsCreateMethodType CreateMethodType { get; set; }
    
        [Newtonsoft.Json.JsonProperty("productionOrderId", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        
        public string ProductionOrderId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("products", Required = Newtonsoft.Json.Required.Always)]
        
        public ICollection<OrderProductWheelchairs> Products { get; set; }
        /// <summary>
        /// Explicit interface members are private, so Newtonsoft.Json neither reads nor writes this
        /// collection.
        /// </summary>
        System.Collections.Generic.ICollection<OrderProductBicycle> Alnotor.Marcyronia.SUZ.SUZV3.Model.IOrderRequest.Products { get; set; } // this group's own lines are in Products

        [Newtonsoft.Json.JsonProperty("releaseMethodType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderDtoWheelchairsReleaseMethodType ReleaseMethodType { get; set; }
    
        [Newtonsoft.Json.JsonProperty("serviceProviderId", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ServiceProviderId { get; set; }
    }

}
