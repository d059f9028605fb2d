using Alnotor.Marcyronia.SUZ.SUZV3.Model;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    /// <summary>Заказ на эмиссию КИЗ для СУБ созданный в ЛП</summary>
    public class OrderDtoLp : IOrderRequest
    {
        /// <summary>
        /// Products starts as an empty collection so items can be appended at once; a null list
        /// cannot be sent because the field is Always required.
        /// </summary>
        public OrderDtoLp()
        {
            Products = new System.Collections.ObjectModel.Collection<OrderProductFashion>();
        }

        /// <summary>Контактное лицо.</summary>
        [Newtonsoft.Json.JsonProperty("contactPerson", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ContactPerson { get; set; }

        /// <summary>Тип заказа.</summary>
        [Newtonsoft.Json.JsonProperty("createMethodType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderDtoLpCreateMethodType CreateMethodType { get; set; }

        /// <summary>Номер заказа производства из ЛП.</summary>
        [Newtonsoft.Json.JsonProperty("productionOrderId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ProductionOrderId { get; set; }

        /// <summary>Информация о товарах.</summary>
        [Newtonsoft.Json.JsonProperty("products", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<OrderProductFashion> Products { get; set; }
        System.Collections.Generic.ICollection<OrderProductBicycle> Alnotor.Marcyronia.SUZ.SUZV3.Model.IOrderRequest.Products { get; set; } // this group's own lines are in Products

        /// <summary>Тип вывода КИЗ из оборота.</summary>
        [Newtonsoft.Json.JsonProperty("releaseMethodType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderDtoLpReleaseMethodType ReleaseMethodType { get; set; }

        /// <summary>Идентификатор ОМС, в котором регистрируется заказ.
        /// Обязательный параметр для заказа от имени не УТ.</summary>
        [Newtonsoft.Json.JsonProperty("serviceProviderId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ServiceProviderId { get; set; }
    }
}
