/*
 * Describes one form of payment and its sum in a receipt. The amount arrives as a double and is
 * stored as a decimal.
 */
using System;
using JetBrains.Annotations;
using ZalvaVik.AtolOnlineDataCashRegister.Enums;
using Newtonsoft.Json;

namespace ZalvaVik.AtolOnlineDataCashRegister.Models
{
    /// <summary>
    /// Сведения о форме оплаты
    /// </summary>
    [PublicAPI, JsonObject(MemberSerialization.OptIn)]
    public class Payment
    {
        public Payment(PaymentType type, double amount)
        {
            Type = type;
            // The conversion keeps at most 15 significant digits, so 0.1 + 0.2 becomes 0.3. NaN,
            // infinity and out-of-range values throw OverflowException.
            Amount = Convert.ToDecimal(amount);
        }

        /// <summary>
        /// Форма расчета
        /// </summary>
        [JsonProperty("type", Required = Required.Always)]
        public PaymentType Type { get; private set; }
        /// <summary>
        /// Сумма оплаты
        /// </summary>
        [JsonProperty("sum", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public decimal Amount { get; private set; }
    }
}
