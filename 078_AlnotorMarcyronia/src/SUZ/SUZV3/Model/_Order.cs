/*
 * Defines the JSON bodies for ordering marking codes and closing an order, serialized through
 * Newtonsoft attributes. OrderDto carries the product group, the product lines and the attributes
 * that go on the wire; the remaining members are marked JsonIgnore and only hold local bookkeeping
 * such as the device, date, returned order id, status and taxpayer number. ProductGtins,
 * LabelTemplateId and UniteGtins are derived from Products whenever it has items, and fall back to
 * the value last assigned only when the list is null or empty. Attributes is shared with the
 * dropout and utilisation DTOs, and every one of its properties is left out of the JSON while
 * null.
 */
using Alnotor.Marcyronia.General.GeneralModel;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Linq;

namespace Alnotor.Marcyronia.SUZ.SUZV3.Model
{
    /// <summary>
    /// Атрибуты, закрывающие заказ кодов
    /// </summary>
    public class CloseOrder
    {
        /// <summary>
        /// [Обязательно] Идентификатор заказа 
        /// </summary>
        [JsonProperty("orderId", Required = Required.Always)]
        public string OrderId { get; set; }

        /// <summary>
        /// [Опционально] GTIN (оставляйте только если в вашей интеграции заказ создавался в разрезе GTIN)
        /// </summary>
        [JsonProperty("gtin", NullValueHandling = NullValueHandling.Ignore, Required = Required.AllowNull)]
        public string Gtin { get; set; }
    }

    /// <summary>
    /// Заказ кодов маркировки
    /// </summary>
    public class OrderDto : IOrderRequest
    {
        /// <summary>
        /// Products and Attributes are created here because both carry Required.Always; Newtonsoft
        /// refuses to write a null for such a key, so a freshly built order serializes without
        /// further setup.
        /// </summary>
        public OrderDto() 
        {
            // A new Attributes has every property null, and each is skipped when null, so this is
            // written as an empty "attributes" object.
            this.Attributes = new Attributes();
            this.Products = new List<OrderProduct>();
        }
        /// <summary>
        /// [Обязательно] Товарная группа
        /// </summary>
        [JsonProperty("productGroup", Required = Required.Always)]
        public string ProductGroup { get; set; }

        /// <summary>
        /// [Обязательно] Список продукции в заказе
        /// </summary>
        [JsonProperty("products", Required = Required.Always)]
        public List<OrderProduct> Products { get; set; }
        /// <summary>
        /// This explicit implementation is reached only through an IOrderRequest reference and has
        /// its own storage, separate from Products. Lines set through it never appear in the JSON
        /// or in the derived GTIN and template strings. The constructor leaves it null.
        /// </summary>
        System.Collections.Generic.ICollection<OrderProductBicycle> Alnotor.Marcyronia.SUZ.SUZV3.Model.IOrderRequest.Products { get; set; } // this group's own lines are in Products

        /// <summary>
        /// [Опционально] Дополнительные атрибуты, позволяющие администраторам определенной схемы создания заказов управлять этими заказами
        /// </summary>
        [JsonProperty("attributes", Required = Required.Always)]
        public Attributes Attributes { get; set; }

        /// <summary>
        /// Идентификатор устройства, выполняющего заказ
        /// </summary>
        [JsonIgnore]
        public string OrderDeviceId { get; set; }

        /// <summary>
        /// Дата создания заказа
        /// </summary>
        [JsonIgnore]
        public DateTime OrderDate { get; set; }

        /// <summary>
        /// Идентификатор заказа, полученный после успешного создания заказа
        /// </summary>
        [JsonIgnore]
        public string OrderId { get; set; }

        /// <summary>
        /// Статус заказа кодов маркировки
        /// </summary>
        [JsonIgnore]
        public OrderStatus OrderStatus { get; set; }

