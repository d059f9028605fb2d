using System;
using System.Configuration;
using System.Net;
using System.Xml;

namespace Alnotor.Infrastructure
{
	/// <summary>
	/// Asks the vendor's versions list (ObjectVersion entries with id and version attributes, as the
	/// installer's check reads it) whether a newer build of a component is out. Written from its caller
	/// Welcome.MainFormProf. The list's address is the appSettings value "VersionsUrl" of the program's
	/// .config, or the vendor's list when it has none.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public static class CheckUpdate
	{
		const string DefaultVersionsUrl = "http://vendor.example/ru/data/versions.xml";

		/// <summary>
		/// Returns the newer version found for the id, or "" when the current one is not older.
		/// A failed download or a bad list throws.
		/// </summary>
		public static string IsUpdateAvailable(string id, Version currentVersion)
		{
			string url = ConfigurationManager.AppSettings["VersionsUrl"] ?? DefaultVersionsUrl;
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			using (WebClient c = new WebClient())
			{
				doc.LoadXml(c.DownloadString(url));
			}
			foreach (XmlNode n in doc.DocumentElement.ChildNodes)
			{
				if (n.Name != "ObjectVersion" || n.Attributes["id"] == null || n.Attributes["id"].Value != id || n.Attributes["version"] == null)
					continue;
				Version newVersion = new Version(n.Attributes["version"].Value);
				return currentVersion < newVersion ? newVersion.ToString() : "";
			}
			return "";
		}
	}
}
