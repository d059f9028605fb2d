/*
 * Carries one connector call into a debug session: which connector, which method and with what
 * arguments, tagged by a call id that pairs the call with the result the session posts later.
 */
namespace Alnotor.Warehouse
{
    using System;

    /// <summary>
    /// Описание вызова метода коннектора, передаваемое в отладочную сессию.
    /// </summary>
    public class DebugInvokeArgs
    {
        private string callId = "";

        public DebugInvokeArgs()
        {
            // Each new instance gets a fresh GUID string, so two calls share an id only when
            // CallId is set by hand.
            this.callId = Guid.NewGuid().ToString();
        }

        /// <summary>Уникальный Ид вызова</summary>
        public string CallId
        {
            get
            {
                return this.callId;
            }

            set
            {
                this.callId = value;
            }
        }

        /// <summary>Ид коннектора</summary>
        public string ConnectorId { get; set; }

        /// <summary>Имя вызываемого метода</summary>
        public string MethodName { get; set; }

        /// <summary>Аргументы вызова</summary>
        public InvokeArgs Args { get; set; }
    }
}
