using System.IO;

namespace MelleVia.Server
{
    /// <summary>
    /// Настройки API-клиента
    /// </summary>
    public class RfidServerApiSettings
    {
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public RfidServerApiSettings()
        {
            // Used until Load returns a saved instance carrying another address.
            RemoteReaderServerAddress = "localhost:8090";
        }

        /// <summary>
        /// URL доступа к службе доступа к считывателям RFID
        /// </summary>
        public string RemoteReaderServerAddress { get; set; }

        /// <summary>
        /// Имя файла папки настроек АПИ-сервера
        /// </summary>
        private static string SettingsFileName { get { return Path.Combine( RfidServerObjectSerializer.CommonPath, "RfidServerApiSettings.xml" ); } }

        /// <summary>
        /// Сохраняет настройки в файле
        /// </summary>
        public void Save()
        {
            // Writes RfidServerApiSettings.xml in CommonPath.
            RfidServerObjectSerializer.SerializeToFile( this, SettingsFileName );
        }

        /// <summary>
        /// Восстановаить настройки. Если файл не был создан ранее, настройки будут созданы по умолчанию.
        /// </summary>
        public static RfidServerApiSettings Load()
        {
            // The cast throws InvalidCastException if the file holds an object of another type.
            return ( RfidServerApiSettings )RfidServerObjectSerializer.DeserializeFile( SettingsFileName );
        }
    }
}
