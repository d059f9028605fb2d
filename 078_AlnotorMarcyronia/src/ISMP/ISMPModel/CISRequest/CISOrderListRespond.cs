/*
 * Order-list reply whose "subOrders" array fills SubOrders with MarkingCodeOrderInfo entries.
 */
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.CISRequest
{
    public class CISOrderListRespond
    {
        [JsonProperty(PropertyName = "subOrders")]
        public MarkingCodeOrderInfo[] SubOrders { get; set; }
    }
}
