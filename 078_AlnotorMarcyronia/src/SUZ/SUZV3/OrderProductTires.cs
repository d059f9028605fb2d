/*
 * One product line of a tires order for Newtonsoft.Json. Gtin, quantity, serial number type and
 * template id are required. Exporter taxpayer id, serial numbers and sticker id may be null, and
 * are then omitted on write.
 */
namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    public class OrderProductTires 
    {

        [Newtonsoft.Json.JsonProperty("exporterTaxpayerId", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        
        public string ExporterTaxpayerId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("gtin", Required = Newtonsoft.Json.Required.Always)]
        
        public string Gtin { get; set; }
    
        /// <summary>
        /// An int cannot be null, so the required check never trips on write; an unset quantity is
        /// sent as 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("quantity", Required = Newtonsoft.Json.Required.Always)]
        
        public int Quantity { get; set; }
    
        [Newtonsoft.Json.JsonProperty("serialNumberType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderProductTiresSerialNumberType SerialNumberType { get; set; }
    
        /// <summary>
        /// No constructor creates this list, so it is null by default and its key is skipped when
        /// written.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("serialNumbers", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        
        public System.Collections.Generic.ICollection<string> SerialNumbers { get; set; }
    
        [Newtonsoft.Json.JsonProperty("stickerId", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        
        public string StickerId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("templateId", Required = Newtonsoft.Json.Required.Always)]
        
        public int TemplateId { get; set; }
    }

}
