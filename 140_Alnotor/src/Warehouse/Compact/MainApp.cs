using System;
using System.Collections.Generic;
using System.IO;
using Alnotor.Infrastructure;
using Alnotor.Security;
using Special.Configuration;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// The handheld client's controller: the start's steps (ParseArgs, StartupInitialize, the update
	/// check, Initialize), what the client is working with (application instance, user and his group,
	/// warehouse, configuration, data storage connection, debugger, main form) and the modes that
	/// the model and the exchange read (online, folder exchange, document exchange, inventory side).
	/// Written from its callers, with the members they use.
	/// </summary>
	public class MainApp
	{
		/// <summary> The configuration file beside the program. </summary>
		public const string ConfigurationFileName = "Alnotor.Compact.Core.config";

		private static readonly MainApp _one = new MainApp();
		private static readonly Dictionary<string, string> _args = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		private static User _currentUser;
		private static Warehouse _currentWarehouse;
		private static bool _online;

		private MainApp()
		{
		}

		/// <summary> The one instance: what the exchange reads per connection (search on the server, the client's authentication). </summary>
		public static MainApp GetOne()
		{
			return _one;
		}

		/// <summary> The server can search products (set from the connection). </summary>
		public bool ServerSearchAvailable { get; set; }

		/// <summary> Signs the web requests to the data server; null when the server needs no authentication. </summary>
		public IClientAuthenticate ClientAuth { get; set; }

		#region Start

		/// <summary> "/name" and "/name:value" arguments of the start; "/debug" starts under the debugger ("/debug:id" with
		/// the document of that id, "/connectionTest" only to see that the debugger answers). </summary>
		public static void ParseArgs(string[] args)
		{
			_args.Clear();
			if (args == null)
				return;
			foreach (string arg in args)
			{
				if (string.IsNullOrEmpty(arg))
					continue;
				string a = arg.TrimStart('/', '-');
				int colon = a.IndexOf(':');
				if (colon < 0)
					_args[a] = "";
				else
					_args[a.Substring(0, colon)] = a.Substring(colon + 1);
			}
			IsDebug = _args.ContainsKey("debug");
		}

		/// <summary>
		/// Reads the configuration beside the program (none yet: an empty one, written on its first
		/// change) and makes the debugger when debugging; false (with FormStack.Session["ErrorMessage"])
		/// when the file cannot be read.
		/// </summary>
		public static bool StartupInitialize()
		{
			try
			{
				LoadConfig();
			}
			catch (Exception ex)
			{
				Alnotor.CompactForms.FormStack.Session["ErrorMessage"] = ex.Message;
				return false;
			}
			// The data lives beside the program: its Configuration folder, else its Documents folder, read by the
			// serialization reader the environment and the authorization take.
			PathConfiguration.MainPath = LaunchDirectory;
			// The client's log (the exchange sends it to the data server) is its log file of the platform's log folder.
			Log.Initialize(PathConfiguration.LogPath);
			PathConfiguration.DocumentsPath = PathConfiguration.ConfigurationPath = PathConfiguration.MainConfigurationPath;
			Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader = new Alnotor.DataCollection.Xml.XmlSerializationReader(PathConfiguration.DocumentsPath);
			// The configuration's extensions (its extensions folder) add their document types and operations to each
			// environment loaded (EnvironmentExtManager.AfterUpdate, after a whole load).
			EnvironmentExtManager.LoadExtentions();
			Environment.OnEnvironmentUpdated -= ExtendEnvironment;
			Environment.OnEnvironmentUpdated += ExtendEnvironment;
			// Short type names the model writes (a saved document's "Document", ...) are looked up in the model's namespace
			// first, as the desktop model and the data server register it, then the engine's (the actions and conditions); else
			// any loaded assembly's type of that name wins (IfAction would be System.Xml's XSLT one).
			Alnotor.DataCollection.DataAccess.SerializationContext.TryOutNamespaces.Add("Alnotor.Warehouse");
			Alnotor.DataCollection.DataAccess.SerializationContext.TryOutNamespaces.Add("Alnotor.Warehouse.Compact");
			FolderBasedExchange = Setting("folderBasedExchange", true);
			DeviceSideInventory = Setting("deviceSideInventory", true);
			ServerSideInventory = Setting("serverSideInventory", false);
			AllowSwitchDocuments = Setting("allowSwitchDocuments", false);
			CheckDocumentsAfterSaving = Setting("checkDocumentsAfterSaving", false);
			// The CE client works with the one data folder beside it (no application is chosen): a plain instance, not a
			// demo one, so the documents' licence checks apply.
			if (CurrentApp == null)
				CurrentApp = new AppInstanceInfo();
			// Against the data server, its data service (the SOAP proxy) at the configuration's "dataServerUrl".
			DataStorageService = null;
			if (!FolderBasedExchange)
			{
				CurrentApp.DataServerUrl = Configuration.AppSettings["dataServerUrl"];
				DataStorageService = new DataStorage();
				DataStorageService.CreateWebService(CurrentApp, false);
			}
			// Against the data server its tables are searched there too (HybridTable, DataSearchModeCollection).
			_one.ServerSearchAvailable = DataStorageService != null;
			if (IsDebug)
			{
				string debugDocumentId;
				_args.TryGetValue("debug", out debugDocumentId);
				Debugger = new Debugger { ConnectionTest = _args.ContainsKey("connectionTest"), DebugDocumentId = debugDocumentId };
			}
			return true;
		}

		/// <summary> Reads the configuration beside the program (again after an update has written it). </summary>
		public static void LoadConfig()
		{
			Configuration = new ConfigurationFile(Path.Combine(LaunchDirectory, ConfigurationFileName));
		}

		private static void ExtendEnvironment(object sender, EventArgs e)
		{
			EnvironmentExtManager.AfterUpdate();
		}

		/// <summary> The configuration's "true"/"false" setting; a missing or other value gives the default. </summary>
		private static bool Setting(string key, bool defaultValue)
		{
			bool value;
			return bool.TryParse(Configuration.AppSettings[key], out value) ? value : defaultValue;
		}

		/// <summary>
		/// Loads the configuration's environment (document types, users, warehouses) and its
		/// localization; false with FormStack.Session["ErrorMessage"] when it cannot be loaded.
		/// In folder mode the environment is read from the configuration's files, as the exchange reads it.
		/// </summary>
		public static bool Initialize()
		{
			try
			{
				FreshEnvironment = FolderBasedExchange
					? !File.Exists(Path.Combine(PathConfiguration.DocumentsPath, "Alnotor.Warehouse.Environment.xml"))
					: !DataExchanging.LoadEnvironment(true, false);
				if (FreshEnvironment)
				{
					Alnotor.CompactForms.FormStack.Session["ErrorMessage"] = LR.Get("The configuration is not loaded");
					return false;
				}
				if (FolderBasedExchange)
					Environment.Update();
				UpdateLocalization("", false);
				return true;
			}
			catch (Exception ex)
			{
				Alnotor.CompactForms.FormStack.Session["ErrorMessage"] = ex.Message;
				return false;
			}
		}

		/// <summary> True when the program's folder holds no environment yet (a first start): the debugger loads one. </summary>
		public static bool FreshEnvironment { get; private set; }

		/// <summary>
		/// Asks whether a newer client is published: the update list of the configuration's "updateServiceUrl" (048's
		/// UpdateManager, with the date of the client's last update, "lastUpdate"), else the data server; any failure
		/// leaves NeedUpdate false and the start goes on.
		/// </summary>
		public static void CheckUpdate()
		{
			NeedUpdate = false;
			string updateServiceUrl = Configuration.AppSettings["updateServiceUrl"];
			if (!string.IsNullOrEmpty(updateServiceUrl))
			{
				_updateManager = new Alnotor.UpdateClient.UpdateManager();
				_updateManager.Initialize(new Alnotor.UpdateClient.UpdateService.UpdateService { Url = updateServiceUrl });
				DateTime lastUpdate;
				DateTime.TryParseExact(Configuration.AppSettings["lastUpdate"], new string[] { "dd.MM.yyyy", "dd.MM.yyyy HH:mm" },
					System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out lastUpdate);
				_updateEntry = new Alnotor.UpdateClient.UpdateEntry { AppName = typeof(MainApp).Assembly.GetName().Name, LastUpdateDate = lastUpdate,
					AppFolder = LaunchDirectory };
				NeedUpdate = _updateManager.NeedUpdate(_updateEntry);
				return;
			}
			if (FolderBasedExchange || DataStorageService == null)
				return;
			try
			{
				NeedUpdate = DataStorageService.IsMainUpdate(ProgramVersion);
			}
			catch (Exception ex)
			{
				Log.Write(ex);
			}
		}

		private static Alnotor.UpdateClient.UpdateManager _updateManager;
		private static Alnotor.UpdateClient.UpdateEntry _updateEntry;

		/// <summary> A newer client is published (CheckUpdate); the splash then closes and BeginUpdate runs. </summary>
		public static bool NeedUpdate { get; set; }

		/// <summary>
		/// The update list's package is loaded and unpacked over the program (UpdateManager); else the
		/// updater in the update folder the data server gives is started, and the client ends.
		/// </summary>
		public static void BeginUpdate()
		{
			if (_updateManager != null)
			{
				_updateManager.DownloadComplete += delegate { _updateManager.ApplyUpdate(); };
				_updateManager.LoadUpdate(_updateEntry);
				return;
			}
			string updater = Path.Combine(DataStorageService.GetUpdateAppBasePath(), "Alnotor.Update.exe");
			System.Diagnostics.Process.Start(updater, DataStorageService.UpdateServiceUrl);
			System.Windows.Forms.Application.Exit();
		}

		#endregion

		#region Current state

		public static bool IsDebug { get; private set; }

		public static Debugger Debugger { get; private set; }

		/// <summary> Opens the debugger's connection to the panel; false when not debugging or the panel is not reached. </summary>
		public static bool OpenClient()
		{
			return Debugger != null && Debugger.IsClientOpened();
		}

		public static ConfigurationFile Configuration { get; private set; }

		public static IDataStorageService DataStorageService { get; set; }

		public static AppInstanceInfo CurrentApp { get; set; }

		public static MainForm MainForm { get; set; }

		public static string LaunchDirectory
		{
			get { return Path.GetDirectoryName(typeof(MainApp).Assembly.Location); }
		}

		public static string ProgramVersion
		{
			get { return typeof(MainApp).Assembly.GetName().Version.ToString(); }
		}

		public static event EventHandler CurrentUserChanged;

		/// <summary> The signed-in user; setting him raises CurrentUserChanged. </summary>
		public static User CurrentUser
		{
			get { return _currentUser; }
			set
			{
				_currentUser = value;
				if (CurrentUserChanged != null)
					CurrentUserChanged(null, EventArgs.Empty);
			}
		}

		/// <summary> The current user's group (which document types and modes he has); null before sign-in. </summary>
		public static UserGroup CurrentGroup
		{
			get { return _currentUser == null ? null : _currentUser.Group; }
		}

		/// <summary> After the environment is loaded again, the signed-in user is taken from it by id. </summary>
		public static void UpdateCurrentUser()
		{
			if (_currentUser == null)
				return;
			User user = Environment.Users.FindById(_currentUser.Id);
			if (user != null)
				CurrentUser = user;
		}

		/// <summary> The exit form's check: the password typed (or scanned) against the configuration's administrator password (ExitPassword, kept as its hash). </summary>
		public static bool CheckAdminPassword(string password)
		{
			return MD5.IsRightHash(password, Environment.ExitPassword);
		}

		/// <summary> The warehouse chosen; the user's first one while none is chosen. </summary>
		public static Warehouse CurrentWarehouse
		{
			get
			{
				if (_currentWarehouse == null && _currentUser != null && _currentUser.Warehouses.Count > 0)
					return _currentUser.Warehouses[0];
				return _currentWarehouse;
			}
			set { _currentWarehouse = value; }
		}

		/// <summary> The warehouse chosen, null while none is (the first selection may not be cancelled). </summary>
		public static Warehouse CurrentWarehouseWithNull
		{
			get { return _currentWarehouse; }
		}

		/// <summary> Whether the data server answers; a change raises OnlineChanged. </summary>
		public static bool Online
		{
			get { return _online; }
			set
			{
				if (_online == value)
					return;
				_online = value;
				if (OnlineChanged != null)
					OnlineChanged(null, EventArgs.Empty);
			}
		}

		public static event EventHandler OnlineChanged;

		/// <summary> Documents go through the exchange folder rather than the data server. </summary>
		public static bool FolderBasedExchange { get; set; }

		/// <summary> A document exchange is running: the product calls wait for it. </summary>
		public static bool InDocumentExchange { get; set; }

		public static bool DeviceSideInventory { get; set; }

		public static bool ServerSideInventory { get; set; }

		/// <summary> Several documents are opened at once, one tab each. </summary>
		public static bool AllowSwitchDocuments { get; set; }

		/// <summary> A saved document is read back to check it. </summary>
		public static bool CheckDocumentsAfterSaving { get; set; }

		/// <summary> The cash register's parameters are to be written to it again. </summary>
		public static bool UpdateCRParams { get; set; }

		/// <summary> The EPC bank size the NXP G2IM+ chips are written with, -1 when not set (the RFID readers read it). </summary>
		public static int G2IMPlus_WritingVariableEPCBankSize { get; set; } = -1;

		/// <summary> The stored (encrypted) automatic sign-in, the configuration's "autologin". </summary>
		public static string intRPhCr
		{
			get { return Configuration == null ? "" : Configuration.AppSettings["autologin"]; }
			set
			{
				Configuration.AppSettings["autologin"] = value;
				Configuration.SaveDocument();
			}
		}

		#endregion

		#region Environment

		/// <summary> Shows the strings in the language given (empty: the configuration's "language"); force sets it even when unchanged. </summary>
		public static void UpdateLocalization(string language, bool force)
		{
			if (string.IsNullOrEmpty(language) && Configuration != null)
				language = Configuration.AppSettings["language"];
			if (string.IsNullOrEmpty(language))
				return;
			System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(language);
			if (force || !culture.Equals(System.Threading.Thread.CurrentThread.CurrentUICulture))
				System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
		}

		/// <summary> Drops the local data storage; it is made again on its next use. </summary>
		public static void ResetDataStorage()
		{
			if (DataStorageService != null)
				DataStorageService.ResetDataService();
		}

		/// <summary> Works with another application instance from now on: its data and environment are loaded. </summary>
		public static void ForceSwitchDataBase(string appInstanceId)
		{
			CurrentApp = AppInstanceInfo.Load(Path.Combine(Path.Combine(PathConfiguration.MainPath, appInstanceId), AppInstanceInfo.appInfoName));
			ResetDataStorage();
			Initialize();
		}

		#endregion

		#region Licence

		/// <summary> A virtual document type needs a licence like any other. </summary>
		public static bool IsVirtualDocNeedLicense(string documentTypeName)
		{
			return true;
		}

		/// <summary>
		/// "" when the document type is licensed on this device, else the message that it runs as a
		/// demo. This client holds no licence: every type is a demo.
		/// </summary>
		public static string CheckLicense(string documentTypeName, bool isVirtual)
		{
			return LR.Get("The device is in DEMO mode!");
		}


		/// <summary>
		/// Checks a document against the licence's limit of lines before a line is added. This client holds no
		/// licence (CheckLicense), so there is no licensed limit; the demo's limit is the document lines' own check.
		/// </summary>
		public static void VerifyMaxDocumentLineCount(Document document)
		{
		}

		/// <summary> A line refused by the licence: the operator hears and sees why (the exception's message). </summary>
		public static void ProcessDocumentLicenseException(Exception ex)
		{
			Log.Write("MainApp.ProcessDocumentLicenseException", ex);
			AudioPlayer.PlayError();
			Baloon.ShowError(ex.Message);
		}

		#endregion

		/// <summary>Whether the CipherLab drivers (090, 110) log each reader message; no setting of the client turns it on.</summary>
		public static bool IsLogLevelFull { get; private set; }

		/// <summary>Whether the device drivers must leave the display's backlight alone (the Symbol drivers, 081, 134 and
		/// 140's SymbolDevice); no setting of the client sets it.</summary>
		public static bool ForbidBacklightControl { get; private set; }

		/// <summary>How the terminal reaches the server ("Bluetooth" for the Symbol MT2000's cradle link, 146): the
		/// configuration's connectionType, which the configuration designer (073) writes.</summary>
		public static string ConnectionType
		{
			get { return Configuration.AppSettings["connectionType"] ?? ""; }
		}

		/// <summary>Releases the devices before the program ends (MultiUserProcess, the Symbol MT2000 driver).</summary>
		public static void ClearAppResources()
		{
			CommonDevice.DisposeAll();
		}

		/// <summary>The Android activity is paused or resumed (the Android drivers release and take their scanner there):
		/// the Android launcher raises them (RaiseOnPause, RaiseOnResume); the WinForms client raises neither.</summary>
		public static event EventHandler OnPause;

		public static event EventHandler OnResume;

		public static void RaiseOnPause() => OnPause?.Invoke(null, EventArgs.Empty);

		public static void RaiseOnResume() => OnResume?.Invoke(null, EventArgs.Empty);

		/// <summary>The application's Android context (the Android drivers read their preferences through it, 014's Honeywell
		/// EDA50 scanner); the WinForms client reads none.</summary>
		public static Android.Content.Context Context => Android.App.Application.Context;

		/// <summary>The device's IP addresses (the statistics senders name the device by them).</summary>
		public static IEnumerable<string> GetLocalIPAddressList()
		{
			return System.Linq.Enumerable.Cast<string>(CommonDevice.Current.NetworkInfo.IPs);
		}
	}
}
