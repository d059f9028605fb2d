namespace Alnotor.GlyphDesigner {
	/// <summary>
	/// Application settings that persist between sessions.
	/// They are serialized to and deserialized from an xml file.
	/// </summary>
	public class AppSettings : System.Object
	{
		private static string settingsFilePath;

		public AppSettings()
		{
		}

		/// <summary>
		/// Setup the ability to persist app settings to a separate file, passing it in.
		/// </summary>
		/// <param name="settingsFilePath">The name of the file that the app settings should be serialized from and persisted to</param>
		/// <param name="settingTypes">A list of input setting types</param>
		public static void Initialize(string settingsFilePath, System.Type[] settingTypes) 
		{
			// store the settings file path
			AppSettings.settingsFilePath = settingsFilePath;

			// store the setting types
			System.Collections.ArrayList list = new System.Collections.ArrayList(AppSettings.settingTypes);
			// Types add to those already registered, so repeated calls grow the list, and Setting
			// always stays first.
			list.AddRange(settingTypes);
			AppSettings.settingTypes = list.ToArray(typeof(System.Type)) as System.Type[];

			// deserialize the settings if they exist
			if (settingsFilePath != null && settingsFilePath != string.Empty)
			{
				// Types are merged above first because GetSerializer reads settingTypes, and a
				// stored Data value whose type is not registered cannot be read back.
				LoadSettings(settingsFilePath);
			}
		}
		public static void Initialize(string settingsFilePath) 
		{
			Initialize(settingsFilePath, new System.Type[] {});
		}
		public static void Initialize(System.Type[] settingTypes) 
		{
			// An empty path only registers the types, because Initialize reads no file when the
			// path is null or empty.
			Initialize("", settingTypes);
		}

		/// <summary>
		/// Types known to the serializer of the settings.
		/// </summary>
		private static System.Type[] settingTypes = new System.Type[] 
		{
			typeof(Setting),
		};

		/// <summary>
		/// Loads the settings from the specified file.
		/// </summary>
		/// <param name="settingsFilePath">The path of the file containing the xml conversion</param>
		private static void LoadSettings(string settingsFilePath)
		{
			System.Xml.Serialization.XmlSerializer serializer = GetSerializer();

			// load the xml
			string xml;
			// A missing file makes StreamReader throw, and the exception reaches the caller of
			// Initialize.
			using (System.IO.StreamReader reader = new System.IO.StreamReader(settingsFilePath))
			{
				xml = reader.ReadToEnd();
			}

			// deserialize saved settings
			LoadSettingsFromXml(xml, serializer);
		}

		/// <summary>
		/// Save the current application settings.
		/// </summary>
		public static void SaveSettings() 
		{
			SaveSettings(settingsFilePath);
		}

		private static void LoadSettingsFromXml(string xml, System.Xml.Serialization.XmlSerializer serializer)
		{
			System.IO.StringReader sr = new System.IO.StringReader(xml);
			SettingCollection settings = serializer.Deserialize(sr) as SettingCollection;

			// Each stored setting goes through SetSetting. Settings that are absent from the file
			// keep their current values and are not cleared.
			foreach(Setting setting in settings) 
			{
				AppSettings.SetSetting(setting.Name, setting.Data);
			}
		}

		/// <summary>
		/// Loads the settings from the passed in xml
		/// </summary>
		/// <param name="xml">Xml containing serialized settings</param>
		public static void LoadSettingsFromXml(string xml)
		{
			LoadSettingsFromXml(xml, GetSerializer());
		}

		/// <summary>
		/// Save the application settings.
		/// </summary>
		/// <param name="filePath">The file path at which to save the application settings</param>
		public static void SaveSettings(string filePath) 
		{
			System.Xml.Serialization.XmlSerializer serializer = GetSerializer();

			SettingCollection collection = new SettingCollection();
			foreach (System.Collections.DictionaryEntry entry in settings) 
			{
				Setting setting = new Setting(entry.Key as string, entry.Value as object);
				collection.Add(setting);
			}

			// serialize settings
			System.IO.StringWriter sw = new System.IO.StringWriter();
			System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(sw);
			// The runtime type of every Data value must be in settingTypes, or XmlSerializer
			// throws InvalidOperationException here.
			serializer.Serialize(writer, collection);

			// save settings with format
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			// The text is loaded into an XmlDocument before saving because XmlDocument.Save writes
			// indented output.
			doc.LoadXml(sw.ToString());
			doc.Save(filePath);
		}

		private static System.Xml.Serialization.XmlSerializer GetSerializer() 
		{
			// A new serializer is built on each call, so it includes any types registered after
			// startup.
			System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(SettingCollection), settingTypes);
			return serializer;
		}

		/// <summary>
		/// Returns the value of the specified setting.
		/// </summary>
		public static object GetSetting(string settingName) 
		{
			return settings[settingName];
		}

		/// <summary>
		/// Sets the value of the specified setting.
		/// </summary>
		public static void SetSetting(string settingName, object value) 
		{
			settings[settingName] = value;
		}

		/// <summary>
		/// Used to store app settings
		/// </summary>
		private static Special.Collections.StringObjectDictionary settings = new Special.Collections.StringObjectDictionary();
	}

	/// <summary>
	/// Defines one setting of application.
	/// </summary>
	public class Setting 
	{
		private string name;
		private object data;

		/// <summary>
		/// XmlSerializer needs this parameterless constructor and the public setters below to
		/// rebuild a Setting.
		/// </summary>
		public Setting() {}
		public Setting(string name, object data) 
		{
			this.name = name;
			this.data = data;
		}

		public string Name
		{
			get{return name;}
			set{ name = value; }
		}
		public object Data
		{
			get{return data;}
			set{ data = value; }
		}
	}

	/// <summary>
	/// Defines a collection of settings.
	/// </summary>
	public class SettingCollection : System.Collections.CollectionBase 
	{
		public SettingCollection() 
		{
		}

		/// <summary>
		/// XmlSerializer fills the collection through this public Add and reads it back through the
		/// int indexer.
		/// </summary>
		public int Add(Setting setting)
		{
			return this.List.Add(setting);
		}

		public void Remove(Setting setting)
		{
			this.List.Remove(setting);
		}

		public Setting this[int index]
		{
			get {return this.List[index] as Setting;}
			set {this.List[index] = value;}
		}
	}
}
