/*
 * Request filter for the marked-code list. It extends CISListRequest with four string fields, each
 * written by Newtonsoft.Json under the camel-case key named in its attribute.
 */
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.CISProduct
{
    public class CISMarkedListRequest : CISListRequest
    {
        [JsonProperty(PropertyName = "turnoverType")]
        public string TurnoverType { get; set; }

        [JsonProperty(PropertyName = "registryType")]
        public string RegistryType { get; set; }

        [JsonProperty(PropertyName = "agentInn")]
        public string AgentInn { get; set; }
        
        [JsonProperty(PropertyName = "previousAgentInn")]
        public string PreviousAgentInn { get; set; }
    }
}
