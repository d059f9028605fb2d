/*
 * Holds the warehouse configuration as one process-wide object: display and login settings, a
 * version stamp, compatible component versions, and the warehouses, document types, operations and
 * common fields. Instance fetches it lazily from StorageConnector, and Update reloads it from
 * PathConfiguration.MainPath and then raises OnEnvironmentUpdated. LoadFromDirectory reads
 * Alnotor.Warehouse.Environment.xml and decides from its content whether the collections are
 * inside it or must be pulled in through EnvironmentFiles. PersistToDirectory writes the main file
 * with the MultiEnvironment flag and then the additional files. The explicit WriteObjectData and
 * the protected schema constructor decide which members reach the main file and how read-only
 * collections are refilled on load.
 */
namespace Alnotor.Warehouse
{
	using System;
	using System.Collections;
	using MultiLang;
	using System.IO;
    using System.Reflection;
    using System.ComponentModel;
    using Alnotor.DataCollection.DataAccess;
    using Alnotor.DataCollection.Xml;
    using Alnotor.DataCollection;
    using Alnotor.Warehouse.Design;
    using System.Collections.Generic;
    using DocumentTypesInfo = System.Collections.Generic.KeyValuePair<int, Alnotor.Warehouse.DocumentTypeCollection>;
    using FieldInfoList = System.Collections.Generic.KeyValuePair<int, Alnotor.Warehouse.FieldInfoCollection>;
    using OperationInfoList = System.Collections.Generic.KeyValuePair<int, Alnotor.Warehouse.OperationCollection>;

