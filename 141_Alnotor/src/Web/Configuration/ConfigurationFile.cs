using System;
using System.IO;
using System.Xml;

namespace Alnotor.Web.Configuration
{
	/// <summary>
	/// A service's Web.config opened for editing (written from its callers ServiceWebConfigBase and
	/// PrintServiceWebConfig): the &lt;appSettings&gt; values by key, and the elements under &lt;system.web&gt; by name,
	/// each with its attributes as settings; an element or section that is asked for and missing is added. Changes
	/// stay in memory until SaveDocument writes the file.
	/// </summary>
	public class ConfigurationFile
	{
		private readonly XmlDocument xmlDocument = new XmlDocument();
		private readonly string fileName;

		public ConfigurationFile(string fileName)
		{
			if (fileName == null) throw new ArgumentNullException("fileName");
			this.fileName = fileName;
			if (File.Exists(fileName))
				xmlDocument.Load(fileName);
			else
				xmlDocument.AppendChild(xmlDocument.CreateElement("configuration"));
			XmlElement configuration = xmlDocument.DocumentElement;
			XmlElement systemWeb = configuration["system.web"];
			if (systemWeb == null)
				systemWeb = (XmlElement)configuration.AppendChild(xmlDocument.CreateElement("system.web"));
			SystemWebSettings = new SectionElements(systemWeb);
			XmlElement appSettings = configuration["appSettings"];
			if (appSettings == null)
				appSettings = (XmlElement)configuration.AppendChild(xmlDocument.CreateElement("appSettings"));
			AppSettings = new AppSettingsElements(appSettings);
		}

		public AppSettingsElements AppSettings { get; private set; }

		public SectionElements SystemWebSettings { get; private set; }

		public void SaveDocument()
		{
			xmlDocument.Save(fileName);
		}

		/// <summary>
		/// The &lt;add key value&gt; entries of the appSettings section.
		/// </summary>
		public class AppSettingsElements
		{
			private readonly XmlElement section;

			internal AppSettingsElements(XmlElement section)
			{
				this.section = section;
			}

			private XmlElement Find(string key)
			{
				foreach (XmlNode node in section.ChildNodes)
				{
					var add = node as XmlElement;
					if (add != null && add.Name == "add" && add.GetAttribute("key") == key)
						return add;
				}
				return null;
			}

			public bool ContainsKey(string key)
			{
				return Find(key) != null;
			}

			public string this[string key]
			{
				get
				{
					XmlElement add = Find(key);
					return add == null ? null : add.GetAttribute("value");
				}
				set
				{
					XmlElement add = Find(key);
					if (add == null)
					{
						add = (XmlElement)section.AppendChild(section.OwnerDocument.CreateElement("add"));
						add.SetAttribute("key", key);
					}
					add.SetAttribute("value", value);
				}
			}
		}

		/// <summary>
		/// The child elements of a configuration section, by element name.
		/// </summary>
		public class SectionElements
		{
			private readonly XmlElement section;

			internal SectionElements(XmlElement section)
			{
				this.section = section;
			}

			public bool ContainsKey(string name)
			{
				return section[name] != null;
			}

			public ElementSettings this[string name]
			{
				get
				{
					XmlElement element = section[name] ?? (XmlElement)section.AppendChild(section.OwnerDocument.CreateElement(name));
					return new ElementSettings(element);
				}
			}
		}

		/// <summary>
		/// The attributes of one configuration element.
		/// </summary>
		public class ElementSettings
		{
			private readonly XmlElement element;

			internal ElementSettings(XmlElement element)
			{
				this.element = element;
			}

			public bool HasSetting(string name)
			{
				return element.HasAttribute(name);
			}

			public string this[string name]
			{
				get { return element.GetAttribute(name); }
				set { element.SetAttribute(name, value); }
			}
		}
	}
}
