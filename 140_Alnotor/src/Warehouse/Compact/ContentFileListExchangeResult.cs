using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Результат выполнения PullContentFilesList или PushContentFilesList - список имен файлов с индикацией результата скачивания/выгрузки
    /// </summary>
    public class ContentFileListExchangeResult
    {
        public ContentFileListExchangeResult()
        {
            // Starts empty so callers can add file results without a null check.
            FileResults = new Dictionary<string, bool>();
        }

        /// <summary>
        /// Maps a file name to whether its download or upload succeeded.
        /// </summary>
        public IDictionary<string, bool> FileResults { get; set; }

        public bool ToDeviceLicenseApplied { get; set; }
    }
}
