/*
 * Describes the document behind a marking-code order, read from snake_case JSON keys. It can look
 * up one of its product lines by order line id. ContractDate goes through
 * ISMPCustomDateTimeUnixTimeConverter, not a string date converter.
 */
using System;
using Alnotor.Marcyronia.General.GeneralModel;
using Alnotor.Marcyronia.Json;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.CISRequest
{
    public class CISOrderDocument    
    {
        [JsonProperty(PropertyName = "contract_number")]
        public string ContractNumber { get; set; }

        /// <summary>
        /// Дата создания в ISMP  UNIX timestamp с точностью до миллисекунды
        /// </summary>
        [JsonProperty(PropertyName = "contract_date")]
        [JsonConverter(typeof(ISMPCustomDateTimeUnixTimeConverter))]
        public DateTime? ContractDate { get; set; }

        [JsonProperty(PropertyName = "production_type")]
        public ProductionType ProductionType { get; set; }

        [JsonProperty(PropertyName = "contact_person")]
        public string ContactPerson { get; set; }

        [JsonProperty(PropertyName = "delivery_address")]
        public string DeliveryAddress { get; set; }

        [JsonProperty(PropertyName = "products_information")]
        public CISOrderProduct[] Products { get; set; }

        [JsonProperty(PropertyName = "registrar_id")]
        public long RegistrarId { get; set; }

        [JsonProperty(PropertyName = "label_template_id")]
        public string LabelTemplateId { get; set; }

        /// <summary>
        /// Scans Products in order and returns the first line whose OrderLineId equals the argument
        /// under C# ordinal string equality. With duplicate ids only the first is returned. A null
        /// argument matches a line whose id is null.
        /// </summary>
        public CISOrderProduct FindProductByOrderLineId(string orderLineId)
        {
            // A missing "products_information" key leaves Products null, so this returns null
            // instead of looping.
            if(Products==null)
            {
                return null;
            }

            foreach (var p in Products)
            {
                if(p.OrderLineId==orderLineId)
                {
                    return p;
                }
            }

            // Null here means no line matched.
            return null;
        }
    }
}
