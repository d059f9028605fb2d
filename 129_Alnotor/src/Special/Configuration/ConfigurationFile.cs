/*
 * Loads an XML configuration file that must have a root configuration element, and copies every
 * add entry of its appSettings element into an AppSettingsSection, which is a Hashtable of
 * strings. Callers read and change settings through AppSettings. SaveDocument then rebuilds the
 * appSettings element from that table, creating it if missing, and writes the whole document back
 * to the file it came from. Everything outside appSettings is saved as it was loaded.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections;


namespace Special.Configuration
{
	/// <summary>
	/// Файл конфигурации приложения с секцией appSettings
	/// </summary>
	public class ConfigurationFile
	{
		// Declaring fields used by whole class

		XmlDocument xmlDocument;

		string fileName;

		AppSettingsSection appSettings = new AppSettingsSection();

		public ConfigurationFile(string fileName)
		{
			if (fileName == null)
				throw new ArgumentNullException("fileName");

			xmlDocument = new XmlDocument();
			// With no resolver, loading does not fetch external DTDs or entities that the file
			// refers to.
			xmlDocument.XmlResolver = null;
			// Load throws for a missing or malformed file before fileName is stored.
			xmlDocument.Load(fileName);
			XmlNode configurationNode = xmlDocument["configuration"];

			if (configurationNode == null)
				throw new ArgumentException("File does not contain <configuration> section.");
				
			XmlNode appSettingsNode = configurationNode["appSettings"];
			if (appSettingsNode != null)
			{
				// Without an appSettings element the section stays empty; the element is only
				// created when saving.
				ParseAppSettingsSection(appSettingsNode);	
			}
			this.fileName = fileName;
		}

		public AppSettingsSection AppSettings
		{
			get
			{
				return appSettings;
			}
		}

		public string FileName
		{
			get
			{
				return fileName;
			}
		}

		// Private Methods
		void ParseAppSettingsSection(XmlNode appSettingsNode)
		{
			// Element names match without regard to case, so ADD counts too; other children, such
			// as comments, are skipped.
			foreach(XmlNode node in appSettingsNode.ChildNodes)
				if (node.Name.ToLower() == "add")
				{
                    XmlAttribute keyAttr = node.Attributes["key"];
                    XmlAttribute valueAttr = node.Attributes["value"];

					if (keyAttr == null || valueAttr == null)
						throw new XmlException("<add> tag should contain 'key' as 'value' attributes.", null);

					// Hashtable.Add throws ArgumentException on a repeated key, so a duplicate
					// entry makes the constructor fail.
					appSettings.Add(keyAttr.Value, valueAttr.Value);
				}				
		}

		void SyncAppSettingsSection(XmlNode appSettingsNode)
		{
			// RemoveAll drops every child and attribute of the element, so comments or other
			// entries inside appSettings are lost on save.
			appSettingsNode.RemoveAll();
			// Entries are written in Hashtable order, which need not match the order in the loaded
			// file.
			foreach(DictionaryEntry entry in appSettings)
			{
                XmlNode node = appSettingsNode.OwnerDocument.CreateElement("add");
                XmlAttribute key = appSettingsNode.OwnerDocument.CreateAttribute("key");
                XmlAttribute value = appSettingsNode.OwnerDocument.CreateAttribute("value");

                key.Value = entry.Key as string;
                value.Value = entry.Value as string;

                node.Attributes.Append(key);
                node.Attributes.Append(value);

                appSettingsNode.AppendChild(node);
			}
		}

		public void SaveDocument()
		{
			SaveDocument(this.fileName);
		}

		void SaveDocument(string fileName)
		{
			// Editing key of file
			XmlNode configurationNode = xmlDocument["configuration"];

			// Editing appSettings secion
			XmlNode appSettingsNode = configurationNode["appSettings"];

			if (appSettingsNode == null)
			{
				appSettingsNode = xmlDocument.CreateElement("appSettings");
				configurationNode.AppendChild(appSettingsNode);
			}
				
			// Erase all nodes within it
			SyncAppSettingsSection(appSettingsNode);

			// Now writing our document
			xmlDocument.Save(fileName);
		}
	}

	/// <summary>
	/// Секция appSettings файла конфигурации.
	/// </summary>
	public class AppSettingsSection : Hashtable
	{
		internal AppSettingsSection()
		{
		}

		public void Add(string key, string value)
		{
            base.Add(key, value);
		}

		public string this[string key]
		{
			get
			{
                // A missing key, a null value and a non-string value all read as an empty string.
                string ret = base[key] as string;
                if (ret == null)
                    return "";
				return ret;
			}
			// Overwrites an existing key and adds a missing one, so unlike Add it never throws on
			// a repeated key.
			set
			{
                // Setting the string if it exists, if it doesn't then adding it

                if (ContainsKey(key))
                {
                    base[key] = value;
                }
                else
                {
                    Add(key, value);
                }
			}
		}

		/// <summary>
		/// Scans the keys one by one with string equality.
		/// </summary>
		public bool Contains(string key)
		{
			foreach(string keyEntry in this.Keys)
			{
				if (keyEntry == key)
					return true;
			}

			return false;
		}
	}

}