    /// <summary>
    /// Base class for single persisted environment objects
    /// </summary>
    [EntityBind("Alnotor.Warehouse.Environment")]
    [Alnotor.Warehouse.Design.Designer("Alnotor.Warehouse.Design.EnvDesigner, Alnotor.ZalvaVik.Design")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("0708C3FE-6957-489a-874d-21ac68865d36")]
    [System.Runtime.InteropServices.ProgIdAttribute("Alnotor.Warehouse.Environment")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class Environment : BusinessObject, IXmlSelfSerializable
    {
        /// <summary>
        /// Shared by Instance, InstanceOfNull and Current. It is filled lazily from the storage
        /// connector, by Update, or by a setter; null means no environment has been obtained yet.
        /// </summary>
        static Environment instance;

        /// <summary>
        /// Looked up by the public constructor under the environment's entity name. The schema
        /// constructor used for deserialization leaves it null.
        /// </summary>
        [NonSerialized]
        private ISerializationReader dataReader = null;

        bool barcodeLogin = true;
        /// <summary>
        /// Default display name for a new configuration. The Name getter turns a null into an empty
        /// string, so callers never see null.
        /// </summary>
        string name = "Конфигурация";
        string comment;
        string warehouseSelectionText = "";
        string exitPassword;
        DateTime lastUpdate;
        long version;
        string ownerUserName;
        string ownerUserMachineName;
        /// <summary>
        /// Static, unlike the other settings. Setting ShowServerDocumentsCount on any Environment
        /// object therefore changes the value seen through every other instance, including one that
        /// is loaded later.
        /// </summary>
        static bool showServerDocumentsCount = true;
        bool showDetailedMessages = false;
        private System.Version serverVersion = new System.Version(0, 0, 0, 0);
        private System.Version designerVersion = new System.Version(0, 0, 0, 0);
        private System.Version clientVersion = new System.Version(0, 0, 0, 0);
        private System.Version androidClientVersion = new System.Version(0, 0, 0, 0);

        WarehouseCollection warehouses = new WarehouseCollection();

        /// <summary>
        /// The default search order is a collection built over a one-element array that holds the
        /// default DataSearchMode. The CellSearchOrder setter rebuilds this same default when it is
        /// given null.
        /// </summary>
        DataSearchModeCollection cellSearchOrder = new DataSearchModeCollection(new DataSearchMode[1]);

        DocumentTypeCollection documentTypes = new DocumentTypeCollection();

        /// <summary>
        /// Left null by the field initializer. The public constructor and LoadFromDirectory both
        /// supply a new ProductSchema, and the schema constructor sets it only when the XML holds a
        /// product schema node.
        /// </summary>
        ProductSchema productSchema = null;

        bool useBaloons = true;
        bool askReleaseDocumentsOnLogoff = true;
        bool autoReleaseDocuments = false;

        /// <summary>
        /// These collections exist from field initialization. The schema constructor either refills
        /// them in place or replaces them from XML, and then swaps any that ended up null for empty
        /// ones.
        /// </summary>
        DocumentTableInfoCollection tables = new DocumentTableInfoCollection();
        OperationCollection operations = new OperationCollection();
        OperationCollection testOperations = new OperationCollection();

        FieldInfoCollection commonFields = new FieldInfoCollection();

        /// <summary>
        /// Set only through intSetStorageConnector. While it is null, Users falls back to
        /// Authorization.Users and Groups returns null.
        /// </summary>
        StorageConnector intConnector = null;

        /// <summary>
        /// Caches for Users and Groups. Each is filled on the first read after a connector is set,
        /// and a null result is not cached.
        /// </summary>
        internal UserCollection users = null;
        internal UserGroupCollection groups = null;

        /// <summary>
        /// These five names are the keys that the handler properties pass to Operations.FindByName.
        /// If a stored operation's name differs from its constant, that operation is not found, and
        /// a new empty handler is created beside it.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public const string OnStartHandlerName = "При старте работы";
        [System.Runtime.InteropServices.ComVisible(false)]
        public const string OnLoginHandlerName = "При авторизации в системе";
        [System.Runtime.InteropServices.ComVisible(false)]
        public const string OnFinishHandlerName = "Перед завершением работы";
        [System.Runtime.InteropServices.ComVisible(false)]
        public const string OnUserLoginHandlerName = "При начале работы пользователя";
        [System.Runtime.InteropServices.ComVisible(false)]
        public const string OnUserUnloginHandlerName = "При завершении работы пользователя";

        /// <summary>
        /// The order of the steps matters. The assembly is registered before GetReader, so
        /// SerializationContext can resolve this assembly's types, and the default handlers are
        /// created before the Id is set.
        /// </summary>
        public Environment()
        {
            productSchema = new ProductSchema();
            // The Contains check keeps the assembly from being added again each time another
            // Environment is constructed.
            if (!SerializationContext.RegisteredAssemblies.Contains(typeof(Environment).Assembly))
                SerializationContext.RegisteredAssemblies.Add(typeof(Environment).Assembly);
            dataReader = SerializationContext.GetReader("Alnotor.Warehouse.Environment");
            // Makes sure all five named handler operations exist, and asks for a fixed order among
            // them.
            CheckDefaultHandlers();
            // The Id is taken from MD5.Digest of a constant GUID string, so it does not depend on
            // any data in this instance.
            Id = MD5.Digest(Guid.Empty.ToString()).ToString();
        }

        /// <summary>
        /// Only writes a debug log entry with the operation text and the field. It changes no
        /// state.
        /// </summary>
        private void CheckChangeCommonFields(string operation, FieldInfo fi)
        {
            Log.Write(String.Format("CheckChangeCommonFields {0} field {1}", operation, fi), Log.LogType.Debug);
        }

        /// <summary>
        /// Method returns the single persisted instance of this class
        /// </summary>
        /// <returns>the single persisted instance of this class</returns>
        [System.Runtime.InteropServices.ComVisible(false)]
        public static Environment Instance
        {
            // Lazy lookup. Only a null instance causes a call to the storage connector, and a
            // non-null value is returned as is until the setter replaces it.
            get
            {
                if (instance == null)
                {
                    // When there is no connector the result stays null. A later read then tries
                    // the connector again, instead of remembering the failure.
                    if (StorageConnector.Instance != null)
                        instance = StorageConnector.Instance.intGetEnvironmentSafe();
                }
                return instance;
            }
            set
            {
                // Assigning null clears the shared object, so the next Instance read asks the
                // connector again.
                instance = value;
            }
        }

        /// <summary>
        /// Method returns instance of this class without creating it
        /// </summary>
        /// <returns>instance of this class or null if no wsa loaded yet</returns>
        [System.Runtime.InteropServices.ComVisible(false)]
        public static Environment InstanceOfNull
        {
            get
            {
                // Unlike Instance, this getter never contacts the storage connector. A caller can
                // use it to test whether an environment is already loaded without triggering a
                // load.
                return instance;
            }
        }

        /// <summary>
        /// Save itself to persistent formated file
        /// </summary>
        public void Persist()
        {
            // Writes the main file and all additional files into MainPath through
            // PersistToDirectory. Unlike Persist(bool), it does not raise OnEnvironmentUpdated
            // itself.
            PersistToDirectory(this, PathConfiguration.MainPath);
        }

        /// <summary>
        /// A static reader shared by all instances. It is rebuilt whenever
        /// PathConfiguration.DocumentsPath no longer matches the folder it was made for.
        /// </summary>
        [NonSerialized]
        static XmlSerializationReader xmlDataReader;

        static XmlSerializationReader DataReader
        {
            get
            {
                // Switching the documents folder makes the cached reader stale. A new one is
                // fetched and its serialization service is filled by WarehouseModel before first
                // use.
                if (xmlDataReader == null || xmlDataReader.DocumentsRoot != PathConfiguration.DocumentsPath)
                {
                    xmlDataReader = SerializationContext.GetReader("Alnotor.Warehouse.Environment") as XmlSerializationReader;
                    WarehouseModel.FillSerializer(xmlDataReader.SerializationService);
                }
                return xmlDataReader;
            }
        }

        /// <summary>
        /// Raised after the configuration has been saved (Persist).
        /// </summary>
        public static event EventHandler OnEnvironmentUpdated;

        /// <summary>
        /// Marks a change of the configuration: a new version number when newVersion, the time of the
        /// change when updateTime.
        /// </summary>
        public void UpdateEnvironmentVersion(bool newVersion, bool updateTime)
        {
            // For example, a call with (true, true) on version 7 leaves version 8 and sets
            // lastUpdate to the current local time. A call with (false, false) changes nothing.
            if (newVersion)
                version++;
            if (updateTime)
                lastUpdate = DateTime.Now;
        }

        /// <summary>
        /// The data server's (114) reading of the configuration: the environment of its data folder
        /// (PathConfiguration.MainPath) becomes the Instance, and the authorization is read with it.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public static void Update()
        {
            // Passes no backup folder, so LoadFromDirectory never backs up or rewrites files in
            // the newer format here. The new Instance is assigned before Authorization.Update runs
            // and before the event is raised, so handlers see the reloaded configuration.
            Instance = LoadFromDirectory(PathConfiguration.MainPath, null);
            Authorization.Update();
            if (OnEnvironmentUpdated != null)
                OnEnvironmentUpdated(null, EventArgs.Empty);
        }

        /// <summary>
        /// The data server's replacement of a document type (114's SetDocumentType): the type of that name (else of
        /// the new type's own name) is replaced in place, or the new one appended; persist saves the configuration
        /// as a new version.
        /// </summary>
        public void SetDocumentType(DocumentType docType, string sourceDocTypeName, bool persist)
        {
            // An empty source name means the type replaces the entry with its own name. With a
            // source name, the code first looks for that name and then falls back to the new
            // type's name, which covers renaming a type.
            if (String.IsNullOrEmpty(sourceDocTypeName))
                sourceDocTypeName = docType.Name;
            DocumentType oldDocType = DocumentTypes.FindByName(sourceDocTypeName) ?? DocumentTypes.FindByName(docType.Name);
            // Starts at Count, so a type with no match is appended. For example, with "Receipt" at
            // index 2 among five types, the old entry is removed and the new one is inserted at 2,
            // and the count stays five.
            int index = DocumentTypes.Count;
            if (oldDocType != null)
            {
                index = DocumentTypes.IndexOf(oldDocType);
                DocumentTypes.RemoveAt(index);
            }
            DocumentTypes.Insert(index, docType);
            // Calls the one-argument overload with no backup. That raises the version, stamps the
            // time, and writes every file into MainPath through Persist().
            if (persist)
                UpdateEnvironmentVersion(false);
        }

        /// <summary>
        /// The version stamp of the configuration (its last change, version and owner) that clients compare.
        /// </summary>
        public EnvironmentUpdateInfo GetUpdateInfo()
        {
            // A detached snapshot of four stamp values. Later changes to this environment do not
            // alter a stamp that was already returned.
            return new EnvironmentUpdateInfo { LastUpdate = LastUpdate, Version = Version, OwnerUserName = OwnerUserName, OwnerUserMachineName = OwnerUserMachineName };
        }

        /// <summary>
        /// Notes the running platform's version as the configuration's server version; true when it changed.
        /// </summary>
        public bool UpdateServerVersion()
        {
            // The version of the assembly that defines Environment. System.Version.Equals compares
            // all four components, so only an exact match returns false and leaves ServerVersion
            // unchanged.
            System.Version current = typeof(Environment).Assembly.GetName().Version;
            if (current.Equals(ServerVersion))
                return false;
            ServerVersion = current;
            return true;
        }

        /// <summary>
        /// The data server's change of the configuration: a new version and time, saved to its file.
        /// </summary>
        public void UpdateEnvironmentVersion(bool backups)
        {
            // The backup of MainPath goes into its Backup subfolder and runs before the version is
            // raised, so it captures the files as they were before this change.
            if (backups)
                EnvironmentFiles.BackupEnvironment(PathConfiguration.MainPath, Path.Combine(PathConfiguration.MainPath, "Backup"), true);
            UpdateEnvironmentVersion(true, true);
            Persist();
        }

        /// <summary>
        /// Saves the configuration to its file (Alnotor.Warehouse.Environment.xml in the documents
        /// folder); withAdditionalFiles asks for the additional files too, which are not written here.
        /// </summary>
        public void Persist(bool withAdditionalFiles)
        {
            // The static reader is shared by every Environment, so the lock keeps concurrent
            // Persist(bool) calls from writing the singleton data at the same time.
            lock (DataReader)
            {
                DataReader.WriteSingletonData("Alnotor.Warehouse.Environment", this);
            }
            if (OnEnvironmentUpdated != null)
                OnEnvironmentUpdated(null, EventArgs.Empty);
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        public string Id { get; set; }

        /// <summary>
        /// Should the login procedure search for the user by short barcode
        /// </summary>
        [DefaultValue(true)]
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool BarcodeLogin
        {
            // Each setter of this pattern calls its On...Changed hook only when the new value
            // differs from the stored one. Assigning the same value therefore notifies nothing.
            get { return barcodeLogin; }
            set
            {
                if (barcodeLogin != value)
                {
                    barcodeLogin = value;
                    OnBarcodeLoginChanged();
                }
            }
        }

        /// <summary>
        /// These hooks do nothing here. A subclass can override them to react to a changed setting.
        /// </summary>
        protected virtual void OnBarcodeLoginChanged()
        {
        }

        /// <summary>
        /// Environment's name (administrative use only)
        /// </summary>
        public string Name
        {
            get { return (name == null) ? "" : name; }
            set
            {
                if (name != value)
                {
                    name = value;
                    OnNameChanged();
                }
            }
        }

        protected virtual void OnNameChanged()
        {
        }

        /// <summary>
        /// Environment's comment (administrative use only)
        /// </summary>
        public string Comment
        {
            get { return (comment == null) ? "" : comment; }
            set
            {
                if (comment != value)
                {
                    comment = value;
                    OnCommentChanged();
                }
            }
        }

        protected virtual void OnCommentChanged()
        {
        }

        /// <summary>
        /// Area banner's text on area selection page
        /// </summary>
        public string WarehouseSelectionText
        {
            // Unlike Name and Comment, this property keeps null as it is and has no change hook.
            get { return warehouseSelectionText; }
            set
            {
                warehouseSelectionText = value;
            }
        }

        /// <summary>
        /// Exit password
        /// </summary>
        public string ExitPassword
        {
            get { return exitPassword; }
            set
            {
                if (exitPassword != value)
                {
                    exitPassword = value;
                    OnExitPasswordChanged();
                }
            }
        }

        protected virtual void OnExitPasswordChanged()
        {
        }

        /// <summary>
        /// Environment last update date
        /// </summary>
        [ReadOnly(true)]
        [ml_Category("BLL-nw-720", "Version control")]
        public DateTime LastUpdate
        {
            get { return lastUpdate; }
            set { lastUpdate = value; }
        }

        /// <summary>
        /// Environment last update version
        /// </summary>
        [ReadOnly(true)]
        [ml_Category("BLL-nw-720", "Version control")]
        public long Version
        {
            get { return version; }
            set { version = value; }
        }

        /// <summary>
        /// User name changed last time
        /// </summary>
        [ml_Category("BLL-nw-720", "Version control")]
        public string OwnerUserName
        {
            get { return ownerUserName; }
            set { ownerUserName = value; }
        }

        /// <summary>
        /// Machine of the user changed last time
        /// </summary>
        [ReadOnly(true)]
        [ml_Category("BLL-nw-720", "Version control")]
        public string OwnerUserMachineName
        {
            get { return ownerUserMachineName; }
            set { ownerUserMachineName = value; }
        }
        /// <summary>
        /// Source for designer the version of the compatibility components
        /// </summary>
        [ReadOnly(true)]
        [ml_Category("BLL-nw-721", "Compatible components")]
        [System.Runtime.InteropServices.ComVisible(false)]
        public System.Version ServerVersion
        {
            get { return serverVersion; }
            set
            {
                // A null value is stored as 0.0.0.0. The same rule holds for DesignerVersion,
                // ClientVersion and AndroidClientVersion.
                if (value == null)
                    value = new System.Version(0, 0, 0, 0);
                serverVersion = value;
            }
        }

        [ReadOnly(true)]
        [ml_Category("BLL-nw-721", "Compatible components")]
        [System.Runtime.InteropServices.ComVisible(false)]
        public System.Version DesignerVersion
        {
            get { return designerVersion; }
            set
            {
                if (value == null)
                    value = new System.Version(0, 0, 0, 0);
                designerVersion = value;
            }
        }

        [TypeConverter(typeof(Alnotor.VersionConverter))]
        [Editor("Alnotor.Warehouse.Design.ClientVersionEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [ml_Category("BLL-nw-721", "Compatible components")]
        [System.Runtime.InteropServices.ComVisible(false)]
        public System.Version ClientVersion
        {
            get { return clientVersion; }
            set
            {
                if (value == null)
                    value = new System.Version(0, 0, 0, 0);
                clientVersion = value;
            }
        }

        [TypeConverter(typeof(Alnotor.VersionConverter))]
        [Editor("Alnotor.Warehouse.Design.ClientVersionEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [ml_Category("BLL-nw-721", "Compatible components")]
        [System.Runtime.InteropServices.ComVisible(false)]
        public System.Version AndroidClientVersion
        {
            get { return androidClientVersion; }
            set
            {
                if (value == null)
                    value = new System.Version(0, 0, 0, 0);
                androidClientVersion = value;
            }
        }

        /// <summary>
        /// Business areas collection
        /// </summary>
        [DefaultValue("code: new Alnotor.Warehouse.WarehouseCollection()")]
        [Browsable(false)]
        public WarehouseCollection Warehouses
        {
            get { return warehouses; }
            internal set { warehouses = value; }
        }

        /// <summary>
        /// Objects to be looked for in certain sequence for the document job containers support
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.DataSearchOrderEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.DataSearchOrderConverter, Alnotor.ZalvaVik.Design")]
        [XmlSerializable(XmlSerializationType.Attribute)]
        public DataSearchModeCollection CellSearchOrder
        {
            // Never null. Assigning null restores the default one-element order.
            get { return cellSearchOrder; }
            set
            {
                if (value == null)
                    cellSearchOrder = new DataSearchModeCollection(new DataSearchMode[1]);
                else
                    cellSearchOrder = value;
            }
        }

        /// <summary>
        /// Supported document types for document jobs
        /// </summary>
        [DefaultValue("code: new Alnotor.Warehouse.DocumentTypeCollection()")]
        [Browsable(false)]
        public DocumentTypeCollection DocumentTypes
        {
            // There is no setter, so the schema constructor cannot assign this property. It clears
            // the existing collection and copies the loaded items into it.
            [System.Diagnostics.DebuggerStepThrough]
            get { return documentTypes; }
        }

        /// <summary>
        /// Barcode splitting description
        /// </summary>
        [DefaultValue("code: new Alnotor.Warehouse.ProductSchema()")]
        [Browsable(false)]
        [XmlSerializable(XmlSerializationType.SingleNode)]
        public ProductSchema ProductSchema
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return productSchema; }
            set { productSchema = value; }
        }
        /// <summary>
        /// Encrypts the exit password
        /// </summary>
        public void Encrypt()
        {
            // Replaces the stored value with the result of MD5.CreatePassword and fires
            // OnExitPasswordChanged when the result differs. A second call processes the already
            // converted value again.
            ExitPassword = (MD5.CreatePassword(ExitPassword));
        }

        /// <summary>
        /// Shall the interface use baloon messages
        /// </summary>
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool UseBaloons
        {
            get { return useBaloons; }
            set { useBaloons = value; }
        }
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool ShowDetailedMessages
        {
            get { return showDetailedMessages; }
            set { showDetailedMessages = value; }
        }

        /// <summary>
        /// Shall the interface show the documents count from server
        /// </summary>
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool ShowServerDocumentsCount
        {
            // Reads and writes the static field, so the value is shared across instances.
            get { return showServerDocumentsCount; }
            set { showServerDocumentsCount = value; }
        }
        /// <summary>
        /// Shall the interface show the message box when terminal operator exits the software
        /// </summary>
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool AskReleaseDocumentsOnLogoff
        {
            get { return askReleaseDocumentsOnLogoff; }
            set { askReleaseDocumentsOnLogoff = value; }
        }

        /// <summary>
        /// Shall the interface automatically release all unsaved documnets on sywthc user to another
        /// </summary>
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool AutoReleaseDocuments
        {
            get { return autoReleaseDocuments; }
            set { autoReleaseDocuments = value; }
        }

        /// <summary>
        /// Not used
        /// </summary>
        [DefaultValue("code: new Alnotor.Warehouse.DocumentTableInfoCollection()")]
        [Browsable(false)]
        public DocumentTableInfoCollection Tables
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return tables; }
        }

        [DefaultValue("code: new Alnotor.Warehouse.OperationCollection()")]
        [Browsable(false)]
        public OperationCollection Operations
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return operations; }
        }
        /// <summary>
        /// Not used
        /// </summary>
        [DefaultValue("code: new Alnotor.Warehouse.OperationCollection()")]
        [Browsable(false)]
        public OperationCollection TestOperations
        {
            get { return testOperations; }
        }

        /// <summary>
        /// Create default models of environment for convenient editing
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public void CheckDefaultHandlers()
        {
            // Makes sure the handler getters below have a collection to search and insert into.
            if (operations == null)
                operations = new OperationCollection();
            // The assignments to handler are only there to read each property. A read creates the
            // missing handler and inserts it at position 0, so on an empty collection these five
            // reads leave Login, Start, Finish, UserLogin, Unlogin in that order.
            Operation handler = OnUserUnloginHandler;					// Добавляем новые обработчики, если их нет
            handler = OnUserLoginHandler;
            handler = OnFinishHandler;
            handler = OnStartHandler;
            handler = OnLoginHandler;

            // Requested positions are Start 0, Finish 1, UserLogin 2, UserUnlogin 3 and Login 4.
            // After the five reads above, the collection holds at least five items, so every Count
            // guard passes.
            int index;											// Упорядочиваем индексы обработчиков для удобства расширения
            Operation h = operations.FindByName(OnStartHandlerName);					// при доработках и добавлениях новых обработчиков
            if (h != null)
            {
                index = operations.IndexOf(h);
                operations.ChangeItemIndex(index, 0);
            }

            h = operations.FindByName(OnFinishHandlerName);
            if (h != null)
            {
                index = operations.IndexOf(h);
                if (operations.Count > 1)
                    operations.ChangeItemIndex(index, 1);
            }

            h = operations.FindByName(OnUserLoginHandlerName);
            if (h != null)
            {
                index = operations.IndexOf(h);
                if (operations.Count > 2)
                    operations.ChangeItemIndex(index, 2);
            }

            h = operations.FindByName(OnUserUnloginHandlerName);
            if (h != null)
            {
                index = operations.IndexOf(h);
                if (operations.Count > 3)
                    operations.ChangeItemIndex(index, 3);
            }
            h = operations.FindByName(OnLoginHandlerName);
            if (h != null)
            {
                index = operations.IndexOf(h);
                if (operations.Count > 4)
                    operations.ChangeItemIndex(index, 4);
            }

        }

        [XmlSerializable(XmlSerializationType.Node)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public Operation OnStartHandler
        {
            get
            {
                // Reading this property changes Operations: a missing handler is created under its
                // fixed name and inserted at index 0. This moves any later positions, including
                // those set by CheckDefaultHandlers.
                Operation handler = operations.FindByName(OnStartHandlerName);
                if (handler == null)
                {
                    handler = new Operation();
                    handler.Name = OnStartHandlerName;
                    operations.Insert(0, handler);
                }
                return handler;
            }
        }

        [XmlSerializable(XmlSerializationType.Node)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public Operation OnLoginHandler
        {
            get
            {
                // Uses the same create-on-read rule as OnStartHandler, with the login handler
                // name. The collection gains an item the first time this is read.
                Operation handler = operations.FindByName(OnLoginHandlerName);
                if (handler == null)
                {
                    handler = new Operation();
                    handler.Name = OnLoginHandlerName;
                    operations.Insert(0, handler);
                }
                return handler;
            }
        }

        [XmlSerializable(XmlSerializationType.Node)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public Operation OnFinishHandler
        {
            get
            {
                // Uses the same create-on-read rule, for the finish handler name.
                Operation handler = operations.FindByName(OnFinishHandlerName);
                if (handler == null)
                {
                    handler = new Operation();
                    handler.Name = OnFinishHandlerName;
                    operations.Insert(0, handler);
                }
                return handler;
            }
        }

        [XmlSerializable(XmlSerializationType.Node)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public Operation OnUserLoginHandler
        {
            get
            {
                // Uses the same create-on-read rule, for the user login handler name.
                Operation handler = operations.FindByName(OnUserLoginHandlerName);
                if (handler == null)
                {
                    handler = new Operation();
                    handler.Name = OnUserLoginHandlerName;
                    operations.Insert(0, handler);
                }
                return handler;
            }
        }

        [XmlSerializable(XmlSerializationType.Node)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public Operation OnUserUnloginHandler
        {
            get
            {
                // Uses the same create-on-read rule, for the user logoff handler name.
                Operation handler = operations.FindByName(OnUserUnloginHandlerName);
                if (handler == null)
                {
                    handler = new Operation();
                    handler.Name = OnUserUnloginHandlerName;
                    operations.Insert(0, handler);
                }
                return handler;
            }
        }

        /// <summary>
        /// Fields of document lines that are common to all kind of documents
        /// </summary>
        [DefaultValue("code: new Alnotor.Warehouse.FieldInfoCollection()")]
        [Browsable(false)]
        public FieldInfoCollection CommonFields
        {
            // The internal setter lets code in this assembly swap the whole collection. The schema
            // constructor replaces a null with an empty collection after loading.
            [System.Diagnostics.DebuggerStepThrough]
            get { return commonFields; }
            internal set { commonFields = value; }
        }

        internal void intSetStorageConnector(StorageConnector sc)
        {
            // Stores the connector only. Users or groups that are already cached are not cleared,
            // so they stay as they were.
            intConnector = sc;
        }

        [Browsable(false)]
        [XmlSerializable(XmlSerializationType.Node)]
        public UserCollection Users
        {
            get
            {

                // The result is cached once it is non-null. Without a connector (the data server) the
                // users are the authorization's, not cached, so a later intSetStorageConnector still
                // lets the users load. A connector set after caching does not reload them.
                if (users != null)
                    return users;
                if (intConnector == null)
                    return Authorization.Users;
                users = intConnector.GetUsers();
                return users;
            }
        }

        [Browsable(false)]
        [XmlSerializable(XmlSerializationType.Node)]
        public UserGroupCollection Groups
        {
            get
            {
                // Without a connector this returns null rather than a fallback, unlike Users.
                // Because null is not cached, a connector set later still lets the groups load.
                if (groups != null)
                    return groups;
                if (intConnector == null)
                    return null;
                groups = intConnector.GetUserGroups();
                return groups;
            }
        }

        /// <summary>
        /// An internal alias for Instance. Reading it can trigger the same lazy connector lookup,
        /// and setting it replaces the shared object.
        /// </summary>
        internal static Environment Current
        {
            get { return Instance; }
            set { Instance = value; }
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        public static Environment LoadFromDirectory(string dir, string backupDir)
        {
            // The serializer is filled through WarehouseModelReference, not the WarehouseModel
            // used by the cached DataReader.
            XmlSerializer serializer = new XmlSerializer();
            WarehouseModelReference.FillSerializer(serializer);
            Environment environment = null;
            string environmentFileName = Path.Combine(dir, "Alnotor.Warehouse.Environment.xml");
            // A missing main file throws, whereas a file that does not deserialize to an
            // Environment makes the method return null.
            if (File.Exists(environmentFileName))
            {
                environment = serializer.DeserializeFile(environmentFileName) as Environment;
                if (environment != null)
                {
                    // Files written with the MultiEnvironment flag hold an empty common-fields
                    // list and no product schema. Either of these being present therefore marks
                    // the older single-file format.
                    if (environment.CommonFields.Count > 0 || environment.productSchema != null) // Backward compatability. These are stored inside the single environment file
                    {
                        // If the old-format file also holds document types, operations or
                        // warehouses, it is taken as complete. Otherwise the additional files are
                        // read with mode 0.
                        if (environment.DocumentTypes.Count > 0 || environment.Operations.Count > 0 || environment.Warehouses.Count > 0) // Does not contain only environment
                        {
                            // Do nothing
                        }
                        else
                        {
                            EnvironmentFiles.UpdateEnvironmentFromAdditionalFiles(environment, dir, 0); // Load additional files
                        }
                        // Update it to the newer format
                        if (!String.IsNullOrEmpty(backupDir) && Directory.Exists(backupDir))
                        {
                            EnvironmentFiles.BackupEnvironment(dir, backupDir, true);
                            PersistToDirectory(environment, dir);
                        }
                    }
                    else // User-defined only
                    {
                        // In the newer format the main file holds only settings, so all
                        // collections come from the additional files, read with mode 1.
                        EnvironmentFiles.UpdateEnvironmentFromAdditionalFiles(environment, dir, 1); // Load all the files
                    }
                }
            }
            else
            {
                throw new Exception(TR.Translate("BLJPPg-479", "The 'Alnotor' file was not found.Warehouse.Environment.xml'"));
            }
            // Makes sure ProductSchema is never null on a returned environment. This matters in
            // the newer format, where the main file never contains a product schema.
            if (environment != null && environment.productSchema == null)
                environment.productSchema = new ProductSchema();
            return environment;
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        public static void PersistOnlyEnvironment(Environment environment, string dir)
        {
            // Writes the same main file as PersistToDirectory but no additional files. Because the
            // MultiEnvironment flag empties the collections in the main file, the additional files
            // on disk must already hold the current collections.
            XmlSerializer serializer = new XmlSerializer();
            WarehouseModelReference.FillSerializer(serializer);
            serializer.ContextParams["MultiEnvironment"] = true;
            serializer.Serialize(environment, Path.Combine(dir, "Alnotor.Warehouse.Environment.xml"));
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        public static void PersistToDirectory(Environment environment, string dir)
        {
            XmlSerializer serializer = new XmlSerializer();
            WarehouseModelReference.FillSerializer(serializer);
            // WriteObjectData reads this flag to write the collections empty and leave out the
            // product schema.
            serializer.ContextParams["MultiEnvironment"] = true;
            serializer.Serialize(environment, Path.Combine(dir, "Alnotor.Warehouse.Environment.xml"));
            // The collections are written after the main file, as separate files through
            // EnvironmentFiles.
            EnvironmentFiles.PersistAllToFiles(environment, dir);
        }

        #region IXmlSelfSerializable Members

        void IXmlSelfSerializable.WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            // Multi mode is on only when the key is present and its value is true. Plain
            // serialization without the flag writes the collections in full into one file.
            bool multi = formater.ContextParams.ContainsKey("MultiEnvironment") && (bool)formater.ContextParams["MultiEnvironment"];
            // The first pass writes every member marked as an attribute. Child nodes are handled
            // in the second pass.
            foreach (XmlSerializationSchemaEntry attribute in schema.Entries)
                if (attribute.TreatAsAttribute)
                    formater.WriteAttribute(schema, attribute.XmlMemberName, attribute.BasedOn.GetValue(this, null), false);
            foreach (XmlSerializationSchemaEntry node in schema.Entries)
            {
                if (!node.TreatAsAttribute)
                {
                    string name = node.XmlMemberName.ToLowerInvariant();
                    if (multi)
                    {
                        // In multi mode each collection is written as a new empty collection, so
                        // the element stays but no items are written, and the product schema is
                        // left out entirely. LoadFromDirectory depends on exactly this to
                        // recognize the newer format.
                        if (name == "documenttypes")
                        {
                            formater.WriteNode(schema, node.XmlMemberName, new DocumentTypeCollection(), false);
                            continue;
                        }
                        if (name == "operations")
                        {
                            formater.WriteNode(schema, node.XmlMemberName, new OperationCollection(), false);
                            continue;
                        }
                        if (name == "testoperations")
                        {
                            formater.WriteNode(schema, node.XmlMemberName, new OperationCollection(), false);
                            continue;
                        }
                        if (name == "tables")
                        {
                            formater.WriteNode(schema, node.XmlMemberName, new DocumentTableInfoCollection(), false);
                            continue;
                        }
                        if (name == "warehouses")
                        {
                            formater.WriteNode(schema, node.XmlMemberName, new WarehouseCollection(), false);
                            continue;
                        }
                        if (name == "commonfields")
                        {
                            formater.WriteNode(schema, node.XmlMemberName, new FieldInfoCollection(), false);
                            continue;
                        }
                        if (name == "productschema")
                            continue;
                    }
                    // Users and groups are never written in either mode. They are supplied at run
                    // time by the connector or by Authorization.
                    if (name == "groups")
                        continue;
                    if (name == "users")
                        continue;
                    // The search order is written as a string attribute from ToString. The schema
                    // constructor parses it back with DataSearchModeCollection.FromString.
                    if (name == "cellsearchorder")
                    {
                        formater.WriteAttribute(schema, "cellSearchOrder", node.BasedOn.GetValue(this, null).ToString(), false);
                        continue;
                    }
                    object nodeValue = node.BasedOn.GetValue(this, null);
                    // The last argument is true when the runtime type differs from the declared
                    // member type, and false for null values.
                    formater.WriteNode(schema, node.XmlMemberName, nodeValue, nodeValue != null && nodeValue.GetType() != node.MemberType);
                }
            }

        }

        /// <summary>
        /// The serializer uses this constructor to build an object from the XML. It does not run
        /// the public constructor's steps, so no default handlers are created here and no Id is
        /// assigned.
        /// </summary>
        protected Environment(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            foreach (XmlSerializationSchemaEntry attribute in schema.Entries)
                if(attribute.TreatAsAttribute)
            {
                string strAttr = formater.ReadAttribute(schema, attribute.XmlMemberName, false);
                if (strAttr != null)
                {
                    // The comparison ignores case, so cellSearchOrder is parsed by FromString
                    // whatever case the stored attribute name has. Every other attribute is
                    // converted to its member type by Convertion.Convert.
                    if (String.Equals(attribute.XmlMemberName, "cellSearchOrder", StringComparison.OrdinalIgnoreCase))
                    {
                        cellSearchOrder = DataSearchModeCollection.FromString(strAttr);
                    }
                    else
                    {
                        attribute.BasedOn.SetValue(this, Convertion.Convert(strAttr, attribute.MemberType), null);
                    }
                }
            }
            foreach (XmlSerializationSchemaEntry node in schema.Entries)
            {
                if (!node.TreatAsAttribute)
                {
                    // Writable properties receive the value read from the node directly, even when
                    // it is null.
                    object value = formater.ReadNode(this, schema, node.XmlMemberName, false);
                    if (node.BasedOn.CanWrite)
                        node.BasedOn.SetValue(this, value, null);
                    else
                    {
                        // A read-only property can only be filled in place. When the node yields a
                        // list, the existing collection is cleared and the loaded items are copied
                        // into it. A value that is not a list is dropped.
                        if (value is IList)
                        {
                            // The property is found by its XML member name, ignoring case, and
                            // must hold an IList to receive the items.
                            PropertyInfo propertyInfo = GetType().GetProperty(node.XmlMemberName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                            if (propertyInfo != null)
                            {
                                IList list = propertyInfo.GetValue(this, null) as IList;
                                if (list != null)
                                {
                                    if (list.Count>0)
                                        list.Clear();
                                    foreach (var item in (IEnumerable)value)
                                    {
                                        list.Add(item);
                                    }
                                }
                            }
                            else
                            {
                                // When no property matches, the XML member name with its first
                                // letter lowered is tried as a private field name; for example,
                                // "DocumentTypes" becomes "documentTypes". The whole list object
                                // is then stored in that field.
                                string fieldName = String.Concat(Char.ToLower(node.XmlMemberName[0]), node.XmlMemberName.Substring(1));
                                System.Reflection.FieldInfo fieldInfo = GetType().GetField(fieldName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.NonPublic);
                                if (fieldInfo != null)
                                {
                                    fieldInfo.SetValue(this, value);
                                }
                            }
                        }
                    }
                }
            }
            // Any collection that came out of loading as null is replaced with an empty one, so
            // later code can count and iterate these five without null checks.
            if (commonFields == null)
                commonFields = new FieldInfoCollection();
            if (documentTypes == null)
                documentTypes = new DocumentTypeCollection();
            if (operations == null)
                operations = new OperationCollection();
            if (tables == null)
                tables = new DocumentTableInfoCollection();
            if (warehouses == null)
                warehouses = new WarehouseCollection();
        }

        #endregion

    }

}
