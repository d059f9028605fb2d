/*
 * Runs one content-update exchange. It first asks the server, through a polling service bound to
 * the given storage service, which files need updating, with images, fonts and translations all
 * requested. It then hands any returned files to the current AdvDataExchanger to download. The
 * polling service is disposed before the download starts, so its status subscription ends first.
 * Timeouts, polling errors, a file that was not downloaded and exceptions are all logged and
 * returned as false. True means either that every file downloaded or that there was nothing to
 * update.
 */
using System;
using System.Collections.Generic;
using Alnotor.Platform.Exchange.ViewModels;

namespace Alnotor.Warehouse.Compact.Exchanging
{
    /// <summary>
    /// Обменщик для получения актуальных данных.
    /// Использует ActualDataPollingService для polling'а до получения файлов.
    /// </summary>
    public class ActualDataExchanger
    {
        /// <summary>
        /// Таймаут по умолчанию для запросов
        /// </summary>
        private const int DefaultRequestTimeout = 14000;

        /// <summary>
        /// Выполняет полный цикл обмена: polling + загрузка файлов.
        /// </summary>
        /// <param name="dataStorageService">Сервис хранения данных</param>
        /// <param name="config">Конфигурация polling (null = значения по умолчанию)</param>
        /// <returns>true если обмен успешен</returns>
        public bool ExecuteExchange(
            IDataStorageService dataStorageService,
            ActualDataPollingConfig config)
        {
            // This check is outside the try, so a null storage service throws instead of returning
            // false.
            if (dataStorageService == null)
                throw new ArgumentNullException("dataStorageService");

            // A null config gets the defaults: a 2000 ms interval, a 60000 ms overall limit and 30
            // attempts.
            if (config == null)
                config = new ActualDataPollingConfig();

            Log.Write(LR.Get("ActualDataExchanger: Starting exchange"), Log.LogType.CONNECTIONS);

            try
            {
                // 1. Polling для получения списка файлов
                ActualDataPollingResult result;

                // The using block unsubscribes the service from ExchangeStatusChanged before the
                // download step runs.
                using (var pollingService = new ActualDataPollingService(dataStorageService))
                {
                    var request = DataExchanging.CreateAndFillUpdateRequestData(
                        true,  // images
                        true,  // fonts
                        true); // translations

                    // The 14000 ms value is passed on for each request. The overall time and
                    // attempt limits come from config.
                    result = pollingService.PollForActualData(request, DefaultRequestTimeout, config);
                }

                // TimedOut is set both when the time limit is reached and when the attempt limit
                // is exceeded. Checking Success as well catches failure results, which have
                // TimedOut false.
                if (result.TimedOut || !result.Success)
                {
                    Log.Write(String.Format(LR.Get("ActualDataExchanger: Polling failed - TimedOut={0}, Error={1}"),
                        result.TimedOut,
                        result.ErrorMessage ?? LR.Get("none")), Log.LogType.WARNING);
                    return false;
                }

                // 2. Загрузка файлов (если есть)
                if (result.Files != null && result.Files.Count > 0)
                {
                    Log.Write(String.Format(LR.Get("ActualDataExchanger: Downloading {0} files"),
                        result.Files.Count), Log.LogType.CONNECTIONS);

                    // The download outcome becomes the exchange result directly. One failed file
                    // makes the whole exchange false.
                    bool downloadSuccess = DownloadFiles(result.Files);

                    Log.Write(String.Format(LR.Get("ActualDataExchanger: Exchange completed, success={0}"),
                        downloadSuccess), Log.LogType.CONNECTIONS);

                    return downloadSuccess;
                }

                // When the server has finished and the list is empty, the exchange still counts as
                // successful.
                Log.Write(LR.Get("ActualDataExchanger: No files to update, exchange successful"), Log.LogType.CONNECTIONS);
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from polling or downloading is reported as false and is not
                // rethrown.
                Log.Write(LR.Get("ActualDataExchanger: Exception during exchange"), ex, Log.LogType.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Скачивает файлы используя существующий механизм AdvDataExchanger
        /// </summary>
        private bool DownloadFiles(IList<ContentFileInfo> files)
        {
            try
            {
                AdvDataExchanger exchanger = AdvDataExchanger.CurrentExchanger;
                // The download goes through the shared AdvDataExchanger.CurrentExchanger instead
                // of a new instance.
                var result = exchanger.ExecuteContentFileListExchange(files, true);

                // Проверяем результаты загрузки
                // Если хотя бы один файл не скачан - возвращаем false
                foreach (var fileResult in result.FileResults)
                {
                    // The loop stops at the first failed entry and logs only that file. Later
                    // entries are not checked.
                    if (!fileResult.Value)
                    {
                        Log.Write(String.Format(LR.Get("ActualDataExchanger: Failed to download {0}"),
                            fileResult.Key), Log.LogType.WARNING);
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // An exception here also returns false, so the caller cannot tell it apart from a
                // failed file.
                Log.Write(LR.Get("ActualDataExchanger: Exception during file download"), ex, Log.LogType.ERROR);
                return false;
            }
        }
    }
}
