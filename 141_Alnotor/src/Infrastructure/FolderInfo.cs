using System.IO;

namespace Alnotor.Infrastructure
{
	/// <summary>
	/// The folders of one database (AppInstance.Folders). The platform folders and their names are in
	/// 023_Alnotor/src/Cassini/FolderInfo.cs, the other half of this class. Written from the callers in
	/// AppInstance, AppInstanceSettings, PlatformComponents, BackupTools and AppDescription.
	/// </summary>
	public partial class FolderInfo
	{
		readonly AppInstance appInstance;

		public FolderInfo(AppInstance appInstance)
		{
			this.appInstance = appInstance;
		}

		public string PlatformDefaultBasesDir { get { return GetPlatformDefaultBasesDir(); } }
		public string PlatformDataServiceDir { get { return GetPlatformDataServiceDir(); } }
		public string PlatformPrintServiceDir { get { return GetPlatformPrintServiceDir(); } }

		public string DataServicePath { get { return Path.Combine(appInstance.Folder, DATA_SERVICE_SUBFOLDER); } }
		public string DataServiceBinPath { get { return Path.Combine(DataServicePath, "bin"); } }
		public string PrintServicePath { get { return Path.Combine(appInstance.Folder, PRINT_SERVICE_SUBFOLDER); } }
		public string PrintServiceBinPath { get { return Path.Combine(PrintServicePath, "bin"); } }

		public string BackupPath { get { return Path.Combine(appInstance.Folder, PATH_BACKUP); } }
		public string CustomSettingsPath { get { return Path.Combine(appInstance.Folder, CUSTOM_SETTINGS_FILE_NAME); } }
		public string CustomSettingsDefaultsPath { get { return Path.Combine(appInstance.Folder, CUSTOM_SETTINGS_DEFAULTS_FILE_NAME); } }

		/// <summary>
		/// A folder named by the database's "forcefolder.txt" (first line); none when the file is absent.
		/// </summary>
		public string ForceExchangeFolder
		{
			get
			{
				string file = Path.Combine(appInstance.Folder, "forcefolder.txt");
				return File.Exists(file) ? File.ReadAllLines(file)[0].Trim() : "";
			}
		}

		/// <summary>
		/// Direct device exchange is forced by a "forcedevice.txt" file in the database folder.
		/// </summary>
		public bool ForceDeviceExchange { get { return File.Exists(Path.Combine(appInstance.Folder, "forcedevice.txt")); } }

		/// <summary>
		/// The forced exchange folder, else the database folder.
		/// </summary>
		public string ExchangeDataFolder
		{
			get
			{
				string forced = ForceExchangeFolder;
				return string.IsNullOrEmpty(forced) ? appInstance.Folder : forced;
			}
		}

		// A database may bring its own copy of a platform tool, at the same place under its folder;
		// otherwise the platform's copy is used.
		string Favorite(string subFolder, string exe, string platformPath)
		{
			string own = Path.Combine(Path.Combine(appInstance.Folder, subFolder), exe);
			return File.Exists(own) ? own : platformPath;
		}

		public string FavoriteClientInstallExePath { get { return Favorite(PATH_CLIENTINSTALLER, PATH_CLIENTINSTALLER_EXE, GetPlatformClientInstallExePath()); } }
		public string FavoriteXlsCsvExePath { get { return Favorite(PATH_XLSCSV_UTIL, PATH_XLSCSV_UTIL_EXE, GetPlatformXlsCsvExePath()); } }
		public string FavoriteRDPExePath { get { return Favorite(PATH_RDP_UTIL, PATH_RDP_UTIL_EXE, GetPlatformRDPExePath()); } }
		public string FavoriteDesktopExePath { get { return Favorite(PATH_DESKTOP, PATH_APPMAINMODULE_EXE, GetPlatformDesktopExePath()); } }
		public string FavoriteControlPanelExePath { get { return Favorite(PATH_CONTROLPANEL, PATH_CONTROLPANEL_EXE, GetPlatformControlPanelExePath()); } }
		public string FavoriteWinClientExePath { get { return Favorite("WinClient", "ZalvaVik.exe", GetPlatformWinClientExePath()); } }
	}
}
