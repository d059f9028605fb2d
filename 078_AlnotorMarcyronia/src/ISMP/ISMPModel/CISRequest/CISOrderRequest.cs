/*
 * Signed order submission. The document text goes under "document", its signature under
 * "signature", and DocumentFormat as "document_format".
 */
using Alnotor.Marcyronia.General.GeneralModel;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.CISRequest
{
    public class CISOrderRequest
    {
        [JsonProperty(PropertyName = "document")]
        public string DocumentPlainData { get; set; }

        [JsonProperty(PropertyName = "document_format")]
        public DocumentFormat DocumentFormat { get; set; }

        [JsonProperty(PropertyName = "signature")]
        public string Signature { get; set; }
    }
}
