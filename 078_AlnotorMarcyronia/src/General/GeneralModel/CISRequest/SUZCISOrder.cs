/*
 * Models an order for marking codes. CISOrderDocument holds the order header and a collection of
 * CISOrderProduct lines. Required.Always makes deserialization throw when createMethodType,
 * releaseMethodType or bufferStatus is missing or null. Required.AllowNull makes a key mandatory
 * on read but lets it be null, and NullValueHandling.Ignore leaves nulls out when writing.
 * ProductGtins is derived from the product lines whenever any exist.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Alnotor.Marcyronia.Json;

namespace Alnotor.Marcyronia.General.GeneralModel.CISRequest
{

    public class CISOrderDocument
    {
        /// <summary>
        /// Backing value for ProductGtins, used only while Products is null or empty.
        /// </summary>
        private string _productGtins;

        [JsonProperty(PropertyName = "productionOrderId")]
        public string OrderId { get; set; }

        [JsonProperty("contactPerson", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string ContactPerson { get; set; }

        [JsonProperty("contractDate", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(SUZCustomDateTimeShortConverter))]
        public DateTime? ContractDate { get; set; }

        [JsonProperty("contractNumber", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string ContractNumber { get; set; }

        [JsonProperty("createMethodType", Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        public ProductionType CreateMethodType { get; set; }

        [JsonProperty("releaseMethodType", Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        public OrderReleaseMethodType ReleaseMethodType { get; set; }

        // Declares if we want non-aggregated uncontrolled cis in system 
        [JsonProperty("remainsImport")]
        public bool RemainsImport { get; set; }

        /// <summary>
        /// True once OrderId holds any non-empty value, so it depends entirely on productionOrderId
        /// being set.
        /// </summary>
        public bool IsOrderCreated => !string.IsNullOrEmpty(OrderId);
        
        [JsonProperty("products")]
        public ICollection<CISOrderProduct> Products { get; set; } = new Collection<CISOrderProduct>();

        /// <summary>
        /// OrderStatus is a non-nullable enum, so the null-ignore rule never applies to it and it
        /// is always written.
        /// </summary>
        [JsonProperty("orderStatus", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public OrderStatus OrderStatus { get; set; }

        /// <summary>
        /// The internal setter stops outside code from assigning this, but Newtonsoft can still
        /// fill it during deserialization.
        /// </summary>
        [JsonProperty("orderCreationDate", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? OrderCreationDate { get; internal set; }

        [JsonIgnore]
        public string ProductGtins
        {
            get
            {
                // Joins the line GTINs with commas, so lines "A" and "B" give "A,B". A line whose
                // GTIN is null adds an empty entry, so "A" and null give "A,".
                if (Products != null && Products.Count > 0)
                    return string.Join(",", Products.Select(prod => prod.GTIN));

                // Turns a null backing value into an empty string, so the getter never returns
                // null.
                if (_productGtins == null)
                    _productGtins = string.Empty;

                return _productGtins;
            }
            // A stored value only shows through the getter while Products is null or empty.
            set { _productGtins = value; }
        }
    }

    public class CISOrderProduct
    {

        /// <summary>
        /// New lines start with OPERATOR, but a JSON null for serialicNumberType would replace it
        /// with null.
        /// </summary>
        private SerialNumberGenType? _serialGenType = SerialNumberGenType.OPERATOR;

        [JsonProperty(PropertyName = "cisType")]
        public OrderProductCisType? CisType { get; set; }

        [JsonProperty(PropertyName = "gtin")]
        public string GTIN { get; set; }

        [JsonProperty(PropertyName = "serialNumberType")]
        public SerialNumberGenType? SerialNumType
        {
            get => _serialGenType;
            set { _serialGenType = value; }
        }

        /// <summary>
        /// IgnoreAndPopulate with DefaultValue(1) fills in 1 when templateId is missing on read and
        /// leaves the key out when the value is 1 on write. A line built in code starts at 0,
        /// because the attribute does not set the property.
        /// </summary>
        [DefaultValue(1)]
        [JsonProperty("templateId", Required = Required.Default, DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        public int TemplateId { get; set; }

        /// <summary>
        /// The C# name CodeQuantity maps to the JSON key quantity.
        /// </summary>
        [JsonProperty(PropertyName = "quantity")]
        public long CodeQuantity { get; set; }

        [JsonProperty("serialNumbers", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<string> SerialNumbers { get; set; }

        [JsonProperty("bufferStatus", Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        public BufferStatus BufferStatus { get; set; }
    }
}
