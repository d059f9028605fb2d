using Alnotor.Warehouse;

namespace Alnotor.Connectivity
{
    /// <summary>
    /// Общий интерфейс внешнего коннектора информационных баз.<br></br>
    /// Предназначен для синхронного вызова методов информационной базы (IB) <br></br>
    /// </summary>
	public interface IConnector : IConnectivityBase
	{
        #region Properties Input/Out

        /// <summary>
        /// Количество секунд, в течение которых можно ожидать некоторое время вызываемый метод.<br></br>
        /// Если значение Timeout = 0, то ожидается неопределенное время.
        /// </summary>
        int Timeout { get; set; }

        /// <summary>
        /// Поведение при таймауте:<br></br>
        /// TimeoutBehavior.Connect - только при установке соединения, последующие транзакции могут работать неограниченное время. (при TImeout=0)<br></br>
        /// TimeoutBehavior.Transaction - только при коннекте и при выполнении транзакции, архивация может работать неограниченное время. (при TImeout=0)<br></br>
        /// TimeoutBehavior.AlwaysConnect - полностью игнорировать Timeout при любых вызовах (при Timeout=0)<br></br>
        /// TimeoutBehavior.AlwaysTransaction - при любой активности всегда переустанавливать таймер. Транзакция всегда обрывается только через Timeout времени после завершения транзакции (при Timeout=0)<br></br>
        /// Ответственность за задание и взаимное внутр. согласованние полей TimeoutBehaior и Timeout полностью лежит на разработчике<br></br>
        /// коннектора. Однако TimeoutBehavior.Override должно не работать в эмуляторе (только на устройстве).<br></br>
        /// Обращение без установки любой из вышеперечисленных опций - использует TimeoutBehavior.Transacion.<br></br>
        /// </summary>
        TimeoutBehavaior TimeoutBehavaior { get; set; }

        /// <summary>
        /// Поддержка передачи информации о устройстве (Идентификатор устройства/Код устройства)
        /// </summary>
        bool IsSupportDeviceInfoInArgs { get; }

        #endregion

        #region Synchronous data requests

        /// <summary>
        /// Это обычно построенная по определенному соглашению строка, включающая информацию <br></br>
        /// об имени метода и его параметрах. Возвращаемые результаты в дополнение к прямым событиям<br></br>
        /// дополняются дейсивиями, произошедшими с базой.<br></br>
        /// См. описание коннектора для конкретного параметра запроса<br></br>
        /// </summary>
        /// <param name="methodName">имя метода</param>
        /// <param name="args">допустимый список параметров внешнего метода</param>
        /// <returns>Внешний метод не обязан вообще возвращать данные, в таком случае возвращается null</returns>
        object InvokeMethod(string methodName, object[] args = null);

        /// <summary>
        /// Поведение таймаута
        /// </summary>
        bool IsSelfTimeoutBehavior { get; }
        #endregion

        /// <summary>
        /// The designer's text of an invoke-method action on this connector ("" gives the designer's own), and the type
        /// of its result (null gives InvokeResult).
        /// </summary>
        string GetDisplayTextForAction(InvokeMethodAction action);
        System.Type GetResultType(InvokeMethodAction action);
    }
}
