/*
 * Holds an emission order request for IOrderRequest. It combines order-level data (factory,
 * production line, product code and description, order and release method types) with a list of
 * OrderProductOtp lines. Newtonsoft.Json requires createMethodType, factoryCountry, factoryId,
 * productCode, productDescription, productionLineId, products and releaseMethodType: reading
 * throws when one of these keys is missing or null, and writing throws when one of the reference
 * values is null. The optional keys, such as contactPerson, serviceProviderId and
 * productionOrderId, are left out of the output when null. Both enum properties are written as
 * member names by StringEnumConverter.
 */
using Alnotor.Marcyronia.SUZ.SUZV3.Model;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    /// <summary>Заказ на эмиссию</summary>
    public class OrderDtoOtp : IOrderRequest
    {
        /// <summary>
        /// Only Products is initialised. Every required string stays null until the caller sets it.
        /// The two enum properties default to the value 0 and are always sent, since
        /// Required.Always only rejects null.
        /// </summary>
        public OrderDtoOtp()
        {
            // Gives an empty line collection, so serializing a new order writes "products": [].
            // For example, after two Add calls with quantities 10 and 5, the array has two
            // objects, each carrying its own gtin, quantity, serialNumberType and templateId.
            Products = new System.Collections.ObjectModel.Collection<OrderProductOtp>();
        }

        /// <summary>Контактное лицо.</summary>
        [Newtonsoft.Json.JsonProperty("contactPerson", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ContactPerson { get; set; }

        /// <summary>Тип заказа.</summary>
        [Newtonsoft.Json.JsonProperty("createMethodType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderDtoOtpCreateMethodType CreateMethodType { get; set; }

        /// <summary>Дата планируемого начала выпуска.
        /// Пример: 2020-12-21</summary>
        [Newtonsoft.Json.JsonProperty("expectedStartDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ExpectedStartDate { get; set; }

        /// <summary>Адрес фабрики.</summary>
        [Newtonsoft.Json.JsonProperty("factoryAddress", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FactoryAddress { get; set; }

        /// <summary>Страна для печати на КИЗ.</summary>
        [Newtonsoft.Json.JsonProperty("factoryCountry", Required = Newtonsoft.Json.Required.Always)]
        public string FactoryCountry { get; set; }

        /// <summary>Номер фабрики из ЛП&gt;&gt;.</summary>
        [Newtonsoft.Json.JsonProperty("factoryId", Required = Newtonsoft.Json.Required.Always)]
        public string FactoryId { get; set; }

        /// <summary>Название фабрики.</summary>
        [Newtonsoft.Json.JsonProperty("factoryName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FactoryName { get; set; }

        /// <summary>для грузоперевозки.</summary>
        [Newtonsoft.Json.JsonProperty("poNumber", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PoNumber { get; set; }

        /// <summary>Вид товара, входящего в Производственный заказ.</summary>
        [Newtonsoft.Json.JsonProperty("productCode", Required = Newtonsoft.Json.Required.Always)]
        public string ProductCode { get; set; }

        /// <summary>Описание вида товара, входящего в Производственный заказ.</summary>
        [Newtonsoft.Json.JsonProperty("productDescription", Required = Newtonsoft.Json.Required.Always)]
        public string ProductDescription { get; set; }

        /// <summary>Номер линии производства.</summary>
        [Newtonsoft.Json.JsonProperty("productionLineId", Required = Newtonsoft.Json.Required.Always)]
        public string ProductionLineId { get; set; }

        /// <summary>Производственный заказ.
        /// Обязательный параметр для заказа от имени УТ.</summary>
        [Newtonsoft.Json.JsonProperty("productionOrderId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ProductionOrderId { get; set; }

        /// <summary>Информация о товарах.</summary>
        [Newtonsoft.Json.JsonProperty("products", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<OrderProductOtp> Products { get; set; }
        /// <summary>
        /// An explicit interface auto-property with its own storage, separate from the public
        /// Products. The constructor leaves it null. Because it is not public and has no
        /// JsonProperty attribute, Newtonsoft.Json's default contract ignores it, so only the
        /// public collection reaches the JSON.
        /// </summary>
        System.Collections.Generic.ICollection<OrderProductBicycle> Alnotor.Marcyronia.SUZ.SUZV3.Model.IOrderRequest.Products { get; set; } // this group's own lines are in Products

        /// <summary>Тип вывода КИЗ из оборота.</summary>
        [Newtonsoft.Json.JsonProperty("releaseMethodType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderDtoOtpReleaseMethodType ReleaseMethodType { get; set; }

        /// <summary>Идентификатор ОМС, в котором регистрируется заказ.
        /// Обязательный параметр для заказа от имени не УТ.</summary>
        [Newtonsoft.Json.JsonProperty("serviceProviderId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ServiceProviderId { get; set; }
    }
}
