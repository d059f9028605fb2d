/*
 * Exchanges warehouse data with terminals through files. Initialize reads XlsCsvUtil.EXE.config
 * from the application's XlsCsvFolder, resolves and creates the exchange folders, and builds one
 * long-lived converter for CSV, XLS, XLSX or XML; it then starts a background full sync, a watcher
 * on the upload folder and a repeating timer. A full sync imports users, products, cells and
 * tables, exports queued messages, then imports document files. The timer runs a queued full sync,
 * or otherwise a message-only little sync. Finished documents are exported through a fresh
 * converter each. The watcher, timer, background thread and Dispose serialize on _disposingLock,
 * while lock(this) guards the running flags and the full-sync request counter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Configuration;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Linq;

using Alnotor.Common;
using Alnotor.Environment;
using Alnotor.Warehouse;
using Alnotor.DataCollection;
using Alnotor.Extensions;
using Alnotor.Connectivity;
using Alnotor.Data;
using Alnotor.Parsing;
using Alnotor.Infrastructure;
using Alnotor.ZalvaVik;
using Special.Configuration;

namespace Alnotor.Connectivity.ExcelCsv
{
    /// <summary>
    /// Коннектор, обеспечивающий обмен через файлы
    /// </summary>
    public class ExcelCsvConnector : IPlugin, IConnectivityBase, IDisposable, IDeserializationCallback, IEventsProcessor
    {
        /// <summary>
        /// LoadSettingsFromFile, called from Initialize, replaces this value with the config key
        /// overwriteProducts (default true), so a value set earlier does not survive
        /// initialization.
        /// </summary>
        private bool _overwriteExistingProducts;

        /// Перезаписывать номенклатуру из файла на сервере
        public bool OverwriteExistingProducts { get { return _overwriteExistingProducts; } set { _overwriteExistingProducts = value; } }

        /// <summary>
        /// Replaced during Initialize from the config key overwriteCells (default true), so a value
        /// set earlier does not survive initialization.
        /// </summary>
        private bool _overwriteExistingCells;

        /// Перезаписывать ячейки из файла на сервере
        public bool OverwriteExistingCells { get { return _overwriteExistingCells; } set { _overwriteExistingCells = value; } }

        /// Перезаписывать пользователей из файла на сервере
        public bool OverwriteExistingUsers { get; set; }

        /// <summary>
        /// Replaced from the config key notReadFirstString (default false) during Initialize;
        /// InitDataConverter copies it into every converter it builds.
        /// </summary>
        private bool _notReadFirstString;

        /// Сообщает, нужно ли пропускать первую строку файла при чтении
        public bool NotReadFirstString { get { return _notReadFirstString; } set { _notReadFirstString = value; } }

        /// <summary>
        /// Replaced from notDeleteCompletedDocuments (default false). When true, ExportDocument
        /// keeps an exported document and records its change date instead of removing it from
        /// DocumentStorage.
        /// </summary>
        private bool _notDeleteCompletedDocuments;

        /// Не удалять выгруженные документы
        public bool NotDeleteCompletedDocuments { get { return _notDeleteCompletedDocuments; } set { _notDeleteCompletedDocuments = value; } }

        /// <summary>
        /// Used only when the converter type is Csv. LoadSettingsFromFile sets it to ',' for
        /// exchangeformat "csvcomma" and to ';' for every other value that selects Csv.
        /// </summary>
        private char _csvSeparator = ';';

        /// <summary>
        /// Символ, который разделяет ячейки в .csv файлах
        /// </summary>
        public char CsvSeparator { get { return _csvSeparator; } set { _csvSeparator = value; } }

        /// <summary>
        /// Taken from the config key checkLine and handed to CsvConverter as CheckLine;
        /// CreateConverter passes it to no other converter type.
        /// </summary>
        private string _csvCheckLine = string.Empty;

        /// <summary>
        /// Параметр подстановки имени файла шаблона
        /// </summary>
        public string CsvCheckLine { get { return _csvCheckLine; } set { _csvCheckLine = value; } }

        /// <summary>
        /// The watched folder, handed to converters as UploadFolder; Initialize sets it to the
        /// resolved terminal-bound folder.
        /// </summary>
        private string _currentUploadFolder = string.Empty;

        /// <summary>
        /// Handed to converters as DownloadFolder. It may hold several paths separated by ';' or
        /// '|', and Initialize creates each of them.
        /// </summary>
        private string _currentDownloadFolder = string.Empty;

        private string _currentDownloadTemplatesFolder = string.Empty;

        /// <summary>
        /// Archive subfolder inside the upload folder; ImportDocuments copies each processed
        /// document file here through ExchangeHelper.BackupFile.
        /// </summary>
        private string _uploadArchiveFolder = string.Empty;

        /// <summary>
        /// Value of the config key uploadFolder. Initialize uses it only when ToTerminalFolder is
        /// empty, and ahead of the default folder under the root.
        /// </summary>
        private string _toTerminalFolderFromConfig = null;
        private string _toTerminalFolder;
        /// Папка c файлами, которые будут выгружены на терминал
        public string ToTerminalFolder
        {
            get { return _toTerminalFolder; }
            set
            {
                if (_toTerminalFolder != value)
                {
                    _toTerminalFolder = value;       
                }
            }
        }

        /// <summary>
        /// Value of the config key downloadFolder, second in precedence after FromTerminalFolder.
        /// </summary>
        private string _fromTerminalFolderFromConfig = null;
        private string _fromTerminalFolder;
        /// Папка с файлами, которые загружены с терминала
        public string FromTerminalFolder { get { return _fromTerminalFolder; } set { _fromTerminalFolder = value; } }

        /// <summary>
        /// When empty, Initialize uses Templates\Download and Templates\Upload under the root
        /// folder; otherwise it uses the Download and Upload subfolders of this path.
        /// </summary>
        private string _templatesFolder;
        /// Папка с шаблонами для экселевских документов
        public string TemplatesFolder { get { return _templatesFolder; } set { _templatesFolder = value; } }

        /// <summary>
        /// Taken from the config key OverwriteOutputFiles (default true) and copied into each
        /// converter.
        /// </summary>
        private bool OverwriteOutputFiles = true;

        /// <summary>
        /// Public field, overwritten during Initialize from createProductsNameLookup (default true)
        /// and copied into each converter.
        /// </summary>
        public bool CreateProductsNameLookup = true;
        
        
        /// <summary>
        /// Chosen from exchangeformat in LoadSettingsFromFile. CreateConverter uses it for every
        /// converter it builds, both the long-lived import converter and the per-export ones.
        /// </summary>
        private ConverterType _converterType;
        /// Тип используемого конвертера обмена
        public ConverterType ConverterType { get { return _converterType; } set { _converterType = value; } }

        /// <summary>
        /// The long-lived converter used by imports, by the watcher's file recognition and by the
        /// timer. It is null before Initialize reaches it and after Dispose; the timer, the watcher
        /// and the background sync check for null before using it.
        /// </summary>
        private IDataConverter _dataUploadConverter;

        /// <summary>
        /// Document type names allowed for export; an empty list lets ExportDocument export every
        /// type.
        /// </summary>
        private List<string> outputDocumentTypeNames = new List<string>();

        void IDeserializationCallback.OnDeserialization(object sender)
        {
        }

        private IStorageAccessProvider _storageAccessProvider;
        /// <summary>
        /// Created lazily on first access; the same instance is given to every converter built in
        /// CreateConverter.
        /// </summary>
        private IStorageAccessProvider StorageAccessProvider
        {
            get
            {
                if (_storageAccessProvider == null)
                    _storageAccessProvider = new ServerBasedStorageAccessProvider();
                return _storageAccessProvider;
            }
        }

        /// <summary>
        /// Replaced when the config key encoding names a known encoding. A failing name leaves
        /// UTF-8 in place because the exception is swallowed.
        /// </summary>
        private Encoding encoding = Encoding.UTF8;

        /// <summary>
        /// Set from the config key cultureInfo and applied as CurrentCulture of the background
        /// thread started by FullSyncAsync.
        /// </summary>
        private CultureInfo cultureInfo = CultureInfo.CurrentCulture;

        /// <summary>
        /// _watcher watches the upload folder and templateWatcher the upload templates folder;
        /// Dispose turns off events on each before disposing it.
        /// </summary>
        private FileSystemWatcher _watcher = null;
        private FileSystemWatcher templateWatcher = null;

        /// <summary>
        /// From the config key IsGoodBad (default false). When true, imports process every present
        /// file regardless of version marks, and ImportDocuments moves failing documents aside and
        /// archives them.
        /// </summary>
        private bool IsGoodBad = false;
        /// <summary>
        /// Both stay null unless their config keys exist; InitDataConverter passes the null through
        /// as is.
        /// </summary>
        private bool? writeOutputSectionHeaders = null;
        private bool? WriteOutputSectionFields { get; set; }

        /// <summary>
        /// Loaded by LoadSettingsFromFile, as an empty ConfigurationFile when the config file does
        /// not exist. watcher_Changed scans its keys to recognize table files.
        /// </summary>
        private ConfigurationFile cf = null;

        /// <summary>
        /// Set in Initialize before the watcher starts; watcher_Changed compares event paths
        /// against it.
        /// </summary>
        private string uploadTemplatesFolder;

        private void BeginWatchTemplatesFolder()
        {
            if (!String.IsNullOrEmpty(uploadTemplatesFolder))
            {
                string[] files = Directory.GetFiles(uploadTemplatesFolder, "*.*");
                foreach (var templatefile in files)
                {
                    Log.Write("banning "+templatefile, Log.LogType.Verbose);
                    BadOldFiles.Add(templatefile);
                }
                if (templateWatcher != null)
                    templateWatcher.Dispose();
                templateWatcher = BeginWatchSingleFolder(uploadTemplatesFolder);
            }
        } 

        /// <summary>
        /// Disposes any previous watcher, so repeated calls leave a single watcher on the upload
        /// folder; an empty folder yields null.
        /// </summary>
        private void BeginWatchDataFolder()
        {
            if(_watcher != null)
                _watcher.Dispose();
            _watcher = BeginWatchSingleFolder(_currentUploadFolder);
        }

        /// <summary>
        /// Created, Changed and Renamed events all route to watcher_Changed, and deletions are not
        /// subscribed. A failure while enabling events is logged and the watcher is still returned,
        /// possibly without raising events.
        /// </summary>
        private FileSystemWatcher BeginWatchSingleFolder(string theFolder)
        {
            if (String.IsNullOrEmpty(theFolder))
                return null;

            FileSystemWatcher watcher = new FileSystemWatcher(theFolder, "*.*");
            try
            {
                watcher.Created += watcher_Changed;
                watcher.Changed += watcher_Changed;
                watcher.Renamed += watcher_Changed;
                watcher.EnableRaisingEvents = true;
            }
            catch (Exception e)
            { Log.Write(e); }
            return watcher;
        }

        /// <summary>
        /// Filters lock and temporary files by lower-cased name: exchangeinfo.xml, a ".~lock." or
        /// "~$" prefix, or a ".tmp" suffix. Example: "~$Orders.xlsx" lowers to "~$orders.xlsx",
        /// matches the prefix, and starts no sync.
        /// </summary>
        private bool isTempFile(string filename)
        {
            filename = filename.ToLower();
            if (filename == "exchangeinfo.xml" || filename.StartsWith(".~lock.") || filename.EndsWith(".tmp") || filename.StartsWith("~$"))
                return true;
            return false;
        }

        /// <summary>
        /// Runs on watcher threads and holds _disposingLock for its whole body, so it cannot
        /// overlap Dispose or a timer tick; the finally releases the lock on every early return. A
        /// path is accepted when it matches, in this order, the converter's extension, a product
        /// file name, a document file name, or a table file derived from config keys. Unrecognized
        /// paths and paths marked bad are ignored; everything else triggers FullSyncAsync.
        /// </summary>
        private void watcher_Changed(object sender, FileSystemEventArgs e)
        {
            if (isTempFile(e.Name))
                return;
            try
            {
                Log.Write(String.Format("CHANGE-TYPE:{0}", e.ChangeType), Log.LogType.Verbose);

                // Entered only after the temp-file check, so lock and temp files never contend for
                // the lock.
                Monitor.Enter(_disposingLock);

                if (!_enabled)
                {
                    return;
                }
                // Deleted events are dropped, so removing a file never starts a sync.
                if (_dataUploadConverter == null || !_enabled || e == null || e.FullPath == null || e.ChangeType == WatcherChangeTypes.Deleted)
                    return;

                string sFull = e.FullPath;

                bool isRecognized = false;
                // Any file with the converter's extension counts. For example, if GetExtension
                // returns ".xlsx", both "Cells.xlsx" and "report.xlsx" match.
                if (e.FullPath.ToLower().EndsWith(_dataUploadConverter.GetExtension().ToLower()))
                {
                    // это что-то лежит корнем в папке обмена. например, Users,Cells,ProductBook,Sent.Messages, или просто таблилца?
                    isRecognized = true;
                }
                if (!isRecognized)
                {
                    //--------------- проверка коннекторно-специфичных имён файлов
                    FilePathWithTemplate[] productFiles = _dataUploadConverter.GetProductsFileNames();
                    if (productFiles != null)
                        foreach (FilePathWithTemplate pfwt in productFiles)
                        {
                            // Product files match on file name only, so the same name arriving in
                            // the watched folder is enough. sFull is then set to the configured
                            // product path rather than the event path.
                            if (!String.IsNullOrEmpty(pfwt.FilePath) && e.FullPath.ToLower().EndsWith(Path.GetFileName(pfwt.FilePath).ToLower()))
                            {
                                sFull = pfwt.FilePath;
                                isRecognized = true;
                                break;
                            }
                        }
                }
                if (!isRecognized)
                {
                    string[] docFiles = _dataUploadConverter.GetDocumentFilenames();
                    if (docFiles != null)
                        foreach (string dfile in docFiles)
                        {
                            // A document file must equal the full event path, ignoring case.
                            if (e.FullPath.ToLower() == dfile.ToLower())
                            {
                                sFull = e.FullPath;
                                isRecognized = true;
                                break;
                            }
                        }
                }

                if (!isRecognized)
                    if (cf != null)
                        foreach (string key in cf.AppSettings.Keys)
                        {
                            // Every config key ending in FileName names a section:
                            // "ProductsFileName" minus its 8-character suffix gives "Products".
                            // The bare key "FileName" is excluded because it would leave an empty
                            // section, and "documents" is skipped because document files were
                            // already compared.
                            if (key.EndsWith("FileName") && key != "FileName")
                            {
                                string section = key.Substring(0, key.Length - 8);
                                if (!String.IsNullOrEmpty(section))
                                {
                                    if (section.Equals("documents",StringComparison.CurrentCultureIgnoreCase))
                                        continue; // уже проверили выше
                                    string realFileName;
                                    // GetTableFilename is called until it returns false, each call
                                    // yielding one candidate file for the section. The break
                                    // leaves this loop, and the check after it leaves the key
                                    // loop.
                                    while (_dataUploadConverter.GetTableFilename(section, out realFileName))
                                        if (realFileName != null)
                                            if (e.FullPath.ToLower() == realFileName.ToLower())
                                            {
                                                sFull = e.FullPath;
                                                isRecognized = true;
                                                break;
                                            }
                                    if (isRecognized)
                                        break;
                                }
                            }
                        }

                if (!isRecognized)
                    return;

                if (sFull != null)
                {
                    // Paths the helper marks bad are ignored until BadOldFiles is cleared at the
                    // end of the next full or little sync.
                    if (BadOldFiles.IsFileBad(sFull))
                    {
                        Log.Write(String.Format(LR.GetLog("Повторное или ошибочное срабатывание слежения за файлами: '{0}'"), sFull), Log.LogType.Verbose);
                        return;
                    }

                    // A path under the upload templates folder has its helper mark reset and is
                    // logged as a template change before the sync starts.
                    if (sFull.ToLower().Contains(uploadTemplatesFolder.ToLower()))
                    {
                        BadOldFiles.Reset(sFull);
                        Log.Write(String.Format(LR.GetLog("Обнаружено изменение шаблона {0}. Начинаем полную синхронизацию."), sFull));
                    }
                    Log.Write(String.Format(LR.GetLog("Обнаружено изменение файла в целевой папке. Начинаем синхронизацию. '{0}'"),
                        sFull));
                }

                // Also reached when sFull is null. FullSyncAsync folds a burst of events into one
                // delayed full sync.
                FullSyncAsync();
            }
            finally
            {
                Monitor.Exit(_disposingLock);
            }
        }

        /// <summary>
        /// Reads incorrectRowBehavior. The value must be an exact, case-sensitive name of an
        /// IncorrectRowBehaviorEnum member, so "Error" against the member error keeps the default.
        /// Missing, unknown or failing values give error, and cf must not be null.
        /// </summary>
        public static IncorrectRowBehaviorEnum GetIncorrectRowBehavior(ConfigurationFile cf)
        {
            IncorrectRowBehaviorEnum irb = IncorrectRowBehaviorEnum.error;
            if (!String.IsNullOrEmpty(cf.AppSettings["incorrectRowBehavior"]))
            {
                try
                {
                    string value = cf.AppSettings["incorrectRowBehavior"];
                    if (Enum.IsDefined(typeof(IncorrectRowBehaviorEnum), value))
                        irb = (IncorrectRowBehaviorEnum)Enum.Parse(typeof(IncorrectRowBehaviorEnum), value);
                }
                catch (Exception e)
                {
                    Log.Write("GetIncorrectRowBehavior()", e);
                    return IncorrectRowBehaviorEnum.error;
                }
            }
            return irb;
        }
        /// как обрабатывать ошибки в нечитаемых строках
        public IncorrectRowBehaviorEnum IncorrectRowBehavior
        {
            get; set;
        }

        /// <summary>
        /// Picks folder A if it exists under basePath, else B if it exists, else A, and creates the
        /// chosen folder. Example: with neither "ToDevice" nor "На терминал" present, "ToDevice" is
        /// created and returned; with only "На терминал" present, that folder is used. Creation
        /// failures propagate to the caller.
        /// </summary>
        private string DirectorySwitcher(string basePath, string folderNameA, string folderNameB)
        {
            var path = Directory.Exists(Path.Combine(basePath, folderNameA)) ?
                            Path.Combine(basePath, folderNameA) :
                            (Directory.Exists(Path.Combine(basePath, folderNameB)) ?
                            Path.Combine(basePath, folderNameB) :
                            Path.Combine(basePath, folderNameA));
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            return path;
        }
        #region Методы IPlugin

        private string _id;
        /// <summary>
        /// Идентификатор.
        /// </summary>
        [Description("Идентификатор.")]
        public string Id { get { return _id; } set { _id = value; } }

        // флаг, означающий что устройство работает
        private bool _enabled = true;

        /// <summary>
        /// Запущен ли сервер
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        /// <summary>
        /// Инициализация сервера. Происходит при запуске приложения.
        /// </summary>
        public void Initialize()
        {
            // Throws when disabled. When there is no AppInstance or no XlsCsvFolder it returns
            // quietly, leaving the converter null and starting neither timer nor watcher.
            if (!_enabled)
            {
                throw new InvalidOperationException(this.GetType().Name + " is not enabled.");
            }

            AppInstance app = Alnotor.Warehouse.DataStorage.AppInstance;

            if (app == null)
            {
                return;
            }

            // Settings load before folders are resolved because the config supplies uploadFolder
            // and downloadFolder and fixes the converter type.
            LoadSettingsFromFile();

            string rootPath = app.Folders.XlsCsvFolder;

            if (String.IsNullOrEmpty(rootPath))
            {
                return; // визард встает в ожидание настройки, нет смысла возиться с этим коннектором без параметров
            }            

            string toTerminalFolder = "";
            string fromTerminalFolder = "";

            // теперь в единственном экземпляре, а доступен через методы и конфийурационный файл
            if (!String.IsNullOrEmpty(ToTerminalFolder))
                toTerminalFolder = ToTerminalFolder;
            else if (!String.IsNullOrEmpty(_toTerminalFolderFromConfig))
                toTerminalFolder = _toTerminalFolderFromConfig;
            else
                toTerminalFolder = DirectorySwitcher(rootPath, "ToDevice", "На терминал");

            // Precedence: the ToTerminalFolder property, then config uploadFolder, then "ToDevice"
            // or "На терминал" under the root through DirectorySwitcher.
            _currentUploadFolder = toTerminalFolder;

            // The FromTerminalFolder property is joined with rootPath. Path.Combine returns its
            // second part unchanged when that part is rooted, so an absolute path still works.
            if (!String.IsNullOrEmpty(FromTerminalFolder))
                fromTerminalFolder = Path.Combine(rootPath, FromTerminalFolder);
            else if (!String.IsNullOrEmpty(_fromTerminalFolderFromConfig))
                fromTerminalFolder = _fromTerminalFolderFromConfig;
            else
                fromTerminalFolder = DirectorySwitcher(rootPath, "FromDevice", "С терминала");

            _currentDownloadFolder = fromTerminalFolder;


            // The archive lives inside the upload folder; DirectorySwitcher creates it, along with
            // any missing parent, right away.
            _uploadArchiveFolder = DirectorySwitcher(toTerminalFolder, "Archive", "Архив");

            string downloadTemplatesFolder = null;
            // Both template folders come from the same base, so the upload and download templates
            // always sit side by side.
            if (String.IsNullOrEmpty(_templatesFolder))
            {
                downloadTemplatesFolder = Path.Combine(rootPath, "Templates\\Download");
                uploadTemplatesFolder = Path.Combine(rootPath, "Templates\\Upload");
            }
            else
            {
                downloadTemplatesFolder = Path.Combine(_templatesFolder, "Download");
                uploadTemplatesFolder = Path.Combine(_templatesFolder, "Upload");
            }

            _currentDownloadTemplatesFolder = downloadTemplatesFolder;

            // Folder creation failures are only logged; Initialize goes on and builds the
            // converter anyway.
            try
            {
                if (!Directory.Exists(toTerminalFolder))
                    Directory.CreateDirectory(toTerminalFolder);
                if (!Directory.Exists(_uploadArchiveFolder))
                    Directory.CreateDirectory(_uploadArchiveFolder);
                if (!Directory.Exists(uploadTemplatesFolder))
                    Directory.CreateDirectory(uploadTemplatesFolder);
                // The download value may list several folders. For example, "In1;In2" creates both
                // In1 and In2.
                foreach (var fromTerminal in fromTerminalFolder.Split(new char[] { ';', '|' }))
                    if (!Directory.Exists(fromTerminal))
                        Directory.CreateDirectory(fromTerminal);
                if (!Directory.Exists(downloadTemplatesFolder))
                    Directory.CreateDirectory(downloadTemplatesFolder);
            }
            catch (Exception e)
            {
                Log.Write("ExcelCsvConnector: ошибка при создании папок", e);
            }

            // The converter is created before FullSyncAsync, the watcher and the timer, because
            // each of them returns without work while it is null.
            _dataUploadConverter = InitDataConverter();


            // несколько раз сразу после старта (через таймер с параметрами 5000,10000) делаем синхронизацию (в отдельной нитке). далее - по таймеру, с периодом 10000.

            FullSyncAsync();

            // search created documents and end message
            BeginWatchDataFolder();

            // First tick after 5 seconds, then one every 10 seconds, each running Repeating on a
            // thread-pool thread.
            repeateTimer = new Timer(Repeating, null, 5000, 10 * 1000);

        }

        /// <summary>
        /// Builds a converter of the configured type and copies the current folders and settings
        /// into it. Both the long-lived import converter and each per-export converter come from
        /// here. The handler is removed before it is added, so a converter never holds two
        /// subscriptions from this connector.
        /// </summary>
        private ConverterBase InitDataConverter()
        {
            ConverterBase result = CreateConverter(_converterType, _csvSeparator, _csvCheckLine);
            result.UploadFolder = _currentUploadFolder;
            result.DownloadFolder = _currentDownloadFolder;
            result.UploadTemplatesFolder = uploadTemplatesFolder;
            result.DownloadTemplatesFolder = _currentDownloadTemplatesFolder;
            result.SetEncoding(encoding);
            result.NotReadFirstString = _notReadFirstString;
            result.IsGoodBad = IsGoodBad;
            result.OverwriteOutputFiles = OverwriteOutputFiles;
            result.IncorrectRowBehavior = IncorrectRowBehavior;
            result.CreateProductsNameLookup = CreateProductsNameLookup;
            result.writeOutputSectionHeaders = writeOutputSectionHeaders;
            result.WriteOutputSectionFields = WriteOutputSectionFields;
            result.Configuration = cf;

            result.ProgressChanged -= DataUploadConverter_ProgressChanged;
            result.ProgressChanged += DataUploadConverter_ProgressChanged;

            return result;
        }

        /// <summary>
        /// Pairs with InitDataConverter so that a disposed export converter keeps no reference to
        /// this connector's handler.
        /// </summary>
        void DeinitDataConverter(IDataConverter commonConverter)
        {
            commonConverter.ProgressChanged -= DataUploadConverter_ProgressChanged;
        }

        /// <summary>
        /// Событие, происходящее после деактивации плагина
        /// </summary>
        public void Deinitialize()
        {
            // Deactivation only runs Dispose, so the plugin needs Initialize again before it
            // works.
            Dispose();
        }

        public void CheckLicenseLimitations(List<Alnotor.Licensing.LicenseExternalSystem> supportedSystems)
        {
        }

        /// <summary>
        /// Событие прогресса обработки данных конвертером
        /// </summary>
        /// <param name="sender">Отправитель события</param>
        /// <param name="e">Информация о прогрессе</param>
        private void DataUploadConverter_ProgressChanged(object sender, ProgressInfo e)
        {
            // Converter progress is only logged.
            Log.Write(e.Message);
        }

        /// <summary>
        /// Timer callback. Holding _disposingLock keeps it from running during Dispose or alongside
        /// the watcher handler, and a tick is skipped while any sync runs. A positive
        /// fullExchangeQuery means a full sync was requested or a previous sync failed, so the tick
        /// runs FullSync; otherwise it runs only LittleSync.
        /// </summary>
        private void Repeating(object caller)
        {
            lock (_disposingLock)
            {
                if (!_enabled || _dataUploadConverter == null)
                    return;
                lock (this)
                    if (fullExchanging || littleExchanging)
                        return;
                if (fullExchangeQuery > 0)
                {
                    FullSync();
                    return;
                }
                else
                {
                    LittleSync();
                }
            }
        }

        /// <summary>
        /// woSync guards _waiting, the flag that keeps FullSyncAsync to a single pending background
        /// thread at a time.
        /// </summary>
        private object woSync = new object();
        private bool _waiting;
        /// <summary>
        /// Shared by watcher_Changed, Repeating, the FullSyncAsync thread and Dispose.
        /// </summary>
        readonly object _disposingLock = new object();

        private bool WaitingForSync
        {
            get
            {
                lock (woSync)
                {
                    return _waiting;
                }
            }
            set
            {
                lock (woSync)
                {
                    _waiting = value;
                }
            }
        }

        /// <summary>
        /// fullExchangeQuery counts full-sync requests that arrived while a sync was running, or is
        /// set to 1 after a failed sync. It and both running flags are read and written under
        /// lock(this), and the flags keep the two sync kinds from overlapping.
        /// </summary>
        private int fullExchangeQuery = 0;
        private bool fullExchanging = false;
        private bool littleExchanging = false;

        /// <summary>
        /// Returns at once when a thread is already pending, so events arriving during its wait
        /// fold into that one sync. The thread sleeps 3 seconds, waits for _disposingLock, and runs
        /// FullSync only if the converter still exists.
        /// </summary>
        private void FullSyncAsync()
        {
            if (WaitingForSync)
                return;
            WaitingForSync = true;
            Thread fsyncer = new Thread(
                () =>
                {
                    Thread.CurrentThread.CurrentCulture = cultureInfo;
                    try
                    {
                        Thread.Sleep(3000);
                        Monitor.Enter(_disposingLock);
                        if (_dataUploadConverter != null)
                            FullSync();
                        WaitingForSync = false;
                    }
                    finally
                    {
                        // Exits only when the lock was actually entered, so the finally is correct
                        // even if an exception occurs before Monitor.Enter.
                        if (Monitor.IsEntered(_disposingLock))
                            Monitor.Exit(_disposingLock);
                    }
                }
            );
            fsyncer.Start();
        }

        /// <summary>
        /// Returns true without work when disabled. If a sync is running, it only increments
        /// fullExchangeQuery so that a later timer tick performs the request. Otherwise it marks
        /// itself running and clears the counter before running every step.
        /// </summary>
        private bool FullSync()
        {
            if (!_enabled)
                return true;

            lock (this)
                if (fullExchanging || littleExchanging)
                {
                    Interlocked.Increment(ref fullExchangeQuery);
                    return true;
                }
                else
                {
                    fullExchanging = true;
                    fullExchangeQuery = 0;
                }

            bool sussessResult = true;
            // The steps use &= rather than &&, so every step runs even after an earlier one fails.
            // The order is users, products, cells, tables, messages, documents.
            sussessResult &=  ImportUsers(this.OverwriteExistingUsers);
            sussessResult &=  ImportProducts(this.OverwriteExistingProducts);
            sussessResult &=  ImportCells(this.OverwriteExistingCells);
            sussessResult &=  ImportTables();
            sussessResult &=  ExportMessages();
            sussessResult &= ImportDocuments();

            lock (this)
            {
                // Example: a failed sync, or a successful one with 2 requests queued meanwhile,
                // sets the counter to 1, giving one more full sync on the next tick. A successful
                // sync with 0 or 1 requests queued sets it to 0.
                if (!sussessResult || fullExchangeQuery>1)
                    fullExchangeQuery = 1;
                else
                    fullExchangeQuery = 0;
                fullExchanging = false;    
            }

            // Clearing the bad marks lets files rejected in this pass be tried again by later
            // syncs and watcher events.
            BadOldFiles.Clear();
            return sussessResult;
        }

        /// <summary>
        /// Exports only pending messages. A failure increments fullExchangeQuery, so the next tick
        /// escalates to a full sync.
        /// </summary>
        private bool LittleSync()
        {
            lock (this)
            {
                if (!_enabled || fullExchanging || littleExchanging)
                    return true;
                littleExchanging = true;
            }
            bool sussessResult = true;
            sussessResult &=  ExportMessages();

            lock (this)
            {
                littleExchanging = false;
                if (!sussessResult)
                    Interlocked.Increment(ref fullExchangeQuery);
            }

            BadOldFiles.Clear();
            return sussessResult;
        }

        private Timer repeateTimer;

        /// <summary>
        /// Событие запуска сервиса
        /// </summary>
        public void CalledOnServiceStart()
        {
        }

        /// <summary>
        /// Событие останова сервиса
        /// </summary>
        public void CalledOnServiceEnd()
        {
        }

        /// <summary>
        /// Returns false without changes when there is no AppInstance or no XlsCsvFolder. A missing
        /// config file gives an empty ConfigurationFile, and each GetBoolean key then takes the
        /// default passed here.
        /// </summary>
        private bool LoadSettingsFromFile()
        {
            AppInstance app = Alnotor.Warehouse.DataStorage.AppInstance;
            if (app == null || String.IsNullOrEmpty(app.Folders.XlsCsvFolder))
            {
                return false;
            }

            string path = Path.Combine(app.Folders.XlsCsvFolder, "XlsCsvUtil.EXE.config");
            cf = new ConfigurationFile();

            if (File.Exists(path))
                cf = new ConfigurationFile(path);
            
            try
            {
                // An unknown name makes GetEncoding throw, and the empty catch keeps the current
                // encoding; cultureInfo is handled the same way below.
                string encodingName = cf.AppSettings["encoding"];
                if (encodingName != "")
                {
                    encoding = Encoding.GetEncoding(encodingName);
                }
            }
            catch { }

            try
            {
                string cultureInfoName = cf.AppSettings["cultureInfo"];
                if (cultureInfoName != "")
                {
                    cultureInfo = CultureInfo.GetCultureInfo(cultureInfoName);
                }
            }
            catch { }

            // These take effect only when the matching properties are empty, because Initialize
            // checks the properties first.
            _toTerminalFolderFromConfig = cf.AppSettings["uploadFolder"];
            _fromTerminalFolderFromConfig = cf.AppSettings["downloadFolder"];
            
            _csvCheckLine = cf.AppSettings["checkLine"];
            _notDeleteCompletedDocuments = cf.AppSettings.GetBoolean("notDeleteCompletedDocuments", false);
            _notReadFirstString = cf.AppSettings.GetBoolean("notReadFirstString", false);
            _overwriteExistingProducts = cf.AppSettings.GetBoolean("overwriteProducts", true);
            _overwriteExistingCells = cf.AppSettings.GetBoolean("overwriteCells", true);
            OverwriteExistingUsers = cf.AppSettings.GetBoolean("overwriteUsers", false);
            IsGoodBad = cf.AppSettings.GetBoolean("IsGoodBad", false);
            OverwriteOutputFiles = cf.AppSettings.GetBoolean("OverwriteOutputFiles", true);
            IncorrectRowBehavior = GetIncorrectRowBehavior(cf);
            CreateProductsNameLookup = cf.AppSettings.GetBoolean("createProductsNameLookup", true);
            // When a key is absent, the nullable field keeps its previous value, which is null
            // unless an earlier load set it.
            if (cf.AppSettings["writeOutputSectionHeaders"] != null)
                writeOutputSectionHeaders = cf.AppSettings.GetBoolean("writeOutputSectionHeaders", false);
                
            if (cf.AppSettings["writeOutputSectionFieldNames"] != null)
                WriteOutputSectionFields = cf.AppSettings.GetBoolean("writeOutputSectionFieldNames", true);

            // Mapping: empty or "xlsx" gives Xlsx, "xls" gives Excel, "xml" gives Xml, "csvcomma"
            // gives Csv with ','. Any other value gives Csv with ';'. Matching is case-sensitive,
            // so "XLSX" selects Csv with ';'.
            string exchangeFormat = cf.AppSettings["exchangeformat"];
            if (exchangeFormat == "" || exchangeFormat == "xlsx")
            {
                _converterType = ConverterType.Xlsx;
            }
            else if (exchangeFormat == "" || exchangeFormat == "xls")
            {
                _converterType = ConverterType.Excel;
            }
            else if (exchangeFormat == "xml")
            {
                _converterType = ConverterType.Xml;
            }
            else if (exchangeFormat == "csvcomma")
            {
                _converterType = ConverterType.Csv;
                _csvSeparator = ',';
            }
            else
            {
                _converterType = ConverterType.Csv;
                _csvSeparator = ';';
            }

            // Names may be separated by '|', ',' or ';'; "Receipt;Shipment" allows two types.
            // Spaces are kept, so "Receipt; Shipment" yields " Shipment", which only matches a
            // type name that starts with a space.
            string outputDocumentTypeNames_str = cf.AppSettings["OutputDocumentTypeNames"];
            if(string.IsNullOrEmpty(outputDocumentTypeNames_str))
            {
                outputDocumentTypeNames = new List<string>();
            }
            else
            {
                char[] outputDocumentTypeNames_separators = new char[] { '|', ',', ';' };
                string[] str_separated = outputDocumentTypeNames_str.Split(outputDocumentTypeNames_separators);
                outputDocumentTypeNames = new List<string>(str_separated);
            }

            return true;
        }
        #endregion // Методы IPlugin

        /// <summary>
        /// checkLine reaches only CsvConverter. IsGoodBad and writeOutputSectionHeaders are reset
        /// here, and InitDataConverter then overwrites them with the configured values.
        /// </summary>
        private Alnotor.ZalvaVik.ConverterBase CreateConverter(ConverterType ct, char separator, string checkLine = "")
        {
            Alnotor.ZalvaVik.ConverterBase result = null;
            switch (ct)
            {
                case ConverterType.Csv:
                    result = new CsvConverter(StorageAccessProvider) { Separator = separator, CheckLine = checkLine };
                    break;
                case ConverterType.Excel:
                    result = new XlsConverterNPOI(StorageAccessProvider);
                    break;
                case ConverterType.Xlsx:
                    result = new XlsxConverter(StorageAccessProvider);
                    break;
                case ConverterType.Xml:
                    result = new XmlConverter(StorageAccessProvider);
                    break;
            }
            result.IsGoodBad = false;
            result.writeOutputSectionHeaders = null;
            return result;
        }

        /// <summary>
        /// True from the point Initialize creates the converter until Dispose clears it.
        /// </summary>
        public bool Initialized
        {
            get { return _dataUploadConverter != null; }
        }

        /// <summary>
        /// In GoodBad mode any non-empty path is processed on every sync, whatever ExchangeInfo
        /// says about its version.
        /// </summary>
        private bool CheckIsGoodBad(IDataConverter dataConverter, string sourceFilePath)
        {
            return !String.IsNullOrEmpty(sourceFilePath) && dataConverter.IsGoodBad;
        }

        /// <summary>
        /// Returns true at once when no listed product file exists. An entry is processed when
        /// ExchangeInfo reports it needs conversion for the current ProductsBook.Version, or in
        /// GoodBad mode: it is moved to temp (the ref updates the path), imported, the upload is
        /// ended, it is moved with the success flag, and its version is recorded. An exception
        /// resets the product upload, moves the current file with the failure flag, and stops the
        /// remaining entries.
        /// </summary>
        private bool ImportProducts(bool overwriteExistingProducts)
        {
            bool result = true;
            string errorProductsPath = string.Empty;
            try
            {
                FilePathWithTemplate[] productsFilePath = _dataUploadConverter.GetProductsFileNames();

                int productsFilesNonEmptyCount = productsFilePath.Where(filepath => !String.IsNullOrEmpty(filepath.FilePath) && File.Exists(filepath.FilePath)).Count();
                if (productsFilesNonEmptyCount == 0)
                    return result;

                foreach (FilePathWithTemplate filepath in productsFilePath)
                {
                        
                    errorProductsPath = filepath.FilePath;
                    if (ExchangeInfo.IsNeedConvertXml(errorProductsPath, Warehouse.ProductsBook.Version) || CheckIsGoodBad(_dataUploadConverter, errorProductsPath))
                    {
                        // A failed move returns false and leaves the remaining product files for a
                        // later sync.
                        if (!_dataUploadConverter.MoveToTemp(ref errorProductsPath))
                            return false;

                        Log.Write(string.Format("Преобразование файла номенклатуры начато. '{0}'", errorProductsPath));
                        FilePathWithTemplate copyfilepath = new FilePathWithTemplate(errorProductsPath, filepath.Template);
                        _dataUploadConverter.ImportProductsAndUpload(copyfilepath, overwriteExistingProducts);
                        _dataUploadConverter.EndUploadProducts();
                        Log.Write(string.Format("Преобразование файла номенклатуры успешно закончено. '{0}'", errorProductsPath));

                        _dataUploadConverter.MoveIsGoodBad(true, errorProductsPath, true);
                        ExchangeInfo.SetConvertInfoXml(errorProductsPath, Warehouse.ProductsBook.Version);
                    }
                }
            }
            catch (Exception e)
            {
                _dataUploadConverter.ResetUploadProducts();
                result = false;
                Log.Write(string.Format("Ошибка при загрузке номенклатуры из файла. '{0}'", errorProductsPath), e);
                _dataUploadConverter.MoveIsGoodBad(false, errorProductsPath, true);
            }
            return result;
        }

        /// <summary>
        /// Follows the product flow, with Authorization.Version as the version mark and a single
        /// file name taken from the converter.
        /// </summary>
        private bool ImportUsers(bool overwriteExistingUsers)
        {
            bool result = true;
            string errorUsersPath = string.Empty;
            try
            {
                errorUsersPath = _dataUploadConverter.GetUsersFileName();

                if (ExchangeInfo.IsNeedConvertXml(errorUsersPath, Authorization.Version) || CheckIsGoodBad(_dataUploadConverter, errorUsersPath))
                {
                    if (!_dataUploadConverter.MoveToTemp(ref errorUsersPath))
                        return false;

                    _dataUploadConverter.ImportUsersAndUpload(errorUsersPath, overwriteExistingUsers);
                    ExchangeInfo.SetConvertInfoXml(errorUsersPath, Authorization.Version);

                    _dataUploadConverter.MoveIsGoodBad(true, errorUsersPath, true);
                }
            }
            catch (Exception e)
            {
                result = false;
                Log.Write(string.Format("Ошибка при загрузке пользователей из файла '{0}'.", errorUsersPath), e);
                _dataUploadConverter.MoveIsGoodBad(false, errorUsersPath, true);
            }
            return result;
        }

        /// <summary>
        /// Follows the same flow keyed to Environment.Version; the version mark is recorded for the
        /// name GetCellsFileName returns rather than the temp path.
        /// </summary>
        private bool ImportCells(bool overwriteExistingCells)
        {
            bool result = true;
            string errorCellsPath = string.Empty;
            try
            {
                errorCellsPath = _dataUploadConverter.GetCellsFileName();
                if (ExchangeInfo.IsNeedConvertXml(errorCellsPath, Alnotor.Warehouse.Environment.Version.ToString()) || CheckIsGoodBad(_dataUploadConverter, errorCellsPath))
                {
                    if (!_dataUploadConverter.MoveToTemp(ref errorCellsPath))
                        return false;
                    _dataUploadConverter.ImportCellsAndUpload(errorCellsPath, overwriteExistingCells);
                    ExchangeInfo.SetConvertInfoXml(_dataUploadConverter.GetCellsFileName(), Alnotor.Warehouse.Environment.Version.ToString());

                    _dataUploadConverter.MoveIsGoodBad(true, errorCellsPath, true);
                }
            }
            catch (Exception e)
            {
                result = false;
                Log.Write(string.Format("Ошибка при загрузке номенклатуры из файла. {0}", errorCellsPath), e);
                _dataUploadConverter.MoveIsGoodBad(false, errorCellsPath, true);
            }
            return result;
        }

        /// <summary>
        /// Imports every table in Environment.Tables; a failed table makes the result false, but
        /// later tables still run.
        /// </summary>
        private bool ImportTables()
        {
            bool result = true;
            string currentDataFilePath = string.Empty;
            try
            {
                foreach (DocumentTableInfo table in Alnotor.Warehouse.Environment.Tables)
                {
                    currentDataFilePath = table.Name;
                    result &= ImportTable(table.Name);
                }
            }
            catch (Exception e)
            {
                result = false;
                Log.Write(string.Format("Ошибка при загрузке таблиц из файлов.", currentDataFilePath), e);
            }
            return result;
        }

        /// <summary>
        /// An unknown table name returns true. Each file the converter yields is processed when it
        /// exists and needs conversion for table.GetVersion(), or in GoodBad mode. A failed move
        /// returns false at once, and an exception moves the last file handled with the failure
        /// flag.
        /// </summary>
        private bool ImportTable(string tableName)
        {
            bool result = true;
            string errorTablePath = string.Empty;
            try
            {
                DocumentTableInfo table = Alnotor.Warehouse.Environment.Tables.FindByName(tableName);
                if (table != null)
                {
                    string tableFilePath;
                    while (_dataUploadConverter.GetTableFilename(table.Name, out tableFilePath))
                    {
                        if (File.Exists(tableFilePath))
                        {
                            errorTablePath = tableFilePath;
                            if (ExchangeInfo.IsNeedConvertXml(errorTablePath, table.GetVersion()) || CheckIsGoodBad(_dataUploadConverter, errorTablePath))
                            {
                                if (!_dataUploadConverter.MoveToTemp(ref errorTablePath))
                                    return false;

                                Log.Write("Преобразование таблицы " + tableName + " начато");
                                _dataUploadConverter.ImportTableAndUpload(errorTablePath, table);
                                ExchangeInfo.SetConvertInfoXml(errorTablePath, table.GetVersion());
                                _dataUploadConverter.MoveIsGoodBad(true, errorTablePath, true);
                                Log.Write("Преобразование таблицы " + tableName + " закончено");
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                result = false;
                Log.Write(String.Format("Ошибка при загрузке таблицы '{0}' из файла.", tableName), e);
                _dataUploadConverter.MoveIsGoodBad(false, errorTablePath, true);
            }
            return result;
        }

        /// <summary>
        /// Opening for ReadWrite fails while another process holds the file open, for example one
        /// still writing it, and the document is then skipped until a later sync. An IOException is
        /// logged briefly; other exceptions are logged with their details.
        /// </summary>
        private bool CanReadFile(string fileName)
        {
            FileInfo fileInfo = new FileInfo(fileName);
            try
            {
                using (FileStream stream = fileInfo.Open(FileMode.Open, FileAccess.ReadWrite))
                {
                    stream.Close();
                }
                return true;
            }
            catch (IOException)
            {
                Log.Write("Нельзя открыть файл " + fileName);
                return false;
            }
            catch (Exception e)
            {
                Log.Write("Ошибка проверки открытия файла", e);
                return false;
            }
        }

        /// <summary>
        /// Created lazily and shared by the watcher, the imports and both sync kinds, which clear
        /// it when they finish.
        /// </summary>
        protected BadOldFilesHelper BadOldFiles
        {
            get
            {
                if (_badOld == null)
                    _badOld = new BadOldFilesHelper();
                return _badOld;
            }
        }

        private BadOldFilesHelper _badOld = null;

        /// <summary>
        /// Each document file that exists, can be opened and is not marked bad is moved to temp,
        /// imported, moved with the success flag, and copied into the archive folder. Unlike the
        /// other imports, it passes false as MoveIsGoodBad's third argument.
        /// </summary>
        private bool ImportDocuments()
        {
            bool result = true;
            string[] documentFilenames = _dataUploadConverter.GetDocumentFilenames();
            if (documentFilenames != null)
            {
                string errorDocumentPath = string.Empty;
                foreach (string documentPath in documentFilenames)
                {
                    try
                    {
                        if (File.Exists(documentPath))
                        {
                            if (CanReadFile(documentPath))
                            {
                                if (!BadOldFiles.IsFileBad(documentPath))
                                {
                                    errorDocumentPath = documentPath;

                                    // A failed move returns false and leaves later documents for
                                    // the next sync.
                                    if (!_dataUploadConverter.MoveToTemp(ref errorDocumentPath))
                                        return false;

                                    _dataUploadConverter.ImportDocumentAndUpload(errorDocumentPath);
                                    _dataUploadConverter.MoveIsGoodBad(true, errorDocumentPath, false);
                                    ExchangeHelper.BackupFile(this._uploadArchiveFolder, errorDocumentPath);
                                }
                            }
                        }
                    }
                    catch (LoaodTemplateException e)
                    {
                        // A template load failure marks the file and aborts the rest of the list.
                        // FullSync clears the marks when it ends, so the file is tried again on
                        // the next full sync.
                        BadOldFiles.Add(documentPath);
                        Log.Write("При загрузке документа " + documentPath + " из файла произошла ошибка", e);
                        return false;
                    }
                    catch (Exception e)
                    {
                        // Other errors mark the file and move on to the next one; in GoodBad mode
                        // the failing file is also moved with the failure flag and archived.
                        BadOldFiles.Add(documentPath);
                        result = false;
                        Log.Write("При загрузке документа " + documentPath + " из файла произошла ошибка", e);
                        if (IsGoodBad)
                        {
                            _dataUploadConverter.MoveIsGoodBad(false, errorDocumentPath, false);
                            ExchangeHelper.BackupFile(this._uploadArchiveFolder, errorDocumentPath);
                        }
                    }
                }
            }
            return result;
        }

        int calc = 0;

        private bool ExportDocuments()
        {
            calc++;

            bool result = true;
            Dictionary<string, string> clone;
            lock (BadDocuments)
            {
                clone = new Dictionary<string, string>(BadDocuments);
                BadDocuments.Clear();
            }
            foreach (KeyValuePair<string, string> docerr in clone)
            {
                Document doc = DocumentStorage.Documents.FindById(docerr.Key);
                if (doc != null)
                {
                    if (!exportedDocs.ContainsKey(doc.Id) || doc.LastChangeDate != exportedDocs[doc.Id])
                        result = result && ExportDocument(doc, docerr.Value);
                }
            }

            if (calc > 30)
            {
                calc = 0;
                CleanExportedDocsList();
            }
            return result;
        }

        /// <summary>
        /// Maps a document Id to its LastChangeDate at the last successful export, filled only when
        /// completed documents are kept.
        /// </summary>
        private Dictionary<string, DateTime> exportedDocs = new Dictionary<string, DateTime>();

        /// <summary>
        /// Maps a document Id to the first export error message; it is read and written only under
        /// its own lock.
        /// </summary>
        private Dictionary<string, string> BadDocuments = new Dictionary<string, string>();

        /// <summary>
        /// Used by DocumentFinished. Passing no previous error means any failure gets logged.
        /// </summary>
        private bool ExportDocument(Document doc)
        {
            return ExportDocument(doc,null);
        }

        /// <summary>
        /// When the type list is non-empty, types outside it return true without export and the
        /// document stays in storage; with the list {"Receipt"}, a "Shipment" document returns true
        /// and no file is written. Each export builds its own converter through InitDataConverter
        /// and detaches the handler before the using block disposes it.
        /// </summary>
        private bool ExportDocument(Document doc, string oldError)
        {
            if(outputDocumentTypeNames.Count > 0)
            {
                if(!outputDocumentTypeNames.Contains(doc.DocumentTypeName))
                {
                    return true;
                }
            }

            bool result = true;
            Exception exceptImport = null;
            using (var exportingDataConverter = InitDataConverter())
            {
                try
                {
                    exportingDataConverter.ExportDocument(doc);
                }
                catch (Exception e)
                {
                    result = false;
                    exceptImport = e;
                    
                    // Logged only when the message differs from oldError, so a repeated identical
                    // failure is not logged again.
                    if (oldError!= exceptImport?.Message)
                        Log.Write(String.Format("При выгрузке документа '{0}' в {1} произошла ошибка", doc.Id,
                                            exportingDataConverter.GetExtension()), e);
                }
                DeinitDataConverter(exportingDataConverter);
            }
            // On success the document is removed from DocumentStorage, or, when
            // NotDeleteCompletedDocuments is set, kept with its change date recorded. On failure
            // only the first message per Id is stored, and later errors for that Id are ignored
            // while the entry exists.
            if (result)
            {
                if (!NotDeleteCompletedDocuments)
                    DocumentStorage.RemoveDocument(doc);
                else
                    exportedDocs[doc.Id] = doc.LastChangeDate;
            }
            else
            {
                lock (BadDocuments)
                {
                    if (!BadDocuments.ContainsKey(doc.Id))
                        BadDocuments.Add(doc.Id, exceptImport?.Message);
                }
            }

            return result;
        }

        private void CleanExportedDocsList()
        {
            try
            {
                List<string> docsToRemove = new List<string>();
                foreach (string docid in exportedDocs.Keys)
                    if (DocumentStorage.Documents.FindById(docid) == null)
                        docsToRemove.Add(docid);
                foreach (string docid in docsToRemove)
                    exportedDocs.Remove(docid);
            }
            catch { }
        }

        /// <summary>
        /// Exports every active message with appointment "#clinternal", each through its own
        /// converter. Exported messages are removed from the active set and failed ones stay for
        /// the next sync; MessageCenter is persisted once when at least one was removed.
        /// </summary>
        private bool ExportMessages()
        {
            bool result = true;

            MessageInfoCollection active = MessageCenter.ActiveMessages.FindByAppointment("#clinternal");

            bool persistNeeded = false;
            foreach(MessageInfo info in active)
            {
                bool iter = ExportMessage(info.GetMessage());
                if (iter)
                {
                    persistNeeded = true;
                    MessageCenter.ActiveMessages.Remove(info);
                }
                result &= iter;
            }
            if (persistNeeded)
            {
                MessageCenter.Persist(true);
            }

            return result;
        }

        /// <summary>
        /// The message is written as an object labeled "Message" plus its Id; failures are logged
        /// and reported as false.
        /// </summary>
        private bool ExportMessage(Alnotor.Warehouse.Message m)
        {
            bool result = true;
            using (var exportingDataConverter = InitDataConverter())
            {
                try
                {
                    exportingDataConverter.ExportObject(m, String.Format("Message {0}", m.Id));
                }
                catch (Exception e)
                {
                    result = false;
                    Log.Write(String.Format("При выгрузке сообщения '{0}' в {1} произошла ошибка", m.Id, exportingDataConverter.GetExtension()), e);
                }
                DeinitDataConverter(exportingDataConverter);
            }

            return result;
        }

        /// <summary>
        /// Диспоузинг сервера. Происходит при выключении приложения.
        /// </summary>
        public void Dispose()
        {
            // Runs under _disposingLock, so it waits for a running watcher handler, timer tick or
            // background sync. Nulling the converter makes later ticks and pending threads return
            // without work, and the timer and both watchers are stopped afterwards.
            try
            {
                Monitor.Enter(_disposingLock);
                if (_dataUploadConverter != null)
                {
                    DeinitDataConverter(_dataUploadConverter);
                    if (_dataUploadConverter is IDisposable)
                        ((IDisposable)_dataUploadConverter).Dispose();
                }
                _dataUploadConverter = null;
                if (repeateTimer != null)
                    repeateTimer.Dispose();
                if (_watcher != null)
                {
                    _watcher.EnableRaisingEvents = false;
                    _watcher.Dispose();
                } 
                if (templateWatcher != null)
                {
                    templateWatcher.EnableRaisingEvents = false;
                    templateWatcher.Dispose();
                } 
            }
            finally
            {
                Monitor.Exit(_disposingLock);
            }
        }

        #region SendDataPlugin

        /// <summary>
        /// Defaults to "ExportDocument". DocumentFinished checks only whether the value is empty,
        /// and any non-empty value enables export.
        /// </summary>
        private string _documentFinishedHandler = "ExportDocument";
        /// <summary>
        /// Обработчик обмена в момент, когда документ был полностью заполнен на терминале. Сюда же документ попадает, когда его завершали на сервере
        /// </summary>
        [EventHandlerProperty(EventType.DocumentFinished, true)]
        public string DocumentFinishedHandler
        {
            get { return _documentFinishedHandler; }
            set { _documentFinishedHandler = value; }
        }

        /// <summary>
        /// Registered for every document type. It exports synchronously through ExportDocument(doc)
        /// and returns doc unchanged whether or not the export succeeded; an empty handler property
        /// skips the export.
        /// </summary>
        [DocumentEventProcessor(DocumentType = "*", EventType = EventType.DocumentFinished)]
        public virtual object DocumentFinished(DeviceInfo di, string documentTypeName, Document doc)
        {
            if (string.IsNullOrEmpty(DocumentFinishedHandler))
                return doc;
            ExportDocument(doc);
            return doc;
        }

        #endregion

        void IConnectivityBase.CheckLicenseLimitations(List<Alnotor.Licensing.LicenseExternalSystem> supportedSystems)
        {
        }
    }
}
