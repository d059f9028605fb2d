namespace Alnotor.Warehouse.Compact.Statistics
{
    /// <summary>
    /// Класс-контейнер, собирающий статистику
    /// </summary>
    public abstract class StatisticsCollector
    {
        protected StatisticsCollector(string[] sendersIds)
        {
            SendersIds = sendersIds;
        }

        /// <summary>
        /// Target sender ids passed with every package this collector enqueues.
        /// </summary>
        protected string[] SendersIds { get; }

        /// <summary>
        /// Метод выполняющий работу по сбору статистики
        /// </summary>
        public abstract void Start();

        /// <summary>
        /// Метод запускающий процесс отправки собранной статистики
        /// </summary>
        public abstract void Collect();

        /// <summary>
        /// Метод расставляющий триггер на завершение работы
        /// </summary>
        public abstract void Stop();
    }
}
