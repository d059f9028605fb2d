/*
 * Keeps the device integrations XML and the integration DLLs in the launch directory, and turns
 * the XML into DeviceIntegration arrays. A background task downloads the XML into a .temp file.
 * GetIntegrationsFileFromDownload later waits briefly for that task, renames the temp file over
 * the main file and parses it; the other readers take the main file or the bundled asset as they
 * are. DLLs follow the same path: DownloadIntegrationsDLL writes "<name>.temp",
 * TryMoveDownloadedDll promotes it, and TryLoadAssembly loads the result. The download task and
 * its cancellation source are static state shared by these methods. A "uselocals" marker file
 * suppresses every download and rename, so the local files are used.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

using Alnotor.DataCollection.Xml;
using Alnotor.Infrastructure;

namespace Alnotor.Warehouse.Compact.Integration
{
    /// <summary>
    /// Работает с файлом Интеграций на диске устройства.
    /// Обращается на WebDriver, чтобы скачать актуальную версию файла Интеграций. Сохраняет скачанный файл Интеграций на диск устройства.
    /// Делает десериализацию, на выходе дает массив объектов <see cref="DeviceIntegration"/>
    /// </summary>
    public static class IntegrationFilesManager
    {
        public static string IntegrationsFilename => "DeviceIntegrations.xml";
        /// <summary>
        /// Downloads land under this name, so a partial or failed download never replaces the main
        /// file that the readers parse.
        /// </summary>
        public static string IntegrationsTempFilename => $"{IntegrationsFilename}.temp";
        public static string MainFolder => MainApp.LaunchDirectory;
        
        /// <summary>
        /// Name of a marker file; its mere presence in the launch directory blocks downloads and
        /// renames, and its content is never read.
        /// </summary>
        private const string UPDATE_BLOCK_FILENAME = "uselocals";
        
        #region Download 
        
        /// <summary>
        /// These two fields are shared by the start, worker, stop and read methods; the worker
        /// reads its token from the field rather than receiving it as an argument.
        /// </summary>
        private static Task<bool> _downloadTask;
        private static CancellationTokenSource _downloadCancelToken;
        
        /// <summary>
        /// Declared async void, so callers cannot await it and any failure is only logged; the
        /// running download is tracked through _downloadTask instead.
        /// </summary>
        public static async void StartDownloadIntegrationsFile()
        {
            try
            {
                // A previous run that is still live is cancelled and awaited before the fields are
                // replaced, so two workers never write the same temp file. The property pattern is
                // false when the source is null.
                if (_downloadTask != null && 
                    _downloadCancelToken is { IsCancellationRequested: false })
                {
                    // Возможно это избыточно, потому что метод ожидает выполнения задачи, но предосторожность не помешает
                    await StopDownloadIntegrationsFileAsync();
                }
                
                _downloadCancelToken = new CancellationTokenSource();
                // The field is set before Task.Run, so the worker finds this run's token. If the
                // token is already cancelled, the task never starts and awaiting it throws into
                // the catch below.
                _downloadTask = Task.Run(ProcessDownloadingIntegrationsFile, _downloadCancelToken.Token);
                await _downloadTask;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        private static bool IsBlockingUpdate() => File.Exists(Path.Combine(MainApp.LaunchDirectory, UPDATE_BLOCK_FILENAME));

        private static bool ProcessDownloadingIntegrationsFile()
        {
            CancellationToken token = _downloadCancelToken.Token;
            try
            {
                // When updates are blocked, the worker reports success without downloading, and
                // the reader then parses the existing local file instead.
                if (IsBlockingUpdate())
                {
                    return true;
                }

                // Cancellation is checked between steps, so a stop request ends the run before the
                // temp file is touched.
                if (token.IsCancellationRequested)
                {
                    return false;
                }
                
                var fileContent = CheckUpdate.DownloadDeviceIntegrationsFile(token);
                
                if (token.IsCancellationRequested)
                {
                    return false;
                }
                
                if (fileContent == null)
                {
                    return false;
                }
                
                if (token.IsCancellationRequested)
                {
                    return false;
                }
                
                var filename = Path.Combine(MainFolder, IntegrationsTempFilename);
                
                if (token.IsCancellationRequested)
                {
                    return false;
                }
                
                // FileMode.Create truncates any earlier temp file, so the file holds only this
                // download's bytes.
                using (var memoryStream = new MemoryStream(fileContent))
                using (var fileStream = new FileStream(filename, FileMode.Create, FileAccess.Write))
                {
                    memoryStream.CopyTo(fileStream);
                }

                return true;
            }
            catch (OperationCanceledException) {}
            catch (Exception ex)
            {
                Log.Write(ex, logType: Log.LogType.Error);
            }
            
            return false;
        }
        
        public static async Task StopDownloadIntegrationsFileAsync()
        {
            try
            {
                if (_downloadCancelToken == null || _downloadTask == null)
                {
                    return;
                }

                // The fields are cleared only after the worker has finished. If the await throws,
                // the exception is logged and the fields keep their old values.
                _downloadCancelToken.Cancel();
                await _downloadTask;
                _downloadTask = null;
                _downloadCancelToken = null;
            }
            catch (Exception ex)
            {
                Log.Write("Error in StopDownloadIntegrationsFile", ex);
            }
        }

        /// <summary>
        /// Пробует получить загруженный файл Интеграций (если, конечно, процесс загрузки был инициализирован)
        /// </summary>
        /// <param name="force">True - дождаться окончания активного потока загрузки вне зависимости от состояния</param>
        public static DeviceIntegration[] GetIntegrationsFileFromDownload(bool force = false)
        {
            try
            {
                // Null means no download was ever started, or it was stopped, so there is nothing
                // to promote.
                if (_downloadTask == null)
                {
                    return null;
                }

                if (!_downloadTask.IsCompleted)
                {
                    // With force set, the running download is cancelled and awaited, and null is
                    // returned without reading any file.
                    if (force)
                    {
                        // Ожидаем загрузку вне зависимости ни от чего
                        StopDownloadIntegrationsFileAsync().Wait();
                        return null;
                    }
                    
                    // Otherwise this waits up to 3 seconds, and WaitAny returns 1 when the
                    // download finishes first. Example: a download needing 5 seconds lets the
                    // delay win (index 0), so the download is cancelled and null is returned,
                    // while the task and token fields stay in place.
                    var taskDelay = Task.Delay(3000);
                    var index = Task.WaitAny(taskDelay, _downloadTask);
                    if (index != 1)
                    {
                        _downloadCancelToken.Cancel();
                        return null;
                    }
                }

                // Если была заблокировано обновление - это значит, что мы должны считать интеграции с локального устройства
                // скаченный файл в этом случае будет проигнорирован 
                if (!IsBlockingUpdate())
                {
                    // The worker's bool result is not read here, so the rename is attempted
                    // whenever the task has finished; the renamed file is what
                    // GetIntegrationsFromFile then parses.
                    FileOps.Rename(Path.Combine(MainFolder, IntegrationsTempFilename),
                        Path.Combine(MainFolder, IntegrationsFilename), overwrite: true);
                }

                return GetIntegrationsFromFile();
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return null;
            }
        }
        #endregion
        
        /// <summary>
        /// Десериализует файл Интеграций с диска
        /// </summary>
        /// <param name="folder">Папка, в которой лежит файл (имя файла задается отдельным свойством)</param>
        public static DeviceIntegration[] GetIntegrationsFromFile(string folder = "")
        {
            try
            {
                // An empty folder leaves MainFolder itself; with Path.Combine, a rooted folder
                // argument replaces MainFolder entirely.
                folder = Path.Combine(MainFolder, folder);
                var filepath = Path.Combine(folder, IntegrationsFilename);
                if (!File.Exists(filepath))
                {
                    Log.Write("Integrations file not exists, path: " + filepath, Log.LogType.Warning);
                    return null;
                }

                var content = File.ReadAllText(filepath);
                // The as cast yields null when the XML deserializes to anything other than a
                // DeviceIntegration array.
                return _serializer.Deserialize(content) as DeviceIntegration[];
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return null;
            }
        }

        public static DeviceIntegration[] GetIntegrationsFromResources()
        {
            try
            {
                var filename = Path.Combine(MainFolder, IntegrationsFilename);
                // The bundled asset is written to the same path as the main integrations file,
                // then parsed from that path.
                AndroidOps.SaveAssetToFile(IntegrationsFilename, filename);
                return _serializer.DeserializeFile(filename) as DeviceIntegration[];
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return null;
            }
        }

        /// <summary>
        /// Пробует обработать скачанный файл библиотеки (в случае, если его сохранение еще не было заблокировано)
        /// </summary>
        /// <param name="dllFilename">Имя файла</param>
        public static void DownloadIntegrationsDLL(string dllFilename)
        {
            try
            {
                if (IsBlockingUpdate())
                {
                    return;
                }

                // The download goes to "<name>.temp", so the DLL on disk is replaced only later,
                // by TryMoveDownloadedDll.
                var tempFilename = Path.Combine(MainFolder , dllFilename + ".temp");
                CheckUpdate.DownloadDllFile(dllFilename, tempFilename);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        /// <summary>
        /// Returns true only after a successful rename; it returns false when updates are blocked,
        /// when no temp file exists, or when the rename throws.
        /// </summary>
        public static bool TryMoveDownloadedDll(string dllFilename)
        {
            try
            {
                if (IsBlockingUpdate())
                {
                    return false;
                }

                var tempFilename = dllFilename + ".temp";
                if (!File.Exists(Path.Combine(MainFolder, tempFilename)))
                {
                    return false;
                }

                FileOps.Rename(Path.Combine(MainFolder, tempFilename), Path.Combine(MainFolder, dllFilename), overwrite: true);
                return true;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return false;
            }
        }

        public static void ExportIntegrationsDLLFromResources(string dllFilename)
        {
            try
            {
                var filename = Path.Combine(MainFolder, dllFilename);
                // Writes the bundled DLL straight to its final name, bypassing both the temp file
                // and the update block.
                AndroidOps.SaveAssetToFile(dllFilename, filename);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        /// <summary>
        /// Получает информацию о версии на диске
        /// </summary>
        /// <param name="dllFilename">Имя DLL-файла</param>
        /// <returns>Версия DLL-файла или null</returns>
        public static Version GetDLLVersion(string dllFilename)
        {
            try
            {
                var dllPath = Path.Combine(MainFolder, dllFilename);
                if (!File.Exists(dllPath))
                {
                    return null;
                }

                // A missing or unparsable FileVersion makes Version.Parse throw, which ends in the
                // catch with a null result.
                return Version.Parse(System.Diagnostics.FileVersionInfo.GetVersionInfo(dllPath).FileVersion);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return null;
            }
        }

        public static Assembly TryLoadAssembly(string dllFilename)
        {
            try
            {
                var dllPath = Path.Combine(MainFolder, dllFilename);
                if (!File.Exists(dllPath))
                {
                    return null;
                }

                // Returns null both for a missing file and for a load failure, so callers cannot
                // tell the two apart.
                return Assembly.LoadFrom(dllPath);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return null;
            }
        }

        private static readonly XmlSerializer _serializer;

        /// <summary>
        /// Registers the XML element names for the array and for each integration type, so concrete
        /// subclasses are built from elements with these names.
        /// </summary>
        static IntegrationFilesManager()
        {
            _serializer = new XmlSerializer();
            _serializer.TypeProvider.Add(typeof(DeviceIntegration[]), "DeviceIntegrations", true);
            _serializer.TypeProvider.Add(typeof(DeviceIntegration), "DeviceIntegration", true);
            _serializer.TypeProvider.Add(typeof(PluginDeviceIntegration), "PluginDeviceIntegration", true);
            _serializer.TypeProvider.Add(typeof(DllDeviceIntegration), "DllDeviceIntegration", true);
        }
    }
}
