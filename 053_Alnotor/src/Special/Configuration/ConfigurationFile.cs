/*
 * Reads and writes the appSettings section of an XML configuration file. The constructor loads the
 * file and copies each add element into a case-insensitive AppSettingsSection. SaveDocument later
 * rebuilds that XML section from the dictionary and saves the whole document. Other sections and
 * nodes of the loaded file are written back unchanged.
 */
namespace Special.Configuration {

	using System.Collections;
	using System.Xml;

	//Class represents a script configuration file (*.exe.config, *.dll.config)
	public class ConfigurationFile {

		/// <summary>
		/// Stays empty when built with the parameterless constructor, so SaveDocument on such an
		/// instance creates the configuration element.
		/// </summary>
		private XmlDocument xmlDocument;
		private string fileName;
		private AppSettingsSection appSettings = new AppSettingsSection();

		public ConfigurationFile() {
			this.xmlDocument = new XmlDocument();
		}

		public ConfigurationFile(string fileName) {
			if (fileName == null)
				throw new System.ArgumentNullException("fileName");

			this.xmlDocument = new XmlDocument();
			// Load throws on a missing or malformed file, and fileName is assigned only after
			// parsing succeeds.
			this.xmlDocument.Load(fileName);

			XmlElement configNode = xmlDocument["configuration"];

			if (configNode == null)
				throw new System.ArgumentException(MultiLang.TR.Translate("AmxtjQ-246", "File does not contain <configuration> section."));

			XmlNode appSettingsNode = configNode["appSettings"];

			// A file without appSettings gives an empty section; SaveDocument creates the element.
			if (appSettingsNode != null)
				this.ParseAppSettingsSection(appSettingsNode);

			this.fileName = fileName;
		}

		public AppSettingsSection AppSettings {
			get {
				return this.appSettings;
			}
		}

		public string FileName {
			get {
				return this.fileName;
			}
		}

		private void ParseAppSettingsSection(XmlNode appSettingsNode) {

			foreach (XmlNode node in appSettingsNode.ChildNodes) {
				// The match ignores case, so "ADD" also counts; any other child element or comment
				// is skipped.
				if (node.Name.ToLower() == "add") {
					XmlAttribute key = node.Attributes["key"];
					XmlAttribute value = node.Attributes["value"];

					if (key == null || value == null)
						throw new System.Xml.XmlException(MultiLang.TR.Translate("Amxtjw-247", "<add> tag should contain 'key' as 'value' attributes."));

					// Keys compare case-insensitively, so "Port" and "port" in one file make
					// Hashtable.Add throw.
					this.appSettings.Add(key.Value, value.Value);
				}
			}

		}

		private void SyncAppSettingsSection(XmlNode appSettingsNode) {
			// Existing children are dropped and rewritten in Hashtable order, so the file's
			// original order and any comments inside appSettings are lost.
			appSettingsNode.RemoveAll();

			foreach (DictionaryEntry entry in this.appSettings) {
				XmlNode addNode = appSettingsNode.OwnerDocument.CreateElement("add");

				XmlAttribute key = appSettingsNode.OwnerDocument.CreateAttribute("key");
				XmlAttribute value = appSettingsNode.OwnerDocument.CreateAttribute("value");

				key.Value = entry.Key as string;
				value.Value = entry.Value as string;

				addNode.Attributes.Append(key);
				addNode.Attributes.Append(value);

				appSettingsNode.AppendChild(addNode);
			}
		}

		public void SaveDocument() {
			this.SaveDocument(this.fileName);
		}

		public void SaveDocument(string fileName) {

			XmlNode configNode = this.xmlDocument["configuration"];
			if (configNode == null)
				configNode = this.xmlDocument.AppendChild(this.xmlDocument.CreateElement("configuration"));
			XmlNode appSettingsNode = configNode["appSettings"];

			if (appSettingsNode == null) {
				appSettingsNode = this.xmlDocument.CreateElement("appSettings");
				configNode.AppendChild(appSettingsNode);
			}

			this.SyncAppSettingsSection(appSettingsNode);

			this.xmlDocument.Save(fileName);

		}

	}

	// Represents an unordered collection of key-alias pair
	public class AppSettingsSection : Hashtable {

		/// <summary>
		/// The current-culture, case-insensitive comparer is what makes lookups by key ignore case.
		/// </summary>
		internal AppSettingsSection()
			: base(System.StringComparer.CurrentCultureIgnoreCase) {
		}

		internal AppSettingsSection(System.StringComparer comparer)
			: base(comparer) {

		}

		public void Add(string key, string value) {
			base.Add(key, value);
		}

		//gets the value associated with the specified key
		public string this[string key] {
			get {
				string value = base[key] as string;
				// A missing key or a null value reads as an empty string.
				if (value == null)
					return "";

				return value;
			}
			set { base[key] = value; }
		}


		//Determines whether the section contains the specified key.
		public bool Contains(string key) {

			// Unlike ContainsKey, this compares with ordinal ==: with "Port" stored,
			// Contains("port") is false but ContainsKey("port") is true.
			foreach (object checkKey in this.Keys) {
				if ((string)checkKey == key)
					return true;
			}

			return false;
		}

		public bool GetBoolean(string key, bool deflt = false) {
			if (!this.ContainsKey(key) || string.IsNullOrEmpty(this[key]))
				return deflt;

			try {
				// bool.Parse accepts "true" or "False" in any case; any other text returns deflt.
				return bool.Parse(this[key]);
			}
			catch {
				return deflt;
			}
		}

		public int GetInt32(string key) {
			if (!this.ContainsKey(key) || string.IsNullOrEmpty(this[key]))
				return 0;

			// Missing or empty gives 0, but text such as "abc" throws FormatException here.
			return int.Parse(this[key]);
		}


	}
}
