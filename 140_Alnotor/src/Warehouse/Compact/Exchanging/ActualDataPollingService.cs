using System;
using System.Collections.Generic;
using System.Threading;
using Alnotor.Platform.Exchange.ViewModels;

namespace Alnotor.Warehouse.Compact.Exchanging
{
    /// <summary>
    /// Сервис для polling'а актуальных данных с сервера.
    ///
    /// Выполняет запросы к серверу до тех пор, пока не будут получены файлы для обновления,
    /// сервер сообщит, что данных нет, или превышен таймаут.
    ///
    /// <example>
    /// <code>
    /// var service = new ActualDataPollingService(dataStorageService);
    /// var request = DataExchanging.CreateAndFillUpdateRequestData(true, true, true);
    /// var config = new ActualDataPollingConfig
    /// {
    ///     PollingIntervalMs = 2000,
    ///     MaxTimeoutMs = 60000,
    ///     MaxRetryCount = 30
    /// };
    ///
    /// var result = service.PollForActualData(request, 14000, config);
    ///
    /// if (result.Success &amp;&amp; result.Files.Count > 0)
    /// {
    ///     // Обработка файлов
    /// }
    /// </code>
    /// </example>
    /// </summary>
    public class ActualDataPollingService : IDisposable
    {
        private readonly IDataStorageService _dataStorageService;
        private string _lastExchangeStatus;
        private bool _hasFilesReady;
        private bool _disposed;
        private readonly object _statusLock = new object();

        /// <summary>
        /// Создаёт экземпляр сервиса
        /// </summary>
        /// <param name="dataStorageService">Сервис для обмена данными с сервером</param>
        /// <exception cref="ArgumentNullException">Если dataStorageService равен null</exception>
        public ActualDataPollingService(IDataStorageService dataStorageService)
        {
            if (dataStorageService == null)
                throw new ArgumentNullException("dataStorageService");

            _dataStorageService = dataStorageService;
            // The subscription is made in the constructor so status updates raised during the
            // first request are already seen; Dispose removes it.
            SubscribeToExchangeStatusChanged();
        }

        /// <summary>
        /// Сообщение сервера о том, что начата подготовка данных
        /// </summary>
        public bool IsServerPreparing
        {
            get
            {
                lock (_statusLock)
                {
                    // A null status counts as not preparing, so without any status event the first
                    // response ends the loop.
                    return string.Equals(_lastExchangeStatus, "Preparing", StringComparison.OrdinalIgnoreCase);
                }
            }
        }

        /// <summary>
        /// Статус обмена сервера
        /// </summary>
        public string LastExchangeStatus
        {
            get
            {
                lock (_statusLock)
                {
                    return _lastExchangeStatus;
                }
            }
        }

        /// <summary>
        /// Выполняет polling для получения актуальных данных.
        /// </summary>
        /// <param name="request">Запрос обновления</param>
        /// <param name="baseTimeout">Базовый таймаут для каждого подзапроса (мс)</param>
        /// <param name="config">Конфигурация polling (null = значения по умолчанию)</param>
        /// <returns>Результат с файлами (или без, если данных нет)</returns>
        public ActualDataPollingResult PollForActualData(
            ToDeviceUpdateListViewModel request,
            int baseTimeout,
            ActualDataPollingConfig config)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            if (config == null)
                config = new ActualDataPollingConfig();

            // UTC is used so local clock changes do not stretch or shorten the elapsed time.
            DateTime pollingStart = DateTime.UtcNow;
            int attemptsCount = 0;
            IList<ContentFileInfo> lastResult = null;

            Log.Write(String.Format("ActualDataPollingService: Starting polling with interval={0}ms, maxTimeout={1}ms, maxRetries={2}",
                    config.PollingIntervalMs, config.MaxTimeoutMs, config.MaxRetryCount), Log.LogType.CONNECTIONS);

