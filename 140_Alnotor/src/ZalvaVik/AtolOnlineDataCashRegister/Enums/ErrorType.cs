using System.Runtime.Serialization;

namespace ZalvaVik.AtolOnlineDataCashRegister.Enums
{
    /// <summary>
    /// Тип ошибки
    /// </summary>
    public enum ErrorType
    {
        /// <summary>
        /// В случае, если ошибки нет - поле не присутствует
        /// </summary>
        [EnumMember(Value = "none")]
        None = 0,

        /// <summary>
        /// Неопознанная ошибка
        /// </summary>
        [EnumMember(Value = "unknown")]
        Unknown = 1,

        /// <summary>
        /// Ошибка не из-за действий пользователя - бизнеса. Т.е. Ошибка в софте, сеть.
        /// </summary>
        [EnumMember(Value = "system")]
        System = 2,

        /// <summary>
        /// Ошибка в Драйвере ККМ
        /// </summary>
        [EnumMember(Value = "driver")]
        Driver = 3,

        /// <summary>
        /// Values 0–5 are explicit so they stay fixed. None is 0, so an unset ErrorType reads as no
        /// error.
        /// </summary>
        [EnumMember(Value = "timeout")]
        Timeout = 4,

        /// <summary>
        /// Ошибка вызвана настройками ККТ или неверными входными данными - т.е. это ошибка Клиента (бизнеса)
        /// </summary>
        [EnumMember(Value = "agent")]
        Agent = 5
    }
}
