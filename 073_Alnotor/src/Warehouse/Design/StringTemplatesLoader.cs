using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using DevExpress.XtraTreeList;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The string editors' templates (written from its callers: the templates file is in no part): the
	/// templates resource (none ships, so no templates), with the document type's and the configuration's tables
	/// added as content types, kept a document type at a time until it changes. Build fills the string editor's
	/// tree (StringEditorForm.CreateTemplateNode); the intellisense reads the content types and the document.
	/// </summary>
	public class StringTemplatesLoader
	{
		static readonly Dictionary<IActivity, StringTemplatesLoader> cache = new Dictionary<IActivity, StringTemplatesLoader>();

		public Hashtable contentTemplates = new Hashtable();
		public XmlDocument xmlDoc = new XmlDocument();
		public TreeList TreeList { get; private set; }
		public Action Action { get; set; }
		public bool IsServerContext { get; set; }
		public IActivity DocType { get; private set; }
		public EnvironmentHost Host { get; private set; }

		public static StringTemplatesLoader CreateStringTemplatesLoaderAndBuild(EnvironmentHost host, IActivity docType, TreeList treeList, string text, string templatePath)
		{
			StringTemplatesLoader cached;
			var loader = new StringTemplatesLoader { DocType = docType, Host = host, TreeList = treeList };
			if (docType != null && cache.TryGetValue(docType, out cached))
			{
				loader.xmlDoc = cached.xmlDoc;
				loader.contentTemplates = cached.contentTemplates;
			}
			else
			{
				var stream = string.IsNullOrEmpty(templatePath) ? null : LR.GetManifestResourceStreamLocalized(templatePath, Assembly.GetExecutingAssembly());
				if (stream != null)
					loader.xmlDoc.Load(stream);
				else
					loader.xmlDoc.LoadXml("<Templates/>");
				if (docType is DocumentType)
					StringEditorForm.CreateTableTemplates(((DocumentType)docType).Tables, "DocumentTable_", loader.xmlDoc["Templates"]);
				if (host != null)
					StringEditorForm.CreateTableTemplates(host.Environment.Tables, "Table_", loader.xmlDoc["Templates"]);
				foreach (XmlNode node in loader.xmlDoc["Templates"].ChildNodes)
					if (node.Attributes != null && !string.IsNullOrEmpty(node.Attributes["contentType"]?.Value))
						loader.contentTemplates[node.Attributes["contentType"].Value] = node;
				if (docType != null)
					cache[docType] = loader;
			}
			var form = treeList == null ? null : treeList.FindForm() as StringEditorForm;
			if (form != null)
				foreach (XmlNode node in loader.xmlDoc["Templates"].ChildNodes)
					if (node.NodeType != XmlNodeType.Comment)
						form.CreateTemplateNode(node, null);
			return loader;
		}

		/// <summary>
		/// A template that names its type (usingType) takes its members from that type, not from its own nodes.
		/// </summary>
		public static bool CheckUsingType(string usingType)
		{
			return !string.IsNullOrEmpty(usingType);
		}

		public static void ClearCache()
		{
			cache.Clear();
		}

		public static void RemoveActivity(IActivity activity)
		{
			if (activity != null)
				cache.Remove(activity);
		}
	}
}
