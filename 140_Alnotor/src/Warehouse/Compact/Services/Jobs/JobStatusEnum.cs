namespace Alnotor.Warehouse.Compact.Services.Jobs
{
    /// <summary>
    /// Members have implicit values 0 and 1, so a default value reads as Queued.
    /// </summary>
    public enum JobStatusEnum
    {
        /// <summary>
        /// В очереди на выполнение
        /// </summary>
        Queued,
        /// <summary>
        /// Выполнена успешно (вернулась с нормальным кодом выхода)
        /// </summary>
        Finished
    }
}
