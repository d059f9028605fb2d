using Alnotor.Compact.Core;
using Newtonsoft.Json;

namespace ZalvaVik.AtolOnlineDataCashRegister.Models
{
    /// <summary>
    /// Перевод (означает наличие банковского или платежного агента)
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class MoneyTransferOperator
    {
        /// <summary>
        /// Телефоны оператора перевода, ограничение: 19 символов
        /// </summary>
        [JsonProperty("phones", NullValueHandling = NullValueHandling.Ignore)]
        [LocalizedStringLength(19, "The allowable number of characters for the operator of the translation's phone is 19 characters.")]
        public string[] Phones { get; private set; }
        /// <summary>
        /// Наименование оператора перевода, ограничение: 64 символов
        /// </summary>
        [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
        [LocalizedStringLength(64, "The allowable number of characters for the operator of the translation's name is 64 characters.")]
        public string Name { get; private set; }
        /// <summary>
        /// Адрес оператора перевода, ограничение: 256 символов
        /// </summary>
        [JsonProperty("address", NullValueHandling = NullValueHandling.Ignore)]
        [LocalizedStringLength(256, "The allowable number of characters for the operator of the translation's address is 256 characters.")]
        public string Address { get; private set; }
        /// <summary>
        /// ИНН оператора перевода, ограничение: 12 символов
        /// </summary>
        [JsonProperty("inn")]
        [LocalizedStringLength(12, "The allowable number of characters for the operator of the translation's TIN (Taxpayer Identification Number) is 12 characters.")]
        public string INN { get; private set; }
    }
}
