namespace Alnotor.Connectivity
{
    using Alnotor.Warehouse;

    /// <summary>
    /// Вызов метода коннектора, ожидающий обработки в отладочной сессии.
    /// </summary>
    internal class DebugCall
    {
        /// <summary>Ид отладочной сессии, обрабатывающей вызов</summary>
        public string WorkingSessionId { get; set; }

        /// <summary>Вызываемый коннектор</summary>
        public IConnectivityBase Connector { get; set; }

        /// <summary>Описание вызова</summary>
        public DebugInvokeArgs CallDescription { get; set; }
    }
}
