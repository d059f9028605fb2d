using System;
using System.Xml;
using System.IO;
using System.Collections;

namespace Special.Configuration
{
	/// <summary>
	/// Файл конфигурации.
	/// </summary>
	public class ConfigurationFile
	{
		/// <summary>
		/// XML документ.
		/// </summary>
		private XmlDocument xmlDocument;
		/// <summary>
		/// Имя файла конфигурации.
		/// </summary>
		private string fileName;

		#region appSettings

		private AppSettingsSection appSettings = new AppSettingsSection();

		/// <summary>
		/// Секция AppSettings.
		/// </summary>
		public AppSettingsSection AppSettings
		{
			get
			{
				return appSettings;
			}
		}

		/// <summary>
		/// Секция AppSettings.
		/// </summary>
		public class AppSettingsSection : System.Collections.Hashtable
		{
			internal AppSettingsSection(){}
			
			
			/// <summary>
			/// Добавить новый элемент.
			/// </summary>
			/// <param name="key">Ключ.</param>
			/// <param name="value">Значение.</param>
			public void Add(string key, string value)
			{
				base.Add(key, value);
			}
			

			/// <summary>
			/// Indexer, возвращающий значение параметра по ключу или пустую строку, если данный ключ
			/// не содержится в таблице.
			/// </summary>
			public string this[string key]
			{
				get
				{
					string result = base[key] as string;
					// A key the section lacks is asked of NotFoundValue's handler (the handheld client's
					// global variables) where one is set.
					if (result == null && NotFoundValue != null) result = Convert.ToString(NotFoundValue(this, key));
					// A missing key and a non-string value both read as "", so callers cannot tell
					// an absent key from an empty one; use Contains for that.
					if (result == null) return "";
					return result;
				}
				set
				{
					base[key] = value;
				}
			}

			/// <summary>
			/// Возвращает true, если данный ключ содержится в таблице.
			/// </summary>
			public bool Contains(string key)
			{
				// Key comparison is ordinal and case-sensitive, matching how Hashtable looks keys
				// up.
				foreach (string allKeys in this.Keys)
				{
					if (allKeys == key) return true;
				}
				return false;
			}

			public bool GetBoolean(string key, bool deflt = false)
			{
				// An empty value counts as absent and returns the default. Anything bool.Parse rejects
				// returns it too.
				if (!this.ContainsKey(key) || string.IsNullOrEmpty(this[key]))
					return deflt;
				try
				{
					return bool.Parse(this[key]);
				}
				catch
				{
					return deflt;
				}
			}

			public int GetInt32(string key)
			{
				if (!this.ContainsKey(key) || string.IsNullOrEmpty(this[key]))
					return 0;
				// Unlike GetBoolean, a non-numeric value throws here rather than falling back to zero.
				return int.Parse(this[key]);
			}
		}

		/// <summary>
		/// Asked for the value of a key that a section lacks.
		/// </summary>
		public static event Func<AppSettingsSection, string, object> NotFoundValue;

