using System.Runtime.Serialization;

namespace ZalvaVik.AtolOnlineDataCashRegister.Enums
{
    /// <summary>
    /// Done is 0, so a default OperationStatus reads as done, not as waiting.
    /// </summary>
    public enum OperationStatus
    {
        /// <summary>
        /// Операция выполнена
        /// </summary>
        [EnumMember(Value = "done")]
        Done = 0,
        /// <summary>
        /// Операция не была выполнена - ошибки (код ошибки и описание может быть в result) 
        /// </summary>
        [EnumMember(Value = "fail")]
        Fail = 1,
        // Операция поставлена в очередь запросов. required
        /// <summary>
        /// constant@Operation has been queued and waiting to be processed.
        /// </summary>
        [EnumMember(Value = "wait")]
        Wait = 2
    }
}
