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
				base.Add((object)key, (object)value);
			}
			

			/// <summary>
			/// Indexer, возвращающий значение параметра по ключу или пустую строку, если данный ключ
			/// не содержится в таблице.
			/// </summary>
			public string this[string key]
			{
				get
				{
					string result = base[(object)key] as string;
					// A missing key and a non-string value both read as "", so callers cannot tell
					// an absent key from an empty one; use Contains for that.
					if (result == null) return "";
					return result;
				}
				set
				{
					base[(object)key] = value;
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
		}
            
              /// <summary>
		/// Парсинг нода appSettings.
		/// </summary>
		/// <param name="appSettingsNode">Нод appSettings.</param>
		        private void ParseAppSettingsSection(XmlNode appSettingsNode)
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
		private void SyncAppSettingsSection(XmlNode appSettingsNode)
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
				if (appSettingsNode != null) ParseAppSettingsSection(appSettingsNode);
			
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
			SyncAppSettingsSection(appSettingsNode);
			
			#endregion


			xmlDocument.Save(fileName);
		}




	}
}
