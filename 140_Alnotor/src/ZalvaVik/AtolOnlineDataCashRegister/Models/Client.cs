/*
 * Builds the buyer section of a receipt from the check parameters. It falls back to the configured
 * email when the check gives no buyer contact. A single contact string is sorted into Phone or
 * Email by its shape, and any property left null is left out of the JSON.
 */
using JetBrains.Annotations;
using Alnotor.Compact.Core;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse;
using Newtonsoft.Json;
using System.Text.RegularExpressions;

namespace ZalvaVik.AtolOnlineDataCashRegister.Models
{
    /// <summary>
    /// Данные о клиенте в транзакции
    /// </summary>
    [PublicAPI, JsonObject(MemberSerialization.OptIn)]
    public sealed class Client
    {
        public Client(AtolOnline settings, OpenCheckParameters clientInfo)
        {
            // Only a non-blank buyer contact is used. If it is present but fits neither pattern,
            // no contact is set and the settings email is not tried.
            if (!string.IsNullOrWhiteSpace(clientInfo.BuyerAddress))
            {
                FillClientContact(clientInfo.BuyerAddress);
            }
            else if (!string.IsNullOrWhiteSpace(settings.Email))
            {
                FillClientContact(settings.Email);
            }

            // Name and INN are copied even when null, in which case they are dropped from the
            // output.
            Name = clientInfo.ClientName;
            INN = clientInfo.ClientINN;
        }

        /// <summary>
        /// Email покупателя
        /// </summary>
        [JsonProperty("email", NullValueHandling = NullValueHandling.Ignore)]
        [LocalizedStringLength(64, "The email length should not exceed 64 characters.")]
        public string Email { get; private set; }
        /// <summary>
        /// Телефон покупателя
        /// </summary>
        [JsonProperty("phone", NullValueHandling = NullValueHandling.Ignore)]
        public string Phone { get; private set; }
        /// <summary>
        /// Наименование покупателя
        /// </summary>
		[JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
        [LocalizedStringLength(256, "The client's name should not exceed 256 characters.")]
        public string Name { get; private set; }
        /// <summary>
        /// ИНН покупателя
        /// </summary>
        [JsonProperty("inn", NullValueHandling = NullValueHandling.Ignore)]
        [LocalizedStringLength(12, 10, "The allowable number of characters for the Tax Identification Number is between 10 and 12, consisting of only digits.")]
        public string INN { get; private set; }

        /// <summary>
        /// Заполнение полей email и phone
        /// </summary>
        /// <param name="buyerAddress">Контактная информация клиента</param>
        private void FillClientContact(string buyerAddress)
        {
            // A phone must be "+" followed by exactly 11 digits, for example "+79001234567". The
            // value "89001234567" lacks the plus and is not stored.
            if (Regex.IsMatch(buyerAddress, @"^\+\d{11}$"))
            {
                Phone = buyerAddress;
            }
            if (Regex.IsMatch(buyerAddress, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
            {
                Email = buyerAddress;
            }
        }
    }
}