            try
            {
                while (true)
                {
                    attemptsCount++;
                    TimeSpan elapsed = DateTime.UtcNow - pollingStart;
                    double elapsedMs = elapsed.TotalMilliseconds;

                    // 1. Проверка таймаута
                    if (elapsedMs >= config.MaxTimeoutMs)
                    {
                        Log.Write(String.Format("ActualDataPollingService: Timeout reached after {0}ms and {1} attempts",
                                elapsedMs, attemptsCount), Log.LogType.WARNING);
                        return ActualDataPollingResult.CreateTimeout(attemptsCount, LastExchangeStatus);
                    }

                    // 2. Проверка лимита попыток
                    if (attemptsCount > config.MaxRetryCount)
                    {
                        Log.Write(String.Format("ActualDataPollingService: Max retry count ({0}) exceeded",
                                config.MaxRetryCount), Log.LogType.WARNING);
                        // attemptsCount was already raised for a request that was never sent, so
                        // one is taken off; with MaxRetryCount 30 the result reports 30.
                        return ActualDataPollingResult.CreateTimeout(attemptsCount - 1, LastExchangeStatus);
                    }

                    // 3. Выполняем запрос
                    Log.Write(String.Format("ActualDataPollingService: Attempt {0}, elapsed={1}ms",
                            attemptsCount, elapsedMs), Log.LogType.CONNECTIONS);

                    try
                    {
                        // Status is not returned by this call; it comes through the
                        // ExchangeStatusChanged event, which is expected to fire before this
                        // returns.
                        lastResult = _dataStorageService.GetContentFileListToUpdateInternalApi(request, baseTimeout);
                    }
                    catch (Exception ex)
                    {
                        Log.Write("ActualDataPollingService: Request failed", ex, Log.LogType.WARNING);
                        // A failed request ends polling at once; it is not retried.
                        return ActualDataPollingResult.CreateFailure(ex.Message, attemptsCount, LastExchangeStatus);
                    }

                    // 4. Анализируем результат
                    if (!IsServerPreparing)
                    {
                        // Сервер закончил подготовку
                        if (lastResult != null && lastResult.Count > 0)
                        {
                            // Файлы получены - возвращаем успех
                            Log.Write(String.Format("ActualDataPollingService: Success! Retrieved {0} files after {1} attempts",
                                    lastResult.Count, attemptsCount), Log.LogType.CONNECTIONS);
                            return ActualDataPollingResult.CreateSuccess(lastResult, attemptsCount, LastExchangeStatus);
                        }
                        else
                        {
                            // Нет файлов к обновлению - возвращаем успех с пустым списком
                            Log.Write(String.Format("ActualDataPollingService: No files to update (status={0})",
                                    LastExchangeStatus), Log.LogType.CONNECTIONS);
                            return ActualDataPollingResult.CreateSuccess(
                                lastResult ?? new List<ContentFileInfo>(),
                                attemptsCount,
                                LastExchangeStatus);
                        }
                    }
                    else
                    {
                        // Сервер всё ещё готовит данные - продолжаем ожидание
                        Log.Write(String.Format("ActualDataPollingService: Server preparing, waiting {0}ms before next attempt",
                                config.PollingIntervalMs), Log.LogType.CONNECTIONS);
                        // This blocks the calling thread, so polling must not run on the UI
                        // thread.
                        Thread.Sleep(config.PollingIntervalMs);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write("ActualDataPollingService: Unexpected error during polling", ex, Log.LogType.ERROR);
                return ActualDataPollingResult.CreateFailure(ex.Message, attemptsCount, LastExchangeStatus);
            }
        }

        /// <summary>
        /// Проверяет, является ли статус "Preparing"
        /// </summary>
        public static bool IsPreparingStatus(string status)
        {
            return string.Equals(status, "Preparing", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Подписывается на событие изменения статуса обмена
        /// </summary>
        private void SubscribeToExchangeStatusChanged()
        {
            _dataStorageService.ExchangeStatusChanged += OnExchangeStatusChangedTyped;
        }

        /// <summary>
        /// Отписывается от события
        /// </summary>
        private void UnsubscribeFromExchangeStatusChanged()
        {
            _dataStorageService.ExchangeStatusChanged -= OnExchangeStatusChangedTyped;
        }

        /// <summary>
        /// Обработчик события изменения статуса (типизированный)
        /// </summary>
        private void OnExchangeStatusChangedTyped(object sender, ExchangeStatusChangedEventArgs e)
        {
            UpdateStatus(e);
        }

        /// <summary>
        /// Обработчик события изменения статуса
        /// </summary>
        private void OnExchangeStatusChanged(object sender, EventArgs e)
        {
            if (e is ExchangeStatusChangedEventArgs args)
            {
                UpdateStatus(args);
            }
        }

        /// <summary>
        /// Обновляет внутреннее состояние на основе аргументов события
        /// </summary>
        private void UpdateStatus(ExchangeStatusChangedEventArgs e)
        {
            // Status and file-ready flag are written together under the lock so readers never see
            // one without the other.
            if (e == null) return;

            lock (_statusLock)
            {
                _lastExchangeStatus = e.Status;
                _hasFilesReady = e.HasFilesReadyToExchange;
            }

            Log.Write(String.Format("ActualDataPollingService: Status updated - Status={0}, HasFilesReady={1}",
                    e.Status, e.HasFilesReadyToExchange), Log.LogType.CONNECTIONS);
        }

        /// <summary>
        /// Освобождает ресурсы
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Освобождает ресурсы с учётом типа вызова
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls to Dispose are ignored, so unsubscribing happens only once.
            if (_disposed) return;

            if (disposing)
            {
                UnsubscribeFromExchangeStatusChanged();
            }

            _disposed = true;
        }
    }
}
