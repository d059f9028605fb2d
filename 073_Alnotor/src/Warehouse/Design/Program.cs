/*
 * Holds the designer's user settings and two small WinForms helpers. Settings is an XML-serialized
 * object kept in one static slot. A caller loads it with LoadSettingsFromFile, publishes it with
 * SetSettings, and later SaveCurrentSettings writes it back to the path it came from. Its data
 * sources live in a DataSourceCollection searched by name, and that search also decides which
 * source counts as current. PanelsSizeSetting stores panel sizes and window layout on its own, as
 * a five-entry string array in a registry value, and on load it replaces stored sizes of zero or
 * below with the caller's current sizes.
 */
using System;
using System.Collections.Generic;

using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Sends trace output into a control's Text. Each Write or WriteLine replaces the text, so the
	/// control shows only the latest message.
	/// </summary>
	internal class LoadingTraceListener : System.Diagnostics.TraceListener
	{
		private System.Windows.Forms.Control textBox;

		public LoadingTraceListener(System.Windows.Forms.Control textBox)
		{
			this.textBox = textBox;
		}

		public override void Write(string message)
		{
			textBox.Text = message;
		}

		public override void WriteLine(string message)
		{
			textBox.Text = message;
		}
	}

	/// <summary>
	/// List item whose ToString returns the display text, so a combo box shows DisplayText while
	/// ValueText and Tag carry the value and object behind it.
	/// </summary>
	internal class ComboObject
	{
		private string displayText;
		private string valueText;
		private object tag;

		public ComboObject(string displayText, string valueText, object tag)
		{
			this.displayText = displayText;
			this.valueText = valueText;
			this.tag = tag;
		}

	   public override string  ToString()
	   {
		   return displayText;
	   }

	   public string DisplayText
	   {
		   get{return displayText;}
		   set{displayText = value;}
	   }

	   public string ValueText
	   {
		   get{return valueText;}
		   set{valueText = value;}
	   }

	   public object Tag
	   {
		   get{return tag;}
		   set{tag = value;}
	   }

	} //class ComboObject

	/// <summary>
	/// Describes one named data store. Name is the key used by DataSourceCollection.FindByName and
	/// by Settings.CurrentDataStorage.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class DataSource
	{
		private string name;
		private string path;
		private string user;
		private string password;
		private string proxy;
		private int proxyPort;


		public DataSource()
		{
		}

		public string Name{get{return name;} set{name = value;}}
		public string Path{get{return path;} set{path = value;}}
		public string User{get{return user;} set{user = value;}}
		public string Password{get{return password;} set{password = value;}}
		public string Proxy{get{return proxy;} set{proxy = value;}}
		public int ProxyPort{get{return proxyPort;} set{proxyPort = value;}}
	}


	[System.Runtime.InteropServices.ComVisible(false)]
	public class DataSourceCollection: CollectionBase
	{

		public DataSourceCollection()
		{
		}

		/// <summary>
		/// Appends the source and returns the index it was stored at.
		/// </summary>
		public int Add(DataSource dataSource)
		{
			return InnerList.Add(dataSource);
		}

		public void Remove(DataSource dataSource)
		{
			InnerList.Remove(dataSource);
		}

		public DataSource this[int index]{get{return InnerList[index] as DataSource;}}

		public bool Contains(DataSource dataSource)
		{
			return InnerList.Contains(dataSource);
		}

		/// <summary>
		/// Linear scan using ordinal, case-sensitive string equality. It returns the first match
		/// when names repeat, and null when nothing matches or the collection is empty.
		/// </summary>
		public DataSource FindByName(string name)
		{
			foreach (DataSource ds in this)
			{
				if (ds.Name == name)
					return ds;
			}

			return null;
		}

	}//class






	/// <summary>
	/// Persisted designer options. A single instance is published through the static
	/// CurrentSettings property.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class Settings
	{
		/// <summary>
		/// Target path for SaveCurrentSettings. It is set by the constructor, by SetFilePath or by
		/// LoadSettingsFromFile.
		/// </summary>
		private string settingsFilePath;

		private DataSourceCollection dataSources = new DataSourceCollection();

		public string AppId;
		private string strDebugDevice;
		private string currentAppId;
		private string currentDataStorage;
		private string lastOpenedFolder = "";
		private string lastServerDataSource;
		private string whClientDir = @"\Program Files\ZalvaVik\";
		private string logsFolder;
		private string sendLogsEmail = "support@vendor.example";
		private int maxLogSize = -1;
		/// <summary>
		/// Shared instance returned by CurrentSettings. It stays null until SetSettings is called.
		/// </summary>
		private static Settings settings;
		private string clientDebugServiceUrl = @"http://169.254.143.61:7500/DebugService/Service.asmx";
		private bool useClientInvokation = true;
		private static XmlSerializer serializer;
		private string bindedNetworkAdapter;
		private bool showEnvrSettings = true;
		private bool showDocuments = true;
		private bool showWarehouses = true;
		private bool showUsers = true;
		private bool showClassifiers = true;
		private bool showPallets = true;
		private bool showPrinters = true;
		private bool showLabels = true;
		private bool showConnectors = true;
		private bool openAlgorithmInTab = true;

		public Settings()
		{
		}

		public Settings(string settingsFilePath)
		{
			this.settingsFilePath = settingsFilePath;
		}

		public string SettingsFilePath
		{
			get { return settingsFilePath;}
		}

		public void SetFilePath(string settingsFilePath)
		{
			this.settingsFilePath = settingsFilePath;
		}

		public DataSourceCollection DataSources
		{
			get{return dataSources;}
		}

		public string DebugDevice
		{
			get {return strDebugDevice;}
			set {strDebugDevice = value;}
		}

		public string LastOpenedFolder
		{
			get{return lastOpenedFolder;}
			set{lastOpenedFolder = value;}
		}

		public string CurrentAppId
		{
			get {return currentAppId;}
			set {currentAppId = value;}
		}

		public string CurrentDataStorage
		{
			get{return currentDataStorage;}
			// Before switching, the setter records the outgoing name in LastServerDataSource if
			// that name is a known data source. Example: with sources A and B, switching from A to
			// an unlisted name records A. Switching away again from that unlisted name leaves A in
			// place.
			set
			{
				DataSource currDS = dataSources.FindByName(currentDataStorage);
				if (currDS != null)
				{
					lastServerDataSource = currDS.Name;
				}
				currentDataStorage = value;
			}
		}

		public string LastServerDataSource
		{
			get { return lastServerDataSource; }
			set { lastServerDataSource = value; }
		}

		/// <summary>
		/// Looks up currentDataStorage by name on every read. It returns null when the name is
		/// unset or matches no source.
		/// </summary>
		public DataSource CurrentDataSource
		{
			get
			{
				foreach(DataSource ds in dataSources)
					if (ds.Name == currentDataStorage)
						return ds;
				return null;
			}
		}

		public string WarehouseClientDir
		{
			get{return whClientDir;}
			set{whClientDir = value;}
		}

		public string BindedNetworkAdapter
		{
			get { return bindedNetworkAdapter; }
			set { bindedNetworkAdapter = value; }
		}
		
		public string LogsFolder
		{
			get{return logsFolder;}
			set{logsFolder = value;}
		}

		public string SendLogsEmail
		{
			get{return sendLogsEmail;}
			set{sendLogsEmail = value;}
		}

		public int MaxLogSize
		{
			get { return maxLogSize; }
			set { maxLogSize = value; }
		}

		public string ClientDebugServiceUrl
		{
			get {return clientDebugServiceUrl;}
			set {clientDebugServiceUrl = value;}
		}

		public bool UseClientInvokation
		{
			get { return useClientInvokation; }
			set { useClientInvokation = value; }
		}

		public bool ShowLocalizedNames
		{
			get { return true; }
			set {  }
		}
		public bool ShowEnvrSettings
		{
			get { return showEnvrSettings; }
			set { showEnvrSettings = value; }
		}

		public bool ShowDocuments
		{
			get { return showDocuments; }
			set { showDocuments = value; }
		}

		public bool ShowWarehouses
		{
			get { return showWarehouses; }
			set { showWarehouses = value; }
		}

		public bool ShowUsers
		{
			get { return showUsers; }
			set { showUsers = value; }
		}

		public bool ShowClassifiers
		{
			get { return showClassifiers; }
			set { showClassifiers = value; }
		}

		public bool ShowPallets
		{
			get { return showPallets; }
			set { showPallets = value; }
		}

		public bool ShowPrinters
		{
			get { return showPrinters; }
			set { showPrinters = value; }
		}

		public bool ShowLabels
		{
			get { return showLabels; }
			set { showLabels = value; }
		}

		public bool ShowConnectors
		{
			get { return showConnectors; }
			set { showConnectors = value; }
		}

		public bool UseServerProductsList
		{
			get { return true; }
			set {  }
		}

		public bool OpenAlgorithmInTab
		{
			get { return true; } // Отказались от возможности открытия диалогов
			set { openAlgorithmInTab = value; } 
		}




		public static Settings CurrentSettings
		{
			get 
			{
				return settings;
			}
		}

		/// <summary>
		/// Call this before using CurrentSettings or SaveCurrentSettings, because both read this
		/// static field.
		/// </summary>
		public static void SetSettings(Settings stngs)
		{
			settings = stngs;
		}

		/// <summary>
		/// Writes the published instance back to its own stored path. It throws
		/// InvalidOperationException when that path is null or empty.
		/// </summary>
		public static void SaveCurrentSettings()
		{
			if (CurrentSettings.settingsFilePath == null || CurrentSettings.settingsFilePath.Length == 0)
				throw new InvalidOperationException("Не задан путь для сохранения файла настроек.");
			SaveSettingsToFile(CurrentSettings.settingsFilePath, CurrentSettings);
		}

		/// <summary>
		/// Built on first use and cached for all later calls. It registers the Settings type with
		/// the type provider so Deserialize can rebuild Settings objects.
		/// </summary>
		private static XmlSerializer Serializer
		{
			get
			{
				if (serializer == null)
				{
					serializer = new XmlSerializer();
					serializer.TypeProvider.Add(typeof(Settings));
					serializer.TypeProvider.UseLongNames = true;
				}
				return serializer;
			}
		}

		/// <summary>
		/// On failure it logs the target path, then rethrows with a bare throw so the caller still
		/// receives the original exception and stack.
		/// </summary>
		public static void SaveSettingsToFile(string settingsFilePath, Settings settings)
		{
			try
			{
				string xml = Serializer.Serialize(settings);
				DataUtil.SaveXmlContent(settingsFilePath, xml);
			}
			catch (Exception ex)
			{
				Log.Write(String.Format("settingsFilePath = '{0}' ", settingsFilePath), ex);
				throw;
			}
		}


		/// <summary>
		/// Returns null when the file yields null or empty content. It stores the path on the
		/// result, so a later SaveCurrentSettings writes to the same file.
		/// </summary>
		public static Settings LoadSettingsFromFile(string settingsFilePath)
		{
			string xmlStr = DataUtil.LoadXmlContent(settingsFilePath);
			if (xmlStr == null || xmlStr == String.Empty)
				return null;
			Settings cfg = Serializer.Deserialize(xmlStr) as Settings;
			cfg.settingsFilePath = settingsFilePath;
			return cfg;
		}
	}

	public class PanelsSizeSetting
	{
		/// <summary>
		/// Registry key under the current user's hive that holds the layout value.
		/// </summary>
		private const string keyName = "HKEY_CURRENT_USER\\Software\\Alnotor Soft\\ZalvaVik";
		private const string regValueName = "ControlPanel";

		public PanelsSizeSetting(int actionWidth, int propertyGridWidth, int debugPanelHeigh, string windowState = "", string bounds = "")
		{
			this.ActionWidth = actionWidth;
			this.PropertyGridWidth = propertyGridWidth;
			this.DebugPanelHeigh = debugPanelHeigh;
			this.WindowState = windowState;
			this.Bounds = bounds;
		}

		public PanelsSizeSetting() { }
		
		public int ActionWidth { get; set; }
		public int PropertyGridWidth { get; set; }
		public int DebugPanelHeigh { get; set; }
		public string WindowState { get; set; }
		public string Bounds { get; set; }

		/// <summary>
		/// Writes a multi-string value with five entries in a fixed order: action width, property
		/// grid width, debug panel height, window state and bounds. Negative sizes are stored as 0.
		/// Numbers use invariant formatting so LoadFromRegistry parses them the same way under any
		/// culture.
		/// </summary>
		public void SaveToRegistry()
		{
			var list = new List<string>();
			var nfi = System.Globalization.NumberFormatInfo.InvariantInfo;
			list.Add(Check(ActionWidth).ToString(nfi));
			list.Add(Check(PropertyGridWidth).ToString(nfi));
			list.Add(Check(DebugPanelHeigh).ToString(nfi));
			list.Add(WindowState);
			list.Add(Bounds);
			Microsoft.Win32.Registry.SetValue(keyName, regValueName, list.ToArray());
		}
		
		/// <summary>
		/// Save-side clamp: negative values become 0, and other values pass through unchanged.
		/// </summary>
		static int Check(int value)
		{
			if (value < 0)
				return 0;
			return value;
		}

		/// <summary>
		/// Load-side check: any value of zero or below falls back to defValue. So a size saved as
		/// 0, for example a negative size clamped on save, is replaced by the current size on load.
		/// </summary>
		static int Check(int value, int defValue)
		{
			if (value <= 0)
				return defValue;
			return value;
		}

		/// <summary>
		/// Removes the current culture's digit group separator from every entry in place. For
		/// example, "1,200" becomes "1200" where that separator is a comma, so invariant int.Parse
		/// accepts it.
		/// </summary>
		static void CheckInt(string[] list)
		{
			var sep = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberGroupSeparator;
			for (int i = 0; i < list.Length; i++)
			{
				list[i] = list[i].Replace(sep, "");
			}
		}
		
		/// <summary>
		/// Returns null when the registry value is absent. currentPanelSize must not be null,
		/// because its sizes are the fallbacks. Example: stored "0", "350" and "120" with current
		/// sizes 200, 300 and 100 give 200, 350 and 120.
		/// </summary>
		public static PanelsSizeSetting LoadFromRegistry(PanelsSizeSetting currentPanelSize)
		{
			var list = (string[])Microsoft.Win32.Registry.GetValue(keyName, regValueName, null);
			if (list == null)
				return null;
			
			CheckInt(list);
			var nfi = System.Globalization.NumberFormatInfo.InvariantInfo;
			var actionWidth = Check(int.Parse(list[0], nfi), currentPanelSize.ActionWidth);
			var propertyWidth = Check(int.Parse(list[1], nfi), currentPanelSize.PropertyGridWidth);
			var debugHeigh = Check(int.Parse(list[2], nfi), currentPanelSize.DebugPanelHeigh);

			// A value holding only the three size entries yields empty window state and bounds.
			if (list.Length == 3)
				return new PanelsSizeSetting(actionWidth, propertyWidth, debugHeigh, "", "");
			return new PanelsSizeSetting(actionWidth, propertyWidth, debugHeigh, list[3], list[4]);
		}



	}
}
