/*
 * Order request body in the SUZModel shape. It carries participant and contract strings, a
 * DeliveryAddress taken from SUZModelV2.Order, product lines, optional metadata and free-form
 * attributes. Most members set only a PropertyName and no NullValueHandling, so whether their
 * nulls are written depends on the serializer settings. ProductMetaData and Attributes are always
 * left out while null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Alnotor.Marcyronia.SUZModelV2.Order;

namespace Alnotor.Marcyronia.SUZModel
{
    public class Order
    {
        [JsonProperty(PropertyName = "participantName")]
        public string ParticipantName { get; set; }

        [JsonProperty(PropertyName = "inn")]
        public string Inn { get; set; }

        [JsonProperty(PropertyName = "contractNumber")]
        public string ContractNumber { get; set; }

        /// <summary>
        /// Dates are plain strings. Nothing here parses them or checks their format.
        /// </summary>
        [JsonProperty(PropertyName = "contractDate")]
        public string ContractDate { get; set; }

        [JsonProperty(PropertyName = "cemName")]
        public string CemName { get; set; }

        [JsonProperty(PropertyName = "cemContractNum")]
        public string CemContractNum { get; set; }

        [JsonProperty(PropertyName = "cemContractDate")]
        public string CemContractDate { get; set; }

        [JsonProperty(PropertyName = "cemInn")]
        public string CemInn { get; set; }

        [JsonProperty(PropertyName = "contactPerson")]
        public string ContactPerson { get; set; }

        /// <summary>
        /// Held as a string, while OrderProduct.TemplateId and OrderProductBicycle.TemplateId are
        /// ints.
        /// </summary>
        [JsonProperty(PropertyName = "labelTemplateId")]
        public string LabelTemplateId { get; set; }

        [JsonProperty(PropertyName = "productionOrderId")]
        public string ProductionOrderId { get; set; }

        [JsonProperty(PropertyName = "deliveryAddress")]
        public DeliveryAddress DeliveryAddress { get; set; }

        /// <summary>
        /// Nothing here creates the list, so it stays null until a caller assigns one.
        /// </summary>
        [JsonProperty(PropertyName = "products")]
        public List<Product> Products { get; set; }

        [JsonProperty("productMetaData", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ProductMetaData ProductMetaData { get; set; }

        /// <summary>
        /// Values are typed object, so Json.NET writes each one by its runtime type. When reading,
        /// nested JSON objects and arrays come back as JObject or JArray.
        /// </summary>
        [JsonProperty("attributes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public IDictionary<string, object> Attributes { get; set; }

    }
}
