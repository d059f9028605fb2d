using System.Runtime.Serialization;

namespace ZalvaVik.AtolOnlineDataCashRegister.Enums
{
    /// <summary>
    /// The EnumMember values are the strings that go on the wire. Members can be renamed freely,
    /// but editing a Value changes what is sent. The implicit numbering runs 0–6.
    /// </summary>
    public enum AgentType
    {
        /// <summary>
        /// Банковский платежный агент
        /// </summary>
        [EnumMember(Value = "bank_paying_agent")]
        BankAgent,
        /// <summary>
        /// Банковский платежный субагент
        /// </summary>
        [EnumMember(Value = "bank_paying_subagent")]
        BankSubAgent,
        /// <summary>
        /// Платежный агент
        /// </summary>
        [EnumMember(Value = "paying_agent")] 
        PayingAgent,
        /// <summary>
        /// Платежный субагент
        /// </summary>
        [EnumMember(Value = "paying_subagent")] 
        PayingSubAgent,
        /// <summary>
        /// Поверенный
        /// </summary>
        [EnumMember(Value = "attorney")] 
        Attorney,
        /// <summary>
        /// Комиссионер/агент
        /// </summary>
        [EnumMember(Value = "commission_agent")] 
        Commissioner,
        /// <summary>
        /// Другой тип агента
        /// </summary>
        [EnumMember(Value = "another")] 
        Other
    }
}
