using Alnotor.Compact.Core;
using Alnotor.Warehouse.Compact;
using Newtonsoft.Json;

namespace ZalvaVik.AtolOnlineDataCashRegister.Models
{
    /// <summary>
    /// Данные о платежном агенте
    /// </summary>
    public class PayingAgent
    {
        /// <summary>
        /// Every property has a private setter and is only assigned inside this class. Any property
        /// left null is omitted from the JSON.
        /// </summary>
        public PayingAgent(CRPayAgentProps agentInfo)
        {
        }

        /// <summary>
        /// Same rule as above: properties left null are left out of "paying_agent".
        /// </summary>
        public PayingAgent(CRPayBankAgentProps bankAgentInfo)
        {
        }

        /// <summary>
        /// Наименование операции
        /// </summary>
        [JsonProperty("operation", NullValueHandling = NullValueHandling.Ignore)]
        [LocalizedStringLength(24, "The allowable number of characters for the name of the operation is 24 characters.")]
        public string Operation { get; private set; }
        /// <summary>
        /// Телефоны платежного агента
        /// </summary>
        [JsonProperty("phones", NullValueHandling = NullValueHandling.Ignore)]
        [LocalizedStringLength(19, "The allowable number of characters for the payment agent's phone is 19 characters.")]
        public string[] Phones { get; private set; }
        /// <summary>
        /// Оператор по приему платежей
        /// </summary>
        [JsonProperty("receive_payments_operator", NullValueHandling = NullValueHandling.Ignore)]
        public ReceivePaymentsOperator ReceivePaymentsOperator { get; private set; }
        /// <summary>
        /// Перевод (означает наличие банковского или платежного агента)
        /// </summary>
        [JsonProperty("money_transfer_operator", NullValueHandling = NullValueHandling.Ignore)]
        public MoneyTransferOperator MoneyTransferOperator { get; private set; }
    }
}
