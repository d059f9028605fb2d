using Android.Content;

namespace Alnotor.Warehouse.Compact.Services
{
    public interface IExchangeJob
    {
        /// <summary>
        /// Id is settable, so the caller can assign it after the job is created.
        /// </summary>
        string Id { get; set; }
        /// <summary>
        /// Выполняет задачу
        /// </summary>
        /// <returns>Код кода результата</returns>
        JobResultInfo DoJob();
        /// <summary>
        /// Receives the Android Intent before DoJob runs, so any job inputs arrive through it.
        /// </summary>
        void Init(Intent intent);
    }
}
