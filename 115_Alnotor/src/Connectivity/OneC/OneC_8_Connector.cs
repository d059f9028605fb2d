/*
 * Holds the settings for connecting to 1C:Enterprise 8: a file database path or a server and
 * database, credentials, the connection kind and version, pool, waiting and concurrency limits,
 * and the serialization to use. The constructor replaces several field defaults with working
 * values. Its only logic picks the serializer: SetAutoSerialization records a type reported from
 * outside, and GetSerializer honours it only while SerializationType is Auto. A static helper
 * prepares the registry so a COM class can run in a surrogate process.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using MultiLang;

namespace Alnotor.Connectivity.OneC
{
    [ml_DisplayTypeName("BLL-aA-698", "1C Enterprise version 8")]
    [ComVisible(false)]
    [Alnotor.Warehouse.Design.Designer("Alnotor.Warehouse.Design.OneC_8_ConnectorDesigner, Alnotor.ZalvaVik.Design")]
    public class OneC_8_Connector : ConnectorTypical
    {
        private string path;
        private string user;
        private string domain;
        private string password;
        private string server;
        private string database;
        /// <summary>
        /// Left alone, this would be OneC_81, the first enum member; the constructor sets OneC_83.
        /// </summary>
        private OneCVersion oneCVer;
        private string dataProcessorPath = "";
        /// <summary>
        /// Application here, but the constructor runs after the field initializers and sets
        /// ComConnector, so a new instance reads ComConnector.
        /// </summary>
        private ConnectorTypeName oneCTypeName = ConnectorTypeName.Application;
        private int _nMaxConcurrentInvokes;
        private SerializationType serializationType = SerializationType.Auto;

        [ml_Description("BLL-aA-700", "The path to the database folder (When working with a file database).")]
        public string Path // path to database folder
        {
            get { return this.path; }
            set { this.path = value; }
        }
        [ml_Description("BLL99w-661", "User name.")]
        public string User // user name
        {
            get { return this.user; }
            set { this.user = value; }
        }
        [ml_Description("BLL-aA-701", "Domain.")]
        public string Domain // domain
        {
            get { return this.domain; }
            set { this.domain = value; }
        }
        [ml_Description("BLL99w-663", "Password.")]
        [TypeConverter("Alnotor.Warehouse.Design.PasswordConverter, Alnotor.ZalvaVik.Design")]
        public string Password // password
        {
            get { return this.password; }
            set { this.password = value; }
        }

        /// <summary>
        /// ConsoleUser and ConsolePassword have no defaults and stay null until set; the
        /// constructor does not touch them.
        /// </summary>
        [ml_Description("BLL-aA-702", "Name of the cluster administrator")]
        public string ConsoleUser { get; set; }

        [ml_Description("BLL-aA-703", "Password of the cluster administrator")]
        public string ConsolePassword { get; set; }

        [ml_Description("BLL-aA-704", "The lifetime of an unused connection in seconds")]
        public int ComConnectorPoolTimeout { get; set; }

        [ml_Description("BLL-aA-705", "Number of permanent connections")]
        public int PermanentConnectionCount { get; set; }

        [ml_Description("BLL-aA-706", "Number of redundant connections")]
        public int ReservConnectionCount { get; set; }

        /// <summary>
        /// автоматический сброс нагрузки на сессию 1С при таймаутах (для ComConnector)
        /// </summary>
        [ml_Description("BLL-aA-707", "Automatic reset of hung connections")]
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool AutoCloseHungSession { get; set; }

        /// <summary>
        /// Вести лог статистики вызовов (для ComConnector)
        /// </summary>
        [ml_Description("BLL-aA-708", "Keep a call statistics log")]
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool EnableStatCallsLog { get; set; }

        [ml_Description("BLL-aA-709", "1C Server:Enterprise (when working with the 1C server database:Enterprise).")]
        public string Server
        {
            get { return this.server; }
            set { this.server = value; }
        }
        [ml_Description("BLL-aA-710", "Name of the database on the 1C server:Enterprise (when working with the 1C server database:Enterprise).")]
        public string Database
        {
            get { return this.database; }
            set { this.database = value; }
        }
        [ml_Description("BLL-aA-711", "The name of the processing in the 1C configuration or the path to the external processing. Functions are called from the processing module, functions must be declared as export.")]
        public string DataProcessorPath
        {
            get { return this.dataProcessorPath; }
            set { this.dataProcessorPath = value; }
        }

        [TypeConverter("Alnotor.Warehouse.Design.EnumTypeConverter, Alnotor.ZalvaVik.Design"), NotifyParentProperty(true)]
        public ConnectorTypeName OneCTypeName
        {
            get { return this.oneCTypeName; }
            set { this.oneCTypeName = value; }
        }

        /// <summary>
        /// Members take the implicit values 0 to 3 in this order, so ComConnector is 0 and is
        /// default(ConnectorTypeName). Inserting a member shifts the numbers of every member after
        /// it.
        /// </summary>
        public enum ConnectorTypeName
        {
            ComConnector,
            Application,
            ManyComConnector,
            WebConnector
        }

        [TypeConverter("Alnotor.Warehouse.Design.EnumTypeConverter, Alnotor.ZalvaVik.Design")]
        public OneCVersion OneCVer
        {
            get { return this.oneCVer; }
            set { this.oneCVer = value; }
        }

        public enum OneCVersion
        {
            OneC_81,
            OneC_82,
            OneC_83
        }

        /// <summary>
        /// Default is 0, and the constructor does not set AuthMethod, so a new connector uses
        /// Default.
        /// </summary>
        public enum AuthType
        {
            Default,
            Win
        }

        [TypeConverter("Alnotor.Warehouse.Design.EnumTypeConverter, Alnotor.ZalvaVik.Design")]
        public AuthType AuthMethod { get; set; }

        /// <summary>
        /// The constructor sets 48, matching the description.
        /// </summary>
        [ml_Description("BLL-aA-712", "The maximum number of clients simultaneously waiting for a 1C call. If exceeded, the call ends with an error. 48 is the default.")]
        public int MaxConcurrentWaitingConnections { get; set; }

        /// <summary>
        /// 0 means no limit, per the description; the constructor sets 5.
        /// </summary>
        [ml_Description("BLL-Xg-697", "The maximum number of simultaneous asynchronous calls. 0 - no restrictions")]
        public int MaxConcurrentInvokes
        {
            get { return this._nMaxConcurrentInvokes; }
            set { this._nMaxConcurrentInvokes = value; }
        }

        [TypeConverter("Alnotor.Warehouse.Design.EnumTypeConverter, Alnotor.ZalvaVik.Design")]
        public SerializationType SerializationType
        {
            get { return serializationType; }
            set { serializationType = value; }
        }

        /// <summary>
        /// Runs after the field initializers, so each value here overrides the field's own. Timeout
        /// and TimeoutBehavaior are inherited members that are also set here.
        /// </summary>
        public OneC_8_Connector()
        {
            PermanentConnectionCount = 3;
            ReservConnectionCount = 0;
            MaxConcurrentInvokes = 5;
            this.ComConnectorPoolTimeout = 30;
            Timeout = 90000;
            TimeoutBehavaior = Connectivity.TimeoutBehavaior.ThrowException;
            AutoCloseHungSession = false;
            this.OneCVer = OneCVersion.OneC_83;
            // This later assignment is the one that stays, so a new connector has a pool timeout
            // of 0, not 30.
            ComConnectorPoolTimeout = 0;
            OneCTypeName = ConnectorTypeName.ComConnector;
            this.MaxConcurrentWaitingConnections = 48;
            SerializationType = SerializationType.Auto;
        }

        /// <summary>
        /// The serialization the 1C side names when SerializationType is Auto (104's web connector asks it on
        /// connect); the setting itself stays Auto.
        /// </summary>
        public void SetAutoSerialization(SerializationType serializationType)
        {
            // Takes effect on the next GetSerializer call, and only while SerializationType is
            // Auto. Passing Auto itself makes GetSerializer fall through to the base serializer,
            // because Auto is not Json.
            autoSerializationType = serializationType;
        }

        /// <summary>
        /// Xml until SetAutoSerialization runs, so an Auto setting with nothing reported gives the
        /// base serializer.
        /// </summary>
        private SerializationType autoSerializationType = SerializationType.Xml;

        /// <summary>
        /// JSON when the setting, or with Auto the type the 1C side named, is Json; otherwise the XML serializer.
        /// </summary>
        public override Alnotor.DataCollection.ISerializer GetSerializer()
        {
            // Traced: the setting Auto with Json reported resolves to Json and an
            // MSJsonSerializer. The setting Xml with Json reported resolves to Xml and the base
            // serializer. The setting Json always gives an MSJsonSerializer.
            SerializationType type = serializationType == SerializationType.Auto ? autoSerializationType : serializationType;
            return type == SerializationType.Json ? new MSJsonSerializer() : base.GetSerializer();
        }

        /// <summary>
        /// Lets an in-process COM class (the 1C COM connector) run in the system's surrogate process: its CLSID key
        /// names an AppID whose DllSurrogate value is empty (the default surrogate). Keys already there are kept.
        /// </summary>
        public static void CheckAndCreateDllSurrogate(System.Type comType)
        {
            // Format "B" gives the GUID in braces, then upper-cased. The same text names the CLSID
            // key, becomes its AppID value when none exists, and names the AppID key.
            string clsid = comType.GUID.ToString("B").ToUpperInvariant();
            // Writing under HKEY_CLASSES_ROOT usually needs administrative rights; without them
            // CreateSubKey throws and nothing after it runs. CreateSubKey also opens a key that
            // already exists.
            using (var classKey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(@"CLSID\" + clsid))
                if (classKey.GetValue("AppID") == null)
                    classKey.SetValue("AppID", clsid);
            using (var appKey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(@"AppID\" + clsid))
                if (appKey.GetValue("DllSurrogate") == null)
                    appKey.SetValue("DllSurrogate", "");
        }

        // 082's ConnectorBase members: a settings entry has nothing to start, and a call to it returns nothing.
        [Browsable(false)]
        public override bool Initialized { get { return true; } }
        public override void Initialize() { }
        public override void Deinitialize() { }
        public override object InvokeMethod(string methodName, object[] args) { return null; }
    }
}
