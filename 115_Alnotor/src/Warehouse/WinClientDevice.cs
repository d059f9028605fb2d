using System;
using System.IO;
using System.IO.Pipes;
using System.Runtime.InteropServices;
using Alnotor;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Implements ITerminal against a desktop client reached through a named pipe. Once connected,
    /// every "device" path is a local file system path, so all file operations go straight to
    /// System.IO.
    /// </summary>
    [ComVisible(false)]
    public class WinClientDevice : ITerminal, IDisposable
    {
        const uint GET_CONFIGURATION_PATH = 1;
        const uint GET_DOCUMENTS_PATH = 2;

        /// <summary>
        /// The application id is also the pipe name, so an empty value is rejected up front.
        /// </summary>
        public WinClientDevice(string appId)
        {
            if (String.IsNullOrEmpty(appId))
                throw new ArgumentNullException("appId");
            this.appId = appId;
        }

        private string appId;
        public string AppId { get { return appId; } }
        private string configurationPath;
        public string ConfigurationPath { get { return configurationPath; } }
        private string documentsPath;
        public string DocumentsPath { get { return documentsPath; } }
        private bool connected = false;

        /// <summary>
        /// Connecting without exchanging data proves that a server is listening. Only a timeout
        /// yields false; other pipe errors still propagate to the caller.
        /// </summary>
        public static bool IsWinClientRunning(string appId)
        {
            // NOTE: учесть странное неудобство Connect - если ничего не ответит. то ошибка исключением.
            try
            {
                using (var pipeClient = new NamedPipeClientStream(appId))
                {
                    // Waits at most one second for the client to accept the connection.
                    pipeClient.Connect(1000);
                }
                return true;
            }
            catch (TimeoutException)
            {
                return false;
            }
        }

        public void Connect()
        {
            // Once connected, the paths are cached and never refreshed. Call Disconnect first to
            // fetch them again.
            if (connected)
                return;

            try
            {
                using (var pipeClient = new NamedPipeClientStream(appId))
                {
                    pipeClient.Connect(1000);
                    var reader = new BinaryReader(pipeClient);
                    // The protocol is strictly request/reply: each uint command is answered by one
                    // length-prefixed string. Reordering the writes and reads would pair the paths
                    // with the wrong commands.
                    var writer = new BinaryWriter(pipeClient);
                    writer.Write(GET_CONFIGURATION_PATH);
                    var configPath = reader.ReadString();
                    writer.Write(GET_DOCUMENTS_PATH);
                    var docPath = reader.ReadString();
                    // The fields are assigned only after both replies have arrived, so a failure
                    // part-way leaves the earlier paths intact.
                    configurationPath = configPath;
                    documentsPath = docPath;
                }
                connected = true;
            }
            catch (TimeoutException)
            {
                connected = false;
            }
        }

        public bool Connected
        {
            get
            {
                return connected;
            }
        }

        /// <summary>
        /// This only clears the flag, since the pipe is already closed once Connect returns.
        /// </summary>
        public void Disconnect()
        {
            connected = false;
        }

        public bool DeviceFileExists(string filePath)
        {
            return File.Exists(filePath);
        }

        public bool DeviceDirectoryExists(string dirPath)
        {
            return Directory.Exists(dirPath);
        }

        public void DeleteDeviceDirectory(string path, bool recursive)
        {
            Directory.Delete(path, recursive);
        }

        public void CopyFileToDevice(string localFileName, string remoteFileName, bool overwrite)
        {
            File.Copy(localFileName, remoteFileName, overwrite);
        }

        /// <summary>
        /// The parameter order matches Terminal: the device (remote) path is the source and the
        /// local path is the target.
        /// </summary>
        public void CopyFileFromDevice(string localFileName, string remoteFileName, bool overwrite)
        {
            File.Copy(remoteFileName, localFileName, overwrite);
        }

        public void DeleteDeviceFile(string filePath)
        {
            File.Delete(filePath);
        }

        public void CreateDeviceDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Получить все файлы в директории.
        /// </summary>
        /// <param name="path">Директория (с мобильными разделителями).</param>
        /// <param name="pattern">Шаблон для выбора (для мобильного путевый шаблон - лучше ставить *).</param>
        /// <returns>Список всех найденных файлов с полными путями. Массив может быть пустым.</returns>
        public string[] EnumFiles(string path, string pattern)
        {
            return Directory.GetFiles(path, pattern);
        }

        /// <summary>
        /// Получить все подкаталоги в директории.
        /// </summary>
        /// <param name="path">Директория (с мобильными разделителями).</param>
        /// <param name="pattern">Шаблон для выбора (для мобильного путевый шаблон - лучше ставить *).</param>
        /// <returns>Список всех найденных подкаталогов с полными путями. Массив может быть пустым.</returns>
        public string[] EnumDirectories(String path, String pattern)
        {
            return Directory.GetDirectories(path, pattern);
        }

        /// <summary>
        /// Возвращает размер файла на устройстве.
        /// </summary>
        /// <param name="path">Полное имя файла.</param>
        /// <returns>Размер файла.</returns>
        public long GetDeviceFileSize(string path)
        {
            FileInfo info = new FileInfo(path);
            return info.Length;
        }

		/// <summary>
		/// Возвращает дату последней записи (UTC).
		/// </summary>
		/// <param name="strFile">Полный путь-и-имя файла на устройстве.</param>
		/// <returns>Время последней записи (UTC).</returns>
		public DateTime GetLastWriteTime(string strFile)
		{
			FileInfo info = new FileInfo(strFile);
			// Returns UTC here, whereas the Terminal implementation returns whatever RemoteFile
			// reports. Callers comparing the two should not assume the same time base.
			return info.LastWriteTimeUtc; // Для WIN хотим UTC
		}

        /// <summary>
        /// Получить идентификатор подключённого устройства в windows формате.
        /// </summary>
        /// <returns>Строка с идентификатором.</returns>
        public string GetDeviceId()
        {
            return WinMachineHardwareId.WinPrefixValue();
        }

        /// <summary>
        /// The ExchangeInfo file in the client's data folder, as text; empty when it is not there, as with the other drivers.
        /// </summary>
        public string GetLastExchangeInfo(string subFolder)
        {
            string file = Path.Combine(Path.Combine(documentsPath, subFolder), "ExchangeInfo");
            return File.Exists(file) ? File.ReadAllText(file, System.Text.Encoding.UTF8) : "";
        }

        public string CombinePath(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }

        public void Dispose()
        {
        }
    }
}
