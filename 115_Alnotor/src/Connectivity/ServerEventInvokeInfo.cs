using System;

namespace Alnotor.Connectivity
{
    /// <summary>
    /// Событие, происходящее в zalvaVik
    /// </summary>
    public class ServerEventInvokeInfo
    {
        /// <summary>
        /// Создает объект события
        /// </summary>
        /// <param name="eventType"> Тип события</param>
        /// <param name="connectorId"> ID модуля</param>
        /// <param name="methodName">Наименование события</param>
        public ServerEventInvokeInfo(EventType eventType, string connectorId, string methodName)
        {
            // Plain value holder. None of the values are checked.
            EventType = eventType;
            ConnectorId = connectorId;
            MethodName = methodName;
        }

        /// <summary>
        /// Тип события
        /// </summary>
        public EventType EventType { get; set; }

        /// <summary>
        /// Идентификатор модуля
        /// </summary>
        public string ConnectorId { get; set; }

        /// <summary>
        /// Наименование события
        /// </summary>
        public string MethodName { get; set; }

        /// <summary>
        /// Является ли это стандартной операцией "модуля"
        /// </summary>
        [Obsolete]
        public bool IsZalvaVikOperation { get { return string.IsNullOrEmpty(ConnectorId); } }
    }
}
