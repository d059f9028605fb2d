namespace MelleVia.KIZ.IO
{
    /// <summary>
    /// Интерфейс сервиса работы с Zip
    /// </summary>
    public interface IZipService
    {
        /// <summary>
        /// Packs the listed files into one archive at zipFilePath.
        /// </summary>
        void ToZip(string zipFilePath, params string[] filesForZip);
    }
}
