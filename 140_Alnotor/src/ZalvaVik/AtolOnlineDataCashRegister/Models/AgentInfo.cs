/*
 * Wraps an agent type and the paying-agent details for a receipt. Each constructor takes a
 * different kind of agent properties and passes it to PayingAgent. PayingAgent is left out of the
 * JSON when it is null.
 */
using ZalvaVik.AtolOnlineDataCashRegister.Enums;
using Alnotor.Warehouse.Compact;
using Newtonsoft.Json;

namespace ZalvaVik.AtolOnlineDataCashRegister.Models
{
    /// <summary>
    /// Данные о платежном агенте в чеке
    /// </summary>
    public class AgentInfo
    {
        public AgentInfo(AgentType type, CRPayAgentProps agentInfo)
        {
            Type = type;
            PayingAgent = new PayingAgent(agentInfo);
        }

        /// <summary>
        /// Works like the other constructor, except that the bank agent properties are what build
        /// PayingAgent.
        /// </summary>
        public AgentInfo(AgentType type, CRPayBankAgentProps bankInfo)
        {
            Type = type;
            PayingAgent = new PayingAgent(bankInfo);
        }

        [JsonProperty("type")]
        public AgentType Type { get; private set; }

        [JsonProperty("paying_agent", NullValueHandling = NullValueHandling.Ignore)]
        public PayingAgent PayingAgent { get; private set; }
    }
}
