using System;

namespace Alnotor.Warehouse.Compact
{
    public class ExchangeStatusChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Free-form status text for display.
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// Есть ли на клиенте файлы, которые можно выгружать
        /// </summary>
        public bool HasFilesReadyToExchange { get; set; }
    }
}
