using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// A form's markup templates from a templates file of the configuration (in no part; written from its callers,
	/// the tab strip of open documents): each element under the root is a template, its name the key, its text the
	/// markup. No file, no loader.
	/// </summary>
	public class FormTemplatesLoader
	{
		private readonly Dictionary<string, string> templates = new Dictionary<string, string>();

		public static FormTemplatesLoader Load(string path)
		{
			if (!File.Exists(path))
				return null;
			XmlDocument document = new XmlDocument();
			document.Load(path);
			FormTemplatesLoader loader = new FormTemplatesLoader();
			foreach (XmlNode node in document.DocumentElement.ChildNodes)
				if (node is XmlElement)
					loader.templates[node.Name] = node.InnerText;
			return loader;
		}

		public string Get(string name)
		{
			string template;
			return templates.TryGetValue(name, out template) ? template : null;
		}
	}
}
