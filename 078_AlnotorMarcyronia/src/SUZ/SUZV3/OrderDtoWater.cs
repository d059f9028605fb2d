/*
 * Models a water order for Newtonsoft.Json. Create and release method types are required enums
 * written as their names, and Products is a required list of OrderProductWater lines. Contact
 * person, production order id and service provider id may be null, and are then left out of the
 * written JSON. It also implements IOrderRequest, whose Products is a distinct OrderProductBicycle
 * collection.
 */
using System.Collections.Generic;
using Alnotor.Marcyronia.SUZ.SUZV3.Model;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    public class OrderDtoWater : IOrderRequest
    {
        public OrderDtoWater()
        {
            // Only the public list is created here; the interface's Products stays null until
            // something assigns it.
            Products = new System.Collections.ObjectModel.Collection<OrderProductWater>();
        }

        [Newtonsoft.Json.JsonProperty("contactPerson", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        
        public string ContactPerson { get; set; }
    
        [Newtonsoft.Json.JsonProperty("createMethodType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderDtoWaterCreateMethodType CreateMethodType { get; set; }
    
        [Newtonsoft.Json.JsonProperty("productionOrderId", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        
        public string ProductionOrderId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("products", Required = Newtonsoft.Json.Required.Always)]
        
        public ICollection<OrderProductWater> Products { get; set; }
        /// <summary>
        /// As an explicit, non-public member it is skipped by Newtonsoft.Json, so nothing stored
        /// here reaches the JSON.
        /// </summary>
        System.Collections.Generic.ICollection<OrderProductBicycle> Alnotor.Marcyronia.SUZ.SUZV3.Model.IOrderRequest.Products { get; set; } // this group's own lines are in Products

        [Newtonsoft.Json.JsonProperty("releaseMethodType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderDtoWaterReleaseMethodType ReleaseMethodType { get; set; }
    
        [Newtonsoft.Json.JsonProperty("serviceProviderId", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ServiceProviderId { get; set; }
    }

}
