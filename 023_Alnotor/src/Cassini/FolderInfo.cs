namespace Alnotor.Infrastructure
{
	using System;
	using System.IO;
	using System.Security.AccessControl;
	using System.Security.Principal;

	public partial class FolderInfo
	{
		public const string PATH_CLIENTINSTALLER = "Client Installer";
		const string PATH_CLIENTINSTALLER_EXE = "Setup.exe";

		public const string PATH_CONTROLPANEL = "Control Panel";
		const string PATH_CONTROLPANEL_EXE = "Alnotor.ZalvaVik.ControlPanel.exe";

		public const string PATH_UPDATE = "Update";
		const string PATH_UPDATE_EXE = "Alnotor.Update.exe";

		public const string PATH_LOGS = "Logs";
		public const string PATH_STATS = "Statistic";
		public const string PATH_DOCUMENTS = "Documents";
		public const string PATH_BACKUP = "Backup";

		public const string PATH_MAINSERVER = "Server";
		public const string PATH_APPSMANAGER = "AppsManager";
		public const string PATH_CONNECTIONS = "Connections";
		public const string PATH_DATAPROCESSORS = "DataProcessors";
		public const string PATH_LABELTEMPLATES = "LabelTemplates";
		public const string PATH_CONNECTIVITY = "Connectivity";
		public const string PATH_XLSCSV = "XlsCsv";
		public const string PATH_PROCESSINGS1C = "Обработки 1С";

		public const string PATH_XLSCSV_UTIL = "XlsCsvUtil";
		public const string PATH_XLSCSV_UTIL_EXE = "XlsCsvUtil.exe";
		public const string PATH_RDP_UTIL = "SyncUtil";
		public const string PATH_RDP_UTIL_EXE = "Alnotor.Synchronizer.exe";
		public const string PATH_DESKTOP = "Desktop";
		public const string PATH_APPMAINMODULE_EXE = "Alnotor.ZalvaVik.Desktop.exe";
		public const string PATH_ADDPRINTER_EXE = "PrinterSetup.InstallWizard.exe";
		public const string PATH_SUPPORT_EXE = "Support.exe";

		public const string CUSTOM_SETTINGS_FILE_NAME = "customsettings.xml";
		public const string CUSTOM_SETTINGS_DEFAULTS_FILE_NAME = "default_customsettings.xml";

		public const string PATH_TABLES = "Tables";
		public const string PATH_PATCHES = "Patches";

		public const string WEB_CONFIG_FILE_NAME = "web.config";

		public const string DATA_SERVICE_SUBFOLDER = "DataService";
		public const string PRINT_SERVICE_SUBFOLDER = "PrintService";
		public const string MANAGER_SERVICE_SUBFOLDER = "ManagerService";

		public const string DATA_SERVICE_DLL = "Alnotor.ZalvaVik.DataService.dll";
		public const string PRINTING_SERVICE_DLL = "Alnotor.ZalvaVik.PrintingService.dll";

		public const string PATH_SERVERADMIN = "Server Admin";
		const string PATH_SERVERADMIN_EXE = "Alnotor.ZalvaVik.ServerAdmin.exe";

		#region service messages
		/// <summary>
		/// Уровень записи сообщения, служит для задавания папки, куда будут складываться файлы лога.
		/// В зависимости от данного параметра будут получены разные пути для лога сообщений.
		/// При добавлении ранее не использовавшегося пользователем значения необходимо изменить связанный код по получению пути для логов сообщений:
		/// реализовать метод, возвращающий путь к своей папке лога сообщений и перегрузить метод, который определяет переданный уровень записи сообщения
		/// </summary>
		public enum LevelType
		{
			/// <summary>
			/// Запись в лог платформы
			/// </summary>
			Platform = 0,
			/// <summary>
			/// Запись в лог базы
			/// </summary>
			Base,
			/// <summary>
			/// Запись в лог подключения
			/// </summary>
			Connection,
			/// <summary>
			/// The running service's own log (131's print service): the platform's log folder
			/// </summary>
			Local,
			/// <summary>
			/// Запись в общий лог платформы для всех баз (сервер данных, 114)
			/// </summary>
			ForAllInstances,
			/// <summary>
			/// The handheld client's log (140's PathConfiguration.LogPath): the platform's log folder
			/// </summary>
			Server
		}

		/// <summary>
		/// Функция, в которой была выбрана запись в лог, служит для определения папки, куда будет сохранен лог
		/// При добавлении ранее не использовавшегося пользователем значения необходимо изменить связанный код по получению пути для логов сообщений:
		/// реализовать метод, возвращающий путь к своей папке лога сообщений и перегрузить метод, который определяет переданный уровень записи сообщения
		/// </summary>
		public enum LogFunction
		{
			/// <summary>
			/// Главный сервер
			/// </summary>
			MainServer,
			/// <summary>
			/// Сервер данных
			/// </summary>
			DataServer,
			/// <summary>
			/// Сервер печати
			/// </summary>
			PrintServer,
			/// <summary>
			/// Взаимодействие с COM
			/// </summary>
			Com,
			/// <summary>
			/// Установка платформы
			/// </summary>
			Install,
			/// <summary>
			/// Панель управления
			/// </summary>
			Panel,
			/// <summary>
			/// Инфраструктура
			/// </summary>
			Infrastructure,
			/// <summary>
			/// Сообщения
			/// </summary>
			Messages,
			/// <summary>
			/// Менеджер лицензии
			/// </summary>
			LicenseManaging,
			/// <summary>
			/// XlsCsv utility
			/// </summary>
			XlsCsv,
			/// <summary>
			/// WinClient
			/// </summary>
			WinClient,
			/// <summary>
			/// Messages from Active MQ
			/// </summary>
			ActiveMQ,
			/// <summary>
			/// To store information about system: info ADO versions etc
			/// </summary>
			SystemInfo,
			/// <summary>
			/// The storage connector (COM)
			/// </summary>
			Connector,
			/// <summary>
			/// The printing web service (131)
			/// </summary>
			PrintingWebService,
			/// <summary>
			/// Журнал сервера данных (114) и его ошибки
			/// </summary>
			Log,
			Errors,
			/// <summary>
			/// The handheld client's log (140)
			/// </summary>
			WarehouseMobileLog
		}

		/// <summary>
		/// The log file of a function at a level: the platform's log folder, the database's (appInstance)
		/// or its connection's (connectionId), e.g. Platform and Connector give ...\Alnotor\Logs\Connector.log.
		/// </summary>
		/// <summary>
		/// The log file of a function at a level that needs no database (the services' own logs, 131 and 114).
		/// </summary>
		public static string GetLogFilePath(LevelType levelType, LogFunction logFunction)
		{
			return GetLogFilePath(levelType, logFunction, null, null);
		}

		public static string GetLogFilePath(LevelType levelType, LogFunction logFunction, string connectionId, AppInstance appInstance)
		{
			string folder;
			if (levelType == LevelType.Base)
				folder = Path.Combine(appInstance.Folder, PATH_LOGS);
			else if (levelType == LevelType.Connection)
				folder = Path.Combine(appInstance.Folders.GetConnectionDataFolder(connectionId), PATH_LOGS);
			else
				folder = GetPlatformLogsDir();
			return Path.Combine(folder, logFunction + ".log");
		}
		#endregion

		#region interaction with files
		public static string GetPlatformInstallDir()
		{
			return PlatformRegistry.GetPlatformInstallDir();
		}

		public static string GetPlatformSupportDir()
		{
			// Путь к папке с настройками платформы
			string returnValue = Path.Combine(FolderInfo.GetPlatformDataDir(), "Support");

			CreateDirWithFullRights(returnValue);
			return returnValue;
		}

		public static string GetPlatformDataDir()
		{
			string returnValue = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Alnotor");
			CreateDirWithFullRights(returnValue);

			return returnValue;
		}

		public static string GetPlatformWinClientDataDir()
		{
			string returnValue = Path.Combine(GetPlatformDataDir(), "WinClient");

			CreateDirWithFullRights(returnValue);
			return returnValue;
		}

		public static string GetPlatformInfrastructureDir()
		{
			string returnValue = Path.Combine(GetPlatformDataDir(), "Common");

			CreateDirWithFullRights(returnValue);

			return returnValue;
		}

		public static string GetPlatformTemplatesDir()
		{
			string returnValue = Path.Combine(GetPlatformInfrastructureDir(), "Templates");

			CreateDirWithFullRights(returnValue);

			return returnValue;
		}

		public static string GetPlatformLabelTemplatesDir()
		{
			string returnValue = Path.Combine(GetPlatformInstallDir(), PATH_LABELTEMPLATES);

			// An install folder: only the installer writes it, so users get no rights to change it.
			Directory.CreateDirectory(returnValue);

			return returnValue;
		}

		public static string GetPlatformConnectivityDir()
		{
			string resultValue = GetPlatformInstallDir();
			if (string.IsNullOrEmpty(resultValue))
			{
				return "";
			}

			string returnValue = Path.Combine(resultValue, PATH_CONNECTIVITY);
			// An install folder of the connector assemblies: users get no rights to change it.
			Directory.CreateDirectory(returnValue);

			return returnValue;
		}

		public static string GetPlatformLicenseDir()
		{
			string returnValue = Path.Combine(GetPlatformDataDir(), "Licenses");

			CreateDirWithFullRights(returnValue);

			return returnValue;
		}

		public static string GetPlatformLogsDir()
		{
			string returnValue = Path.Combine(GetPlatformDataDir(), PATH_LOGS);

			CreateDirWithFullRights(returnValue);

			return returnValue;
		}

		public static string GetPlatformStatsDir()
		{
			string returnValue = Path.Combine(GetPlatformDataDir(), PATH_STATS);

			CreateDirWithFullRights(returnValue);

			return returnValue;
		}

		public static string GetPlatformControlPanelDataDir()
		{
			string returnValue = Path.Combine(GetPlatformDataDir(), PATH_CONTROLPANEL);
			CreateDirWithFullRights(returnValue);

			return returnValue;
		}

		public static string GetPlatformDefaultBasesDir()
		{
			string returnValue = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Alnotor\Databases");
			CreateDirWithFullRights(returnValue);

			return returnValue;
		}
		#endregion		

		#region data service
		public static string GetPlatformServerDir()
		{
			return Path.Combine(GetPlatformInstallDir(), PATH_MAINSERVER);
		}

		public static string GetPlatformServerExe()
		{
			return Path.Combine(GetPlatformServerDir(), @"Alnotor.ZalvaVik.Server.exe");
		}

		public static string GetPlatformServerAdminExe()
		{
			return Path.Combine(GetPlatformServerDir(), String.Format("{0}\\{1}", PATH_SERVERADMIN, PATH_SERVERADMIN_EXE));
		}

		public static string GetPlatformServerFirewallUtil()
		{
			return Path.Combine(GetPlatformInstallDir(), String.Format(@"FirewallUtil\FirewallUtil.exe", PATH_SERVERADMIN));
		}

		public static string GetPlatformManagerServiceDir()
		{
			return Path.Combine(GetPlatformServerDir(), MANAGER_SERVICE_SUBFOLDER);
		}

		public static string GetPlatformDataServiceDir()
		{
			return Path.Combine(GetPlatformServerDir(), DATA_SERVICE_SUBFOLDER);
		}

		public static string GetPlatformDataServiceBinDir()
		{
			return Path.Combine(GetPlatformDataServiceDir(), "bin");
		}

		public static string GetPlatformPrintServiceDir()
		{
			return Path.Combine(GetPlatformServerDir(), PRINT_SERVICE_SUBFOLDER);
		}

		public static string GetPlatformPrintServiceBinDir()
		{
			return Path.Combine(GetPlatformPrintServiceDir(), "bin");
		}

		public static string GetPlatformDataServiceWebConfigFileName()
		{
			return Path.Combine(GetPlatformDataServiceDir(), WEB_CONFIG_FILE_NAME);
		}

		public static string GetPlatformPrintServiceWebConfigFileName()
		{
			return Path.Combine(GetPlatformPrintServiceDir(), WEB_CONFIG_FILE_NAME);
		}

		public static string GetPlatformManagerServiceWebConfigFileName()
		{
			return Path.Combine(GetPlatformManagerServiceDir(), WEB_CONFIG_FILE_NAME);
		}
		#endregion


		#region Special folders
		public static string GetPlatformBackupPath()
		{
			string platformDataPath = GetPlatformDataDir();
			if (string.IsNullOrEmpty(platformDataPath))
			{
				return null;
			}
			string returnValue = Path.Combine(platformDataPath, PATH_BACKUP);
			return returnValue;
		}

		// C:\Program Files\Alnotor SoftWare\Alnotor ZalvaVik II.1\Update
		public static string GetPlatformUpdatePath()
		{
			string resultValue = GetPlatformInstallDir();
			if (string.IsNullOrEmpty(resultValue))
			{
				return null;
			}

			string returnValue = Path.Combine(resultValue, PATH_UPDATE);
			return returnValue;
		}

		// C:\Program Files\Alnotor SoftWare\Alnotor ZalvaVik II.1\Update\Alnotor.Update.exe
		public static string GetPlatformUpdateExePath()
		{
			string updatePath = GetPlatformUpdatePath();
			if (string.IsNullOrEmpty(updatePath))
			{
				return null;
			}

			string returnValue = Path.Combine(updatePath, PATH_UPDATE_EXE);
			return returnValue;
		}

		// C:\Program Files\Alnotor SoftWare\Alnotor ZalvaVik II.1\Control Panel
		public static string GetPlatformControlPanelPath()
		{
			string resultValue = GetPlatformInstallDir();
			if (string.IsNullOrEmpty(resultValue))
			{
				return null;
			}

			string returnValue = Path.Combine(resultValue, PATH_CONTROLPANEL);
			return returnValue;
		}

		// C:\Program Files\Alnotor SoftWare\Alnotor ZalvaVik II.1\Control Panel\Alnotor.ZalvaVik.ControlPanel.exe
		public static string GetPlatformControlPanelExePath()
		{
			string query = GetPlatformControlPanelPath();
			if (string.IsNullOrEmpty(query))
			{
				return null;
			}

			string returnValue = Path.Combine(query, PATH_CONTROLPANEL_EXE);
			return returnValue;
		}

		// C:\Program Files\Alnotor SoftWare\Alnotor ZalvaVik II.1\Client Installer
		public static string GetPlatformClientInstallPath()
		{
			string resultValue = GetPlatformInstallDir();
			if (string.IsNullOrEmpty(resultValue))
			{
				return "";
			}

			string returnValue = Path.Combine(resultValue, PATH_CLIENTINSTALLER);
			return returnValue;
		}

		// C:\Program Files\Alnotor SoftWare\Alnotor ZalvaVik II.1\Client Installer\Setup.exe
		public static string GetPlatformClientInstallExePath()
		{
			string returnValue = Path.Combine(GetPlatformClientInstallPath(), PATH_CLIENTINSTALLER_EXE);
			return returnValue;
		}

		public static string GetPlatformXlsCsvExePath()
		{
			string resultValue = GetPlatformInstallDir();
			if (string.IsNullOrEmpty(resultValue))
			{
				return "";
			}

			return Path.Combine(Path.Combine(resultValue, PATH_XLSCSV_UTIL), PATH_XLSCSV_UTIL_EXE);
		}

		public static string GetPlatformRDPExePath()
		{
			string resultValue = GetPlatformInstallDir();
			if (string.IsNullOrEmpty(resultValue))
			{
				return "";
			}

			return Path.Combine(Path.Combine(resultValue, PATH_RDP_UTIL), PATH_RDP_UTIL_EXE);
		}

		public static string GetPlatformSupportExePath()
		{
			string resultValue = GetPlatformInstallDir();
			if (string.IsNullOrEmpty(resultValue))
				return string.Empty;

			resultValue = Path.Combine(resultValue, PATH_DESKTOP);
			if (string.IsNullOrEmpty(resultValue))
				return string.Empty;

			return Path.Combine(resultValue, PATH_SUPPORT_EXE);
		}

		public static string GetPlatformDesktopExePath()
		{
			string resultValue = GetPlatformInstallDir();
			if (string.IsNullOrEmpty(resultValue))
			{
				return "";
			}

			return Path.Combine(Path.Combine(resultValue, PATH_DESKTOP), PATH_APPMAINMODULE_EXE);
		}

		public static string GetPlatformAddPrinterWizardExePath()
		{
			string resultValue = GetPlatformInstallDir();
			if (string.IsNullOrEmpty(resultValue))
			{
				return "";
			}

			return Path.Combine(Path.Combine(resultValue, PATH_CONTROLPANEL), PATH_ADDPRINTER_EXE);
		}

		// C:\Program Files\Alnotor SoftWare\Alnotor ZalvaVik II.1\AppsManager
		public static string GetPlatformAppsManagerPath()
		{
			string resultValue = GetPlatformInstallDir();
			if (string.IsNullOrEmpty(resultValue))
			{
				return null;
			}

			string returnValue = Path.Combine(resultValue, PATH_APPSMANAGER);
			return returnValue;
		}

		// C:\Program Files\Alnotor SoftWare\Alnotor ZalvaVik II.1\WinClient\ZalvaVik.exe
		public static string GetPlatformWinClientExePath()
		{
			string resultValue = GetPlatformInstallDir();
			if (string.IsNullOrEmpty(resultValue))
			{
				return "";
			}

			string returnValue = Path.Combine(resultValue, @"WinClient\ZalvaVik.exe");
			return returnValue;
		}

		// C:\Program Files\Alnotor SoftWare\Alnotor ZalvaVik II.1\LicenseManager\LicenseManager.exe
		public static string GetPlatformLicenseManagerExePath()
		{
			string resultValue = GetPlatformInstallDir();
			if (string.IsNullOrEmpty(resultValue))
			{
				return "";
			}

			string returnValue = Path.Combine(resultValue, @"LicenseManager\LicenseManager.exe");
			return returnValue;
		}
		#endregion


		#region Other functions
		public static bool IsPrintServiceFolder(string folder)
		{
			// в папке веб-сервиса такие файлы/подпапки
			//    PrintingService.asmx
			//    bin/Alnotor.Hosting.dll
			//    bin/Alnotor.ZalvaVik.PrintingService.dll
			// минимальные необходимые переменные

			return IsWebServiceFolder(folder, 
				Path.Combine(folder, "bin"), 
				"PrintingService.asmx",
				new string[] { PRINTING_SERVICE_DLL });
		}

		public static bool IsDataServiceFolder(string folder)
		{
			// в папке веб-сервиса такие файлы/подпапки
			//    DataStorage.asmx
			//    bin/Alnotor.Hosting.dll
			//    bin/Alnotor.ZalvaVik.DataService.dll
			// минимальные необходимые переменные

			return IsWebServiceFolder(folder, 
				Path.Combine(folder, "bin"), 
				"DataStorage.asmx",
				new string[] { DATA_SERVICE_DLL });
		}

		public static bool IsWebServiceFolder(string asmxFolder, string binFolder, string asmxFileName, string[] binDllArray)
		{
			// в папке веб-сервиса такие файлы/подпапки
			//    asmxFileName
			//    bin/Alnotor.Hosting.dll
			//    bin/+ дополнительные (не обязательно) сборки

			// папка много где может лежать, например
			/*
			data/*
			data/bin/Alnotor.ZalvaVik.DataService.dll
			*/
			// или ...main/default/base/{GUID}/data/*
			// или это все, только забит по другому путь - в другой диск 
			// путь к рабочей папке (asmxFolder) известно, а путь к сборкам определяется

			// asmx file
			if (!File.Exists(Path.Combine(asmxFolder, asmxFileName)))
			{
				return false;
			}

			// bin folder
			if (!Directory.Exists(binFolder))
			{
				return false;
			}

			// common app file
			if (!File.Exists(Path.Combine(binFolder, "Alnotor.Hosting.dll")))
			{
				return false;
			}

			if (binDllArray != null && binDllArray.Length > 0)
			{
				foreach(string oneDll in binDllArray)
				{
					if (!File.Exists(Path.Combine(binFolder, oneDll)))
					{
						return false;
					}
				}
			}

			return true;
		}
		#endregion


		#region Access rights
		public static void CreateDirWithFullRights(string path)
		{
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
				GetFullRightsForFolder(path);
			}
		}

		public static void GetFullRightsForFolder(string path)
		{
			try
			{
				DirectorySecurity sec = Directory.GetAccessControl(path);
				SecurityIdentifier users = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);

				// Let the local users change the directory and its contents (the desktop tools and each user's
				// 1C connector share these files); changing permissions or owner is left to owner and administrators.
				sec.AddAccessRule(new FileSystemAccessRule(users,
															 FileSystemRights.Modify,
															 InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
															 PropagationFlags.None,
															 AccessControlType.Allow));


				// Instead of creating a whole new directory, rewrite the existing directory's 
				// security to contain the new access control list (ACL).
				Directory.SetAccessControl(path, sec);
			}
			catch { }
		}
		#endregion
	}
}
