/*
 * Collects optional usage statistics and packs server files into in-memory ZIP archives for web
 * clients. For statistics, devices register user ids, each submission raises a per-user counter,
 * and a one-shot timer re-armed every 60 seconds compares those counters with the documents each
 * user holds in DocumentStorage, logging a summary when any user differs. For archives, label
 * templates, environment data with resources, forms and logos, and license files are written
 * through AddZipEntryStream into a MemoryStream with Zip64 off. The archive is returned as a
 * Base64 string, and the SMARTS_INTCOMPRESS header is set when a request context exists.
 */
using System;
using PrintingService = Alnotor.Infrastructure.PrintingService;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Web.Services;
using Alnotor.Licensing;
using Alnotor.Security;
using Alnotor.Warehouse.DataService.Authorization;
using Alnotor.Warehouse.Scheduler;
using Alnotor.Infrastructure;

namespace Alnotor.Warehouse
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification = "Back compatibility")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "")]
    public partial class DataStorage : System.Web.Services.WebService
    {
        /// <summary>
        /// Cycle counter for per-user detail lines, which are appended only on passes where it is
        /// 0. Starting at 0, the first pass writes details, then the decrement gives -1, which
        /// resets to 3. The next passes see 3, 2 and 1, so details come on every fourth pass.
        /// </summary>
        static int cct = 0;
        /// <summary>
        /// Number of submissions per user id, raised by AddStatSubmited. OnUserTimer treats a user
        /// as complete when this number equals the user's document count. Access is locked on the
        /// dictionary itself.
        /// </summary>
        static System.Collections.Generic.Dictionary<string, int> _submitList;
        /// <summary>
        /// Total submissions across all users, raised under the _submitList lock and reported in
        /// the StopStats summary line.
        /// </summary>
        static int _submited = 0;
        /// <summary>
        /// Set only by InitStats. When false, LogStatInfo, AddStatSubmited and AddStatDevice do
        /// nothing, and the timer is never created.
        /// </summary>
        static bool useStats = false;
        /// <summary>
        /// User ids to be checked on each timer pass, with no duplicates because AddStatDevice
        /// checks first. Access is locked on the list itself.
        /// </summary>
        public static System.Collections.Generic.List<string> _checkUserIds;
        /// <summary>
        /// Statistics are on only when the "useStats" app setting is exactly "true",
        /// case-sensitive. The timer is created once, then armed with due time 0 and period -1, so
        /// it fires a single time at once and reschedules itself in OnUserTimer.
        /// </summary>
        static void InitStats()
        {
            string useStatsString = ConfigurationManager.AppSettings["useStats"];
            if (!string.IsNullOrEmpty(useStatsString) && useStatsString == "true")
                useStats = true;

            if (useStats && tt == null)
            {
                // The timer is created disarmed and armed only after the assignment to tt.
                // OnUserTimer calls tt.Change, so a callback that ran before tt was set would hit
                // a null reference.
                tt = new System.Threading.Timer(new System.Threading.TimerCallback(OnUserTimer), null, -1, -1);
                tt.Change(0, -1);
            }
        }
        private static System.Threading.Timer tt;
        private static object _lockSetValueContains;
        /// <summary>
        /// Timer callback for one statistics pass. It counts each registered user's documents and
        /// in-process documents, marks users whose submission count matches, and writes the
        /// buffered lines to the log only when at least one user is incomplete or failed.
        /// </summary>
        private static void OnUserTimer(object state)
        {
            try
            {
                // Stops the timer while the pass runs. The finally block re-arms it, so passes
                // never overlap, and the gap between them is 60 seconds after the end of the
                // previous pass.
                tt.Change(-1, -1);
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                int countAll = 0;
                int countInProcess = 0;

                System.Collections.Generic.List<string> tempCheck;
                lock (_checkUserIds)
                {
                    // Copies the list under the lock, so the slower document queries below run
                    // without blocking AddStatDevice.
                    tempCheck = new System.Collections.Generic.List<string>(_checkUserIds);
                }
                int userAll = 0;
                bool blogAll = false;
                foreach (var userId in tempCheck)
                {
                    int count = 0;
                    int countIn = 0;
                    try
                    {
                        // If the lookup fails, an error line is buffered and the user counts as 0
                        // documents and 0 in process for the totals.
                        var coll = DocumentStorage.Documents.FindByAppointment(userId);
                        count = coll.Count;
                        foreach (Document d in coll)
                        {
                            if (d.InProcess)
                                countIn++;
                        }
                    }
                    catch (Exception e)
                    {
                        sb.AppendLine("Error on userId=" + userId);
                    }

                    countAll += count;
                    countInProcess += countIn;

                    bool bCont = true;
                    try
                    {
                        lock (_submitList)
                        {
                            // A user is complete only when the submission count equals the current
                            // document count. For example, 5 submissions with 5 documents is
                            // complete and gets no detail line, while 5 submissions with 6
                            // documents forces the summary. A user with no submissions at all also
                            // forces it.
                            if (_submitList.ContainsKey(userId) && _submitList[userId] == count)
                            {
                                userAll++;
                                bCont = false; ;
                            }
                            else
                            {
                                blogAll = true;
                            }
                        }
                    }
                    catch
                    {
                        blogAll = true;
                    }

                    // The exchange figure is the number of documents not in process. For example,
                    // docs=7 and inprocess=2 gives exchange=5.
                    if (cct == 0 && bCont)
                        sb.AppendLine("0;0;" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss.fff") + " ; Stat userId=" + userId + ", docs=" + count + " ,inprocess=" + countIn + ", exchange=" + (count - countIn));
                }
                // When no users are registered, or every user is complete, nothing is logged, and
                // any buffered error lines are dropped.
                if (blogAll)
                {
                    Hosting.Statistics.RequestStatistics stat = Hosting.HostingCallBack.GetRequestStatistics();
                    sb.AppendLine("0;0;" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss.fff") + " ; StopStats docs=" + countAll + " , subm=" + _submited + ", inproc=" + countInProcess + ", docInCapt=" + _capturing.captureDocs.Count);
                    sb.AppendLine("0;0;" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss.fff") + " ; StopStats2 usersCount=" + tempCheck.Count + ", userComlete=" + userAll);
                    sb.AppendLine("0;0;" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss.fff") + " ; StopStats3 TotalRequestInProcessCount=" + stat.TotalRequestInProcessCount + ", StreamRequestInProcessCount=" + stat.StreamRequestInProcessCount);
                    sb.AppendLine("0;0;" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss.fff") + " ; StopStats4 TotalRequestInProcessCount=" + stat.TotalRequestInProcessCount + ", StreamRequestInProcessCount=" + stat.StreamRequestInProcessCount);
                    Alnotor.Log.Write(sb.ToString());
                }
                // The counter advances only when the pass reaches this point. An exception earlier
                // in the pass skips the decrement.
                cct--;
                if (cct < 0)
                    cct = 3;
            }
            catch
            {
            }
            finally
            {
                // Runs whether the pass succeeded or threw, so one failing pass does not stop
                // later ones.
                tt.Change(60000, -1);
            }
        }
        /// <summary>
        /// Writes one log line in the form "funk userId=..., info", only while statistics are on.
        /// </summary>
        private void LogStatInfo(string funk, string userId, string info)
        {
            if (useStats)
                Alnotor.Log.Write(funk + " userId=" + userId + ", " + info);
        }

        /// <summary>
        /// Counts one submission for the device's user. For example, the first call for "u1" stores
        /// 1, the second makes it 2, and each call also raises _submited.
        /// </summary>
        private static void AddStatSubmited(DeviceInfo deviceInfo)
        {
            if (useStats)
            {
                lock (_submitList)
                {
                    if (_submitList.ContainsKey(deviceInfo.UserId))
                        _submitList[deviceInfo.UserId] = (_submitList[deviceInfo.UserId]) + 1;
                    else
                        _submitList.Add(deviceInfo.UserId, 1);
                    _submited++;
                }
            }
        }


        /// <summary>
        /// Registers the device's user id for checking by the timer, at most once per id.
        /// </summary>
        private static void AddStatDevice(DeviceInfo di)
        {
            if (useStats)
            {
                lock (_checkUserIds)
                {
                    if (!_checkUserIds.Contains(di.UserId))
                        _checkUserIds.Add(di.UserId);
                }
            }
        }

        #region private constants and static
        private const string DEFAULT_CONFIG_FILE_NAME = "DataServiceWeb.Config";

        #endregion
        #region Stat
        /// <summary>
        /// Read by OnUserTimer for the docInCapt figure, the number of documents being captured, in
        /// the summary line.
        /// </summary>
        private static DocumentCapturingSheduller _capturing;
        static bool cctorInvoked;
        private static Guid verGuid;
        #endregion
        #region ExchangeLimits
        private static int ExchangeLimitDocCount;
        #endregion

        private ScheduleService schedulerService;
        private bool customTryied;
        private bool customValuesExist;
        public static volatile bool IsInitialized;

        private static Hashtable serverMethodNameToType;

        private const int MAX_PRODUCTS_PROXY_COUNT = 100;
        private const int MAX_DOCUMENTS_PROXY_COUNT = 10;

        private static PrintingService.PrintingService printingService;

        // this table indicates, that document was transmittend in both directions, and user were informed once.
        // document should be removed from user concatholder)
        private static Dictionary<string, bool> distributedDocsInformings;
        // this table is used for localy blocked documents (prevent record content, but do not prevent status change
        // key - document id; value - indicates, whether we blocked it only locally)
        private static ArrayList blockedDocs;
        // this table generates time, when document must be removed. It is used for debug purpose only now
        private static Hashtable docIdToRemoveTime;

        private static bool? _enableDocumentBackups;
        private static object tablesSyncRoot;

        private static List<string> sessionBannedWinClientIds;

        private static string currentWinClientId;


        static Alnotor.DataCollection.Xml.XmlSerializer serializer;
        static Alnotor.DataCollection.Xml.XmlSerializer connectivitySerializer;

        private static bool? _processMessages;
        private const string PATTERN_DATETIME = "dd.MM.yyyy HH-mm-ss";

        #region cells
        private static CellExchangeFileCore _cellsExch;
        private static string _cellsUploadPath;
        private static object _cellsExchlock = new object();

        #endregion

        private const string ARG_ENVIRONMENT = "Environment";
        private const string ARG_ENVIRONMENT_CELLS = "EnvironmentCells";
        private const string ARG_AUTHORIZATION = "Authorization";
        private static readonly ICSharpCode.SharpZipLib.Zip.ZipEntry _ZipEntryForDateRound = new ICSharpCode.SharpZipLib.Zip.ZipEntry("_settings.xml");
        /// <summary>
        /// Writes one complete ZIP entry. Its size comes from streamData.Length, so the stream must
        /// support Length, and copying starts at the stream's current position. Each call uses its
        /// own 32 KB copy buffer.
        /// </summary>
        private void AddZipEntryStream(ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipOutput, string zipEntryName, Stream streamData, DateTime zipDate)
        {
            byte[] buffer = new byte[32768];
            var zipEntry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(zipEntryName);
            zipEntry.Size = streamData.Length;
            zipEntry.DateTime = zipDate;
            zipOutput.PutNextEntry(zipEntry);
            ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(streamData, zipOutput, buffer);
            zipOutput.CloseEntry();
        }
        /// <summary>
        /// Entries built from in-memory bytes are stamped with the current UTC time.
        /// </summary>
        private void AddZipEntryData(ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipOutput, string zipEntryName, byte[] data)
        {
            DateTime timeNow = DateTime.UtcNow;
            using (var fileMemStream = new MemoryStream(data))
            {
                AddZipEntryStream(zipOutput, zipEntryName, fileMemStream, timeNow);
            }
        }

        /// <summary>
        /// Names the entry by its path relative to strBasePath, dropping the base and one
        /// separator. For example, base "C:\T" with file "C:\T\sub\a.lbl" gives "sub\a.lbl".
        /// fileName must start with strBasePath, or the name comes out wrong.
        /// </summary>
        private void AddZipEntryFile(ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipOutput, string fileName, string strBasePath)
        {
            string entryName = fileName.Substring(strBasePath.Length + 1);
            AddZipEntryFileWithEntryName(zipOutput, fileName, entryName);
        }

        /// <summary>
        /// Stores the file under its bare name, with no folders.
        /// </summary>
        private void AddZipEntryFile(ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipOutput, string fileName)
        {
            string entryName = System.IO.Path.GetFileName(fileName);
            AddZipEntryFileWithEntryName(zipOutput, fileName, entryName);
        }

        /// <summary>
        /// A missing file is skipped silently, which makes optional files simply absent from the
        /// archive. The entry keeps the file's last write time in UTC, and other readers can keep
        /// the file open because of FileShare.Read.
        /// </summary>
        private void AddZipEntryFileWithEntryName(ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipOutput, string fileName, string entryName)
        {
            if (!File.Exists(fileName))
                return;
            DateTime timeNow = File.GetLastWriteTimeUtc(fileName);
            using (var fileLabelTemplate = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                AddZipEntryStream(zipOutput, entryName, fileLabelTemplate, timeNow);
            }
        }

        static object _objLock = new object();        

        /// <summary>
        /// Returns all label templates as a Base64 ZIP. The instance's own templates come first,
        /// with relative names. Platform templates follow only if no instance file has the same
        /// bare name, so an instance template overrides a platform one even from a different
        /// subfolder. A generated version.txt comes last.
        /// </summary>
        [WebMethod]
        [AuthorizationPermit(RoleUserGroup.System)]
        [AuthorizationPermit(RoleUserGroup.Admin)]
        public string GetLabelTemplatesAsZip(string deviceInfoXml)
        {
            try
            {
                ProcessMessage("GetLabelTemplatesAsZip вход", deviceInfoXml);
                using (var compressedStream = new MemoryStream())
                {
                    using (var zipStream = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(compressedStream))
                    {
                        zipStream.SetLevel(ModelOptions.ZipLevel);
                        zipStream.UseZip64 = ICSharpCode.SharpZipLib.Zip.UseZip64.Off; //что бы в 1С распаковали
                        // Leaves compressedStream open when the ZIP stream is disposed. The inner
                        // using must end before ToArray, because disposing the ZIP stream is what
                        // writes the archive's central directory.
                        zipStream.IsStreamOwner = false;

                        List<string> files = new List<string>();
                        files.AddRange(Directory.GetFiles(AppInstance.Folders.LabelTemplatesFolder, "*.*", SearchOption.AllDirectories));
                        foreach (var file in files)
                            AddZipEntryFile(zipStream, file, AppInstance.Folders.LabelTemplatesFolder);

                        List<string> listPlatform = new List<string>();

                        listPlatform.AddRange(Directory.GetFiles(FolderInfo.GetPlatformLabelTemplatesDir(), "*.*", SearchOption.AllDirectories));

                        foreach (var file in listPlatform)
                        {
                            string strFileName = Path.GetFileName(file);
                            // The comparison uses bare file names only, so "sub1\a.lbl" in the
                            // instance folder hides the platform file "sub2\a.lbl".
                            if (!IsInList(strFileName, files))
                                AddZipEntryFile(zipStream, file, FolderInfo.GetPlatformLabelTemplatesDir());
                        }

                        string strVersion = GetLabelTemplatesVersion();
                        byte[] bVersion = System.Text.Encoding.UTF8.GetBytes(strVersion);
                        AddZipEntryData(zipStream, "version.txt", bVersion);
                    }
                    string result = Convert.ToBase64String(compressedStream.ToArray());
                    //сообщаем клиенту об используемой компрессии
                    if (ContextSafe != null)
                    {
                        ContextSafe.Response.AddHeader("SMARTS_INTCOMPRESS", "1");
                    }
                    return result;
                }
            }
            catch (Exception e)
            {
                // The exception is handled and then rethrown to the caller. The finally block
                // still logs the exit message on both paths.
                ProcessException(e);
                throw;
            }
            finally
            {
                ProcessMessage("GetLabelTemplatesAsZip выход", deviceInfoXml);
            }
        }

        /// <summary>
        /// Linear, case-sensitive search comparing file names only, so "a.lbl" does not match
        /// "A.lbl".
        /// </summary>
        private bool IsInList(string strFileName, List<string> listFiles)
        {
            foreach (string strFile in listFiles)
            {
                string name = Path.GetFileName(strFile);
                if (strFileName == name)
                    return true;
            }
            return false;
        }

        static string _strLabelTemplatesVersion;
        static bool _fIsWatching;
        static System.IO.FileSystemWatcher _fswPlatform;
        static System.IO.FileSystemWatcher _fswAppInstance;
        private static System.Reflection.PropertyInfo[] _docProperies;

        /// <summary>
        /// Sets the compression header before building the archive, then delegates to
        /// CreateEnvironmentThingsAsZip.
        /// </summary>
        [WebMethod]
        [AuthorizationPermit(RoleUserGroup.System)]
        [AuthorizationPermit(RoleUserGroup.Admin)]
        public string GetEnvironmentThingsAsZip(string deviceInfoXml)
        {
            try
            {
                ProcessMessage("GetEnvironmentThingsAsZip вход ", deviceInfoXml);
                //сообщаем клиенту об используемой компрессии
                if (ContextSafe != null)
                {
                    ContextSafe.Response.AddHeader("SMARTS_INTCOMPRESS", "1");
                }
                return CreateEnvironmentThingsAsZip(deviceInfoXml);
            }
            catch (Exception e)
            {
                ProcessException(e);
                throw;
            }
            finally
            {
                ProcessMessage("GetEnvironmentThingsAsZip выход", deviceInfoXml);
            }
        }

        /// <summary>
        /// Builds the environment archive without touching response headers, so it can also be
        /// called outside a web request. Entries go in this order: environment and authorization
        /// XML, the cells database, default variables, resource files, then forms and logos with
        /// their version files.
        /// </summary>
        public string CreateEnvironmentThingsAsZip(string deviceInfoXml)
        {
            ProcessMessage("CreateEnvironmentThingsAsZip вход ", deviceInfoXml);
            // The environment is persisted only when UpdateServerVersion reports a change.
            if (Environment.Instance.UpdateServerVersion())
                Environment.Instance.Persist();

            // environment part
            byte[] environmentData = System.Text.Encoding.UTF8.GetBytes(serializer.Serialize(Alnotor.Warehouse.Environment.Instance));
            byte[] authorizationData = System.Text.Encoding.UTF8.GetBytes(serializer.Serialize(typeof(Alnotor.Warehouse.Authorization)));
            // archive all things to memory
            using (var compressedStream = new MemoryStream())
            {
                // This ZIP stream is not wrapped in using. The Close call further down is what
                // finishes the archive before ToArray reads it.
                var zipStream = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(compressedStream);
                zipStream.SetLevel(ModelOptions.ZipLevel);
                zipStream.UseZip64 = ICSharpCode.SharpZipLib.Zip.UseZip64.Off; //что бы в 1С распаковали
                zipStream.IsStreamOwner = false;
                AddZipEntryData(zipStream, "Alnotor.Warehouse.Environment.xml", environmentData);
                AddZipEntryData(zipStream, "Alnotor.Warehouse.Authorization.xml", authorizationData);
                // The cells database is added only if it exists, because
                // AddZipEntryFileWithEntryName skips missing files.
                AddZipEntryFile(zipStream, Path.Combine(PathConfiguration.DocumentsPath, "Alnotor.Warehouse.Cells.sqlite"));
                // Whatever file lies at CustomSettingsPath is stored under the fixed entry name
                // Alnotor.Warehouse.DefaultVars.xml.
                AddZipEntryFileWithEntryName(zipStream,
                AppInstance.Folders.CustomSettingsPath, "Alnotor.Warehouse.DefaultVars.xml");

                //передача ресурсов (файлы в папке. с ресурсами)
                foreach (var strFileResource in Directory.GetFiles(PathConfiguration.DocumentsPath, "*.resources"))//Alnotor.Warehouse.resources файл может отсутствовать, если в одной точке обмена файлы ресурсов локальные, а другие точку не затрагиваются по обновлению
                    AddZipEntryFile(zipStream, strFileResource);
                //передача общих ресурсов (ресурсы сервера для всей схемы обмена)
                if (File.Exists(Path.Combine(PathConfiguration.MainPath, @"appres.resources")))
                    AddZipEntryFile(zipStream, Path.Combine(PathConfiguration.MainPath, @"appres.resources"));


                //передача файлов форм
                List<string> lFormsAndLogos = new List<string>();
                // The three logo images are considered only when GetLogoExist returns true, and
                // each one is added only if its file exists.
                bool bis = GetLogoExist();

                if (bis)
                {

                    string strlogo = Path.Combine(PathConfiguration.DocumentsPath, "logotype.png");
                    if (File.Exists(strlogo))
                        lFormsAndLogos.Add(strlogo);
                    string strlogocaption = Path.Combine(PathConfiguration.DocumentsPath, "logocaption.png");
                    if (File.Exists(strlogocaption))
                        lFormsAndLogos.Add(strlogocaption);
                    string strlogologin = Path.Combine(PathConfiguration.DocumentsPath, "logologin.png");
                    if (File.Exists(strlogologin))
                        lFormsAndLogos.Add(strlogologin);
                }

                // Form templates are collected from all subfolders, while style sheets come only
                // from the top level of DocumentsPath.
                if (Directory.Exists(PathConfiguration.FormTemplatesPath))
                    lFormsAndLogos.AddRange(Directory.GetFiles(PathConfiguration.FormTemplatesPath, "*.*", SearchOption.AllDirectories));

                if (Directory.Exists(PathConfiguration.DocumentsPath))
                    lFormsAndLogos.AddRange(Directory.GetFiles(PathConfiguration.DocumentsPath, "*.css", SearchOption.TopDirectoryOnly));

                if (lFormsAndLogos.Count > 0)
                {
                    foreach (var file in lFormsAndLogos)
                    {
                        // Entry names are relative to DocumentsPath, so FormTemplatesPath must lie
                        // inside it. Files named version.txt are skipped, so the archive carries
                        // only the version file generated below.
                        if (Path.GetFileName(file) == "version.txt")
                            continue;
                        AddZipEntryFile(zipStream, file, PathConfiguration.DocumentsPath);
                    }



                    // Version files are written only when at least one form or logo file was
                    // found, and only when the version string is not empty.
                    string strFormTemplateVersion = GetFormTemplatesVersion();
                    if (!string.IsNullOrEmpty(strFormTemplateVersion))
                    {
                        byte[] bVersion = System.Text.Encoding.UTF8.GetBytes(strFormTemplateVersion);
                        AddZipEntryData(zipStream, Path.Combine("FormTemplates", "version.txt"), bVersion);
                    }
                    if (bis)
                    {
                        string strLogoVersion = GetLogoVersion();
                        if (!string.IsNullOrEmpty(strLogoVersion))
                        {
                            byte[] bVersion = System.Text.Encoding.UTF8.GetBytes(strLogoVersion);
                            AddZipEntryData(zipStream, "logo.version.txt", bVersion);
                        }
                    }
                }
                // Finishes the archive. Since IsStreamOwner is false, compressedStream stays open
                // for ToArray.
                zipStream.Close();
                return Convert.ToBase64String(compressedStream.ToArray());
            }
        }

        /// <summary>
        /// Returns the license files that fit the device and that the client does not already have,
        /// as a Base64 ZIP. It returns null when nothing is found, when nothing new remains, or on
        /// any error. Unlike the other web methods here, it does not rethrow.
        /// </summary>
        [WebMethod]
        [AuthorizationPermit(RoleUserGroup.System)]
        [AuthorizationPermit(RoleUserGroup.Admin)]
        public string GetLicenseFilesForDevice(string deviceInfoXml, string[] alreadyAvaibleNames)
        {
            try
            {
                // If the XML is not a DeviceInfo, deviceInfo is null. The first license check then
                // throws, that exception is swallowed, and the method returns null.
                DeviceInfo deviceInfo = LoadObjectFromString(deviceInfoXml) as DeviceInfo;

                //сначала сами ищем лицензии на общ. папке и папке установок
                List<LicensingInfo> result = null;
                try
                {
                    // The first check is bound to this application instance and environment id.
                    // Any failure leaves result null, which the next test turns into a null
                    // return.
                    result = LicenseManager.CheckLicense(new[]{
                        FolderInfo.GetPlatformLicenseDir(), AppInstance.Folders.LicenseFolder } , deviceInfo.DeviceId, AppInstance, "", Environment.Instance.Id, default(LicenseManager.DeviceType), true);
                }
                catch
                {
                }
                if (result == null || result.Count == 0)
                {
                    //если подходящих лицензий нет. продолжаем искать сами
                    return null;
                }
                try
                {
                    //внутри проверяются только уже найденные лицензии
                    foreach (var resOnly in LicenseManager.CheckLicense(new[] { FolderInfo.GetPlatformLicenseDir(), AppInstance.Folders.LicenseFolder }, deviceInfo.DeviceId, null, "", "", default(LicenseManager.DeviceType), true))
                    {
                        if (resOnly.IsCompatibleByAppId(Infrastructure.Apps.ZalvaVik.Id) && !result.Contains(resOnly))
                            result.Add(resOnly);
                    }
                }
                catch
                {
                }
                //сначала санитарно удаляем уже отданное
                var userFinalResult = new List<string>();
                var checkNames = new List<string>();
                // Keeps one file per name, compared case-insensitively, and drops names the client
                // already lists. The first occurrence wins. For example, files a.lic, A.LIC and
                // b.lic with alreadyAvaibleNames ["b.lic"] leave only a.lic. A null
                // alreadyAvaibleNames throws here and ends in the catch that returns null.
                foreach (var check in result)
                {
                    var name = Path.GetFileName(check.FilePath);
                    if (
                        !alreadyAvaibleNames.Contains(name, StringComparer.CurrentCultureIgnoreCase)
                        && !checkNames.Contains(name, StringComparer.CurrentCultureIgnoreCase)
                    )
                    {
                        checkNames.Add(name);
                        userFinalResult.Add(check.FilePath);
                    }
                }



                if (userFinalResult.Count == 0)
                {
                    //если подходящих лицензий нет. продолжаем искать сами
                    return null;
                }

                using (var compressedStream = new MemoryStream())
                {
                    byte[] buffer = new byte[32768];
                    var zipStream = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(compressedStream);
                    zipStream.SetLevel(ModelOptions.ZipLevel);
                    zipStream.UseZip64 = ICSharpCode.SharpZipLib.Zip.UseZip64.Off; //что бы в 1С распаковали
                    zipStream.IsStreamOwner = false;
                    foreach (var strFilePath in userFinalResult)
                    {
                        // Entries are named by bare file name, which the deduplication above keeps
                        // unique apart from case. Unlike AddZipEntryStream, no entry time is set
                        // here.
                        var zipEntry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(Path.GetFileName(strFilePath));
                        using (var fileStream = new FileStream(strFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            zipEntry.Size = fileStream.Length;
                            zipStream.PutNextEntry(zipEntry);
                            ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(fileStream, zipStream, buffer);
                            zipStream.CloseEntry();
                        }
                    }
                    zipStream.Close();
                    string result1 = Convert.ToBase64String(compressedStream.ToArray());
                    //сообщаем клиенту об используемой компрессии
                    if (ContextSafe != null)
                    {
                        ContextSafe.Response.AddHeader("SMARTS_INTCOMPRESS", "1");
                    }
                    return result1;
                }
            }
            catch (Exception e)
            {
                // The error is handled and null is returned, which the caller sees the same way as
                // "no new licenses".
                ProcessException(e);
                return null;
            }
        }

        private static string LicenceAppName
        {
            get
            {
                return AppInstance.AppName;
            }
        }

        private void OnGlobalAsaxApplicationStart()
        {
            Global.OnApplicationStartImpl();
        }

        private void OnGlobalAsaxApplicationEnd()
        {
            Global.OnApplicationEndImpl();
        }

        static object _lockObject = new object();

        #region  capturing и tableExchange добавлены 
        private static Alnotor.Infrastructure.AppInstanceSettings customSettings;
        private static object asyncUploadProductsLock = new object();
        private static int uploadsCount;

        #endregion
        static object shGlobalLock = new object();

        #region for documents sorting. We should transmit them to user only in such order, which corresponds to thier origin order
        private static List<string> changedServerHostedDocumentIds;
        #endregion

        #region user identity check for selects, added on client
        private static Dictionary<string, IList> selects;
        private static Dictionary<string, DateTime> lastUsingForSelects;
        private static List<KeyValuePair<string, string>> userIdentitySelects;
        #endregion
        #region adavanced sql filtration
        private static Dictionary<string, List<string>> alreadyGettedProducts;
        #endregion

        private static TableExchangeFileCoreStorage _tableExchStorage = new TableExchangeFileCoreStorage();

        #region проксирование изменений таблиц на сервере
        static object _objUploadServerEventsTableLock = new object();
        private static Dictionary<string, RowCollection> _dictRowCollections = new Dictionary<string, RowCollection>();

        /// <summary>
        /// Keys here compare case-insensitively with the invariant culture, while
        /// _dictRowCollections uses the default case-sensitive comparer.
        /// </summary>
        private static Dictionary<string, DateTime> _dictLastUpdateTime = new Dictionary<string, DateTime>(StringComparer.InvariantCultureIgnoreCase);
        private static List<string> _listUploadServerEventsTable = new List<string>();
        #endregion
        private const int PROXY_ROWS_COUNT = 100;
    }
}
