/*
 * Collects setup-wizard usage statistics and uploads them. Init sets up the shared statistic
 * instance over an SQLite file in the temp folder. AddPage runs on each page change and, through
 * the CurrentPage setter, keeps per-page time, number and skip flag in a visited-page and a
 * dropped-page dictionary. ConfigurationCommonValues gathers named wizard values, each tagged with
 * the page current when it was set. Finish writes the page and common events, disposes the
 * instance and posts the file as multipart form data with retries, using the file path and device
 * id that Init set. On machines the registry marks as employee machines, all of this is skipped.
 */
using Alnotor.Infrastructure.Helpers;
using Alnotor.Infrastructure.Statistics;
using Alnotor.Infrastructure.Statistics.Event;
using Alnotor.Infrastructure.Statistics.Processor;
using Alnotor.Infrastructure.Statistics.Storage;
using Alnotor.Infrastructure.Statistics.Storage.DB;
using Alnotor.Infrastructure.Statistics.Storage.SQLite;
using Microsoft.Win32;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Threading.Tasks;
using System.Web;
using System.Windows;
using System.Windows.Forms;
using Application = System.Windows.Application;

namespace Alnotor.ZalvaVik.Desktop.Statistics
{
    public interface IInfoData
    {
        string PageName { get; set; }
        string Value { get; }
    }

    internal interface IPageDataName
    {
        string PageName { get; }
    }

    /// <summary>
    /// Each public entry point that records or sends returns at once when _isEmployee is set, and
    /// the static constructor fixes that flag once per process.
    /// </summary>
    public static class WizardStatistics
    {
        private const string FLAG_PATH = @"SOFTWARE\Alnotor Soft";
        private const string URL = @"http://statistics.example/api/statistics";
        private const string FLAG_VALUENAME = "Employee";
        private const string SQLITE_FILENAME = "Wizard.stat";
        private const string SELECTED_PARAM_TABLENAME = "MainWizard";
        /// <summary>
        /// Set by Init from WinMachineHardwareId and sent as the deviceId query parameter of the
        /// upload.
        /// </summary>
        private static string MACHINE_HARDWARE_ID;
        private const string STATISTICS_COPY_DIR = "StatisticsTemp";
        /// <summary>
        /// Retries after the first failed upload; see SendStatistics for the resulting count.
        /// </summary>
        private const int MAX_ATTEMPTS_TO_SEND = 5;

        /// <summary>
        /// Temp-folder path of the SQLite statistics file, set by Init and read by the upload; null
        /// until Init's task has run.
        /// </summary>
        private static string _sqliteFilePath;
        static WizardStatistics()
        {
            // Read once here, so a registry change takes effect only on the next process start.
            _isEmployee = CheckIfEmployee();
        }
        
        public static Infrastructure.Statistics.Statistic Instance
        {
            get { return Infrastructure.Statistics.Statistic.Instance; }
        }

        private static bool _isEmployee;
        public static bool IsEmployee
        {
            get { return _isEmployee; }
        }

        /// <summary>
        /// Pages left by moving forward, keyed by page name; each value holds the accumulated time,
        /// number and skip flag.
        /// </summary>
        private static ConcurrentDictionary<string, PageData> _visitedPages = new ConcurrentDictionary<string, PageData>();
        /// <summary>
        /// Pages left by moving back; a page moves here from _visitedPages and returns there when
        /// it is left again.
        /// </summary>
        private static ConcurrentDictionary<string, PageData> _droppedPages = new ConcurrentDictionary<string, PageData>();
        private static ConfigurationDataDictionary<string> _configurationCommonValues = new ConfigurationDataDictionary<string>();
        public static ConfigurationDataDictionary<string> ConfigurationCommonValues { get { return _configurationCommonValues; } }

