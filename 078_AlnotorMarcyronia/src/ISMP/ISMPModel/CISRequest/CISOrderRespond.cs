/*
 * Order-creation reply that carries only the "order_id" string as OrderId.
 */
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.CISRequest
{
    public class CISOrderRespond    
    {
        [JsonProperty(PropertyName = "order_id")]
        public string OrderId { get; set; }
    }
}
