namespace MelleVia.KIZ.IO
{
    using Alnotor.Core;

    /// <summary>
    /// Дополнительные низкоуровневые взаимодействия с государственной системой для целей обмена данными
    /// </summary>
    public interface IGs1LowLevelInteractionService
    {
        /// <summary>
        /// Проверка доступа к GS1
        /// </summary>
        bool Test(string gln, string pass);

        /// <summary>
        /// Получение названия компании
        /// </summary>
        string GetCompanyName(string gln, string pass);
        
        /// <summary>
        /// Each call authenticates with the participant's gln and password.
        /// </summary>
        bool UploadImport(string gln, string password, string pathToFile);

        bool DownloadImport(string gln, string password, string fileName, string pathToSave, ILog log);

        /// <summary>
        /// The returned file name is then passed to DownloadExport.
        /// </summary>
        string RequestExportAndReturnFileName(string gln, string password);

        bool DownloadExport(string gln, string password, string fileName, string pathToSave);
    }
}