		private Hashtable sections = new Hashtable(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Another section of the file (an element under configuration, holding add elements as appSettings does),
		/// by its name in any case; a section the file lacks is empty, and is written on save once it holds keys.
		/// </summary>
		public AppSettingsSection this[string section]
		{
			get
			{
				AppSettingsSection result = sections[section] as AppSettingsSection;
				if (result == null)
				{
					result = new AppSettingsSection();
					XmlNode sectionNode = FindSection(section);
					if (sectionNode != null) ParseAppSettingsSection(sectionNode, result);
					sections[section] = result;
				}
				return result;
			}
		}

		private XmlNode FindSection(string section)
		{
			foreach (XmlNode node in xmlDocument["configuration"].ChildNodes)
			{
				if (string.Compare(node.Name, section, StringComparison.OrdinalIgnoreCase) == 0) return node;
			}
			return null;
		}
            
              /// <summary>
		/// Парсинг нода appSettings.
		/// </summary>
		/// <param name="appSettingsNode">Нод appSettings.</param>
		        private void ParseAppSettingsSection(XmlNode appSettingsNode, AppSettingsSection appSettings)
		{
		
			foreach(XmlNode node in appSettingsNode.ChildNodes)
			{
				// The element name is compared case-insensitively; other child elements and
				// comments are ignored on load.
				if (node.Name.ToLower() == "add")
				{
					XmlAttribute key = node.Attributes["key"];
					XmlAttribute val = node.Attributes["value"];
					if (key == null || val == null)
						throw new XmlException("<add> tag should contain 'key' as 'value' attributes.");

					// Hashtable.Add throws ArgumentException on a duplicate key, so a file with
					// the same key twice fails to open.
					appSettings.Add(key.Value, val.Value);
				}
			}
		}

            /// <summary>
		/// Синхронизировать ноду appSettings.
		/// </summary>
		/// <param name="appSettingsNode">Нод appSettings.</param>
		private void SyncAppSettingsSection(XmlNode appSettingsNode, AppSettingsSection appSettings)
		{
			//Синхронизация состояния
			appSettingsNode.RemoveAll();
			
			// Hashtable order is unspecified, so the saved <add> elements need not keep the order
			// they were read in.
			foreach(System.Collections.DictionaryEntry entry in appSettings)
			{
				XmlNode node = appSettingsNode.OwnerDocument.CreateElement("add");
				XmlAttribute key = appSettingsNode.OwnerDocument.CreateAttribute("key");
				XmlAttribute val = appSettingsNode.OwnerDocument.CreateAttribute("value");

				key.Value = entry.Key as string;
				val.Value = entry.Value as string;

				node.Attributes.Append(key);
				node.Attributes.Append(val);

				appSettingsNode.AppendChild(node);
			}
		}
		
		#endregion

		/// <summary>
		/// Создает новый файл конфигурации или открывает существующий.
		/// </summary>
		/// <param name="fileName">Имя файла конфигурации.</param>
		public ConfigurationFile(string fileName)
		{
			if (fileName == null) throw new ArgumentNullException("fileName");
			xmlDocument = new XmlDocument();

			//Проверка существует ли файл конфигурации
			FileInfo fi = new FileInfo(fileName);
			// A new document exists only in memory; nothing is written to disk until SaveDocument
			// is called.
			if (!fi.Exists)
			{
				XmlElement configNode = xmlDocument.CreateElement("configuration");
				xmlDocument.AppendChild(configNode);

				XmlElement appSettingsNode = xmlDocument.CreateElement("appSettings");
				configNode.AppendChild(appSettingsNode);
			}
			else
			{
				xmlDocument.Load(fileName);
				//Проверка, является ли документ файлом конфигурации
				XmlNode configNode = xmlDocument["configuration"];
				// Only the document element named "configuration" is accepted; the lookup is
				// case-sensitive.
				if (configNode == null) throw new ArgumentException("File does not contain <configuration> section.");
				

                XmlNode appSettingsNode = configNode["appSettings"];
				if (appSettingsNode != null) ParseAppSettingsSection(appSettingsNode, appSettings);
			
			}
			
			
			// The name is stored as given, so a relative path is resolved against the current
			// directory at save time.
			this.fileName = fileName;
		}




		/// <summary>
		/// Имя файла конфигурации.
		/// </summary>
		public string FileName
		{
			get
			{
				return fileName;
			}
		}

		/// <summary>
		/// Сохраняет изменения в файле конфигурации.
		/// </summary>
		public void SaveDocument()
		{
			SaveDocument(fileName);

		}

		private void SaveDocument(string fileName)
		{
            
			//Синхронизация состояния
			XmlNode configNode = xmlDocument["configuration"];
			
			#region appSettings

			// A loaded file may lack <appSettings>; it is created here so the settings still get
			// written.
			XmlNode appSettingsNode = configNode["appSettings"];
			if (appSettingsNode == null)
			{
				appSettingsNode = xmlDocument.CreateElement("appSettings");
				configNode.AppendChild(appSettingsNode);
			}
			SyncAppSettingsSection(appSettingsNode, appSettings);
			
			#endregion

			foreach (DictionaryEntry entry in sections)
			{
				AppSettingsSection section = (AppSettingsSection)entry.Value;
				XmlNode sectionNode = FindSection((string)entry.Key);
				if (sectionNode == null && section.Count == 0) continue;
				if (sectionNode == null) sectionNode = configNode.AppendChild(xmlDocument.CreateElement((string)entry.Key));
				SyncAppSettingsSection(sectionNode, section);
			}


			xmlDocument.Save(fileName);
		}




	}
}
