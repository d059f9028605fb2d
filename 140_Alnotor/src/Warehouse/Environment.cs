using System;
using System.Text;
using System.ComponentModel;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;
using Alnotor.DataCollection.Xml;

using Alnotor.Barcoding;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.SQLite;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Configuration of System. 
	/// </summary>
	/// <remarks>
	/// Contains setting of System</remarks>
	[Guid("0708c3fe-6957-489a-874d-21ac68865d36")]
	[EntityType(EntityTypeCode.Environment)]
	[EntityBind("Alnotor.Warehouse.Environment")]
	[Summary("Конфигурация системы. Предназначена хранения данных о текущих настройках системы", "")]
	public class Environment
	{
        [NonSerialized]
        static XmlSerializationReader dataReader;
        static bool loaded;
        static DateTime lastUpdate;

		/// <summary>
		/// Registers this assembly once so the serialization context can resolve the types here. A
		/// failure is logged and rethrown, which leaves the type unusable.
		/// </summary>
		static Environment()
		{
			try
			{
				if (!SerializationContext.RegisteredAssemblies.Contains(typeof(Environment).Assembly))
				{
					SerializationContext.RegisteredAssemblies.Add(typeof(Environment).Assembly);
				}
			}
			catch (Exception ex)
			{
				Log.Write("Environment.cctor", ex);
				throw;
			}
		}

        static XmlSerializationReader DataReader
        {
            get
            {
                // Builds the reader again whenever DocumentsPath has changed since the last one
                // was made, so a path switch takes effect on the next access.
                if (dataReader == null || dataReader.DocumentsRoot != PathConfiguration.DocumentsPath)
                {
                    dataReader = SerializationContext.GetReader("Alnotor.Warehouse.Environment") as XmlSerializationReader;
                    // Registers the serializers on each newly built reader before it is used.
                    DataExchanging.FillSerializer(dataReader.SerializationService);
                }
                return dataReader;
            }
        }

		/// <summary>
		/// Is configuration loaded from file.
		/// </summary>
		public static bool Loaded
		{
			get { return loaded; }
		}

		/// <summary>
		/// Load configuration from file.
		/// </summary>
		public static void Update()
		{
			// Cleared first, so Loaded stays false if any step below throws.
			loaded = false;
			// The lock is taken on the reader as it is at this moment. A later path change makes
			// DataReader return a new object, so two callers may then hold different locks.
			lock (DataReader)
			{
				try
				{
					//проверяем наличие основного файла
					if (!File.Exists(Path.Combine(DataReader.DocumentsRoot, "Alnotor.Warehouse.Environment.xml")))
					{
						// The main file is required. Without it the update stops before any
						// settings are touched.
						throw new FileNotFoundException("", "Alnotor.Warehouse.Environment.xml");
					}
					//читаем его
					DataReader.ReadSingletonData("Alnotor.Warehouse.Environment", typeof(Environment));
					//эти объекты не могут быть null - присваиваем по умолчанию
					if (commonFields == null)
					{
						commonFields = new FieldInfoCollection();
					}
					if (productSchema == null)
					{
						productSchema = new ProductSchema();
					}

					//читаем дополнительные файлы
					EnvironmentFiles.UpdateEnvironmentFromAdditionalFiles(
						PathConfiguration.DocumentsPath,
						1);

					Authorization.Update();

					loaded = true;
				}
				finally
				{
					// AfterUpdate runs only after a full successful load. An exception still
					// propagates out of Update.
					if (loaded && OnEnvironmentUpdated != null)
					{
						OnEnvironmentUpdated(null, EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// Last time when configuration update.
		/// </summary>
		public static DateTime LastUpdate
		{
			get { return lastUpdate; }
			set { lastUpdate = value; }
		}


		//
		// MAIN DATA
		// 

		/// <summary>
		/// Description of warehouse terminal device (all in one puted and barcode reader, for example).
		/// </summary>
		/// <remarks>Used by all client application. Strings are
		/// perdefined at configuration and cannot be changed by user.</remarks>
		[XmlSerializable(XmlSerializationType.Manual)]
		public static ProductSchema ProductSchema
		{
			get { return productSchema; }
			set { productSchema = value; }
		}
		static ProductSchema productSchema = new ProductSchema();

		/// <summary>
		/// Collection of users.
		/// </summary>
		[LocalizedName("Users", "ru-RU")]
		[LocalizedName("Users", "")]
		[Summary("Пользователи системы", "")]
		[DefaultValue("code: new Alnotor.Warehouse.UserCollection()")]
		[XmlSerializable(XmlSerializationType.Entity)]
		public static UserCollection Users
		{
			get { return Authorization.Users; }
		}

		/// <summary>
		/// Name of system configuration.
		/// </summary>
		[LocalizedName("Name", "ru-RU")]
		[LocalizedName("Name", "")]
		[Summary("Наименование конфигурации.", "")]
		public static string Name
		{
			// Returns "" instead of null. The same holds for OwnerUserName, OwnerUserMachineName
			// and Comment.
			get { return name ?? ""; }
			set
			{
				if (name != value)
				{
					name = value;
				}
			}
		}
	    private static string name = "";

	    private static string ownerUserName;

	    private static string ownerUserMachineName;

	    public static String Id { get; set; }

	    public static string OwnerUserName
		{
			get { return ownerUserName ?? ""; }
			set { ownerUserName = value; }
		}
		
		public static string OwnerUserMachineName
		{
			get { return ownerUserMachineName ?? ""; }
			set { ownerUserMachineName = value; }
		}
		
		public static long Version
		{
			get { return version; }
			set { version = value; }
		}
		static long version;

		/// <summary>
		/// Raised after the configuration has been loaded or saved.
		/// </summary>
		public static event EventHandler OnEnvironmentUpdated;

		public static System.Version ServerVersion { get; set; }

		public static System.Version DesignerVersion { get; set; }

		/// <summary>
		/// Marks a change of the configuration: a new version number when newVersion, the time of the
		/// change when updateTime.
		/// </summary>
		public static void UpdateEnvironmentVersion(bool newVersion, bool updateTime)
		{
			if (newVersion)
				version++;
			if (updateTime)
				lastUpdate = DateTime.Now;
		}

		/// <summary>
		/// Saves the configuration to its file (Alnotor.Warehouse.Environment.xml in the documents
		/// folder); withAdditionalFiles asks for the additional files too, which are not written here.
		/// </summary>
		public static void Persist(bool withAdditionalFiles)
		{
			lock (DataReader)
			{
				DataReader.WriteSingletonData("Alnotor.Warehouse.Environment", typeof(Environment));
			}
			if (OnEnvironmentUpdated != null)
				OnEnvironmentUpdated(null, EventArgs.Empty);
		}

		/// <summary>
		/// Coment for system configuration.
		/// </summary>
		[LocalizedName("Comment", "ru-RU")]
		[LocalizedName("Comment", "")]
		[Summary("Комментарий конфигурации.", "")]
		public static string Comment
		{
			get { return comment ?? ""; }
			set
			{
				if (comment != value)
				{
					comment = value;
				}
			}
		}
		static string comment;

		/// <summary>
		/// Is client application authorize by barcode.
		/// If true - user of client application will be authorize by scanning barcode of
		/// user. If false - user of client application will be authorize by entering name and password.
		/// </summary>
		[LocalizedName("BarcodeLogin", "ru-RU")]
		[LocalizedName("BarcodeLogin", "")]
		[Summary("Признак авторизации пользователя клиентского приложения. Если true -  вход осуществляется по штрихкоду пользователя, если false - вход по имени и паролю.", "")]
		public static bool BarcodeLogin
		{
			set
			{
				if (barcodeLogin != value)
				{
					barcodeLogin = value;
				}
			}
			get { return barcodeLogin; }
		}
		static bool barcodeLogin;

		public static bool UseBaloons
		{
			get { return useBaloons; }
			set { useBaloons = value; }
		}
		static bool useBaloons = false;

		public static bool ShowDetailedMessages
		{
			get { return showDetailedMessages; }
			set { showDetailedMessages = value; }
		}
		static bool showDetailedMessages = false;

		public static bool ShowServerDocumentsCount
		{
			get { return showServerDocumentsCount; }
			set { showServerDocumentsCount = value; }
		}
		static bool showServerDocumentsCount = false;

		/// <summary>
		/// Required version of client application to work with that configuration.
		/// If Version.Major or Version.Minor in client application and that property
		/// is not equal, configuration load will be raise exception.
		/// </summary>
		public static Version ClientVersion
		{
			get { return clientVersion; }
			set 
			{
				// Null is stored as 0.0, so the getter never returns null.
				if (value == null)
					value = new Version(0, 0);
				clientVersion = value; 
			}
		}
		static Version clientVersion = new Version(0, 0);

		/// <summary>
		/// Collection of user groups. For read user groups from file - see <see cref="Authorization.ReadGroups"/>
		/// </summary>
		[LocalizedName("Groups", "ru-RU")]
		[LocalizedName("Groups", "")]
		[Summary("Группы пользователей. Подробнее смотрите <see cref=\"Alnotor.Warehouse.UserGroup\">UserGroup</see>.", "")]
		[DefaultValue("code: new Alnotor.Warehouse.UserGroupCollection()")]
		[XmlSerializable(XmlSerializationType.Entity)]
		public static UserGroupCollection Groups
		{
			get { return Authorization.Groups; }
		}


		public static string WarehouseSelectionText
		{
			get { return warehouseSelectionText; }
			set { warehouseSelectionText = value; }
		}
		static string warehouseSelectionText = "";


		/// <summary>
		/// Admin password for client side exit
		/// </summary>
		[LocalizedName("ExitPassword", "ru-RU")]
		[LocalizedName("ServerSideInventory", "")]
		[Summary("Пароль администратора для выхода из клиентского приложения. Пароль хранится в зашифрованном виде.", "")]
		public static string ExitPassword
		{
			get { return exitPassword; }
			set
			{
				if (exitPassword != value)
				{
					exitPassword = value;
				}
			}
		}
		static string exitPassword = null;

		[LocalizedName("Warehouses", "")]
		[DefaultValue("code: new Alnotor.Warehouse.WarehouseCollection()")]
		public static WarehouseCollection Warehouses
		{
			get { return warehouses; }
		}
		static WarehouseCollection warehouses = new WarehouseCollection();

		/// <summary>
		/// The files the client shares with the desktop model (User) read the environment through Instance; here the
		/// environment is static, and Instance hands on to it.
		/// </summary>
		public static class Instance
		{
			public static WarehouseCollection Warehouses
			{
				get { return Environment.Warehouses; }
			}

			public static DocumentTableInfoCollection Tables
			{
				get { return Environment.Tables; }
			}
		}

		//а теперь хитрый сеттер для врехней стороны	
		internal static void InternalSetWarehouseCollection(WarehouseCollection whCollection)
		{
			warehouses = whCollection;
		}

		public static DataSearchModeCollection CellSearchOrder
		{
			get { return cellSearchOrder; }
			set
			{
				if (value == null)
				{
					// Null is replaced by a collection holding one default DataSearchMode element.
					cellSearchOrder = new DataSearchModeCollection(new DataSearchMode[1]);
				}
				else
				{
					cellSearchOrder = value;
				}
			}
		}

		static DataSearchModeCollection cellSearchOrder = new DataSearchModeCollection(new DataSearchMode[1]);
		public static string GetEnvironmentCellsVersion()
		{
			string cellSqliteFile = Path.Combine(
				PathConfiguration.DocumentsPath,
				"Alnotor.Warehouse.Cells.sqlite");
			// Returns "" when the cells database is absent. The template and logo version getters
			// below return null instead.
			if (!File.Exists(cellSqliteFile))
			{
				return "";
			}
			// The file is opened read-write only to read its version. The handle is released by
			// the using block.
			using (var sqLite = SQLiteFile.GetCellsFileByFileName(cellSqliteFile, SQLiteFile.OpenType.ReadWrite))
				return sqLite.Cells.Version.ToString();
		}
		
		public static string GetFormTemplatesVersion()
		{
			string templateVersion = Path.Combine(PathConfiguration.FormTemplatesPath, "version.txt");
			if (!File.Exists(templateVersion))
			{
				return null;
			}
			using (StreamReader reader = new StreamReader(templateVersion, Encoding.UTF8))
			{
				// Returns the whole file, including any trailing newline.
				return reader.ReadToEnd();
			}
		}

		public static string GetLogoVersion()
		{
			string logoFile = Path.Combine(PathConfiguration.DocumentsPath, "logo.version.txt");
			if (!File.Exists(logoFile))
			{
				return null;
			}
			using (StreamReader reader = new StreamReader(logoFile, Encoding.UTF8))
			{
				return reader.ReadToEnd();
			}
		}

		/// <summary>
		/// Collection of document types. For read document type from file - see <see cref="DocumentStandards.ReadDocumentTypes"/>
		/// </summary>
		[LocalizedName("DocumentTypes")]
		[DefaultValue("code: new Alnotor.Warehouse.DocumentTypeCollection()")]
		public static DocumentTypeCollection DocumentTypes
		{
			get { return documentTypes; }
		}
		static DocumentTypeCollection documentTypes = new DocumentTypeCollection();

		/// <summary>
		/// Collection of operations. For read operations from file - see <see cref="ScriptReader"/>
		/// </summary>
		public static OperationCollection Operations
		{
			get
			{
				return operations;
			}
		}
		static OperationCollection operations = new OperationCollection();

        /// <summary>
        /// Test-mode modified client operations
        /// </summary>
        public static OperationCollection TestOperations
        {
            get { return testOperations; }
        }
        static OperationCollection testOperations = new OperationCollection();


	    /// <summary>
	    /// Ask to processing (release) unprocessed documents when user logoff.
	    /// </summary>
	    public static bool AskReleaseDocumentsOnLogoff
	    {
	        get { return askReleaseDocumentsOnLogoff; }
	        set { askReleaseDocumentsOnLogoff = value; }
	    }
	    private static bool askReleaseDocumentsOnLogoff = true;

        /// <summary>
        /// Automatically processing (release) unprocessed documents when user logoff.
        /// </summary>
        public static bool AutoReleaseDocuments
        {
            get { return autoReleaseDocuments; }
            set { autoReleaseDocuments = value; }
        }
        private static bool autoReleaseDocuments = false;

		/// <summary>
		/// Дополнительные таблицы документов.
		/// </summary>
		public static DocumentTableInfoCollection Tables
		{
			get
			{
				return tables;
			}
		}
		static DocumentTableInfoCollection tables = new DocumentTableInfoCollection();

		/// <summary>
        /// Main entry to start script.
		/// </summary>
		public static Operation OnStartHandler
		{
			get
			{
			    // Finds the operation by the fixed name in onStart. It is null when no operation
			    // has that name. The same applies to the login and exit handlers.
			    return Operations.FindByName(onStart);
			}
		}

		/// <summary>
        /// Script executed when the user first logs in.
		/// </summary>
		public static Operation OnLoginHandler
		{
			get
			{
			    return Operations.FindByName(onAuthorize);
			}
		}

		/// <summary>
        /// Script execute befor Exit.
		/// </summary>
		public static Operation OnExitHandler
		{
			get
			{
			    return Operations.FindByName(onExit);
			}
		}

		/// <summary>
		/// These names are looked up in Operations, so they must match the operation names in the
		/// configuration exactly.
		/// </summary>
		private const string onStart = "При старте работы";
		private const string onAuthorize = "При авторизации в системе";
		private const string onExit = "Перед завершением работы";

		/// <summary>
		/// Additional fields information, where key - field name.
		/// We can change schema of database.
		/// </summary>
		public static FieldInfoCollection CommonFields
		{
			get
			{
				return commonFields;
			}
		}
		static FieldInfoCollection commonFields = new FieldInfoCollection();

		/// <summary>
		///  Hack for serialize schema from script.
		/// </summary>
		/// <param name="internalCollection"></param>
		internal static void InternalSetCommonFields(FieldInfoCollection internalCollection)
		{
			commonFields = internalCollection;
		}
	}
}
