/*
 * One product line of a tobacco order for Newtonsoft.Json; it has the same keys as the other order
 * product lines plus mrp, a required string.
 */
namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    public class OrderProductTobacco 
    {

        [Newtonsoft.Json.JsonProperty("gtin", Required = Newtonsoft.Json.Required.Always)]
        
        public string Gtin { get; set; }
    
        /// <summary>
        /// Required.Always means a null Mrp stops serialization with an exception, so it must be
        /// set before the order is written.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("mrp", Required = Newtonsoft.Json.Required.Always)]
        
        public string Mrp { get; set; }
    
        [Newtonsoft.Json.JsonProperty("quantity", Required = Newtonsoft.Json.Required.Always)]
        
        public int Quantity { get; set; }
    
        [Newtonsoft.Json.JsonProperty("serialNumberType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderProductTobaccoSerialNumberType SerialNumberType { get; set; }
    
        /// <summary>
        /// Left null unless set; a null list, like a null sticker id, is omitted from the output.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("serialNumbers", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        
        public System.Collections.Generic.ICollection<string> SerialNumbers { get; set; }
    
        [Newtonsoft.Json.JsonProperty("stickerId", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        
        public string StickerId { get; set; }
    
        /// <summary>
        /// A plain int, so a template id that is never set is written as 0 rather than rejected.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("templateId", Required = Newtonsoft.Json.Required.Always)]
        
        public int TemplateId { get; set; }
    }

}
