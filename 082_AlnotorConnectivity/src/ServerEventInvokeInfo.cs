using System;

namespace Alnotor.Connectivity
{
    /// <summary>
    /// Specifies the point of invocation for server event
    /// </summary>
    public class ServerEventInvokeInfo
    {
        /// <summary>
        /// Constructor for inner use
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="connectorId"></param>
        public ServerEventInvokeInfo(EventType eventType, string connectorId, string methodName)
        {
            this.EventType = eventType;
            this.ConnectorId = connectorId;
            this.MethodName = methodName;
        }

        /// <summary>
        /// Event type to identify
        /// </summary>
        public EventType EventType { get; set; }

        /// <summary>
        /// Id of connector, that produces invocation.
        /// </summary>
        public string ConnectorId { get; set; }

        /// <summary>
        /// Method name, for mobile operation or connector
        /// </summary>
        public string MethodName { get; set; }

        /// <summary>
        /// Checking, is event raised by ZalvaVik code, or by some connector.
        /// </summary>
        [Obsolete]
        public bool IsZalvaVikOperation
        {
            // A null or empty ConnectorId both count as an event not raised by a connector, so the
            // two cases cannot be told apart here.
            get { return String.IsNullOrEmpty(this.ConnectorId); }
        }


    }
}
