/*
 * Draft order payload. The document travels as one string under "document", alongside the
 * DocumentFormat value.
 */
using Alnotor.Marcyronia.General.GeneralModel;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.CISRequest
{
    public class CISOrderDraftRequest    
    {
        [JsonProperty(PropertyName = "document_format")]
        public DocumentFormat DocumentFormat { get; set; }

        [JsonProperty(PropertyName = "document")]
        public string Document { get; set; }
    }
}