        /// <summary>
        /// Заказ создан или нет
        /// </summary>
        [JsonIgnore]
        public bool IsOrderCreated
        {
            // An empty OrderId counts the same as null, so the order is treated as created only
            // once a non-empty id has been assigned.
            get { return !string.IsNullOrEmpty(this.OrderId); }
        }
        /// <summary>
        /// Лист gtin через запятую
        /// </summary>
        private string _productGtins;
        /// <summary>
        /// The stored field is used only as a fallback. While Products has items, any value given
        /// to the setter is ignored by the getter.
        /// </summary>
        [JsonIgnore]
        public string ProductGtins
        {
            get
            {
                // When Products is null or empty, the getter falls through to the stored value
                // instead.
                if (this.Products!=null && this.Products.Count>0)
                {
                    // Joins every product's Gtin with commas, with no spaces and with order kept.
                    // For example, products "A" and "B" give "A,B". A null Gtin becomes an empty
                    // entry, so "A" and null give "A,".
                    return string.Join(",",this.Products.Select(prod => prod.Gtin));
                }
                // Turns null into an empty string and saves it, so callers never get null from
                // this property.
                if (_productGtins == null)
                    _productGtins = string.Empty;
                return _productGtins;
            }
            set
            {
                _productGtins = value;
            }
        }

        /// <summary>
        /// Шаблон этикетки для печати кодов маркировки.
        /// </summary>
        private string _labelTemplateId;
        /// <summary>
        /// This follows the same pattern as ProductGtins. Assigned text only matters while there
        /// are no products.
        /// </summary>
        [JsonIgnore]
        public string LabelTemplateId
        {
            get
            {
                if (this.Products!=null && this.Products.Count>0)
                {
                    // TemplateId is an int, so each entry is its decimal form. For example,
                    // templates 5 and 7 give "5,7", and an unset template shows as "0".
                    return string.Join(",",this.Products.Select(prod => prod.TemplateId));
                }
                // As with ProductGtins, a missing value is reported and stored as an empty string.
                if (_labelTemplateId == null)
                    _labelTemplateId = string.Empty;
                return _labelTemplateId;
            }
            set
            {
                _labelTemplateId = value;
            }

        }

        /// <summary>
        /// Внутренний идентификатор поставки
        /// </summary>
        [JsonIgnore]
        public string InternalId { get; set; }

        /// <summary>
        /// Коды товаров связка gtin and cisType через &
        /// </summary>
        private string _uniteGtins;
        /// <summary>
        /// This differs from the two properties above in two ways. The getter writes its computed
        /// string back into the field, and it has no null-to-empty fallback, so with no products
        /// and nothing assigned it returns null.
        /// </summary>
        [JsonIgnore]
        public string UniteGtins
        {

            get 
            { 
                // With no products the last stored value is returned unchanged. That value may be
                // one computed earlier, before the list was emptied.
                if (this.Products!=null && this.Products.Count >0)
                {
                    string united = null;
                    // Each product adds "gtin:cisType", and pairs are joined with "&". For
                    // example, two products give "G1:T1&G2:T2". A null CisType leaves nothing
                    // after the colon, as in "G1:".
                    foreach (var pro in this.Products)
                    {
                        // Every pair contains at least the colon, so united is non-empty after the
                        // first product. The test therefore only tells the first product apart
                        // from the rest.
                        if (!string.IsNullOrEmpty(united))
                            united = $"{united}&{pro.Gtin}:{pro.CisType}";
                        else
                            united = $"{pro.Gtin}:{pro.CisType}";
                    }
                    // Caching here overwrites anything assigned through the setter, as soon as the
                    // getter runs with products present.
                    _uniteGtins = united;
                }
                return _uniteGtins; 

            }
            set 
            { 
                _uniteGtins = value;
            }
        }
        /// <summary>
        /// ИНН заказчика
        /// </summary>
        [JsonIgnore]
        public string INN { get; set; }

    }

    /// <summary>
    /// Описывает продукцию в заказе кодов
    /// </summary>
    public class OrderProduct
    {
        /// <summary>
        /// [Обязательно] Идентификатор продукта
        /// </summary>
        [JsonProperty("gtin", Required = Required.Always)]
        public string Gtin { get; set; }

