using System.Collections.Generic;
using JetBrains.Annotations;
using ZalvaVik.AtolOnlineDataCashRegister.Interfaces;
using Alnotor.Compact.Core;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Newtonsoft.Json;

namespace ZalvaVik.AtolOnlineDataCashRegister.Models
{
    /// <summary>
    /// Чек коррекции
    /// </summary>
    [PublicAPI, JsonObject(MemberSerialization.OptIn)]
    public sealed class Correction : IPaymentContainer
    {
        /// <summary>
        /// The lists start empty so that AddPayment and AddTax never meet a null list. An empty
        /// list still serializes as []. CorrectionInfo is not set here, and because it is
        /// Required.Always it must be assigned before serialization, or serialization throws.
        /// Cashier has no setter outside this class, so it is always omitted.
        /// </summary>
        public Correction(AtolOnline settings)
        {
            Company = new Company(settings);
            Payments = new List<Payment>();
            VATRates = new List<VatRateInfo>();
        }

        /// <summary>
        /// Компания
        /// </summary>
        [JsonProperty("company", Required = Required.Always)]
        public Company Company { get; private set; }
        /// <summary>
        /// Данные коррекции
        /// </summary>
        [JsonProperty("correction_info", Required = Required.Always)]
        public CorrectionInfo CorrectionInfo { get; set; }
        /// <summary>
        /// Платежи, составляющие итог чека
        /// </summary>
        [JsonProperty("payments", Required = Required.Always)]
        public List<Payment> Payments { get; private set; }
        /// <summary>
        /// Налоги, с указанием ставок НДС, применяемые к предмету расчета
        /// </summary>
        [JsonProperty("vats", Required = Required.Always)]
        [LocalizedRequired("Correction receipt tax is mandatory.")]
        public List<VatRateInfo> VATRates { get; private set; }
        /// <summary>
        /// Кассир
        /// </summary>
        [JsonProperty("cashier", NullValueHandling = NullValueHandling.Ignore)]
        [LocalizedStringLength(64, "Cashier's full name should contain up to 64 characters.")]
        public string Cashier { get; private set; }
        /// <summary>
        /// Номер автомата
        /// </summary>
        [JsonProperty("device_number", NullValueHandling = NullValueHandling.Ignore)]
        [LocalizedStringLength(20, 1, "The factory number of the automated settlement device should contain from 1 to 20 characters.")]
        public string DeviceNumber { get; set; }


        /// <summary>
        /// Добавить платеж
        /// </summary>
        /// <param name="payment">Платеж</param>
        public void AddPayment(Payment payment)
        {
            // Payments are appended in call order, with no merging of duplicates and no check of
            // the amount.
            Payments.Add(payment);
        }

        /// <summary>
        /// Добавить сведения о налоге позиции чека
        /// </summary>
        /// <param name="tax">Сведения о налоге</param>
        public void AddTax(VatRateInfo tax)
        {
            // Taxes are appended as given, and the same rate added twice appears twice.
            VATRates.Add(tax);
        }
    }
}
