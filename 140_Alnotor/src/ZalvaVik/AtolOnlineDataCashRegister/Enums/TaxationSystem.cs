// ATOL Online's taxation system ("sno"), in no part: written from Company, its caller, with the service's names.
using System.Runtime.Serialization;

namespace ZalvaVik.AtolOnlineDataCashRegister.Enums
{
    public enum TaxationSystem
    {
        [EnumMember(Value = "osn")]
        Common,
        [EnumMember(Value = "usn_income")]
        Simplified,
        [EnumMember(Value = "usn_income_outcome")]
        SimplifiedMinusOutlay,
        [EnumMember(Value = "envd")]
        UnifiedImputedIncome,
        [EnumMember(Value = "esn")]
        UnifiedAgricultural,
        [EnumMember(Value = "patent")]
        Patent,
    }
}
