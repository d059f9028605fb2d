using System.Collections.Generic;
using MelleVia.KIZ.DB;
using MelleVia.KIZ.IO;
using MelleVia;
using System.Runtime.InteropServices;

namespace CydaLix
{
    /// <summary>
    /// ComVisible(false) keeps these delegates out of the COM type library. Events reach the host
    /// only through ExternalEvent.
    /// </summary>
    [ComVisible(false)]
    public delegate void DownloadProgress(double percent);
    [ComVisible(false)]
    public delegate void ExchangeMessageRecived(string message);
    [ComVisible(false)]
    public delegate void ExchangeTaskStatusChanged(string taskGuid, GS1ExchangeTask.Statuses status);

    /// <summary>
    /// Stored as a byte. Keep existing numeric values when adding members so stored values keep
    /// their meaning.
    /// </summary>
    public enum TaskType : byte
    {
        /// <summary>
        /// Не задано.
        /// </summary>
        None = 0,
        /// <summary>
        /// Запрос файлов на основании этих данных.
        /// В задаче должен быть указан GLN шаблона, и только GLN шаблона файла.
        /// Успешность задачи устанавливается отдельно.
        /// </summary>
        RequestFileFromGS1 = 1,
        /// <summary>
        /// Загружает файл (файлы) КИЗов с сайта сервиса GS1.
        /// В задаче должен быть указан GLN шаблона, и только GLN шаблона файла
        /// </summary>
        LoadFileFromGS1 = 2,
        /// <summary>
        /// Загрузка всех КИЗ, сохранение их в таблице КИЗ.
        /// </summary>
        LoadAllKIZes = 3,
        /// <summary>
        /// Загрузка КИЗов, которые числятся на остатках, но не промаркированы, и сохранение этих КИЗ в таблицу КИЗ.
        /// </summary>
        LoadAllStockedUnmarkedKIZes = 4,
        /// <summary>
        /// Загрузка КИЗов, которые числятся на остатках и промаркированы, и сохранение этих КИЗ в таблицу КИЗ.
        /// </summary>
        LoadAllStockedMarkedKIZes = 5,
        /// <summary>
        /// Загрузка информации по производству.
        /// В задаче должен быть указан GLN шаблона, и только GLN шаблона файла.
        /// </summary>
        GetProductionInfo = 6,
        /// <summary>
        /// Загрузка информации по КИЗам: дата окончания производства/срока годности, ID КИЗ, признак проведения по кассе, GTIN, весовой признак. Передается строка с несколькими КИЗами.
        /// </summary>
        GetKIZTrackInfo = 7
    }

    /// <summary>
    /// An item carrying a KIZ code and its tracking data. SetTrackInfo takes a list such as the one
    /// produced by a GetKIZTrackInfo task.
    /// </summary>
    [ComVisible(false)]
    public interface IKiz
    {
        string Kiz { get; set; }
        KIZTrackInfoCollection TrackInfo { get; }
        void SetTrackInfo(IList<MelleVia.KIZ.IO.KIZTrackInfo> list);
    }


}
