namespace Alnotor.Warehouse.Compact.Exchanging
{
    /// <summary>
    /// Конфигурация для ActualDataPollingService
    /// </summary>
    public class ActualDataPollingConfig
    {
        /// <summary>
        /// Интервал ожидания между запросами, когда сервер готовит данные (мс)
        /// </summary>
        public const int DefaultPollingIntervalMs = 2000;

        /// <summary>
        /// Максимальное время ожидания (мс)
        /// </summary>
        public const int DefaultMaxTimeoutMs = 60000;

        /// <summary>
        /// Максимальное количество попыток
        /// </summary>
        public const int DefaultMaxRetryCount = 30;

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public ActualDataPollingConfig()
        {
            // Defaults allow at most 30 attempts about 2 s apart, roughly 60 s, which matches the
            // 60000 ms limit.
            PollingIntervalMs = DefaultPollingIntervalMs;
            MaxTimeoutMs = DefaultMaxTimeoutMs;
            MaxRetryCount = DefaultMaxRetryCount;
        }

        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        public ActualDataPollingConfig(int pollingIntervalMs, int maxTimeoutMs, int maxRetryCount)
        {
            // Values are stored as given; zero or negative values are not checked here.
            PollingIntervalMs = pollingIntervalMs;
            MaxTimeoutMs = maxTimeoutMs;
            MaxRetryCount = maxRetryCount;
        }

        /// <summary>
        /// Интервал ожидания между запросами (мс)
        /// </summary>
        private int _pollingIntervalMs = DefaultPollingIntervalMs;
        public int PollingIntervalMs
        {
            get { return _pollingIntervalMs; }
            set { _pollingIntervalMs = value; }
        }

        /// <summary>
        /// Максимальное время ожидания (мс)
        /// </summary>
        private int _maxTimeoutMs = DefaultMaxTimeoutMs;
        public int MaxTimeoutMs
        {
            get { return _maxTimeoutMs; }
            set { _maxTimeoutMs = value; }
        }

        /// <summary>
        /// Максимальное количество попыток
        /// </summary>
        private int _maxRetryCount = DefaultMaxRetryCount;
        public int MaxRetryCount
        {
            get { return _maxRetryCount; }
            set { _maxRetryCount = value; }
        }
    }
}