        /// <summary>
        /// [Обязательно] Количество кодов к заказу
        /// </summary>
        [JsonProperty("quantity", Required = Required.Always)]
        public long CodeQuantity { get; set; }

        /// <summary>
        /// [Обязательно] Тип генерации кодов
        /// </summary>
        [JsonProperty("serialNumberType", Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        public SerialNumberGenType? SerialNumberType { get; set; }

        /// <summary>
        /// [Обязательно* только для self_made] Коллекция серийных номеров кода.
        /// </summary>
        [JsonProperty("serialNumbers", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<string> SerialNumbers { get; set; }

        /// <summary>
        /// [Обязательно] Шаблон этикетки для печати 
        /// </summary>
        [JsonProperty("templateId", Required = Required.Always)]
        public int TemplateId { get; set; }

        /// <summary>
        /// [Не обязательно] Раздельный учет группы
        /// </summary>
        [JsonProperty("cisType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public OrderProductCisType? CisType { get; set; }

        /// <summary>
        /// [Необязательно] Атрибуты определенного продукта в заказе, призванные
        /// давать продвинутым пользователям возможность уточнить информацию о продукции в заказе
        /// </summary>
        [JsonProperty("attributes", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public Attributes Attributes { get; set; }
    }

    /// <summary>
    /// Атрибуты заказа. Позволяют уточнить информацию про заказ, которая зависит от конкретного сценария взаимодействия
    /// или настроек в личном кабинете.
    /// </summary>
    public class Attributes
    {
        /// <summary>
        /// Each property in this class is nullable and marked to be ignored when null. An instance
        /// therefore contributes only the keys that were actually set.
        /// </summary>
        [JsonProperty("contactPerson", NullValueHandling = NullValueHandling.Ignore)]
        public string ContactPerson { get; set; }

        /// <summary>
        /// Enum values are written as their names by StringEnumConverter, not as numbers. A null
        /// value drops the key.
        /// </summary>
        [JsonProperty("releaseMethodType", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public OrderReleaseMethodType? ReleaseMethodType { get; set; }
        
        /// <summary>
        /// This uses the same name-based enum output as ReleaseMethodType.
        /// </summary>
        [JsonProperty("createMethodType", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public ProductionType? CreateMethodType { get; set; }
        
        [JsonProperty("productionOrderId", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductionOrderId { get; set; }
        
        [JsonProperty("productionDate", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductionDate { get; set; }
        
        [JsonProperty("documentNumber", NullValueHandling = NullValueHandling.Ignore)]
        public string DocumentNumber { get; set; }
        
        [JsonProperty("documentDate", NullValueHandling = NullValueHandling.Ignore)]
        public string DocumentDate { get; set; }
        
        [JsonProperty("documentSource", NullValueHandling = NullValueHandling.Ignore)]
        public string DocumentSource { get; set; }
        
        [JsonProperty("expirationDate", NullValueHandling = NullValueHandling.Ignore)]
        public string ExpirationDate { get; set; }
        
        [JsonProperty("productionLineId", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductionLineId { get; set; }
        
        [JsonProperty("brandcode", NullValueHandling = NullValueHandling.Ignore)]
        public string Brandcode { get; set; }
        
        [JsonProperty("sourceReportId", NullValueHandling = NullValueHandling.Ignore)]
        public string SourceReportId { get; set; }
        
        [JsonProperty("kpp", NullValueHandling = NullValueHandling.Ignore)]
        public string Kpp { get; set; }
        
        [JsonProperty("fiasId", NullValueHandling = NullValueHandling.Ignore)]
        public string FiasId { get; set; }
        
        /// <summary>
        /// This is sent as a JSON number rather than a string, and only when it has a value.
        /// </summary>
        [JsonProperty("orderType", NullValueHandling = NullValueHandling.Ignore)]
        public int? OrderType { get; set; }
        
        /// <summary>
        /// The key sent and matched is "ownerId".
        /// </summary>
        [JsonProperty("ownerId", NullValueHandling = NullValueHandling.Ignore)]
        public string OwnerId { get; set; }
        
        [JsonProperty("seriesNumber", NullValueHandling = NullValueHandling.Ignore)]
        public string SeriesNumber { get; set; }
        
        [JsonProperty("subjectId", NullValueHandling = NullValueHandling.Ignore)]
        public string SubjectId { get; set; }
        
        [JsonProperty("packingId", NullValueHandling = NullValueHandling.Ignore)]
        public string PackingId { get; set; }
        
        [JsonProperty("controlId", NullValueHandling = NullValueHandling.Ignore)]
        public string ControlId { get; set; }
        
        [JsonProperty("customsReceiverId", NullValueHandling = NullValueHandling.Ignore)]
        public string CustomsReceiverId { get; set; }
        
        [JsonProperty("expDate", NullValueHandling = NullValueHandling.Ignore)]
        public string ExpDate { get; set; }
        
        [JsonProperty("expDate72", NullValueHandling = NullValueHandling.Ignore)]
        public string ExpDate72 { get; set; }
        
        /// <summary>
        /// This is a nullable int, so an explicit 0 is still written while null is omitted.
        /// </summary>
        [JsonProperty("usedInProduction", NullValueHandling = NullValueHandling.Ignore)]
        public int? UsedInProduction { get; set; }
        
        [JsonProperty("participantId", NullValueHandling = NullValueHandling.Ignore)]
        public string ParticipantId { get; set; }
        
        [JsonProperty("vetisGuid", NullValueHandling = NullValueHandling.Ignore)]
        public string VetisGuid { get; set; }
        
        [JsonProperty("batchNumber", NullValueHandling = NullValueHandling.Ignore)]
        public string BatchNumber { get; set; }
        
        [JsonProperty("factoryId", NullValueHandling = NullValueHandling.Ignore)]
        public string FactoryId { get; set; }
        
        [JsonProperty("factoryName", NullValueHandling = NullValueHandling.Ignore)]
        public string FactoryName { get; set; }
        
        [JsonProperty("factoryAddress", NullValueHandling = NullValueHandling.Ignore)]
        public string FactoryAddress { get; set; }
        
        [JsonProperty("factoryCountry", NullValueHandling = NullValueHandling.Ignore)]
        public string FactoryCountry { get; set; }
        
        [JsonProperty("productCode", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductCode { get; set; }
        
        [JsonProperty("productDescription", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductDescription { get; set; }
        
        [JsonProperty("poNumber", NullValueHandling = NullValueHandling.Ignore)]
        public string PoNumber { get; set; }
        
        [JsonProperty("expectedStartDate", NullValueHandling = NullValueHandling.Ignore)]
        public string ExpectedStartDate { get; set; }
        
        [JsonProperty("approvalNumber", NullValueHandling = NullValueHandling.Ignore)]
        public string ApprovalNumber { get; set; }
        
        [JsonProperty("mrp", NullValueHandling = NullValueHandling.Ignore)]
        public string MRP { get; set; }
        
        [JsonProperty("producer", NullValueHandling = NullValueHandling.Ignore)]
        public string Producer { get; set; }
        
        /// <summary>
        /// A false value is written as false. Only null leaves the key out.
        /// </summary>
        [JsonProperty("freeCode", NullValueHandling = NullValueHandling.Ignore)]
        public bool? FreeCode { get; set; }
        
        /// <summary>
        /// Like OrderType, this goes out as a number when set.
        /// </summary>
        [JsonProperty("paymentType", NullValueHandling = NullValueHandling.Ignore)]
        public int? PaymentType { get; set; }
        
        [JsonProperty("alcoholVolume", NullValueHandling = NullValueHandling.Ignore)]
        public string AlcoholVolume { get; set; }
    }
}
