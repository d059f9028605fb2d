/*
 * Fills the seller section of a receipt from the cash register settings. Both constructors run the
 * same field fill, and the second also sets the settlement location when one is given. The
 * settings' tax system is translated into the enum sent as "sno", which the string enum converter
 * writes as a name rather than a number.
 */
using JetBrains.Annotations;
using ZalvaVik.AtolOnlineDataCashRegister.Enums;
using Alnotor.Compact.Core;
using Alnotor.Warehouse;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZalvaVik.AtolOnlineDataCashRegister.Models
{
    /// <summary>
    /// Компания
    /// </summary>
    [PublicAPI, JsonObject(MemberSerialization.OptIn)]
    public sealed class Company
    {
        public Company(AtolOnline settings)
        {
            // Location stays null here, so it is left out of the JSON.
            FillCompanyFields(settings);
        }

        public Company(AtolOnline settings, string placeOfPayments)
        {
            FillCompanyFields(settings);

            // A null or empty place keeps Location null. Whitespace-only text is not empty, so it
            // is stored as is.
            if (!string.IsNullOrEmpty(placeOfPayments))
            {
                Location = placeOfPayments;
            }
        }

        /// <summary>
        /// E-mail организации
        /// </summary>
        [JsonProperty("email", Required = Required.Always)]
        [LocalizedRequired("The company's email is not specified in the configuration settings.")]
        public string Email { get; private set; }
        /// <summary>
        /// Система налогообложения
        /// </summary>
        [JsonProperty("sno")]
        [JsonConverter(typeof(StringEnumConverter))]
        public TaxationSystem TaxationSystem { get; private set; }
        /// <summary>
        /// ИНН организации
        /// </summary>
        [JsonProperty("inn", Required = Required.Always)]
        [LocalizedRequired("The company's Tax Identification Number is not specified in the configuration settings.")]
        [LocalizedStringLength(12, 10, "The allowable number of characters for the Tax Identification Number is between 10 and 12, consisting of only digits.")]
        public string INN { get; private set; }
        /// <summary>
        /// Место расчетов
        /// </summary>
        [JsonProperty("payment_address", Required = Required.Always)]
        [LocalizedRequired("Store name is not specified in the configuration settings.")]
        [LocalizedStringLength(256, "The allowable number of characters for the place of settlement is 256 characters.")]
        public string PaymentAddress { get; private set; }
        /// <summary>
        /// Адрес расчетов
        /// </summary>
        [JsonProperty("location", NullValueHandling = NullValueHandling.Ignore)]
        [LocalizedStringLength(256, "The allowable number of characters for the settlement address is from 1 to 256.")]
        public string Location { get; private set; }

        /// <summary>
        /// Конвертация из TaxationSystemEnumType в TaxationSystem
        /// </summary>
        /// <param name="taxationSystem">Система налогообложения</param>
        /// <returns>Система налогообложения в формате Atol</returns>
        private TaxationSystem GetTaxationSystem(AtolOnline.TaxationSystemEnumType taxationSystem)
        {
            // Each of the six settings values maps to the Atol value of the same name. Any other
            // value falls to Common, so an unlisted value is sent as Common rather than raising an
            // error.
            switch (taxationSystem)
            {
                case AtolOnline.TaxationSystemEnumType.Common:               
                    return TaxationSystem.Common;
                case AtolOnline.TaxationSystemEnumType.Simplified:
                    return TaxationSystem.Simplified;
                case AtolOnline.TaxationSystemEnumType.SimplifiedMinusOutlay:
                    return TaxationSystem.SimplifiedMinusOutlay;
                case AtolOnline.TaxationSystemEnumType.UnifiedImputedIncome:
                    return TaxationSystem.UnifiedImputedIncome;
                case AtolOnline.TaxationSystemEnumType.UnifiedAgricultural:
                    return TaxationSystem.UnifiedAgricultural;
                case AtolOnline.TaxationSystemEnumType.Patent:
                    return TaxationSystem.Patent;
                default:
                    return TaxationSystem.Common;
            }
        }

        /// <summary>
        /// Sets every required field in one place so both constructors agree. Values are copied
        /// without checks, and the presence and length rules are left to the attributes.
        /// </summary>
        private void FillCompanyFields(AtolOnline settings)
        {
            Email = settings.Email;
            INN = settings.INN;
            // The value is converted rather than copied because the settings use their own enum
            // type.
            TaxationSystem = GetTaxationSystem(settings.DefaultTaxSystem);
            // PaymentAddress feeds "payment_address", whose required rule reports a missing store
            // name.
            PaymentAddress = settings.PaymentAddress;
        }
    }
}
