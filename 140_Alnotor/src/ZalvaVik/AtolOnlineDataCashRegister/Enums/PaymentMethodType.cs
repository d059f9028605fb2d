using System.Runtime.Serialization;

namespace ZalvaVik.AtolOnlineDataCashRegister.Enums
{
    /// <summary>
    /// There are no explicit values, so members are numbered 0–6 in order. The wire string comes
    /// from EnumMember, so reordering changes only the numeric value.
    /// </summary>
    public enum PaymentMethodType
    {
        /// <summary>
        /// Предоплата 100%
        /// </summary>
        [EnumMember(Value = "full_prepayment")]
        Prepay,

        /// <summary>
        /// Предоплата
        /// </summary>
        [EnumMember(Value = "prepayment")]
        PartialPrepay,

        /// <summary>
        /// Аванс
        /// </summary>
        [EnumMember(Value = "advance")]
        Advance,

        /// <summary>
        /// Полный расчет
        /// </summary>
        [EnumMember(Value = "full_payment")]
        Full,

        /// <summary>
        /// Частичный расчёт и кредит
        /// </summary>
        [EnumMember(Value = "partial_payment")]
        PartialAndCredit,

        /// <summary>
        /// Кредит
        /// </summary>
        [EnumMember(Value = "credit")]
        Credit,

        /// <summary>
        /// Выплата по кредиту
        /// </summary>
        [EnumMember(Value = "credit_payment")]
        CreditPayment
    }
}
