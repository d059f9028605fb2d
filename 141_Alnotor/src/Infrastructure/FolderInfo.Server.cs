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
		public string LabelTemplatesFolder { get { return Path.Combine(appInstance.Folder, PATH_LABELTEMPLATES); } }

		/// <summary>
		/// Where the exchangers keep copies of the main data files (environment, books) they replace;
		/// created on first use, as the platform folders are.
		/// </summary>
		public string MainBackupFolder
		{
			get
			{
				string folder = Path.Combine(MainDataFolder, PATH_BACKUP);
				CreateDirWithFullRights(folder);
				return folder;
			}
		}

		/// <summary>
		/// The log file of one function in the database's main data folder, e.g. Server\Logs\SystemInfo.log.
		/// </summary>
		public string GetMainLogFilePath(LogFunction logFunction)
		{
			return Path.Combine(Path.Combine(MainDataFolder, PATH_LOGS), logFunction + ".log");
		}

		/// <summary>
		/// The log folder in the database's main data folder (the data server writes the devices' logs to its DeviceLogs).
		/// </summary>
		public string MainLogFolder { get { return Path.Combine(MainDataFolder, PATH_LOGS); } }

		/// <summary>
		/// The database's own client installer folder (the data server's update service looks there first).
		/// </summary>
		public string ClientInstallPath { get { return Path.Combine(appInstance.Folder, PATH_CLIENTINSTALLER); } }

		/// <summary>
		/// The data folder of a connection (a connector) of the database; created on first use, as the platform folders are.
		/// </summary>
		public string GetConnectionDataFolder(string connectionId)
		{
			string folder = Path.Combine(Path.Combine(appInstance.Folder, PATH_CONNECTIONS), connectionId);
			CreateDirWithFullRights(folder);
			return folder;
		}
	}
}
