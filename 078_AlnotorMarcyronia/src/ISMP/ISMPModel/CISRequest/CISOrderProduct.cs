/*
 * One product line of a marking-code order, bound to snake_case keys.
 * CISOrderDocument.FindProductByOrderLineId picks lines by their OrderLineId.
 */
using Alnotor.Marcyronia.General.GeneralModel;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.CISRequest
{
    public class CISOrderProduct    
    {
        [JsonProperty(PropertyName = "order_line_id")]
        public string OrderLineId { get; set; }

        [JsonProperty(PropertyName = "gtin")]
        public string GTIN { get; set; }

        [JsonProperty(PropertyName = "tn_ved_code")]
        public string TNVED { get; set; }

        [JsonProperty(PropertyName = "emission_type")]
        public EmissionType? EmissionType { get; set; }

        /// <summary>
        /// Non-nullable long, so an absent key reads as 0 codes.
        /// </summary>
        [JsonProperty(PropertyName = "code_quantity")]
        public long CodeQuantity { get; set; }

        [JsonProperty(PropertyName = "code_type")]
        public CISType? CodeType { get; set; }

        [JsonProperty(PropertyName = "serial_num_type")]
        public SerialNumberGenType? SerialNumType { get; set; }

        [JsonProperty(PropertyName = "marking_type")]
        public MarkingType? MarkingType { get; set; }

        /// <summary>
        /// Unlike the nullable enums above, this is non-nullable, so a missing key yields the zero
        /// value of OrderStatus.
        /// </summary>
        [JsonProperty(PropertyName = "order_line_status")]
        public OrderStatus OrderLineStatus { get; set; }
    }
}
