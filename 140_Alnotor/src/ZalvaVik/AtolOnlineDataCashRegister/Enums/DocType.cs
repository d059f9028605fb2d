/*
 * Receipt document kinds numbered 1 to 4 with no 0 member, so default(DocType) matches none of
 * them; the EnumMember strings are the serialized form.
 */
using System.Runtime.Serialization;

namespace ZalvaVik.AtolOnlineDataCashRegister.Enums
{
    /// <summary>
    /// Тип документа
    /// </summary>
    public enum DocType
    {
        [EnumMember(Value = "sell")]
        In = 1,

        [EnumMember(Value = "sell_refund")]
        InReturn = 2,

        [EnumMember(Value = "buy")]
        Out = 3,

        [EnumMember(Value = "buy_refund")]
        OutReturn = 4
    }
}
