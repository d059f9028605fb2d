/*
 * Status reply from the online settings service, read with Json.NET; the attributes map the JSON
 * keys, including the OData "@odata.context" key, onto the properties.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Windows;

namespace Alnotor.ZalvaVik.Desktop
{
    public class OnlineSettingsStatusDTO
    {
        [JsonProperty("@odata.context")]
        public string OdataContext { get; set; }

        [JsonProperty("errorCode")]
        public int ErrorCode { get; set; }

        [JsonProperty("errorMessage")]
        public string ErrorMessage { get; set; }

        [JsonProperty("connected")]
        public bool Connected { get; set; }
    }    
}
