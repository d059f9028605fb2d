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
		const string DefaultDownloadsUrl = "http://vendor.example/downloads";

		/// <summary>
		/// Returns the newer version found for the id, or "" when the current one is not older.
		/// A failed download or a bad list throws.
		/// </summary>
		public static string IsUpdateAvailable(string id, Version currentVersion)
		{
			Version newVersion = FindVersion(id);
			return newVersion != null && currentVersion < newVersion ? newVersion.ToString() : "";
		}

		/// <summary>
		/// The vendor's download folder (appSettings "DownloadsUrl", else the vendor's). Written from its caller, 115's
		/// AppOptions.GetSiteApkLink, the Android package link of the desktop app.
		/// </summary>
		public static string PATH_SERVER
		{
			get { return ConfigurationManager.AppSettings["DownloadsUrl"] ?? DefaultDownloadsUrl; }
		}

		/// <summary>
		/// The package fileName in the download folder siteDir, when the versions list names it (as id) with a version
		/// not older than minVersion; null when it does not. Written from its caller, AppOptions.GetSiteApkLink.
		/// </summary>
		public static SoftwareVersionDescription IsUpdateAvailableFullInfoPath(string siteDir, Version minVersion, string fileName)
		{
			Version version = FindVersion(fileName);
			if (version == null || version < minVersion)
				return null;
			return new SoftwareVersionDescription { FilePath = siteDir + "/" + fileName };
		}

		/// <summary>
		/// The version the versions list gives for the id, or null when it names none.
		/// </summary>
		static Version FindVersion(string id)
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
				return new Version(n.Attributes["version"].Value);
			}
			return null;
		}

		/// <summary>
		/// A published build: where it is downloaded from.
		/// </summary>
		public class SoftwareVersionDescription
		{
			public string FilePath { get; set; }
		}
	}
}