        /// <summary>
        /// Serialises the page-change tasks that AddPage starts, since each runs on its own
        /// thread-pool task and all of them touch CurrentPage and both dictionaries.
        /// </summary>
        private static readonly object _lockObj = new object();
        /// <summary>
        /// Moment the current page was entered; the setter charges now minus this value to the page
        /// being left.
        /// </summary>
        private static DateTime _lastVisitedPageDate;
        private static PageData _currentPage;
        public static PageData CurrentPage
        {
            get
            {
                // Employee machines get a stub page, so the CommonData and NumericData
                // constructors and the setter find a page there.
                if(IsEmployee && _currentPage == null)
                {
                    _currentPage = new PageData("Stub", 0, false);
                }

                return _currentPage;
            }
            set
            {
                var now = DateTime.Now;
                // The first assignment only starts the clock, because there is no previous page to
                // charge.
                if (CurrentPage == null)
                {
                    _currentPage = value;
                    _lastVisitedPageDate = now;
                    return;
                }

                var currentPageName = CurrentPage.PageName;
                // Example: a page entered 30 seconds ago that already holds 60 seconds ends with
                // 90; skip flag and number are taken from the page object being left.
                if (_visitedPages.ContainsKey(currentPageName))
                {
                    _visitedPages[currentPageName].TimeSpent += now.Subtract(_lastVisitedPageDate);
                    _visitedPages[currentPageName].WasSkipped = CurrentPage.WasSkipped;
                    _visitedPages[currentPageName].PageNumber = CurrentPage.PageNumber;
                }
                else if (_droppedPages.ContainsKey(currentPageName))
                {
                    _droppedPages[currentPageName].TimeSpent += now.Subtract(_lastVisitedPageDate);
                    _droppedPages[currentPageName].WasSkipped = CurrentPage.WasSkipped;
                    _droppedPages[currentPageName].PageNumber = CurrentPage.PageNumber;
                    _visitedPages[currentPageName] = _droppedPages[currentPageName];

                    _droppedPages.TryRemove(currentPageName, out var _);
                }
                else
                {
                    // A page seen for the first time is stored as is, with only this visit's time.
                    CurrentPage.TimeSpent = now.Subtract(_lastVisitedPageDate);
                    _visitedPages[currentPageName] = CurrentPage;
                }
                // Updated after the charge, so the next page's time starts from the same instant.
                _lastVisitedPageDate = now;
                _currentPage = value;
            }
        }

        /// <summary>
        /// forward is false for backward navigation; wasSkipped is stored on the page being left,
        /// not on the new one.
        /// </summary>
        public static void AddPage(string pageTypeName, int pageNumber, bool wasSkipped, bool forward, FrameworkElement currentPage)
        {
            if (_isEmployee)
                return;

            // The work runs on a background task, so callers return at once, and concurrent calls
            // are ordered only by the lock.
            Task.Run(() =>
            {
                lock (_lockObj)
                {
                    var pageName = pageTypeName;
                    var pageDataName = currentPage as IPageDataName;
                    if (pageDataName != null)
                        Application.Current.Dispatcher.Invoke(() => pageName = pageDataName.PageName);

                    if (CurrentPage != null)
                    {
                        CurrentPage.WasSkipped = wasSkipped ? 1 : 0;
                    }

                    // Going back: the setter first charges the page being left and files it in
                    // _visitedPages, and then it is moved to _droppedPages. Example: going from B
                    // back to A puts B in _droppedPages, and leaving B again later brings it back.
                    if (!forward)
                    {
                        // Captured before the assignment, because afterwards CurrentPage is the
                        // new page.
                        var currPageName = CurrentPage.PageName;
                        CurrentPage = new PageData(pageName, pageNumber, false);

                        _droppedPages[currPageName] = _visitedPages[currPageName];
                        _visitedPages.TryRemove(currPageName, out var _);
                        return;
                    }

                    CurrentPage = new PageData(pageName, pageNumber, false);
                }
            });
        }

        /// <summary>
        /// Sum over _visitedPages only; time of pages still in _droppedPages is not counted.
        /// </summary>
        public static TimeSpan TimeSpent
        {
            get { return _visitedPages.Values.Aggregate(new TimeSpan(0), (p, v) => p.Add(v.TimeSpent)); }
        }

