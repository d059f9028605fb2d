/*
 * One product line inside OrderDtoBicycle.Products: GTIN, code count, serial number mode, optional
 * serial numbers and sticker, and a template id.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public class OrderProductBicycle
    {
        
        [JsonProperty("gtin", Required = Required.Always)]
        public string Gtin { get; set; }
    
        /// <summary>
        /// Required.Always cannot catch an unset value here. An int defaults to 0, so a forgotten
        /// quantity looks exactly like a real 0.
        /// </summary>
        [JsonProperty("quantity", Required = Required.Always)]
        public int Quantity { get; set; }
    
        [JsonProperty("serialNumberType", Required = Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Alnotor.Marcyronia.SUZ.SUZV3.OrderProductBicycleSerialNumberType SerialNumberType { get; set; }
    
        /// <summary>
        /// Left out of the JSON while null. Nothing here creates the collection, so callers must
        /// assign one to send serial numbers.
        /// </summary>
        [JsonProperty("serialNumbers", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> SerialNumbers { get; set; }
    
        [JsonProperty("stickerId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string StickerId { get; set; }

        /// <summary>
        /// Also a plain int, so an unassigned template id is 0.
        /// </summary>
        [JsonProperty("templateId", Required = Required.Always)]
        public int TemplateId { get; set; }
    
    }

}
