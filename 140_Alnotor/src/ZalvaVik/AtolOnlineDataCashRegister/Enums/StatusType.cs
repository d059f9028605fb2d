using System.Runtime.Serialization;

namespace ZalvaVik.AtolOnlineDataCashRegister.Enums
{
    /// <summary>
    /// Статус обработки запроса
    /// </summary>
    public enum StatusType
    {
        /// <summary>
        /// Операция выполнена
        /// </summary>
        [EnumMember(Value = "done")]
        None = 0,

        /// <summary>
        /// Операция не была выполнена - ошибки (код ошибки и описание может быть в result)
        /// </summary>
        [EnumMember(Value = "fail")]
        Fail = 1,

        /// <summary>
        /// Операция поставлена в очередь запросов.
        /// </summary>
        [EnumMember(Value = "wait")]
        Wait = 2
    }
}
