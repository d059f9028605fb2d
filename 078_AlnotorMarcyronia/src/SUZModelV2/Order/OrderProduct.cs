/*
 * One product line in the SUZModelV2 order body: GTIN, commodity code, count, serial number mode
 * and values, production line and template.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Alnotor.Marcyronia.SUZModel;

namespace Alnotor.Marcyronia.SUZModelV2.Order
{
    public class OrderProduct
    {
        [JsonProperty(PropertyName = "gtin")]
        public string Gtin { get; set; }

        [JsonProperty(PropertyName = "codeTnVed")]
        public string CodeTnVed { get; set; }

        /// <summary>
        /// A plain int, so an unset quantity is 0 and looks like a real 0.
        /// </summary>
        [JsonProperty(PropertyName = "quantity")]
        public int Quantity { get; set; }

        [JsonProperty(PropertyName = "serialNumberType")]
        public SerialNumberTypeEnum SerialNumberType { get; set; }

        /// <summary>
        /// Nothing here creates the list, so it is null until assigned.
        /// </summary>
        [JsonProperty(PropertyName = "serialNumbers")]
        public List<string> SerialNumbers { get; set; }

        [JsonProperty(PropertyName = "productionLine")]
        public string ProductionLine { get; set; }

        [JsonProperty(PropertyName = "templateId")]
        public int TemplateId { get; set; }
    }
}
