using System.Runtime.Serialization;

namespace ZalvaVik.AtolOnlineDataCashRegister.Enums
{
    /// <summary>
    /// Serialized as "self" or "instruction". The implicit values are 0 and 1, so a default value
    /// is Independently.
    /// </summary>
    public enum CorrectionType
    {
        /// <summary>
        /// Коррекция "своя"
        /// </summary>
        [EnumMember(Value = "self")]
        Independently,
        /// <summary>
        /// Коррекция "по предписанию"
        /// </summary>
        [EnumMember(Value = "instruction")]
        OnPrescription
    }
}
