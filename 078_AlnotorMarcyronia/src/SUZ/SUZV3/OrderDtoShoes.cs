using Alnotor.Marcyronia.SUZ.SUZV3.Model;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    /// <summary>Заказ на эмиссию КИЗ для СУБ созданный в будущем приложении МОТП</summary>
    public class OrderDtoShoes : IOrderRequest
    {
        /// <summary>
        /// Shoe emission order reusing the fashion product line type. Products starts empty so
        /// lines can be appended at once; null would fail Always. Whether productionOrderId (УТ
        /// orders) or serviceProviderId (non-УТ orders) is needed is not enforced here, because
        /// both are optional and null values are dropped from the JSON.
        /// </summary>
        public OrderDtoShoes()
        {
            Products = new System.Collections.ObjectModel.Collection<OrderProductFashion>();
        }

        /// <summary>Контактное лицо.</summary>
        [Newtonsoft.Json.JsonProperty("contactPerson", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ContactPerson { get; set; }

        /// <summary>Тип заказа.</summary>
        [Newtonsoft.Json.JsonProperty("createMethodType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderDtoShoesCreateMethodType CreateMethodType { get; set; }

        /// <summary>Производственный заказ.
        /// Обязательный параметр для заказа от имени УТ.</summary>
        [Newtonsoft.Json.JsonProperty("productionOrderId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ProductionOrderId { get; set; }

        /// <summary>Информация о товарах.</summary>
        [Newtonsoft.Json.JsonProperty("products", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<OrderProductFashion> Products { get; set; }
        System.Collections.Generic.ICollection<OrderProductBicycle> Alnotor.Marcyronia.SUZ.SUZV3.Model.IOrderRequest.Products { get; set; } // this group's own lines are in Products

        /// <summary>Тип вывода КИЗ из оборота.</summary>
        [Newtonsoft.Json.JsonProperty("releaseMethodType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderDtoShoesReleaseMethodType ReleaseMethodType { get; set; }

        /// <summary>Идентификатор ОМС, в котором регистрируется заказ.
        /// Обязательный параметр для заказа от имени не УТ.</summary>
        [Newtonsoft.Json.JsonProperty("serviceProviderId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ServiceProviderId { get; set; }
    }
}