        /// <summary>
        /// Returns at once and does the setup on a background task; exceptions at either level are
        /// logged, not thrown.
        /// </summary>
        public static void Init()
        {
            try
            {
                if (_isEmployee)
                    return;

                Task.Run(() =>
                {
                    try
                    {
                        var configuration = new Infrastructure.Statistics.PocoStatisticConfiguration(TargetStatisticType.All);
                        _sqliteFilePath = Path.Combine(Path.GetTempPath(), SQLITE_FILENAME);
                        MACHINE_HARDWARE_ID = WinMachineHardwareId.WinPrefixValue();

                        var storage = new SQLiteFile(_sqliteFilePath, "SQLITE_PASSWORD_PLACEHOLDER");
                        var eventProcessor = new ImmediatelyEventProcessor();

                        var dbStorage = new DBStatisticStorage(storage);
                        configuration.Storage = dbStorage;

                        configuration.AutoStart = true;
                        configuration.EventProcessor = eventProcessor;

                        Instance.Init(configuration);
                        // The round-trip "o" format keeps the local offset and full precision of
                        // the start time.
                        ConfigurationCommonValues["TimeStart"] = DateTime.Now.ToString("o");
                        // Computer info is sent once the instance reports initialized or after 20
                        // waits of 50 ms (about one second), whichever comes first.
                        Task.Run(() =>
                        {
                            for (int i = 0; !Instance.IsInitialized && i < 20; i++)
                                Task.Delay(50).Wait();

                            ComputerInfoEvent.SendOnlyComputerInfo();
                        });
                    }
                    catch (Exception ex)
                    {
                        Alnotor.Log.Write(ex);
                    }
                });
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        // Проверка, является ли компьютер компьютером сотрудника компании
        private static bool CheckIfEmployee()
        {
            try
            {
                // Example: a DWORD of 0 gives false and 1 gives true; a value of another type,
                // such as a string, gives true whatever its content; a missing key or value gives
                // false.
                var value = GetRegisterValue(FLAG_PATH, FLAG_VALUENAME);
                if (value == null)
                    return false;

                if(value is int  intValue)
                {
                    if (intValue < 1)
                        return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return false;
            }
        }

        //Получает значению ключа из реестра
        private static object GetRegisterValue(string valuePath, string valueName)
        {
            try
            {
                // OpenSubKey returns null for a missing key, which here becomes a null result.
                var regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(valuePath);
                object value = null;
                if (regKey != null)
                    value = regKey.GetValue(valueName);

                return value;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return null;
            }
        }

        public enum OneCSetupType
        {
            ManualSetup,
            AutoSetup
        }
        public enum AuthStatus
        {
            NotAuthorized,
            Authorized
        }
        public enum ActivationStatus
        {
            NotActivated,
            Activated
        }
        public enum ServerConnectionStatus
        {
            NotServerMode,
            NotConnected,
            Connected
        }
        /// <summary>
        /// Finish casts this to int and sends it as wizardFinished: Canceled is 0, Finished is 1.
        /// </summary>
        public enum FinishStatus
        {
            Canceled,
            Finished
        }

        /// <summary>
        /// Call once at the end of the wizard. On a background task it writes the events, disposes
        /// the statistic instance, starts the upload, and then clears the common values and visited
        /// pages.
        /// </summary>
        public static void Finish(FinishStatus finish)
        {
            if (_isEmployee)
                return;

            Task.Run(() =>
            {
                try
                {// Т.к. отправка кратковременного события (а запись конца сессии именно такое) может не успеть пройти, мы ждем его полной инициализации, не более секунды (таймик 50мс*20 ожиданий)
                    for (int i = 0; !Instance.IsInitialized && i < 20; i++)
                        Task.Delay(50).Wait();

                    // Pages go first, then common values; both send through Instance, so they must
                    // run before the Dispose below.
                    StorePagesEvent();
                    StoreInstallCommonEvent((int) finish);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
                finally
                {
                    try
                    {
                        // The nested finally starts the upload even when Dispose throws.
                        Instance.Dispose();
                    }
                    finally
                    {
                        SendStatistics();
                    }
                    // Cleared right after the upload starts, not after it ends, since
                    // SendStatistics returns at once.
                    ConfigurationCommonValues.Clear();
                    _visitedPages.Clear();
                }
            });
        }

        /// <summary>
        /// Lazy iterator: one DictionaryData per pair, with the key as the "Name" id field.
        /// </summary>
        private static IEnumerable<DictionaryData> CreateData(string tableName, IEnumerable<KeyValuePair<string, object>> list)
        {
            foreach (var param in list)
            {
                var data = new DictionaryData(tableName, true);
                data.Id = new IDField("Name", param.Key);

                var infoData = param.Value as IInfoData;
                // An IInfoData adds Value only when it is non-empty, and a NumericData also adds
                // its count as ValueInt; any other value is stored as its ToString text, or as
                // null for a null value.
                if (infoData != null)
                {
                    if (!string.IsNullOrEmpty(infoData.Value))
                        data.Add("Value", infoData.Value);

                    var numericData = param.Value as NumericData;
                    // ReferenceEquals is needed because NumericData overloads ==: a plain == null
                    // would pick operator ==(NumericData, NumericData), which reads IntValue of
                    // null and throws.
                    if (!ReferenceEquals(numericData, null))
                        data.Add("ValueInt", numericData.IntValue);
                }
                else
                    data.Add("Value", param.Value?.ToString());

                yield return data;
            }
        }
        /// <summary>
        /// -1 and null mean "not given", and only given values are added. Here the time goes in as
        /// total minutes; for example, 1 h 30 min becomes 90.
        /// </summary>
        private static IEnumerable<IEvent> CreateEvent(string tableName, IEnumerable<KeyValuePair<string, object>> list, TimeSpan? timeSpent = null, int wizardFinished = -1)
        {
            foreach (var data in  CreateData(tableName, list))
            {
                if (wizardFinished != -1)
                    data.Add("ValueInt", wizardFinished);

                if (timeSpent != null)
                    data.Add("ValueDateTime", timeSpent?.TotalMinutes);

                yield return new SimpleEvent(data);
            }
        }
        /// <summary>
        /// Overload for the common-values dictionary: the time is added as the TimeSpan itself, and
        /// each value that is an IInfoData also adds the page it was recorded on.
        /// </summary>
        private static IEnumerable<IEvent> CreateEvent(string tableName, ConfigurationDataDictionary<string> confDict, TimeSpan? timeSpent = null, int wizardFinished = -1)
        {
            foreach (var data in CreateData(tableName, confDict.Items))
            {
                // The id value is the dictionary key that CreateData put in the Name field, so it
                // finds the original entry again.
                var name = data.Id.Value as string;
                if (timeSpent != null)
                    data.Add("ValueDateTime", timeSpent);

                if (!string.IsNullOrEmpty(name))
                {
                    if (confDict.Items[name] is IInfoData infoData)
                        data.Add("Page", infoData.PageName);
                }

                if (wizardFinished != -1)
                    data.Add("ValueInt", wizardFinished);

                yield return new SimpleEvent(data);
            }
        }

        /// <summary>
        /// Wraps one pair in a list and sends each resulting event; enumerating here is what makes
        /// the lazy CreateEvent run.
        /// </summary>
        private static void SendEvents(string tableName, KeyValuePair<string, object> param, TimeSpan? timeSpent = null, int wizardFinished = -1)
        {
            foreach (var data in CreateEvent(tableName, new List<KeyValuePair<string, object>>() { param }, timeSpent, wizardFinished))
            { Instance.SendEvent(data); }
        }
        /// <summary>
        /// Sends one event per entry of the dictionary, in its enumeration order.
        /// </summary>
        private static void SendEvents(string tableName, ConfigurationDataDictionary<string> param, TimeSpan? timeSpent = null, int wizardFinished = -1)
        {
            foreach (var data in CreateEvent(tableName, param, timeSpent, wizardFinished))
            { Instance.SendEvent(data); }
        }
        public static void Add(string tableName, KeyValuePair<string, object> param, TimeSpan? timeSpent = null, int wizardFinished = -1)
        {
            CreateEvent(tableName, new List<KeyValuePair<string, object>>() { param }, timeSpent, wizardFinished);
        }

        public static void StoreInstallCommonEvent(int wizardFinished)
        {
            try
            {
                // These four entries are written just before sending, so they overwrite any
                // earlier values under the same keys.
                ConfigurationCommonValues["Product"] = App.Instance.AppName;
                ConfigurationCommonValues["MainMarkingPart"] = App.Instance.App.MainMarkingPart;
                ConfigurationCommonValues["ProductVersion"] = App.Instance.GetAppDescription().AppVersion.ToString();
                ConfigurationCommonValues["BaseId"] = App.Instance.Id;

                SendEvents(SELECTED_PARAM_TABLENAME, ConfigurationCommonValues);
                // These rows have a null value: TimeSpent carries the summed visited-page time,
                // and WizzardFinished carries the FinishStatus number.
                SendEvents(SELECTED_PARAM_TABLENAME, new KeyValuePair<string, object>("TimeSpent", null), TimeSpent);
                SendEvents(SELECTED_PARAM_TABLENAME, new KeyValuePair<string, object>("WizzardFinished", null), wizardFinished: wizardFinished);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        public static void StorePagesEvent()
        {
            // One "Pages" event per page, keyed by page name, with time in minutes, page number
            // and a skip flag of 0 or 1.
            foreach (var page in CombineVisitedAndDroppedPages())
            {
                var data = new DictionaryData("Pages") { Id = new IDField("PageName", page.Value.PageName) };
                data.Add("PageValue", page.Value.TimeSpent.TotalMinutes);
                data.Add("PageNumber", page.Value.PageNumber);
                data.Add("WasSkipped", page.Value.WasSkipped);
                var evnt = new SimpleEvent(data);

                Instance.SendEvent(evnt);
            }
        }

        /// <summary>
        /// Changes PageNumber on the stored visited pages in place. For each dropped page, visited
        /// pages at or after its number move up by one: visited A 1, B 2, C 3 with dropped X 2 end
        /// as A 1, B 3, C 4, X 2. ToDictionary throws if a name is in both dictionaries.
        /// </summary>
        private static Dictionary<string, PageData> CombineVisitedAndDroppedPages()
        {
            foreach (var item in _droppedPages)
            {
                _visitedPages.ToList().ForEach(x =>
                {
                    if (x.Value.PageNumber >= item.Value.PageNumber)
                        x.Value.PageNumber++;
                });
            }
            return _visitedPages.Concat(_droppedPages).ToDictionary(pair => pair.Key, pair => pair.Value);
        }

        /// <summary>
        /// Fire-and-forget upload. Send is tried, and after each failure it waits one second and
        /// tries again while fewer than five retries are used, so there are at most six calls and
        /// five waits. The file is then deleted whether or not any call succeeded.
        /// </summary>
        private static void SendStatistics()
        {
            Task.Run(async () =>
            {
                try
                {
                    for (var attemptsToSend = 0; !Send(URL, _sqliteFilePath, MACHINE_HARDWARE_ID) && attemptsToSend < MAX_ATTEMPTS_TO_SEND; attemptsToSend++)
                        await Task.Delay(1000);

                    if (File.Exists(_sqliteFilePath))
                        File.Delete(_sqliteFilePath);
                }
                catch (Exception ex)
                {
                    Log.Write(ex);
                }
            });
        }

        /// <summary>
        /// When true, a successful upload also copies the statistics file into a StatisticsTemp
        /// folder under the temp path, with the current ticks in its name.
        /// </summary>
        public static bool Debug { get; set; }

        /// <summary>
        /// Returns true only on HTTP 200; other statuses and all exceptions are logged and give
        /// false. On success the file at filePath is deleted.
        /// </summary>
        public static bool Send(string url, string filePath, string machineHardwareId)
        {
            try
            {
                Stream memStream = new MemoryStream();

                // The boundary is dashes plus the current ticks in hex, a string that is unlikely
                // to appear in the file bytes.
                string boundary = "----------------------------" + DateTime.Now.Ticks.ToString("x");
                // The opening delimiter is CRLF, two dashes, the boundary and CRLF; the closing
                // one adds two trailing dashes, as multipart/form-data requires.
                byte[] boundarybytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");
                byte[] boundarybytesF = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "--");

                string headerTemplate = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n";

                memStream.Write(boundarybytes, 0, boundarybytes.Length);
                // The single part uses form field uplTheFile and sends only the file name, without
                // its folder.
                var header = string.Format(headerTemplate, "uplTheFile", Path.GetFileName(filePath));
                var headerbytes = System.Text.Encoding.UTF8.GetBytes(header);
                memStream.Write(headerbytes, 0, headerbytes.Length);

                // Reads the whole file in 1 KB chunks into memory, so ContentLength is known
                // before the request stream is opened.
                using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    var buffer = new byte[1024];
                    var bytesRead = 0;
                    while ( (bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
                        memStream.Write(buffer, 0, bytesRead);
                }

                memStream.Write(boundarybytesF, 0, boundarybytesF.Length);

                var hardwareId = machineHardwareId;
                // deviceId replaces any deviceId already present in the URL query.
                var request = (HttpWebRequest)WebRequest.Create(AddQuery(new Uri(url), "deviceId", hardwareId));
                request.ContentType = "multipart/form-data; boundary=" + boundary;
                request.Method = "POST";
                request.KeepAlive = true;
                request.ContentLength = memStream.Length;

                using (Stream requestStream = request.GetRequestStream())
                {
                    memStream.Position = 0;
                    byte[] tempBuffer = new byte[memStream.Length];
                    memStream.Read(tempBuffer, 0, tempBuffer.Length);
                    memStream.Close();
                    requestStream.Write(tempBuffer, 0, tempBuffer.Length);
                }

                // GetResponse throws WebException for error statuses, which ends in the catch and
                // gives false; the check below catches other non-200 codes, such as 204.
                var response = (HttpWebResponse)request.GetResponse();
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    Log.Write(response.StatusCode.ToString());
                    return false;
                }

                if(Debug)
                {
                    string copyPath = Path.Combine(Path.GetTempPath(), STATISTICS_COPY_DIR);
                    if (!Directory.Exists(copyPath))
                        Directory.CreateDirectory(copyPath);

                    File.Copy(_sqliteFilePath, Path.Combine(copyPath, $"WizardCopy{DateTime.Now.Ticks}.stat"));
                }

                if (File.Exists(filePath))
                    File.Delete(filePath);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Example: a query x=1 with name deviceId and value A becomes x=1&amp;deviceId=A. An
        /// existing deviceId is removed first, and ToString of the parsed collection URL-encodes
        /// names and values.
        /// </summary>
        static public Uri AddQuery(Uri uri, string name, string value)
        {
            var query = HttpUtility.ParseQueryString(uri.Query);
            query.Remove(name);
            query.Add(name, value);

            var uriBuilder = new UriBuilder(uri) { Query = query.ToString() };
            return uriBuilder.Uri;
        }
    }

    /// <summary>
    /// Holds named wizard values for the common statistics event. The indexer wraps each value it
    /// stores in NumericData or CommonData, which record the page current at the time of the set.
    /// </summary>
    public class ConfigurationDataDictionary<TKey>
    {
        public readonly Dictionary<TKey, object> Items = new Dictionary<TKey, object>();

        /// <summary>
        /// Shared value that the getter returns on employee machines, where nothing is stored.
        /// </summary>
        private readonly CommonData _nullData = new CommonData("null");
        public object this[TKey key]
        {
            get {
                if (WizardStatistics.IsEmployee)
                    return _nullData;

                // Throws KeyNotFoundException for a key that was never set.
                return Items[key];
            }
            set {
                try
                {
                    if (WizardStatistics.IsEmployee)
                        return;

                    // A null value is stored as the text "null" and logged, through the catch
                    // below.
                    if (value == null)
                        throw new ArgumentNullException();
                    
                    // An int becomes NumericData, so its number is later sent as ValueInt; other
                    // values keep only their ToString text.
                    if(value is int newValue)
                        Items[key] = new NumericData(newValue);
                    else
                        Items[key] = new CommonData(value.ToString());
                }
                catch(ArgumentNullException ex)
                {
                    Items[key] = new CommonData("null");
                    Log.Write(ex);
                }

            }
        }
        public bool ContainsKey(TKey key) => Items.ContainsKey(key);
        public void Clear() => Items.Clear();
    }

    public class PageData : IInfoData
    {   public string PageName { get; set; }
        /// <summary>
        /// CombineVisitedAndDroppedPages can raise this number; WasSkipped holds 0 or 1.
        /// </summary>
        public int PageNumber;
        public int WasSkipped;
        public PageData(string pageName, int pageNumber, bool wasSkipepd)
        {
            PageName = pageName;
            WasSkipped = wasSkipepd ? 1 : 0;
            PageNumber = pageNumber;
        }

        public override int GetHashCode()
        {
            // The hash comes only from PageName, which therefore must not be null.
            return PageName.GetHashCode();
        }
        /// <summary>
        /// Never assigned, so it stays null, and CreateData adds no Value for a page.
        /// </summary>
        public string Value { get; }
        public TimeSpan TimeSpent { get; set; }
    }

    public class NumericData : IInfoData
    {
        public bool FormattedOutput { get; set; } = true;
        public string FormatTemplate { get; set; } = "Button clicked {0} times";
        
        /// <summary>
        /// Tags the value with the page current at construction; on a non-employee machine this is
        /// null if no page has been set yet.
        /// </summary>
        public NumericData(int clickCount)
        {
            IntValue = clickCount;
            PageName = WizardStatistics.CurrentPage?.PageName;
        }

        /// <summary>
        /// Example: IntValue 3 gives "Button clicked 3 times" with the default template, or "3"
        /// when FormattedOutput is false.
        /// </summary>
        public string Value
        {
            get {
                if (FormattedOutput)
                    return string.Format(FormatTemplate, IntValue);

                return IntValue.ToString();
            }
        }

        public int IntValue { get; set; }

        public string PageName { get; set; }

        /// <summary>
        /// Each arithmetic operator changes this instance and returns it rather than a new object,
        /// so every holder of the reference sees the change; the comparisons use IntValue only.
        /// </summary>
        public static NumericData operator ++(NumericData buttonData) { buttonData.IntValue++; return buttonData; }
        public static NumericData operator +(NumericData buttonData, int clickCount) { buttonData.IntValue += clickCount; return buttonData; }
        public static NumericData operator -(NumericData buttonData, int clickCount) { buttonData.IntValue -= clickCount; return buttonData; }
        public static NumericData operator --(NumericData buttonData) { buttonData.IntValue--; return buttonData; }
        public static bool operator ==(NumericData buttonData, int compareValue) { return buttonData.IntValue == compareValue; }
        public static bool operator ==(NumericData buttonData, NumericData compareValue) { return buttonData.IntValue == compareValue.IntValue; }
        public static bool operator !=(NumericData buttonData, NumericData compareValue) { return buttonData.IntValue != compareValue.IntValue; }
        public static bool operator !=(NumericData buttonData, int compareValue) { return buttonData.IntValue != compareValue; }
        public static bool operator >=(NumericData buttonData, int compareValue) { return buttonData.IntValue >= compareValue; }
        public static bool operator <=(NumericData buttonData, int compareValue) { return buttonData.IntValue <= compareValue; }
        public static bool operator <(NumericData buttonData, int compareValue) { return buttonData.IntValue < compareValue; }
        public static bool operator >(NumericData buttonData, int compareValue) { return buttonData.IntValue > compareValue; }
    }

    public class CommonData : IInfoData
    {
        public string PageName { get; set; }
        public string Value { get; set; }
        public CommonData(string value)
        {
            Value = value;
            // Like NumericData, takes the current page's name when created; it is null if no page
            // is set.
            PageName = WizardStatistics.CurrentPage?.PageName;
        }
    }
}
