/*
 * Per-order settings in the SUZModelV2 order body: contract data, contact person, delivery
 * address, production order and label template ids, and five method enums. The enums are not
 * nullable, so an unset one holds its zero value and cannot be told apart from a chosen zero
 * member. None of these members carries a converter attribute or NullValueHandling, so their JSON
 * form follows the serializer settings.
 */
using Newtonsoft.Json;
using Alnotor.Marcyronia.SUZModel;

namespace Alnotor.Marcyronia.SUZModelV2.Order
{
    public class OrderDetails
    {
        [JsonProperty(PropertyName = "cemName")]
        public string CemName { get; set; }

        [JsonProperty(PropertyName = "cemContractNum")]
        public string CemContractNum { get; set; }

        /// <summary>
        /// A plain string, with no date parsing or format check here.
        /// </summary>
        [JsonProperty(PropertyName = "cemContractDate")]
        public string CemContractDate { get; set; }

        [JsonProperty(PropertyName = "cemInn")]
        public string CemInn { get; set; }

        [JsonProperty(PropertyName = "contactPerson")]
        public string ContactPerson { get; set; }

        /// <summary>
        /// The same DeliveryAddress class as in SUZModel.Order, so a change to it affects both
        /// request shapes.
        /// </summary>
        [JsonProperty(PropertyName = "deliveryAddress")]
        public DeliveryAddress DeliveryAddress { get; set; }

        /// <summary>
        /// Способ вывода из оборота
        /// </summary>
        [JsonProperty(PropertyName = "releaseMethodType")]
        public ReleaseMethodTypeEnum ReleaseMethodType { get; set; }

        /// <summary>
        /// Тип получения кодов
        /// </summary>
        [JsonProperty(PropertyName = "identificationType")]
        public IdentificationTypeEnum IdentificationType { get; set; }

        [JsonProperty(PropertyName = "markingType")]
        public MarkingTypeEnum MarkingType { get; set; }

        /// <summary>
        /// Способ создания пула
        /// </summary>
        [JsonProperty(PropertyName = "createMethodType")]
        public CreateMethodTypeEnum CreateMethodType { get; set; }

        /// <summary>
        /// Способ ввода в оборот
        /// </summary>
        [JsonProperty(PropertyName = "receiveMethodType")]
        public ReceiveMethodTypeEnum ReceiveMethodType { get; set; }
        
        [JsonProperty(PropertyName = "productionOrderId")]
        public string ProductionOrderId { get; set; }

        /// <summary>
        /// A string here, while OrderProduct.TemplateId in the same body is an int.
        /// </summary>
        [JsonProperty(PropertyName = "labelTemplateId")]
        public string LabelTemplateId { get; set; }
    }
}
