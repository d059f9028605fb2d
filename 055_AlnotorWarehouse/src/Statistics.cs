/*
 * Records usage statistics into tables of one shared SQLite database and, on a background thread,
 * posts that database gzip-compressed to a statistics server at most once per seven days.
 * Statistics.Get returns a shared root instance whose Get and Create methods hand out cached child
 * objects (servers, connectors, methods, app instances, devices, products, documents, licenses,
 * clients), and they record each newly created child id on the parent's own table. Each instance
 * is a Statistics subclass bound to one table whose rows start with DateTime and Id columns.
 * Read-modify-write helpers locate a previously written row and rebuild its key columns with
 * GetKeys before updating it. The static _level gates the index-based writers, and the static
 * _sqlFile must already be open when an instance is built, or that instance never writes. Dispose
 * signals the upload loop to stop and drops the shared file reference.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Management;
using System.Net;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Alnotor.Collections;
using Alnotor.Licensing;
using Alnotor.Infrastructure;
using Alnotor.Warehouse.SQLite;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Base of every statistics type. It holds the id written into the Id column, a stopwatch for
    /// the timing subclasses, this instance's table, and per-kind caches of child objects.
    /// Subclasses pass their table name and extra columns to the private constructor, while the
    /// database file, the level and the upload thread are static and shared by all instances.
    /// </summary>
    [ComVisible(false)]
    public class Statistics : IDisposable
    {
        #region Declarations

        private const string SQLITE_FILENAME = "47B9CCC7-A52D-4DE5-B7CD-37E6E73F7DC8.dat";
        private const string SQLITE_PASSWORD = "<SQLITE_PASSWORD>";

        /// <summary>
        /// Column names shared by the tables. Every table gets DateTime and Id through
        /// SQLITE_FIELDS, and Idx and Val are appended only by the MAIN and SETTINGS tables.
        /// </summary>
        private const string SQLITE_FIELD_DATETIME = "DateTime";
        private const string SQLITE_FIELD_ID = "Id";
        private const string SQLITE_FIELD_INDEX = "Idx";
        private const string SQLITE_FIELD_VALUE = "Val";

        /// <summary>
        /// Leading columns of every table. The private constructor puts them ahead of any subclass
        /// fields, so StatDevice's list yields DateTime, Id, Online, Offline.
        /// </summary>
        private static readonly SQLiteField[] SQLITE_FIELDS =
        {
            new SQLiteField(SQLITE_FIELD_DATETIME, typeof(DateTime), true, true, true),
            new SQLiteField(SQLITE_FIELD_ID, typeof(string), true, true, true)
        };

        /// <summary>
        /// Full path of the database inside the platform logs folder. The upload thread opens this
        /// same path directly from disk while SQLite may still hold it.
        /// </summary>
        private static readonly String SQLITE_DATABASE = Path.Combine(FolderInfo.GetPlatformLogsDir(), SQLITE_FILENAME);
        /// <summary>
        /// Minimum gap between uploads. It is compared with the DateTime of the LastUploadTime
        /// settings row, and the thread checks it once per PERIOD_WAIT_UPLOAD.
        /// </summary>
        private static readonly TimeSpan PERIOD_UPLOAD_STATISTICS = TimeSpan.FromDays(7);
        /// <summary>
        /// Process-wide detail level. None skips opening the database in the static constructor and
        /// makes IsPassLevel reject every index.
        /// </summary>
        private static Level _level;
        private static Statistics _statistics;
        #endregion Declarations

        #region Public constructors

        /// <summary>
        /// Lazily creates the shared root instance with id and table MAIN, appending Idx and Val to
        /// DateTime and Id. Later calls return the same object, and _WriteWMIInfo writes through
        /// it.
        /// </summary>
        public static Statistics Get()
        {
            if (_statistics != null)
                return _statistics;
            _statistics = new Statistics("MAIN", "MAIN", new SQLiteField[] { new SQLiteField(SQLITE_FIELD_INDEX, typeof(String), false, true, true), new SQLiteField(SQLITE_FIELD_VALUE, typeof(String), false, false, false) });
            return _statistics;
        }

        #endregion Public constructors

        #region Protected fields

        /// <summary>
        /// Value written into the Id column of every row this instance inserts. It is also the key
        /// this instance uses to find its own rows.
        /// </summary>
        protected String _strId;
        /// <summary>
        /// Start and Stop accumulate elapsed time until Reset is called, so timings taken without a
        /// reset in between add up.
        /// </summary>
        protected Stopwatch _stopWatch;
        // статистика сохраняется в этот файл
        protected static SQLiteFile _sqlFile;
        /// <summary>
        /// Stays null when _sqlFile was null at construction and is never created later. Every
        /// writer checks it and returns without touching storage.
        /// </summary>
        protected SQLiteStatistics _sqlTable;

        #endregion Protected fields

        #region Private static constructor

        /// <summary>
        /// Runs once, after the static field initializers and before any use of Statistics. The
        /// database is opened and the upload thread queued only when _level is not None. _level is
        /// assigned None just before the check, so here the file stays null, no upload thread
        /// starts, and every instance gets a null table.
        /// </summary>
        static Statistics()
        {
            _statistics = null;
            _sqlFile = null;

            _eventStop = new ManualResetEvent(false);

            _level = Level.None;

            if (_level != Level.None)
            {
                // Opens the file read-write. All tables created afterwards share this one
                // SQLiteFile.
                _sqlFile = SQLiteFile.GetFileByFileName(SQLITE_DATABASE, SQLiteFile.OpenType.ReadWrite, null);
                // Starts the upload loop on a pool thread, where it runs until _eventStop is set.
                // UnsafeQueueUserWorkItem does not flow the caller's execution context to that
                // thread.
                ThreadPool.UnsafeQueueUserWorkItem(new WaitCallback(UploadThread), null);
            }
        }

        #endregion Private static constructor

        #region Protected fields

        /// <summary>
        /// Per-instance caches from child id to child object. Each Get method locks the dictionary
        /// around its check-then-add, so two callers asking for the same id receive one object.
        /// </summary>
        protected ThreadSafeDictionary<string, StatServer> _dictServer = new ThreadSafeDictionary<string, StatServer>();
        protected ThreadSafeDictionary<string, StatAppInstance> _dictAppInstance = new ThreadSafeDictionary<string, StatAppInstance>();
        protected ThreadSafeDictionary<string, StatStorageConnector> _dictStorageConnector = new ThreadSafeDictionary<string, StatStorageConnector>();
        protected ThreadSafeDictionary<string, StatClient> _dictClient = new ThreadSafeDictionary<string, StatClient>();
        protected ThreadSafeDictionary<string, StatControlPanel> _dictControlPanel = new ThreadSafeDictionary<string, StatControlPanel>();
        protected ThreadSafeDictionary<string, StatDocument> _dictDocument = new ThreadSafeDictionary<string, StatDocument>();
        protected ThreadSafeDictionary<string, StatAppInstance.StatProducts> _dictProducts = new ThreadSafeDictionary<string, StatAppInstance.StatProducts>();
        protected ThreadSafeDictionary<string, StatLicense> _dictLicenses = new ThreadSafeDictionary<string, StatLicense>();

        #endregion Protected fields

        #region Private constructors

        /// <summary>
        /// Gives a table with only the DateTime and Id columns, used by children that store nothing
        /// beyond id and index rows.
        /// </summary>
        private Statistics(String strId, String strTableName)
            : this(strId, strTableName, null)
        {
        }

        /// <summary>
        /// Builds the column list as DateTime, Id, then arrFields, and binds a SQLiteStatistics on
        /// the shared file only if that file is open at this moment.
        /// </summary>
        private Statistics(String strId, String strTableName, SQLiteField[] arrFields)
        {
            _strId = strId;
            _stopWatch = new Stopwatch();

            List<SQLiteField> listFields = new List<SQLiteField>(SQLITE_FIELDS);
            if (arrFields != null)
                listFields.AddRange(arrFields);

            if (_sqlFile != null)
            {
                _sqlTable = new SQLiteStatistics(_sqlFile, strTableName, listFields.ToArray());
            }
        }

        #endregion Private constructors

        #region Protected methods

        /// <summary>
        /// Returns the last row, in the order Select gives them, among rows matching listKeys. It
        /// returns null when there is no table or no row matches. Callers pass Id, sometimes with
        /// Idx, and then feed the row to GetKeys to address that same row in an update.
        /// </summary>
        protected List<SQLiteFieldValue> GetLast(List<SQLiteFieldValue> listKeys)
        {
            if (_sqlTable == null)
                return null;

            List<List<SQLiteFieldValue>> data = _sqlTable.Select(listKeys);
            if (data.Count == 0)
                return null;
            return data[data.Count - 1];
        }

        /// <summary>
        /// Turns a row read back by GetLast into the key list that identifies it, namely its
        /// DateTime and Id. Overrides append further columns (Online, DocType with the counts, or
        /// Idx) so an update hits that one row rather than every row of the id.
        /// </summary>
        protected virtual List<SQLiteFieldValue> GetKeys(List<SQLiteFieldValue> listValues)
        {
            return new List<SQLiteFieldValue>()
            {
                new SQLiteFieldValue(SQLITE_FIELD_DATETIME, GetDateTime(listValues)),
                new SQLiteFieldValue(SQLITE_FIELD_ID, GetId(listValues))
            };
        }

        /// <summary>
        /// Starting columns of a new row: the current UTC time and this instance's id. Subclass
        /// SetValue methods append their own columns and insert the list.
        /// </summary>
        protected virtual List<SQLiteFieldValue> GetValues()
        {
            return new List<SQLiteFieldValue>()
            {
                new SQLiteFieldValue(SQLITE_FIELD_DATETIME, DateTime.UtcNow),
                new SQLiteFieldValue(SQLITE_FIELD_ID, _strId)
            };
        }

        /// <summary>
        /// Unboxes the DateTime column. A row without that column makes the unboxing of null throw
        /// NullReferenceException.
        /// </summary>
        protected DateTime GetDateTime(List<SQLiteFieldValue> listFields)
        {
            return (DateTime)GetFieldValue(SQLITE_FIELD_DATETIME, listFields);
        }

        protected String GetId(List<SQLiteFieldValue> listFields)
        {
            return (String)GetFieldValue(SQLITE_FIELD_ID, listFields);
        }

        /// <summary>
        /// Linear search by column name. It returns the first match, or null when the column is
        /// absent.
        /// </summary>
        protected object GetFieldValue(string strFieldName, List<SQLiteFieldValue> listFields)
        {
            foreach (SQLiteFieldValue x in listFields)
            {
                if (x.FieldName == strFieldName)
                    return x.FieldValue;
            }
            return null;
        }

        #endregion Protected methods

        #region Public methods

        /// <summary>
        /// Converts the Guid with its default hyphenated lowercase format, so both overloads share
        /// one cache key space.
        /// </summary>
        public StatServer GetServer(Guid guidId)
        {
            return GetServer(guidId.ToString());
        }

        /// <summary>
        /// Returns the cached StatServer for strId, or creates and caches one. A new id is also
        /// recorded on this instance's table under the Server index: Get().GetServer("A") inserts
        /// Id MAIN, Idx Alnotor.Statistics.Server, Val A. An id already cached returns early, so
        /// each id is recorded once per parent object, and the insert runs after the lock is
        /// released.
        /// </summary>
        public StatServer GetServer(String strId)
        {
            StatServer stat;

            lock (_dictServer)
            {
                if (_dictServer.TryGetValue(strId, out stat))
                    return stat;
                stat = new StatServer(strId);
                _dictServer.Add(strId, stat);
            }

            SetValue(StatIndex.StatServer.Value, strId);

            return stat;
        }

        /// <summary>
        /// Follows the same cache-then-record pattern as GetServer, under the StorageConnector
        /// index.
        /// </summary>
        public StatStorageConnector GetStorageConnector(String strId)
        {
            StatStorageConnector stat;

            lock (_dictStorageConnector)
            {
                if (_dictStorageConnector.TryGetValue(strId, out stat))
                    return stat;
                stat = new StatStorageConnector(strId);
                _dictStorageConnector.Add(strId, stat);
            }

            SetValue(StatIndex.StatStorageConnector.Value, strId);

            return stat;
        }

        /// <summary>
        /// Keyed by ai.Id. The new StatAppInstance writes its name and mode while this lock is
        /// still held.
        /// </summary>
        public virtual StatAppInstance GetAppInstance(AppInstance ai)
        {
            StatAppInstance stat;

            lock (_dictAppInstance)
            {
                if (_dictAppInstance.TryGetValue(ai.Id, out stat))
                    return stat;
                stat = new StatAppInstance(ai);
                _dictAppInstance.Add(ai.Id, stat);
            }

            SetValue(StatIndex.StatAppInstance.Value, ai.Id);

            return stat;
        }

        /// <summary>
        /// The key comes from StatLicense.GetId, so infos that share a parent license share one
        /// entry. Unlike the other getters it records the id with Update, which reuses the existing
        /// Id/Idx row instead of appending one, so the License entry holds the newest license id.
        /// </summary>
        public virtual StatLicense GetLicense(DeviceLicensingInfo dli)
        {
            String strId = StatLicense.GetId(dli);
            StatLicense stat;

            lock (_dictLicenses)
            {
                if (_dictLicenses.TryGetValue(strId, out stat))
                    return stat;
                stat = new StatLicense(strId, dli);
                _dictLicenses.Add(strId, stat);
            }

            Update(StatIndex.StatLicense.Value, strId);

            return stat;
        }

        /// <summary>
        /// Uses an empty ProductCollection, so the new entry starts with Rows 0.
        /// </summary>
        public virtual StatAppInstance.StatProducts GetProducts(out string strId)
        {
            return GetProducts(new ProductCollection(), out strId);
        }

        /// <summary>
        /// Always creates a fresh entry under a new random Guid, with no cache lookup, and returns
        /// that Guid through strId. Callers must keep strId to reach the entry again through
        /// GetProducts(String). The id is recorded under the AppInstanceProducts index, while the
        /// string-id overloads record under the Product index.
        /// </summary>
        public virtual StatAppInstance.StatProducts GetProducts(ProductCollection pc, out string strId)
        {
            StatAppInstance.StatProducts stat;

            Guid guid = Guid.NewGuid();
            strId = guid.ToString();

            lock (_dictProducts)
            {
                stat = new StatAppInstance.StatProducts(pc, strId);
                _dictProducts.Add(strId, stat);
            }

            SetValue(StatIndex.StatAppInstance.StatProducts.Value, strId);

            return stat;
        }

        /// <summary>
        /// Looks up by an existing id. The empty collection is used only if the entry has to be
        /// created.
        /// </summary>
        public virtual StatAppInstance.StatProducts GetProducts(String strId)
        {
            return GetProducts(new ProductCollection(), strId);
        }

        /// <summary>
        /// When strId is already cached, pc is ignored and the earlier object is returned.
        /// Otherwise the new StatProducts inserts its first row with pc.Count.
        /// </summary>
        public virtual StatAppInstance.StatProducts GetProducts(ProductCollection pc, String strId)
        {
            StatAppInstance.StatProducts stat;

            lock (_dictProducts)
            {
                if (_dictProducts.TryGetValue(strId, out stat))
                    return stat;
                stat = new StatAppInstance.StatProducts(pc, strId);
                _dictProducts.Add(strId, stat);
            }

            SetValue(StatIndex.StatProduct.Value, strId);

            return stat;
        }

        /// <summary>
        /// Virtual so that StatDevice can record new document ids on its Devices table instead of
        /// this table. Entries are keyed by doc.Id.
        /// </summary>
        public virtual StatDocument GetDocument(Document doc)
        {
            StatDocument stat;

            lock (_dictDocument)
            {
                if (_dictDocument.TryGetValue(doc.Id, out stat))
                    return stat;
                stat = new StatDocument(doc);
                _dictDocument.Add(doc.Id, stat);
            }

            SetValue(StatIndex.StatDocument.Value, doc.Id);

            return stat;
        }

        public StatClient GetClient(String strId)
        {
            StatClient stat;

            lock (_dictClient)
            {
                if (_dictClient.TryGetValue(strId, out stat))
                    return stat;
                stat = new StatClient(strId);
                _dictClient.Add(strId, stat);
            }

            SetValue(StatIndex.StatClient.Value, strId);

            return stat;
        }

        /// <summary>
        /// Despite the name it behaves like the Get methods: an id already cached returns the
        /// existing object.
        /// </summary>
        public StatControlPanel CreateControlPanel(String strId)
        {
            StatControlPanel stat;

            lock (_dictControlPanel)
            {
                if (_dictControlPanel.TryGetValue(strId, out stat))
                    return stat;
                stat = new StatControlPanel(strId);
                _dictControlPanel.Add(strId, stat);
            }

            SetValue(StatIndex.StatControlPanel.Value, strId);

            return stat;
        }

        #endregion Public methods

        #region Protected members

        /// <summary>
        /// Adds objValue to the stored value of strIndex through SQLiteStatistics.Sum. A rejected
        /// level or a missing table still returns true, so true does not mean a row was written.
        /// </summary>
        protected bool Sum(String strIndex, Object objValue)
        {
            if (!IsPassLevel(strIndex))
                return true;

            if (_sqlTable == null)
                return true;

            return _sqlTable.Sum(_strId, strIndex, objValue);
        }

        /// <summary>
        /// Changes only Val on the newest Id/Idx row, or inserts one when none exists. It returns
        /// true without writing when the level rejects the index or there is no table.
        /// </summary>
        public bool UpdateLast(String strIndex, Object objValue)
        {
            if (!IsPassLevel(strIndex))
                return true;

            if (_sqlTable == null)
                return true;

            return _sqlTable.UpdateLast(_strId, strIndex, objValue);
        }

        /// <summary>
        /// Upsert on this id and index, so repeated calls keep rewriting one entry instead of
        /// adding rows.
        /// </summary>
        public bool Update(String strIndex, Object objValue)
        {
            if (!IsPassLevel(strIndex))
                return true;

            if (_sqlTable == null)
                return true;

            return _sqlTable.Update(_strId, strIndex, objValue);
        }

        public Object GetLastValue(String strIndex)
        {
            if (!IsPassLevel(strIndex))
                return true;

            if (_sqlTable == null)
                return true;

            return _sqlTable.GetLastValue(strIndex);
        }

        /// <summary>
        /// Appends a new Id/Idx/Val row on every call, which is how the Get methods build a list of
        /// child ids.
        /// </summary>
        public bool SetValue(String strIndex, Object objValue)
        {
            if (!IsPassLevel(strIndex))
                return true;

            if (_sqlTable == null)
                return true;

            return _sqlTable.Insert(_strId, strIndex, objValue);
        }

        /// <summary>
        /// Collects terminal licenses from the platform license folder and this app instance's
        /// license folder. It writes their count under License.Count, then passes each license to
        /// GetLicense, which creates a StatLicense for any license id not cached yet.
        /// </summary>
        public void WriteLicenseInfo(AppInstance ai)
        {
            List<DeviceLicensingInfo> listDevices = LicenseManager.GetLicensedDevices(
                new String[] { FolderInfo.GetPlatformLicenseDir(), ai.Folders.LicenseFolder },
                null,
                LicenseManager.DeviceType.Terminal);

            Update(StatIndex.StatLicense.Count, listDevices.Count);

            foreach (DeviceLicensingInfo dli in listDevices)
            {
                GetLicense(dli);
            }
        }

        #endregion Protected members

        #region Public classes

        /// <summary>
        /// Index names written into the Idx column. Nested classes build dotted names from their
        /// parent's Value, so StatServer.StatConnector.StatMethod.InvokeTime is
        /// Alnotor.Statistics.Server.Connector.Method.InvokeTime. All of them are const, which lets
        /// WriteWMIInfo switch on them.
        /// </summary>
        public class StatIndex
        {
            public const String Value = "Alnotor.Statistics";

            public static class StatAppInstance
            {
                public const String Value = "Alnotor.Statistics.AppInstance";
                public const String AppName = Value + ".AppName";
                public const String Mode = Value + ".Mode";

                public static class StatDevice
                {
                    /// <summary>
                    /// Qualified with StatAppInstance because a plain Value here would refer to
                    /// this class's own constant being declared.
                    /// </summary>
                    public const String Value = StatAppInstance.Value + ".Device";
                    public const String Online = Value + ".Online";
                    public const String Offline = Value + ".Offline";
                }

                public static class StatProducts
                {
                    /// <summary>
                    /// There is no dot before "Products", so this value is
                    /// "Alnotor.Statistics.AppInstanceProducts". Its children build on that string.
                    /// </summary>
                    public const String Value = StatAppInstance.Value + "Products";
                    public const String UploadCount = Value + ".UploadCount";
                    public const String UploadTime = Value + ".UploadTime";
                }
            }

            public static class StatClient
            {
                public const String Value = "Alnotor.Statistics.Client";
            }

            public static class StatCommon
            {
                public const String Value = "Alnotor.Statistics.Common";
                public const String Processor = Value + ".Processor";
                public const String PhysicalMemory = Value + ".PhysicalMemory";
                public const String OperatingSystemVersion = Value + ".OperatingSystem.Version";
                public const String OperatingSystemBitness = Value + ".OperatingSystem.Bitness";
            }

            public static class StatControlPanel
            {
                public const String Value = "Alnotor.Statistics.ControlPanel";
            }

            public static class StatDocument
            {
                public const String Value = "Alnotor.Statistics.Document";
                public const String UploadCount = Value + ".UploadCount";
                public const String DonwloadCount = Value + ".DownloadCount";
                public const String UploadTime = Value + ".UploadTime";
                public const String DonwloadTime = Value + ".DownloadTime";
                public const String CurrentCount = Value + ".CurrentCount";
                public const String DeclaredCount = Value + ".DeclaredCount";
                public const String DocumentType = Value + ".DocumentType";
            }

            public static class StatLicense
            {
                public const String Value = "Alnotor.Statistics.License";
                public const String Application = Value + ".Application";
                public const String CompanyName = Value + ".CompanyName";
                public const String Invoice = Value + ".Invoice";
                public const String Count = Value + ".Count";
            }

            public static class StatProduct
            {
                public const String Value = "Alnotor.Statistics.Product";
                public const String Search = Value + ".Search";
                public const String SearchTime = Value + ".SearchTime";
            }

            public static class StatServer
            {
                public const String Value = "Alnotor.Statistics.Server";
                public static class StatCommon
                {
                    /// <summary>
                    /// Qualified with StatServer because a plain Value here would refer to this
                    /// class's own constant.
                    /// </summary>
                    public const String Value = StatServer.Value + ".Common";
                    public const String LicenseCount = Value + ".LicenseCount";
                    public const String DeviceId = Value + ".DeviceId";
                }

                public static class StatConnector
                {
                    public const String Value = StatServer.Value + ".Connector";
                    public static class StatMethod
                    {
                        public const String Value = StatConnector.Value + ".Method";
                        public const String InvokeTime = Value + ".InvokeTime";
                    }
                }
            }

            /// <summary>
            /// Index of the upload bookkeeping row in the SETTINGS table.
            /// </summary>
            protected internal static class StatSettings
            {
                public const String Value = "Alnotor.Statistics.Settings";
                public const String LastUploadTime = Value + ".LastUploadTime";
            }

            public static class StatStorageConnector
            {
                public const String Value = "Alnotor.Statistics.StorageConnector";
                public const String ConnectorType = Value + ".ConnectorType";
            }
        }

        /// <summary>
        /// Per-license statistics in the Licenses table, with the id produced by GetId.
        /// </summary>
        public class StatLicense : Statistics
        {
            private const String SQLITE_TABLE_NAME = "Licenses";

            /// <summary>
            /// Records the application, company name and invoice of the parent license, skipping
            /// empty ones. dli.ParentLicense must not be null. Update rewrites a field this id
            /// already has instead of adding a row.
            /// </summary>
            public StatLicense(String strId, DeviceLicensingInfo dli) : this(strId)
            {
                if (!String.IsNullOrEmpty(dli.ParentLicense.Application))
                    Update(StatIndex.StatLicense.Application, dli.ParentLicense.Application);

                if (!String.IsNullOrEmpty(dli.ParentLicense.CompanyName))
                    Update(StatIndex.StatLicense.CompanyName, dli.ParentLicense.CompanyName);

                if (!String.IsNullOrEmpty(dli.ParentLicense.Invoice))
                    Update(StatIndex.StatLicense.Invoice, dli.ParentLicense.Invoice);
            }

            public StatLicense(String strId) : base(strId, SQLITE_TABLE_NAME)
            {
            }

            /// <summary>
            /// Uses the license Uid when it is present. Otherwise it hashes the UTF-8 license data
            /// with MD5, and the 16-byte digest exactly fills the Guid(byte[]) constructor, so
            /// identical data always gives the same hyphenated id. Guid reads its first eight bytes
            /// as little-endian fields, so the string is not the digest's bytes in order.
            /// </summary>
            public static String GetId(DeviceLicensingInfo dli)
            {
                if (!String.IsNullOrEmpty(dli.ParentLicense.Uid))
                    return dli.ParentLicense.Uid;

                System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
                byte[] bytesData = System.Text.Encoding.UTF8.GetBytes(dli.ParentLicense.LicenseData);
                byte[] bytesHash = md5.ComputeHash(bytesData);
                Guid guidId = new Guid(bytesHash);
                return guidId.ToString();
            }
        }

        /// <summary>
        /// Statistics for one application instance in the AppInstances table, with its own cache of
        /// StatDevice objects by device id.
        /// </summary>
        public class StatAppInstance : Statistics
        {
            private const String SQLITE_TABLE_NAME = "AppInstances";

            public StatAppInstance(AppInstance ai)
                : this(ai.Id)
            {
                Update(StatIndex.StatAppInstance.AppName, ai.Name);
                // Calls ai.GetSettings() once, so the recorded Mode is the one in effect when the
                // instance is first looked up.
                Update(StatIndex.StatAppInstance.Mode, ai.GetSettings().Mode);
            }

            #region Private fields

            /// <summary>
            /// A plain Dictionary, made safe here by the lock that GetDevice takes around it.
            /// </summary>
            private Dictionary<String, StatDevice> _dictDevice = new Dictionary<String, StatDevice>();

            #endregion Private fields

            #region Private constructors

            private StatAppInstance(String strId)
                : base(strId, SQLITE_TABLE_NAME)
            {
            }

            #endregion Private constructors

            #region Public members

            /// <summary>
            /// Returns the cached StatDevice for the device id, or creates one and records the id
            /// under the Device index.
            /// </summary>
            public StatDevice GetDevice(DeviceInfo deviceInfo)
            {
                if (deviceInfo == null)
                {
                    // All callers without device info share this single internal_unknown entry.
                    deviceInfo = new DeviceInfo() { DeviceId = "internal_unknown" };
                }

                StatDevice stat;

                lock (_dictDevice)
                {
                    if (_dictDevice.TryGetValue(deviceInfo.DeviceId, out stat))
                        return stat;
                    stat = new StatDevice(deviceInfo);
                    _dictDevice.Add(deviceInfo.DeviceId, stat);
                }

                SetValue(StatIndex.StatAppInstance.StatDevice.Value, deviceInfo.DeviceId);

                return stat;
            }

            #endregion Public members

            #region AppInstance.StatDevice

            /// <summary>
            /// Tracks online sessions of one device in the Device table, storing Online and Offline
            /// as text, and keeps its own product and connector caches. Connector and document ids
            /// seen on the device go to a companion StatDevices object with the same id.
            /// </summary>
            public class StatDevice : Statistics
            {
                private const String SQLITE_TABLE_NAME = "Device";

                private const String SQLITE_FIELD_ONLINE = "Online";
                private const String SQLITE_FIELD_OFFLINE = "Offline";

                /// <summary>
                /// Hides the outer SQLITE_FIELDS and is passed as the extra columns, so Device rows
                /// are DateTime, Id, Online, Offline.
                /// </summary>
                private static readonly SQLiteField[] SQLITE_FIELDS =
                {
                    new SQLiteField(SQLITE_FIELD_ONLINE, typeof(String), true, true, true),
                    new SQLiteField(SQLITE_FIELD_OFFLINE, typeof(String), false, false, false)
                };

                /// <summary>
                /// Companion writer on the Devices table, used for index rows that must not land in
                /// the session table.
                /// </summary>
                private StatDevices _devices;

                public StatDevice(DeviceInfo deviceInfo)
                    : this(deviceInfo.DeviceId)
                {
                }

                #region Private fields

                private Dictionary<String, StatProduct> _dictProduct = new Dictionary<String, StatProduct>();
                private Dictionary<String, StatServer.StatConnector> _dictConnectors = new Dictionary<String, StatServer.StatConnector>();

                #endregion Private fields

                #region Private constructors

                private StatDevice(String strId)
                    : base(strId, SQLITE_TABLE_NAME, SQLITE_FIELDS)
                {
                    _devices = new StatDevices(strId);
                }

                #endregion Private constructors

                #region Public methods

                /// <summary>
                /// Caches StatProduct objects per product id for this device.
                /// </summary>
                public StatProduct GetProduct(String strId)
                {
                    StatProduct stat;

                    lock (_dictProduct)
                    {
                        if (_dictProduct.TryGetValue(strId, out stat))
                            return stat;
                        stat = new StatProduct(strId);
                        _dictProduct.Add(strId, stat);
                    }

                    // The base. prefix is needed here. A plain SetValue with two strings would
                    // bind to StatDevice's private SetValue(String, String) and write a session
                    // row instead of an index row.
                    base.SetValue(StatIndex.StatProduct.Value, strId);

                    return stat;
                }

                /// <summary>
                /// Creates a StatServer.StatConnector, which is separate from any StatServer's own
                /// connector cache. The new id is recorded through _devices.
                /// </summary>
                public StatServer.StatConnector GetConnector(String strId)
                {
                    StatServer.StatConnector stat;

                    lock (_dictConnectors)
                    {
                        if (_dictConnectors.TryGetValue(strId, out stat))
                            return stat;
                        stat = new StatServer.StatConnector(strId);
                        _dictConnectors.Add(strId, stat);
                    }

                    // Uses _devices for the same overload reason as GetProduct, keeping index rows
                    // out of the session table.
                    _devices.SetValue(StatIndex.StatServer.StatConnector.Value, strId);

                    return stat;
                }

                /// <summary>
                /// Locks the inherited _dictDocument, so the cache is per device while StatDocument
                /// objects still write to the shared Document table.
                /// </summary>
                public override StatDocument GetDocument(Document doc)
                {
                    StatDocument stat;

                    lock (_dictDocument)
                    {
                        if (_dictDocument.TryGetValue(doc.Id, out stat))
                            return stat;
                        stat = new StatDocument(doc);
                        _dictDocument.Add(doc.Id, stat);
                    }

                    _devices.SetValue(StatIndex.StatDocument.Value, doc.Id);

                    return stat;
                }

                #endregion Public methods

                #region Private members

                /// <summary>
                /// Online and Offline hold DateTime.ToString() text in the current culture. Alive
                /// reads them back with DateTime.TryParse, which also uses the current culture.
                /// </summary>
                private String GetOnline(List<SQLiteFieldValue> listFields)
                {
                    return (String)GetFieldValue(SQLITE_FIELD_ONLINE, listFields);
                }

                private String GetOffline(List<SQLiteFieldValue> listFields)
                {
                    return (String)GetFieldValue(SQLITE_FIELD_OFFLINE, listFields);
                }

                /// <summary>
                /// Inserts a new session row: DateTime now, Id, Online and Offline. A failure is
                /// logged and reported as false.
                /// </summary>
                private bool SetValue(String strOnline, String strOffline)
                {
                    try
                    {
                        if (_sqlTable == null)
                            return true;

                        List<SQLiteFieldValue> listValues = GetValues();
                        listValues.Add(new SQLiteFieldValue(SQLITE_FIELD_ONLINE, strOnline));
                        listValues.Add(new SQLiteFieldValue(SQLITE_FIELD_OFFLINE, strOffline));

                        _sqlTable.Insert(listValues);

                        return true;
                    }
                    catch (Exception e)
                    {
                        Alnotor.Log.Write("SetValue failed", e);
                        return false;
                    }
                }

                /// <summary>
                /// Moves the Offline time of the row read by GetLast. The keys include that row's
                /// DateTime, Id and Online, so no other session row changes. An exception returns
                /// false without being logged.
                /// </summary>
                private bool UpdateOffline(String strOffline, List<SQLiteFieldValue> listLast)
                {
                    try
                    {
                        if (_sqlTable == null)
                            return true;

                        List<SQLiteFieldValue> keys = GetKeys(listLast);

                        List<SQLiteFieldValue> values = new List<SQLiteFieldValue>();
                        values.Add(new SQLiteFieldValue(SQLITE_FIELD_OFFLINE, strOffline));

                        _sqlTable.Update(keys, values);

                        return true;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }

                /// <summary>
                /// Adds Online to the base keys, since one device id has many session rows.
                /// </summary>
                protected override List<SQLiteFieldValue> GetKeys(List<SQLiteFieldValue> listValues)
                {
                    List<SQLiteFieldValue> listKeys = base.GetKeys(listValues);
                    listKeys.Add(new SQLiteFieldValue(SQLITE_FIELD_ONLINE, GetOnline(listValues)));
                    return listKeys;
                }

                #endregion Private members

                #region Public members

                /// <summary>
                /// Heartbeat for the device. With no earlier row it starts a session whose Online
                /// and Offline are both now. If the last Offline is more than one minute old, the
                /// old session is left as it is and a new row starts; otherwise the last Offline
                /// moves to now. Example: Offline 10:00:30 with now 10:01:00 extends the session,
                /// while now 10:02:00 starts a new one. Missing or unparsable stored times return
                /// false.
                /// </summary>
                public bool Alive()
                {
                    DateTime dtNow = DateTime.UtcNow;
                    String strNow = dtNow.ToString();

                    List<SQLiteFieldValue> listKeysRow = new List<SQLiteFieldValue>();
                    listKeysRow.Add(new SQLiteFieldValue(SQLITE_FIELD_ID, _strId));
                    // Matches on Id only, so the result is this device's last session row whatever
                    // its Online value.
                    List<SQLiteFieldValue> listValuesRow = GetLast(listKeysRow);
                    if (listValuesRow == null)
                        return SetValue(strNow, strNow);

                    String strOnline = GetOnline(listValuesRow);
                    if (String.IsNullOrEmpty(strOnline))
                        return false;

                    DateTime dtOnline;
                    if (!DateTime.TryParse(strOnline, out dtOnline))
                        return false;

                    String strOffline = GetOffline(listValuesRow);
                    // An empty Offline skips the gap check and just extends the session.
                    if (!String.IsNullOrEmpty(strOffline))
                    {
                        DateTime dtOffline;
                        if (!DateTime.TryParse(strOffline, out dtOffline))
                            return false;

                        // The cut-off for ending a session: an Offline older than now minus one
                        // minute.
                        DateTime dtOfflineInternal = dtNow - TimeSpan.FromMinutes(1);
                        if (dtOffline < dtOfflineInternal)
                            return SetValue(strNow, strNow);
                    }

                    return UpdateOffline(strNow, listValuesRow);
                }

                #endregion Public members
            }

            #endregion AppInstance.StatDevice

            #region AppInstance.StatProducts

            /// <summary>
            /// Rows in the Products table with Rows (an item count) and UploadTime (milliseconds)
            /// columns, keyed by the id given to GetProducts.
            /// </summary>
            public class StatProducts : Statistics
            {
                private const String SQLITE_TABLE_NAME = "Products";
                private const String SQLITE_FIELD_ROWS = "Rows";
                private const String SQLITE_FIELD_UPLOADTIME = "UploadTime";

                private static readonly SQLiteField[] SQLITE_FIELDS =
                {
                    new SQLiteField(SQLITE_FIELD_ROWS, typeof(Int32), false, false, false),
                    new SQLiteField(SQLITE_FIELD_UPLOADTIME, typeof(Int32), false, false, false)
                };

                public StatProducts(ProductCollection pc, String strId)
                    : this(strId)
                {
                    // Inserts the first row with the collection size and no upload time.
                    SetValue((Int32)pc.Count, null);
                }

                private StatProducts(String strId)
                    : base(strId, SQLITE_TABLE_NAME, SQLITE_FIELDS)
                {
                }

                /// <summary>
                /// Overwrites Rows on this id's last row. When there is no row yet, it inserts one
                /// with only Rows set.
                /// </summary>
                public void UploadCount(Int32 nCount)
                {
                    if (_sqlTable == null)
                        return;

                    List<SQLiteFieldValue> listKey = new List<SQLiteFieldValue>();
                    listKey.Add(new SQLiteFieldValue(SQLITE_FIELD_ID, _strId));
                    List<SQLiteFieldValue> listLast = GetLast(listKey);
                    if (listLast == null)
                    {
                        SetValue(nCount, null);
                    }
                    else
                    {
                        List<SQLiteFieldValue> listKeys = GetKeys(listLast);

                        List<SQLiteFieldValue> listValues = new List<SQLiteFieldValue>();
                        listValues.Add(new SQLiteFieldValue(SQLITE_FIELD_ROWS, nCount));

                        _sqlTable.Update(listKeys, listValues);
                    }
                }

                /// <summary>
                /// UploadReset, UploadStart and UploadStop bracket an upload. Without a reset
                /// between runs the elapsed time keeps accumulating: 200 ms and then 300 ms stores
                /// 500.
                /// </summary>
                public void UploadReset()
                {
                    _stopWatch.Reset();
                }

                public void UploadStart()
                {
                    _stopWatch.Start();
                }

                /// <summary>
                /// Stops the timer and writes the accumulated milliseconds into UploadTime of this
                /// id's last row. When there is no row yet, it inserts one with only UploadTime
                /// set.
                /// </summary>
                public void UploadStop()
                {
                    _stopWatch.Stop();

                    if (_sqlTable == null)
                        return;

                    List<SQLiteFieldValue> listKey = new List<SQLiteFieldValue>();
                    listKey.Add(new SQLiteFieldValue(SQLITE_FIELD_ID, _strId));
                    List<SQLiteFieldValue> listLast = GetLast(listKey);
                    if (listLast == null)
                    {
                        SetValue(null, _stopWatch.ElapsedMilliseconds);
                    }
                    else
                    {
                        List<SQLiteFieldValue> listKeys = GetKeys(listLast);

                        List<SQLiteFieldValue> listValues = new List<SQLiteFieldValue>();
                        listValues.Add(new SQLiteFieldValue(SQLITE_FIELD_UPLOADTIME, _stopWatch.ElapsedMilliseconds));

                        _sqlTable.Update(listKeys, listValues);
                    }
                }

                /// <summary>
                /// The nullable parameters let a caller set one column and leave the other null.
                /// The conditional boxes the value or passes a null object.
                /// </summary>
                private bool SetValue(Int32? nRows, Int64? lUploadTime)
                {
                    try
                    {
                        if (_sqlTable == null)
                            return true;

                        List<SQLiteFieldValue> values = GetValues();
                        values.Add(new SQLiteFieldValue(SQLITE_FIELD_ROWS, nRows.HasValue ? nRows.Value : (object)null));
                        values.Add(new SQLiteFieldValue(SQLITE_FIELD_UPLOADTIME, lUploadTime.HasValue ? lUploadTime.Value : (object)null));

                        _sqlTable.Insert(values);

                        return true;
                    }
                    catch (Exception e)
                    {
                        Alnotor.Log.Write("SetValue failed", e);
                        return false;
                    }
                }
            }

            #endregion AppInstance.StatProducts
        }

        /// <summary>
        /// A table holding only id and index rows, used by StatDevice to record connectors and
        /// documents apart from its session rows.
        /// </summary>
        public class StatDevices : Statistics
        {
            private const String SQLITE_TABLE_NAME = "Devices";

            public StatDevices(string strId)
                : base(strId, SQLITE_TABLE_NAME)
            {
            }
        }

        /// <summary>
        /// Per-document row in the Document table with type, item counts and upload time.
        /// </summary>
        public class StatDocument : Statistics
        {
            private const String SQLITE_TABLE_NAME = "Document";
            private const String SQLITE_FIELD_DOCTYPE = "DocType";
            private const String SQLITE_FIELD_CURRENT = "Current";
            private const String SQLITE_FIELD_DECLARED = "Declared";
            private const String SQLITE_FIELD_UPLOADTIME = "UploadTime";

            /// <summary>
            /// DocType, Current and Declared also serve as key columns in GetKeys.
            /// </summary>
            private static readonly SQLiteField[] SQLITE_FIELDS =
            {
                new SQLiteField(SQLITE_FIELD_DOCTYPE, typeof(String), false, true, true),
                new SQLiteField(SQLITE_FIELD_CURRENT, typeof(Int64), false, false, true),
                new SQLiteField(SQLITE_FIELD_DECLARED, typeof(Int64), false, false, true),
                new SQLiteField(SQLITE_FIELD_UPLOADTIME, typeof(Int64), false, false, false)
            };

            public StatDocument(Document doc)
                : this(doc.Id)
            {
                // Inserts the first row with the document type name and the counts of current and
                // declared items.
                SetValue(doc.DocumentTypeName, doc.CurrentItems.Count, doc.DeclaredItems.Count);
            }

            private StatDocument(String strId)
                : base(strId, SQLITE_TABLE_NAME, SQLITE_FIELDS)
            {
            }

            public void ResetUpload()
            {
                _stopWatch.Reset();
            }

            public void BeginUpload()
            {
                _stopWatch.Start();
            }

            /// <summary>
            /// Stops the timer and writes the accumulated milliseconds into UploadTime of this id's
            /// last row. When there is no row yet, it inserts one.
            /// </summary>
            public void EndUpload()
            {
                _stopWatch.Stop();

                if (_sqlTable == null)
                    return;

                List<SQLiteFieldValue> listKey = new List<SQLiteFieldValue>();
                listKey.Add(new SQLiteFieldValue(SQLITE_FIELD_ID, _strId));
                List<SQLiteFieldValue> listLast = GetLast(listKey);
                // A row inserted on this path carries only UploadTime, so DocType, Current and
                // Declared stay null.
                if (listLast == null)
                {
                    SetValue(_stopWatch.ElapsedMilliseconds);
                }
                else
                {
                    List<SQLiteFieldValue> listKeys = GetKeys(listLast);

                    List<SQLiteFieldValue> listValues = new List<SQLiteFieldValue>();
                    listValues.Add(new SQLiteFieldValue(SQLITE_FIELD_UPLOADTIME, _stopWatch.ElapsedMilliseconds));

                    _sqlTable.Update(listKeys, listValues);
                }
            }

            /// <summary>
            /// Inserts a row whose UploadTime is the given milliseconds, or null.
            /// </summary>
            private bool SetValue(Int64? lSearchTime)
            {
                try
                {
                    if (_sqlTable == null)
                        return true;

                    List<SQLiteFieldValue> listValues = GetValues();
                    listValues.Add(new SQLiteFieldValue(SQLITE_FIELD_UPLOADTIME, lSearchTime.HasValue ? lSearchTime.Value : (object)null));

                    _sqlTable.Insert(listValues);

                    return true;
                }
                catch (Exception e)
                {
                    Alnotor.Log.Write("SetValue failed", e);
                    return false;
                }
            }

            /// <summary>
            /// Adds DocType, Current and Declared from the row so the update in EndUpload targets
            /// exactly that row. GetCurrent and GetDeclared unbox to Int64, so those columns must
            /// come back as Int64 values; a null there throws.
            /// </summary>
            protected override List<SQLiteFieldValue> GetKeys(List<SQLiteFieldValue> listValues)
            {
                List<SQLiteFieldValue> listKeys = base.GetKeys(listValues);
                listKeys.Add(new SQLiteFieldValue(SQLITE_FIELD_DOCTYPE, GetDocType(listValues)));
                listKeys.Add(new SQLiteFieldValue(SQLITE_FIELD_CURRENT, GetCurrent(listValues)));
                listKeys.Add(new SQLiteFieldValue(SQLITE_FIELD_DECLARED, GetDeclared(listValues)));
                return listKeys;
            }

            /// <summary>
            /// Appends the type and counts to DateTime and Id and inserts the row. A failure is
            /// logged and reported as false.
            /// </summary>
            private bool SetValue(String strDocType, Int32 nCurrent, Int32 nDeclared)
            {
                try
                {
                    if (_sqlTable == null)
                        return true;

                    List<SQLiteFieldValue> listValues = GetValues();
                    listValues.Add(new SQLiteFieldValue(SQLITE_FIELD_DOCTYPE, strDocType));
                    listValues.Add(new SQLiteFieldValue(SQLITE_FIELD_CURRENT, nCurrent));
                    listValues.Add(new SQLiteFieldValue(SQLITE_FIELD_DECLARED, nDeclared));

                    _sqlTable.Insert(listValues);

                    return true;
                }
                catch (Exception e)
                {
                    Alnotor.Log.Write("SetValue failed", e);
                    return false;
                }
            }

            private String GetDocType(List<SQLiteFieldValue> listFields)
            {
                return (String)GetFieldValue(SQLITE_FIELD_DOCTYPE, listFields);
            }

            private Int64 GetCurrent(List<SQLiteFieldValue> listFields)
            {
                return (Int64)GetFieldValue(SQLITE_FIELD_CURRENT, listFields);
            }

            private Int64 GetDeclared(List<SQLiteFieldValue> listFields)
            {
                return (Int64)GetFieldValue(SQLITE_FIELD_DECLARED, listFields);
            }

            private Int64 GetUploadTime(List<SQLiteFieldValue> listFields)
            {
                return (Int64)GetFieldValue(SQLITE_FIELD_UPLOADTIME, listFields);
            }
        }

        /// <summary>
        /// Times searches for one product id in the SearchTime column of the Product table, using
        /// the same reset, start and stop sequence as StatProducts.
        /// </summary>
        public class StatProduct : Statistics
        {
            private const String SQLITE_TABLE_NAME = "Product";
            private const String SQLITE_FIELD_SEARCHTIME = "SearchTime";

            private static readonly SQLiteField[] SQLITE_FIELDS =
            {
                new SQLiteField(SQLITE_FIELD_SEARCHTIME, typeof(Int32), false, false, false)
            };

            public StatProduct(String strId)
                : base(strId, SQLITE_TABLE_NAME, SQLITE_FIELDS)
            {
            }

            public void ResetSearch()
            {
                _stopWatch.Reset();
            }

            public void StartSearch()
            {
                _stopWatch.Start();
            }

            /// <summary>
            /// Writes the accumulated milliseconds into SearchTime of this id's last row. When
            /// there is no row yet, it inserts one.
            /// </summary>
            public void StopSearch()
            {
                _stopWatch.Stop();

                if (_sqlTable == null)
                    return;

                List<SQLiteFieldValue> listKey = new List<SQLiteFieldValue>();
                listKey.Add(new SQLiteFieldValue(SQLITE_FIELD_ID, _strId));
                List<SQLiteFieldValue> listLast = GetLast(listKey);
                if (listLast == null)
                {
                    SetValue(_stopWatch.ElapsedMilliseconds);
                }
                else
                {
                    List<SQLiteFieldValue> listKeys = GetKeys(listLast);

                    List<SQLiteFieldValue> listValues = new List<SQLiteFieldValue>();
                    listValues.Add(new SQLiteFieldValue(SQLITE_FIELD_SEARCHTIME, _stopWatch.ElapsedMilliseconds));

                    _sqlTable.Update(listKeys, listValues);
                }
            }

            private bool SetValue(Int64? lSearchTime)
            {
                try
                {
                    if (_sqlTable == null)
                        return true;

                    List<SQLiteFieldValue> listValues = GetValues();
                    listValues.Add(new SQLiteFieldValue(SQLITE_FIELD_SEARCHTIME, lSearchTime.HasValue ? lSearchTime.Value : (object)null));

                    _sqlTable.Insert(listValues);

                    return true;
                }
                catch (Exception e)
                {
                    Alnotor.Log.Write("SetValue failed", e);
                    return false;
                }
            }
        }

        /// <summary>
        /// Per-server statistics in the Servers table, with a cache of connectors by id.
        /// </summary>
        public class StatServer : Statistics
        {
            private const String SQLITE_TABLE_NAME = "Servers";

            public StatServer(String strId)
                : base(strId, SQLITE_TABLE_NAME)
            {
            }

            #region Protected fields

            protected Dictionary<String, StatConnector> _dictConnectors = new Dictionary<String, StatConnector>();

            #endregion Protected fields

            #region Public methods

            /// <summary>
            /// Records each new connector id on the Servers table under the Connector index.
            /// </summary>
            public StatConnector GetConnector(String strId)
            {
                StatConnector stat;

                lock (_dictConnectors)
                {
                    if (_dictConnectors.TryGetValue(strId, out stat))
                        return stat;
                    stat = new StatConnector(strId);
                    _dictConnectors.Add(strId, stat);
                }

                SetValue(StatIndex.StatServer.StatConnector.Value, strId);

                return stat;
            }

            #endregion Public methods

            /// <summary>
            /// Per-connector statistics in the Connector table, with a cache of methods by id.
            /// </summary>
            public class StatConnector : Statistics
            {
                private const String SQLITE_TABLE_NAME = "Connector";

                public StatConnector(String strId) : base(strId, SQLITE_TABLE_NAME)
                {
                }

                #region Private fields

                private Dictionary<String, StatMethod> _dictMethods = new Dictionary<String, StatMethod>();

                #endregion Private fields

                #region Public methods

                /// <summary>
                /// Records each new method id on the Connector table under the Method index.
                /// </summary>
                public StatMethod GetMethod(String strId)
                {
                    StatMethod stat;

                    lock (_dictMethods)
                    {
                        if (_dictMethods.TryGetValue(strId, out stat))
                            return stat;
                        stat = new StatMethod(strId);
                        _dictMethods.Add(strId, stat);
                    }

                    SetValue(StatIndex.StatServer.StatConnector.StatMethod.Value, strId);

                    return stat;
                }

                #endregion Public methods

                #region StatServer.StatConnector.StatMethod

                /// <summary>
                /// Times invocations of one method in the Methods table.
                /// </summary>
                public class StatMethod : Statistics
                {
                    private const String SQLITE_TABLE_NAME = "Methods";

                    public StatMethod(String strId) : base(strId, SQLITE_TABLE_NAME)
                    {
                    }

                    public void ResetInvoke()
                    {
                        _stopWatch.Reset();
                    }

                    public void BeginInvoke()
                    {
                        _stopWatch.Start();
                    }

                    public void EndInvoke()
                    {
                        _stopWatch.Stop();
                        // Inserts a new InvokeTime row on every call instead of updating one. The
                        // value is cumulative since the last ResetInvoke, so two 40 ms calls
                        // without a reset store 40 and then 80.
                        SetValue(StatIndex.StatServer.StatConnector.StatMethod.InvokeTime, _stopWatch.ElapsedMilliseconds);
                    }
                }

                #endregion StatServer.StatConnector.StatMethod
            }
        }

        /// <summary>
        /// Like StatClient and StatControlPanel below, this class adds only its table name and
        /// stores only id and index rows.
        /// </summary>
        public class StatStorageConnector : Statistics
        {
            private const String SQLITE_TABLE_NAME = "StorageConnectors";

            public StatStorageConnector(String strId) : base(strId, SQLITE_TABLE_NAME)
            {
            }
        }

        public class StatClient : Statistics
        {
            private const String SQLITE_TABLE_NAME = "Clients";

            public StatClient(String strId) : base(strId, SQLITE_TABLE_NAME)
            {
            }
        }

        public class StatControlPanel : Statistics
        {
            private const String SQLITE_TABLE_NAME = "ControlPanels";

            public StatControlPanel(String strId) : base(strId, SQLITE_TABLE_NAME)
            {
            }
        }

        #endregion Public classes

        #region Upload

        /// <summary>
        /// Machine-wide mutex name. Only the upload thread that creates it runs the uploads.
        /// </summary>
        private const String MUTEX_SETTINGS = @"{AE2CADD0-4B0E-4F13-9FEB-EB8F7DDAA02D}";
        /// <summary>
        /// 1000 × 60 × 60 = 3,600,000 ms, one hour between upload checks.
        /// </summary>
        private const Int32 PERIOD_WAIT_UPLOAD = 1000 * 60 * 60;
        private const Int32 BUFFER_SIZE = 8192;

        /// <summary>
        /// Dispose sets this event, and the loop condition exits when WaitOne returns true.
        /// </summary>
        private static ManualResetEvent _eventStop = new ManualResetEvent(false);

        /// <summary>
        /// Background loop that checks once per hour and uploads the database when at least seven
        /// days have passed since the last successful upload. That period is measured from the
        /// DateTime column of the LastUploadTime settings row, which StatSettings.Update refreshes
        /// on every write.
        /// </summary>
        private static void UploadThread(object objParam)
        {
            Thread.CurrentThread.Name = "Statistics: Upload";

            try
            {
                bool bCreated;
                // bCreated is true only for whoever first creates the named mutex. It is held
                // open, though not owned, until the loop ends, so threads in later processes see
                // it as existing and return.
                using (Mutex m = new Mutex(false, MUTEX_SETTINGS, out bCreated))
                {
                    if (!bCreated)
                        return;

                    // Uses id and table SETTINGS. Its Update either inserts the first row for an
                    // index or rewrites the newest one.
                    StatSettings settings = new StatSettings();
                    do
                    {
                        DateTime dtNow = DateTime.UtcNow;
                        DateTime? dtLastExportTime = settings.GetDateTime(StatIndex.StatSettings.LastUploadTime);
                        // The first pass only marks the start: it writes a row with a null value
                        // whose DateTime is now. Marked on day 0, the hourly checks begin
                        // uploading from day 7.
                        if (!dtLastExportTime.HasValue)
                        {
                            settings.Update(StatIndex.StatSettings.LastUploadTime, null);
                        }
                        else if (dtNow - dtLastExportTime.Value >= PERIOD_UPLOAD_STATISTICS)
                        {
                            try
                            {
                                // The POST body is the gzip-compressed database file.
                                HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://stats.example/statistics");
                                request.Method = "POST";
                                using (Stream stream = request.GetRequestStream())
                                {
                                    // Passes leaveOpen true so the GZipStream can be disposed,
                                    // flushing its footer, before the outer using closes the
                                    // request stream.
                                    using (GZipStream zipStream = new GZipStream(stream, CompressionMode.Compress, true))
                                    {
                                        // FileShare.ReadWrite lets the file be read while SQLite
                                        // holds it open for writing.
                                        using (FileStream fileStream = File.Open(SQLITE_DATABASE, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                                        {
                                            byte[] bytes = new byte[BUFFER_SIZE];
                                            int nBuffer = 0;
                                            // The loop ends after a read of 0 bytes, and the final
                                            // Write with a count of 0 writes nothing.
                                            do
                                            {
                                                nBuffer = fileStream.Read(bytes, 0, bytes.Length);
                                                zipStream.Write(bytes, 0, nBuffer);
                                            } while (nBuffer > 0);
                                        }
                                    }
                                }
                                // GetResponse throws WebException for error statuses, which reach
                                // the catch below.
                                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                                HttpStatusCode statusCode = response.StatusCode;
                                // continue jumps to the while condition, so the hourly wait still
                                // happens. Because LastUploadTime is unchanged, the next check
                                // retries the upload.
                                if (statusCode != HttpStatusCode.OK)
                                    continue;

                                // Refreshes the row's DateTime to now, which restarts the
                                // seven-day period, and stores the time as text in Val.
                                settings.Update(StatIndex.StatSettings.LastUploadTime, dtNow.ToString());
                            }
                            catch (Exception e)
                            {
                                Alnotor.Log.Write("Upload statistics failed", e);
                            }
                        }

                    } while (!_eventStop.WaitOne(PERIOD_WAIT_UPLOAD));
                }
            }
            catch (Exception e)
            {
                Alnotor.Log.Write("Statistics:UploadThread failed", e);
            }
        }

        #endregion Upload

        #region IDisposable

        /// <summary>
        /// Acts only on static state. Disposing any instance stops the shared upload loop and
        /// clears the shared file reference, so instances built afterwards get no table while
        /// existing ones keep theirs.
        /// </summary>
        public void Dispose()
        {
            if (_eventStop != null)
            {
                _eventStop.Set();
                _eventStop = null;
            }

            _sqlFile = null;
        }

        #endregion IDisposable

        #region WMI

        private const String WMI_CATEGORY_PROCESSOR = "Win32_Processor";
        private const String WMI_CATEGORY_PHYSICALMEMORY = "Win32_PhysicalMemory";
        private const String WMI_PROPERTY_NAME = "Name";
        private const String WMI_PROPERTY_CAPACITY = "Capacity";
        private static readonly String[] WMI_PROPERTIES_PROCESSOR = { WMI_PROPERTY_NAME };
        private static readonly String[] WMI_PROPERTIES_PHYSICALMEMORY = { "BankLabel", WMI_PROPERTY_CAPACITY };

        /// <summary>
        /// Writes a hardware summary onto this instance's table with Update, so repeated calls
        /// rewrite the same index rows. The Name of each processor object is written in turn, so
        /// with several processors the last one remains. Capacity is summed over all memory modules
        /// and reported in whole gigabytes, followed by the OS version and bitness.
        /// </summary>
        public void WriteWMIInfo()
        {
            ManagementObjectSearcher search = new ManagementObjectSearcher("SELECT * FROM Win32_Processor");
            foreach (ManagementObject o in search.Get())
            {
                foreach (PropertyData info in o.Properties)
                {
                    if (info.Name != WMI_PROPERTY_NAME)
                        continue;
                    String strProperty = String.Empty;
                    if (info.Value != null)
                        strProperty = info.Value.ToString();
                    Update(StatIndex.StatCommon.Processor, strProperty);
                    break;
                }
            }

            // Running total in bytes across all memory modules.
            ulong ulCapacity = 0;
            ManagementObjectSearcher search2 = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMemory");
            foreach (ManagementObject o in search2.Get())
            {
                foreach (PropertyData info in o.Properties)
                {
                    if (info.Name != WMI_PROPERTY_CAPACITY)
                        continue;
                    String strProperty = String.Empty;
                    if (info.Value != null)
                        strProperty = info.Value.ToString();
                    ulong ulValue;
                    // A missing or non-numeric capacity is skipped rather than failing the sum.
                    if (ulong.TryParse(strProperty, out ulValue))
                        ulCapacity += ulValue;
                }
            }
            String strCapacity = GetMemoryCapacity(ulCapacity);
            Update(StatIndex.StatCommon.PhysicalMemory, strCapacity);

            Update(StatIndex.StatCommon.OperatingSystemVersion,
                System.Environment.OSVersion.ToString());
            // Writes x64 when Is64Bit.OperatingSystem is true and x32 otherwise.
            Update(StatIndex.StatCommon.OperatingSystemBitness, Is64Bit.OperatingSystem ?
                "x64" : "x32");
        }

        /// <summary>
        /// Three integer divisions by 1024 turn bytes into GiB and truncate. 8589934592 becomes 8
        /// Gb, 1610612736 (1.5 GiB) becomes 1 Gb, and anything below 1 GiB shows 0 Gb.
        /// </summary>
        private String GetMemoryCapacity(ulong ulCapacity)
        {
            ulCapacity = ulCapacity / 1024;
            ulCapacity = ulCapacity / 1024;
            ulCapacity = ulCapacity / 1024;
            return String.Format("{0} Gb", ulCapacity);
        }

        /// <summary>
        /// Dumps the Processor or PhysicalMemory WMI class as Name:Value rows, and does nothing for
        /// any other index. At level Brief only the listed properties are kept. At Full or None the
        /// property list stays null, so every property is written.
        /// </summary>
        public void WriteWMIInfo(String strIndex)
        {
            String strCategory = null;
            String[] arrProperties = null;
            switch (strIndex)
            {
                case StatIndex.StatCommon.Processor:
                {
                    strCategory = WMI_CATEGORY_PROCESSOR;

                    if (_level == Level.Brief)
                        arrProperties = WMI_PROPERTIES_PROCESSOR;
                }
                break;

                case StatIndex.StatCommon.PhysicalMemory:
                {
                    strCategory = WMI_CATEGORY_PHYSICALMEMORY;

                    if (_level == Level.Brief)
                        arrProperties = WMI_PROPERTIES_PHYSICALMEMORY;
                }
                break;

                default:
                    return;
            }

            _WriteWMIInfo(strIndex, strCategory, arrProperties);
        }

        /// <summary>
        /// Runs SELECT * on the category and inserts one row per kept property, such as
        /// Capacity:8589934592. The writes go through the shared _statistics root rather than this
        /// instance, so Get must have been called first.
        /// </summary>
        private void _WriteWMIInfo(String strIndex, String strCategory, ICollection<String> collProperties)
        {
            ManagementObjectSearcher _search = new ManagementObjectSearcher("SELECT * FROM " + strCategory);
            foreach (ManagementObject o in _search.Get())
            {
                foreach (PropertyData info in o.Properties)
                {
                    if (collProperties != null && !collProperties.Contains(info.Name))
                        continue;
                    String strProperty = String.Empty;
                    if (info.Value != null)
                        strProperty = info.Value.ToString();
                    strProperty = String.Format("{0}:{1}", info.Name, strProperty);

                    _statistics.SetValue(strIndex, strProperty);
                }
            }
        }

        #endregion WMI

        #region Level

        /// <summary>
        /// Key/value store for the upload loop, using the SETTINGS table and id with Idx and Val
        /// columns.
        /// </summary>
        private class StatSettings : Statistics
        {
            private const String TABLE_SETTINGS = "SETTINGS";
            private static readonly SQLiteField[] SQLITE_FIELDS =
            {
                new SQLiteField(SQLITE_FIELD_INDEX, typeof(String), false, true, true),
                new SQLiteField(SQLITE_FIELD_VALUE, typeof(String), false, false, false)
            };

            public StatSettings()
                : base(TABLE_SETTINGS, TABLE_SETTINGS, SQLITE_FIELDS)
            {
            }

            /// <summary>
            /// Upsert: the first write for an index inserts a row, and later writes change Val
            /// and DateTime on the newest matching row.
            /// </summary>
            public bool Update(Object objIndex, Object objValue)
            {
                try
                {
                    if (_sqlTable == null)
                        return true;

                    List<SQLiteFieldValue> listKeys = new List<SQLiteFieldValue>();
                    listKeys.Add(new SQLiteFieldValue(SQLITE_FIELD_ID, _strId));
                    listKeys.Add(new SQLiteFieldValue(SQLITE_FIELD_INDEX, objIndex));
                    // Matches both Id and Idx, so each index has its own newest row.
                    List<SQLiteFieldValue> listLast = GetLast(listKeys);
                    if (listLast == null)
                        return SetValue(objIndex, objValue);

                    // GetKeys adds Idx to DateTime and Id to address just that row. The DateTime
                    // written next becomes that row's timestamp, which GetDateTime then reports.
                    List<SQLiteFieldValue> listKeysRow = GetKeys(listLast);
                    List<SQLiteFieldValue> listValuesRow = new List<SQLiteFieldValue>();
                    listValuesRow.Add(new SQLiteFieldValue(SQLITE_FIELD_VALUE, objValue));
                    listValuesRow.Add(new SQLiteFieldValue(SQLITE_FIELD_DATETIME, DateTime.UtcNow));
                    _sqlTable.Update(listKeysRow, listValuesRow);

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            /// <summary>
            /// Inserts a new row with DateTime now, the SETTINGS id, the index and the value.
            /// </summary>
            private bool SetValue(Object objIndex, Object objValue)
            {
                if (_sqlTable == null)
                    return true;

                return _sqlTable.Insert(_strId, objIndex, objValue);
            }

            protected override List<SQLiteFieldValue> GetKeys(List<SQLiteFieldValue> listValues)
            {
                List<SQLiteFieldValue> listKeys = base.GetKeys(listValues);
                listKeys.Add(new SQLiteFieldValue(SQLITE_FIELD_INDEX, GetIndex(listValues)));
                return listKeys;
            }

            private String GetIndex(List<SQLiteFieldValue> listFields)
            {
                return (String)GetFieldValue(SQLITE_FIELD_INDEX, listFields);
            }

            /// <summary>
            /// Returns the DateTime column, not Val, of the single row for this index. No row or
            /// several rows give null.
            /// </summary>
            public DateTime? GetDateTime(String strIndex)
            {
                if (_sqlTable == null)
                    return null;

                return _sqlTable.GetDateTime(_strId, strIndex);
            }

            /// <summary>
            /// Matches on Idx alone and returns Val as text. SQLiteStatistics.GetValue throws when
            /// several rows share the index, and this method does not catch that exception.
            /// </summary>
            public String GetValue(String strIndex)
            {
                if (_sqlTable == null)
                    return null;

                object objValue = _sqlTable.GetValue(strIndex);
                if (objValue == null)
                    return null;

                if (objValue is String)
                    return (String)objValue;

                return objValue.ToString();
            }
        }

        /// <summary>
        /// Detail level read by IsPassLevel and by WriteWMIInfo(String).
        /// </summary>
        public enum Level
        {
            None = 0,
            Brief = 1,
            Full = 2
        }

        /// <summary>
        /// None rejects every index and Full accepts every index. For Brief the switch has only a
        /// default branch, so every index passes as well.
        /// </summary>
        private bool IsPassLevel(String strIndex)
        {
            if (_level == Level.None)
                return false;

            if (_level == Level.Full)
                return true;

            switch (strIndex)
            {
                default:
                    return true;
            }
        }

        #endregion Level

        /// <summary>
        /// Table wrapper that adds Id/Idx/Val helpers to SQLiteTable. The helpers match on
        /// different keys: Sum, GetValue and GetLastValue use Idx only, while Update, UpdateLast
        /// and GetDateTime use Id and Idx.
        /// </summary>
        protected class SQLiteStatistics : SQLiteTable
        {
            public SQLiteStatistics(SQLiteFile sqlFile, String strTableName, SQLiteField[] arrFields)
                : base(sqlFile)
            {
                // Binds the table name and columns to the shared file.
                base.Initialize(sqlFile, strTableName, arrFields, null);
            }

            /// <summary>
            /// Returns Val of the last row with this index, in Select order, or null when there is
            /// none.
            /// </summary>
            public object GetLastValue(Object objIndex)
            {
                List<SQLiteFieldValue> listKeys = new List<SQLiteFieldValue>();
                listKeys.Add(new SQLiteFieldValue(SQLITE_FIELD_INDEX, objIndex));
                var data = Select(listKeys);
                if (data.Count == 0)
                    return null;
                return _GetValue(data[data.Count - 1]);
            }

            /// <summary>
            /// Expects at most one row for the index and throws when more than one matches.
            /// </summary>
            public object GetValue(Object objIndex)
            {
                List<SQLiteFieldValue> listKeys = new List<SQLiteFieldValue>();
                listKeys.Add(new SQLiteFieldValue(SQLITE_FIELD_INDEX, objIndex));
                List<List<SQLiteFieldValue>> listResult = Select(listKeys);
                if (listResult.Count == 0)
                    return null;
                if (listResult.Count > 1)
                    throw new Exception("Кол-во строк больше 1");

                return _GetValue(listResult[0]);
            }

            /// <summary>
            /// Returns the DateTime of the single Id/Idx row, and null when zero or several rows
            /// match.
            /// </summary>
            public DateTime? GetDateTime(String strId, Object objIndex)
            {
                List<SQLiteFieldValue> listKeys = new List<SQLiteFieldValue>();
                listKeys.Add(new SQLiteFieldValue(SQLITE_FIELD_ID, strId));
                listKeys.Add(new SQLiteFieldValue(SQLITE_FIELD_INDEX, objIndex));
                List<List<SQLiteFieldValue>> listResult = Select(listKeys);
                if (listResult.Count != 1)
                    return null;
                return _GetDateTime(listResult[0]);
            }

            /// <summary>
            /// Works as a counter. With no row for the index it inserts objValue as given. With one
            /// row it parses Val as an int, adds objValue and stores the sum as text, so "5" plus 3
            /// gives "8". Several rows, a non-numeric stored value or a non-int objValue throw, and
            /// that becomes false.
            /// </summary>
            public bool Sum(String strId, Object objIndex, Object objValue)
            {
                try
                {
                    List<SQLiteFieldValue> listKeys = new List<SQLiteFieldValue>();
                    listKeys.Add(new SQLiteFieldValue(SQLITE_FIELD_INDEX, objIndex));
                    List<List<SQLiteFieldValue>> listResult = Select(listKeys);
                    if (listResult.Count == 0)
                        return Insert(strId, objIndex, objValue);
                    if (listResult.Count > 1)
                        throw new Exception("Кол-во строк больше 1");

                    object objCurrent = _GetValue(listResult[0]);
                    objValue = _Sum(objCurrent, objValue);
                    List<SQLiteFieldValue> listValuesRow = new List<SQLiteFieldValue>();
                    listValuesRow.Add(new SQLiteFieldValue(SQLITE_FIELD_DATETIME, DateTime.UtcNow));
                    listValuesRow.Add(new SQLiteFieldValue(SQLITE_FIELD_INDEX, objIndex));
                    listValuesRow.Add(new SQLiteFieldValue(SQLITE_FIELD_VALUE, objValue));
                    Update(listKeys, listValuesRow);

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            private DateTime? _GetDateTime(List<SQLiteFieldValue> listFields)
            {
                foreach (SQLiteFieldValue x in listFields)
                {
                    if (x.FieldName == SQLITE_FIELD_DATETIME)
                        return (DateTime)x.FieldValue;
                }
                return null;
            }

            private object _GetValue(List<SQLiteFieldValue> listFields)
            {
                foreach (SQLiteFieldValue x in listFields)
                {
                    if (x.FieldName == SQLITE_FIELD_VALUE)
                        return x.FieldValue;
                }
                return null;
            }

            /// <summary>
            /// objCurrent must be a numeric string and objValue a boxed int. A failed parse or cast
            /// throws into the caller's catch.
            /// </summary>
            private object _Sum(object objCurrent, object objValue)
            {
                int nCurrent = int.Parse((String)objCurrent);
                int nValue = (int)objValue;
                return (nCurrent + nValue).ToString();
            }

            /// <summary>
            /// Adds the newest matching row's DateTime to the Id/Idx keys, so only that row's Val
            /// changes and its DateTime stays as it was. With no match it inserts a row instead.
            /// </summary>
            public bool UpdateLast(String strId, Object objIndex, Object objValue)
            {
                try
                {
                    List<SQLiteFieldValue> listKeys = new List<SQLiteFieldValue>();
                    listKeys.Add(new SQLiteFieldValue(SQLITE_FIELD_ID, strId));
                    listKeys.Add(new SQLiteFieldValue(SQLITE_FIELD_INDEX, objIndex));
                    List<List<SQLiteFieldValue>> listResult = Select(listKeys);
                    if (listResult.Count == 0)
                        return Insert(strId, objIndex, objValue);

                    String strCurrent = (String)_GetValue(listResult[listResult.Count - 1]);
                    DateTime? dateSelect = _GetDateTime(listResult[listResult.Count - 1]);
                    listKeys.Add(new SQLiteFieldValue(SQLITE_FIELD_DATETIME, dateSelect.Value));

                    List<SQLiteFieldValue> listValuesRow = new List<SQLiteFieldValue>();
                    listValuesRow.Add(new SQLiteFieldValue(SQLITE_FIELD_VALUE, objValue));
                    Update(listKeys, listValuesRow);

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            /// <summary>
            /// Hides SQLiteTable.Update with a public version that forwards to it.
            /// </summary>
            public new void Update(List<SQLiteFieldValue> keys, List<SQLiteFieldValue> values)
            {
                base.Update(keys, values);
            }

            /// <summary>
            /// Upsert on Id and Idx. With no match it inserts a row; otherwise the matching rows
            /// get the new Val and a fresh DateTime. Any exception returns false.
            /// </summary>
            public bool Update(String strId, Object objIndex, Object objValue)
            {
                try
                {
                    List<SQLiteFieldValue> listKeys = new List<SQLiteFieldValue>();
                    listKeys.Add(new SQLiteFieldValue(SQLITE_FIELD_ID, strId));
                    listKeys.Add(new SQLiteFieldValue(SQLITE_FIELD_INDEX, objIndex));
                    var rows = Select(listKeys);
                    if (rows.Count == 0)
                        return Insert(strId, objIndex, objValue);

                    List<SQLiteFieldValue> listValuesRow = new List<SQLiteFieldValue>();
                    listValuesRow.Add(new SQLiteFieldValue(SQLITE_FIELD_DATETIME, DateTime.UtcNow));
                    listValuesRow.Add(new SQLiteFieldValue(SQLITE_FIELD_INDEX, objIndex));
                    listValuesRow.Add(new SQLiteFieldValue(SQLITE_FIELD_VALUE, objValue));
                    Update(listKeys, listValuesRow);

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            public new void Insert(List<SQLiteFieldValue> values)
            {
                base.Insert(values);
            }

            /// <summary>
            /// Builds a full row of DateTime now, Id, Idx and Val and inserts it, returning false
            /// on any exception.
            /// </summary>
            public bool Insert(String strId, Object objIndex, Object objValue)
            {
                try
                {
                    List<SQLiteFieldValue> listValuesRow = new List<SQLiteFieldValue>();
                    listValuesRow.Add(new SQLiteFieldValue(SQLITE_FIELD_DATETIME, DateTime.UtcNow));
                    listValuesRow.Add(new SQLiteFieldValue(SQLITE_FIELD_ID, strId));
                    listValuesRow.Add(new SQLiteFieldValue(SQLITE_FIELD_INDEX, objIndex));
                    listValuesRow.Add(new SQLiteFieldValue(SQLITE_FIELD_VALUE, objValue));
                    Insert(listValuesRow);

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            /// <summary>
            /// Hides SQLiteTable.Select with a public version that forwards to it.
            /// </summary>
            public new List<List<SQLiteFieldValue>> Select(List<SQLiteFieldValue> keys)
            {
                return base.Select(keys);
            }
        }
    }
}
