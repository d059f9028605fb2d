using System.Runtime.Serialization;

namespace ZalvaVik.AtolOnlineDataCashRegister.Enums
{
    /// <summary>
    /// Типы ставок НДС.
    /// </summary>
    public enum VATRate
    {
        /// <summary>
        /// Без НДС
        /// </summary>
        [EnumMember(Value = "none")]
        NONE,

        /// <summary>
        /// НДС по ставке (0%)
        /// </summary>
        [EnumMember(Value = "vat0")]
        VAT0,

        /// <summary>
        /// НДС по ставке 10%
        /// </summary>
        [EnumMember(Value = "vat10")]
        VAT10,

        /// <summary>
        /// НДС по ставке 20%
        /// </summary>
        [EnumMember(Value = "vat18")]
        VAT18,

        /// <summary>
        /// НДС чека по ставке 10/110
        /// </summary>
        [EnumMember(Value = "vat110")]
        VAT110,

        /// <summary>
        /// НДС чека по ставке 20/120
        /// </summary>
        [EnumMember(Value = "vat118")]
        VAT118,

        /// <summary>
        /// НДС чека по расч. ставке 20%
        /// </summary>
        [EnumMember(Value = "vat20")]
        VAT20,

        /// <summary>
        /// НДС чека по расч. ставке 20/120
        /// </summary>
        [EnumMember(Value = "vat120")]
        VAT120
    }
}
