/*
 * A single wheelchairs order line for Newtonsoft.Json, nested in OrderDtoWheelchairs.Products.
 * Gtin, quantity, serial number type and template id are required; serial numbers and sticker id
 * may be null.
 */
namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    public class OrderProductWheelchairs 
    {

        [Newtonsoft.Json.JsonProperty("gtin", Required = Newtonsoft.Json.Required.Always)]
        
        public string Gtin { get; set; }
    
        [Newtonsoft.Json.JsonProperty("quantity", Required = Newtonsoft.Json.Required.Always)]
        
        public int Quantity { get; set; }
    
        /// <summary>
        /// StringEnumConverter writes the member name and reads it back; an unknown name makes
        /// deserialization fail.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("serialNumberType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderProductWheelchairsSerialNumberType SerialNumberType { get; set; }
    
        [Newtonsoft.Json.JsonProperty("serialNumbers", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        
        public System.Collections.Generic.ICollection<string> SerialNumbers { get; set; }
    
        [Newtonsoft.Json.JsonProperty("stickerId", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        
        public string StickerId { get; set; }
    
        /// <summary>
        /// An int defaults to 0, so leaving it unset still passes Required.Always and sends 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("templateId", Required = Newtonsoft.Json.Required.Always)]
        
        public int TemplateId { get; set; }
    }

}
