using System.IO;

namespace Alnotor.Infrastructure
{
	/// <summary>
	/// The server's folders inside a database folder, which the Alnotor.Warehouse model (server side)
	/// reads its books, tables, patches and licences from.
	/// </summary>
	public partial class FolderInfo
	{
		public string MainDataFolder { get { return Path.Combine(appInstance.Folder, PATH_MAINSERVER); } }
		public string MainTablesFolder { get { return Path.Combine(MainDataFolder, PATH_TABLES); } }
		public string MainPatchesFolder { get { return Path.Combine(MainDataFolder, PATH_PATCHES); } }
		public string LicenseFolder { get { return Path.Combine(appInstance.Folder, "Licenses"); } }
		public string PlatformLicenseDir { get { return GetPlatformLicenseDir(); } }

		/// <summary>
		/// The data folder of a connection (a connector) of the database.
		/// </summary>
		public string GetConnectionDataFolder(string connectionId)
		{
			return Path.Combine(Path.Combine(appInstance.Folder, PATH_CONNECTIONS), connectionId);
		}
	}
}
