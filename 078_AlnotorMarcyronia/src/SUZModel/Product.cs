using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using Alnotor.Marcyronia.SUZModel;

namespace Alnotor.Marcyronia.SUZModel
{
    /// <summary>
    /// One product line in an order request.
    /// </summary>
    public class Product
    {
        /// <summary>
        /// номер строки заказа (формируется СУЗ)
        /// </summary>
        [JsonProperty(PropertyName = "orderLineId")]
        public string OrderLineId { get; set; }

        /// <summary>
        /// GTIN - код продукции
        /// </summary>
        [JsonProperty(PropertyName = "gtin")]
        public string Gtin { get; set; }

        /// <summary>
        /// Код ТН ВЭД товара
        /// </summary>
        [JsonProperty(PropertyName = "codeTnVed")]
        public string CodeTnVed { get; set; }

        /// <summary>
        /// способ ввода в оборот выбывшей из сферы обращения продукции 
        /// </summary>
        [JsonProperty(PropertyName = "releaseMethodType")]
        public ReleaseMethodTypeEnum ReleaseMethodType { get; set; }


        /// <summary>
        /// количество кодов маркировки в наборе
        /// </summary>
        [JsonProperty(PropertyName = "quantity")]
        public long? Quantity { get; set; }

        /// <summary>
        /// указание способа идентификации кодов маркировки в пуле
        /// (результате выполнения заказа), запрашиваемого в заказе на эмиссию
        /// </summary>
        [JsonProperty(PropertyName = "identificationType")]
        public IdentificationTypeEnum? IdentificationType { get; set; }


        /// <summary>
        /// тип серийного номера
        /// </summary>
        [JsonProperty(PropertyName = "serialNumberType")]
        public SerialNumberTypeEnum SerialNumberType { get; set; }

        /// <summary>
        /// серийные номера, которые необходимо присвоить при эмиссии (СНИ, SNI) 
        /// </summary>
        [JsonProperty(PropertyName = "serialNumbers")]
        public List<string> SerialNumbers { get; set; }


        /// <summary>
        /// Тип получения кодов маркировки
        /// </summary>
        [JsonProperty(PropertyName = "markingType")]
        public MarkingTypeEnum MarkingType { get; set; }


        /// <summary>
        /// способ создания пула
        /// </summary>
        [JsonProperty(PropertyName = "createMethodType")]
        public CreateMethodTypeEnum? CreateMethodType { get; set; }

        /// <summary>
        /// способ ввода эмитированных кодов маркировки в оборот
        /// </summary>
        [JsonProperty(PropertyName = "receiveMethodType")]
        public ReceiveMethodTypeEnum ReceiveMethodType { get; set; }


        /// <summary>
        /// производственная линия
        /// </summary>
        [JsonProperty(PropertyName = "productionLine")]
        public string ProductionLine { get; set; }


        /// <summary>
        /// Поле идентификатора шаблона
        /// </summary>
        [JsonProperty(PropertyName = "templateId")]
        public int? TemplateId { get; set; }

        /// <summary>
        /// МРП
        /// </summary>
        [JsonProperty("mrp", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Mrp { get; set; }

        /// <summary>
        /// Дополнительные атрибуты
        /// </summary>
        [JsonProperty("productAttributes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public IDictionary<string, object> ProductAttributes { get; set; }
    }
}
