/*
 * Serves a handheld client's update checks and update packages through web methods.
 * GetClientVersion finds the newest client package in two install folders. It unpacks the cab
 * named in install20.ini and reads the version of one known library, then caches the result in a
 * static field. It also watches the cab files so that a change clears the cache. The Is* methods
 * compare the version or date a client reports with that cached data. The Prepare* methods build a
 * zip or copy in a fresh per-request folder and return its path relative to the app folder, so
 * InitializeService must run before them.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using System.IO;
using System.Security.Cryptography;
using System.Diagnostics;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using Alnotor.Warehouse.DataService.Authorization;
using Alnotor.Infrastructure;
using Alnotor.Security;
using Alnotor.Common;
using System.ComponentModel;
using CabinetFile;
using System.Text;
using System.Globalization;

namespace Alnotor.Warehouse
{
	// The desktop's version reader: Alnotor.FileVersionInfo (128, built in Alnotor.Common) is the handheld's, over coredll.
	using FileVersionInfo = System.Diagnostics.FileVersionInfo;

	/// <summary>
	/// Сводное описание для UpdateService
	/// </summary>
	[WebService(Namespace = "http://alnotor.ru/EasyWarehouse")]
	public class UpdateService : System.Web.Services.WebService
	{
		/// <summary>
		/// Instance of app.
		/// </summary>
		private static AppInstance _appInstance;

		/// <summary>
		/// DB ROOT PATH
		/// </summary>
		private const string			DB_ROOT_PATH = "%DB ROOT%";

		/// <summary>
		/// Client version & client install path
		/// </summary>
		private class CLIENT_DATA
		{
			/// <summary>
			/// Product version read from the matched library in the cab. Comparisons use Version
			/// operators, which order by major, minor, build, then revision.
			/// </summary>
			public Version	Version;
			public string	ClientInstallPath;
			/// <summary>
			/// Full path of the cab named in the ini file, which is also the file the watcher is
			/// given.
			/// </summary>
			public string	CabFile;
			/// <summary>
			/// Version's constructor throws on a malformed string. This constructor is only called
			/// inside _GetClientVersion's try, so a bad value there yields null.
			/// </summary>
			public CLIENT_DATA(string strVersion, string strClientInstallPath, string strCabFile)
				: this(new Version(strVersion), strClientInstallPath, strCabFile)
			{
			}
			public CLIENT_DATA(Version version, string strClientInstallPath, string strCabFile)
			{
				Version = version;
				ClientInstallPath = strClientInstallPath;
				CabFile = strCabFile;
			}
		}
		/// <summary>
		/// Shared by every request and every service instance. Null means not read yet or cleared
		/// by OnFSWatcher. If neither folder yields data, it stays null and the next call scans
		/// again.
		/// </summary>
		private static CLIENT_DATA _clientData;
		/// <summary>
		/// Set once the cab files have been handed to the watcher, so later rescans do not register
		/// them a second time.
		/// </summary>
		private static bool _fWatching;

		public UpdateService()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		
		/// <summary>
		/// Initializes the component.
		/// </summary>
		private void InitializeComponent()
		{
		}

		private IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		
		#region Service Messages

		/// <summary>
		/// Initializes the service.
		/// </summary>
		/// <param name="strAppInstance">The string AppInstance.</param>
		[WebMethod] 
		[AuthorizationPermit(RoleUserGroup.Administrators)]
		public void InitializeService(string strAppInstance)
		{
			// Static, so every later request on any service instance uses the deserialized app
			// instance.
			_appInstance = AppInstance.Deserialize(strAppInstance);
		}

		/// <summary>
		/// Clears resources.
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrators)]
		public void DisposeService()
		{
			// After the shared watcher is closed, cab changes no longer clear the cached client
			// data.
			Common.FileSystemWatcher.Close();
			Dispose(true);
		}

		/// <summary>
		/// Getting client version & install path
		/// </summary>
		/// <returns>CLIENT_DATA</returns>
		private CLIENT_DATA GetClientVersion()
		{
			// A cached result is returned without touching the disk. Only OnFSWatcher resets it.
			if (_clientData != null)
				return _clientData;
			try
			{
				FolderInfo folderInfo = new FolderInfo(_appInstance);
				//look in the path, where client was installed
				CLIENT_DATA clientData1 = _GetClientVersion(folderInfo.ClientInstallPath);
				//also, look in the path, where client can be stored
				CLIENT_DATA clientData2 = _GetClientVersion(FolderInfo.GetPlatformClientInstallPath());
				if (clientData1 != null && clientData2 == null)
					_clientData = clientData1;
				else if (clientData1 == null && clientData2 != null)
					_clientData = clientData2;
				else if (clientData1 != null && clientData2 != null)
				{
					if (clientData2.Version > clientData1.Version)
						_clientData = clientData2;
					else
						_clientData = clientData1;
				}
				// Both found cabs are watched even when only one was chosen, so a change to either
				// forces a rescan.
				if (!_fWatching)
				{
					if (clientData1 != null)
						Common.FileSystemWatcher.AddFile(clientData1.CabFile, OnFSWatcher);
					if (clientData2 != null)
						Common.FileSystemWatcher.AddFile(clientData2.CabFile, OnFSWatcher);
					_fWatching = true;
				}
				return _clientData;
			}
			catch (Exception ex)
			{
				Log.Write("UpdateService::GetClientVersion failed", ex);
				return null;
			}
		}

		/// <summary>
		/// Сбрасывает закэшированные данные клиента при изменении cab-файла.
		/// </summary>
		/// <param name="sender">Есть объект, который сгенерировал событие.</param>
		/// <param name="e">Аргументы события.</param>
		private void OnFSWatcher(object sender, FileSystemEventArgs e)
		{
			// Only clears the cache, so the next GetClientVersion call rescans both folders.
			_clientData = null;
		}

		/// <summary>
		/// Разбор ini-файла, поиск и анализ cab-пакета
		/// </summary>
		/// <param name="strClientInstallerPath">Путь, где лежат box-файлы.</param>
		/// <returns>Версия, которая была получена из cab-пакета.</returns>
		private CLIENT_DATA _GetClientVersion(string strClientInstallerPath)
		{
			// Declared outside the try so the finally block can remove the temporary extraction
			// folder on every exit after it was created, including early returns and exceptions.
			string strCabExpandedPath = null;
			try
			{
				if (!Directory.Exists(strClientInstallerPath))
					return null;

				//нужно найти и распаковать cab-архив

				//считываем ini-файл
				string strIni = Path.Combine(strClientInstallerPath, "install20.ini");
				if (!File.Exists(strIni))
					return null;

				IniFile iniFile = new IniFile(strIni);
				// The CabFiles entry of the App section is used as a single path relative to the
				// installer folder.
				string strCabs = iniFile.IniReadValue("App", "CabFiles");

				strCabs = Path.Combine(strClientInstallerPath, strCabs);
				if (!File.Exists(strCabs))
					return null;

				// Turns a unique temp file name into an empty folder: GetTempFileName creates a
				// file, the file is deleted, and a directory is created with its name.
				strCabExpandedPath = Path.GetTempFileName();
				File.Delete(strCabExpandedPath);
				Directory.CreateDirectory(strCabExpandedPath);

				TCabinetFile cabinetFile = new TCabinetFile(strCabs);
				cabinetFile.OutputDirectory = strCabExpandedPath;
				cabinetFile.ExtractAll();

				string[] arrFiles = Directory.GetFiles(strCabExpandedPath);
				foreach (string strFile in arrFiles)
				{
					// Read-only files would make the recursive Directory.Delete in finally throw,
					// so the flag is cleared on every extracted file first.
					FileAttributes attrib = File.GetAttributes(strFile);
					attrib &= ~FileAttributes.ReadOnly;
					File.SetAttributes(strFile, attrib);
				}

				foreach (string strFile in arrFiles)
				{
					FileVersionInfo info = FileVersionInfo.GetVersionInfo(strFile);
					// The version comes only from the file whose embedded original file name
					// matches. The names the files have inside the cab are not used, and if no
					// file matches, null is returned.
					if (string.IsNullOrEmpty(info.OriginalFilename))
						continue;
					if (info.OriginalFilename != "Alnotor.Compact.Core.dll")
						continue;

					// ProductVersion must be numeric dotted text. Any other text throws, and the
					// catch below returns null.
					return new CLIENT_DATA(info.ProductVersion, strClientInstallerPath, strCabs);
				}
				return null;
			}
			catch (Exception ex)
			{
				Log.Write("UpdateService::GetClientVersion failed", ex);
				return null;
			}
			finally
			{
				if (!string.IsNullOrEmpty(strCabExpandedPath))
					if (Directory.Exists(strCabExpandedPath))
						Directory.Delete(strCabExpandedPath, true);
			}
		}

        [WebMethod]
        [AuthorizationPermit(RoleUserGroup.Administrators)]
        [AuthorizationPermit(RoleUserGroup.ContentManager)]
        [AuthorizationPermit(RoleUserGroup.Users)]
        public bool IsSelfUpdate(string strVersion)
		{
			try
			{
				CLIENT_DATA clientInfo = GetClientVersion();
				if (clientInfo == null)
					return false;
                string strPath = Path.Combine(clientInfo.ClientInstallPath, "Update");
                if (!Directory.Exists(strPath))
					return false;

				string[] arrPath = Directory.GetFiles(strPath);
				foreach (string strFullName in arrPath)
				{
					// Contains is tested against the full path, so this is a substring match
					// rather than an exact file name match.
					if (strFullName.Contains("Alnotor.UpdateClient.exe"))
					{
						Version ver = new Version(strVersion);
						Version serverVer = new Version(FileVersionInfo.GetVersionInfo(strFullName).ProductVersion);

						if (serverVer > ver)
							return true;
					}
				}
			}
			catch (Exception ex)
			{
				Log.Write("IsSelfUpdate failed", ex);
			}
			return false;
		}

		[WebMethod]
        [AuthorizationPermit(RoleUserGroup.Administrators)]
        [AuthorizationPermit(RoleUserGroup.ContentManager)]
        [AuthorizationPermit(RoleUserGroup.Users)]
        public bool IsMainUpdate(string strVersionClient)
		{
			try
			{
				// An empty version throws inside the try, so the caller gets false after the error
				// is logged.
				if (string.IsNullOrEmpty(strVersionClient))
					throw new ArgumentNullException(strVersionClient);

				Version ver = new Version(strVersionClient);
				CLIENT_DATA clientInfo = GetClientVersion();
				if (clientInfo == null)
					return false;
				if (ver < clientInfo.Version)
					return true;
			}
			catch (Exception ex)
			{
				Log.Write("IsMainUpdate failed", ex);
			}
			return false;
		}

		[WebMethod]
        [AuthorizationPermit(RoleUserGroup.Administrators)]
        [AuthorizationPermit(RoleUserGroup.ContentManager)]
        [AuthorizationPermit(RoleUserGroup.Users)]
        public string IsUserUpdate(string strPreset, DateTime dtClient)
		{
			try
			{
				//need to look in root folder & in preset folder
				CLIENT_DATA clientInfo = GetClientVersion();
				if (clientInfo == null)
					return null;
				DateTime serverDateTime;
				// The preset's dated subfolders are searched first, then the install root's. The
				// date is returned via ToString in the server's current culture, and null means
				// nothing is newer than dtClient.
				string strUserUpdate = GetUpdateDir(clientInfo.ClientInstallPath, strPreset, dtClient, out serverDateTime);
				if (string.IsNullOrEmpty(strUserUpdate))
					strUserUpdate = GetUpdateDir(clientInfo.ClientInstallPath, null, dtClient, out serverDateTime);
				if (string.IsNullOrEmpty(strUserUpdate))
					return null;

				return serverDateTime.ToString();
			}
			catch (Exception ex)
			{
				Log.Write("IsUserUpdate failed", ex);
				return null;
			}
		}

		[WebMethod]
        [AuthorizationPermit(RoleUserGroup.Administrators)]
        [AuthorizationPermit(RoleUserGroup.ContentManager)]
        [AuthorizationPermit(RoleUserGroup.Users)]
        public string PrepareSelfUpdate()
		{
			try
			{
				CLIENT_DATA clientInfo = GetClientVersion();
                // The Update subfolder of the chosen install path holds the update client. The
                // first file whose path contains its name is the one copied.
                string strPath = Path.Combine(clientInfo.ClientInstallPath, "Update");
				string[] arrPath = Directory.GetFiles(strPath);
				foreach (string strFilePath in arrPath)
				{
					if (strFilePath.Contains("Alnotor.UpdateClient.exe"))
					{
						// A new folder per call, named from the caller's address and a fresh Guid,
						// so concurrent requests never share a file.
						string strAppUpdate = _appInstance.Folders.GetConnectionDataFolder(
							string.Format("{0}_{1}", HttpContext.Current.Request.UserHostAddressSafe(), Guid.NewGuid()));

						string strUpdateCopy = Path.Combine(strAppUpdate, "_Alnotor.UpdateClient.exe");
						File.Copy(strFilePath, strUpdateCopy, true);

						// Cuts off the app folder prefix and turns backslashes into slashes, so
						// the connection folder must lie inside _appInstance.Folder. Example:
						// folder C:\App and copy C:\App\X\_u.exe give /X/_u.exe.
						strUpdateCopy = strUpdateCopy.Substring(_appInstance.Folder.Length);
						strUpdateCopy = strUpdateCopy.Replace('\\', '/');

						return strUpdateCopy;
					}
				}
			}
			catch (Exception ex)
			{
				Log.Write("PrepareSelfUpdate failed", ex);
			}
			return null;
		}

		[WebMethod]
        [AuthorizationPermit(RoleUserGroup.Administrators)]
        [AuthorizationPermit(RoleUserGroup.ContentManager)]
        [AuthorizationPermit(RoleUserGroup.Users)]
        public string PrepareMainUpdate(string strPreset)
		{
			try
			{
				// Only the unique name is kept. The temp file is deleted, and the archive itself
				// is written into the per-request folder.
				string strTempPath = Path.GetTempFileName();
				File.Delete(strTempPath);
				strTempPath = Path.GetFileName(strTempPath);

				string strAppUpdate = _appInstance.Folders.GetConnectionDataFolder(
					string.Format("{0}_{1}", HttpContext.Current.Request.UserHostAddressSafe(), Guid.NewGuid()));

				strTempPath = Path.Combine(strAppUpdate, strTempPath);

				CLIENT_DATA clientInfo = GetClientVersion();
				List<string> arrList = new List<string>();

				//extract settings from preset
				XmlAttribute attributeIni = null;
				// A preset is read only if its xml resolves inside the Presets folder, so a name
				// such as ..\x is ignored. Its root may carry an ini attribute naming another ini
				// file.
				if (!string.IsNullOrEmpty(strPreset))
				{
					string strPresetsFolder = Path.Combine(clientInfo.ClientInstallPath, "Presets");
					string strPresetPath = Path.Combine(strPresetsFolder, strPreset + ".xml");
					if (IsInsideFolder(strPresetsFolder, strPresetPath))
					{
						XmlDocument xmlDoc = ExtractFilesForUpdateToList(clientInfo.ClientInstallPath, arrList, strPresetPath);
						if (xmlDoc != null)
							attributeIni = xmlDoc.SelectSingleNode("config").Attributes["ini"];
					}
				}

				//extract settings from client
				if (_appInstance != null)
				{
					// The product xml's file list is appended after the preset's. Duplicates are
					// skipped by ExtractFilesForUpdateToList.
					string strProductPath = Path.Combine(_appInstance.Folder, "Client Installer\\ZalvaVik.exe.xml");
					ExtractFilesForUpdateToList(clientInfo.ClientInstallPath, arrList, strProductPath);
				}

				//analysis of ini-file
				string strIni;
				// Without a preset ini attribute, the same install20.ini that GetClientVersion
				// reads is used.
				if (attributeIni == null)
					strIni = "install20.ini";
				else
					strIni = attributeIni.Value;
				strIni = Path.Combine(clientInfo.ClientInstallPath, strIni);
				Log.Write("\tIni file: " + strIni);

				IniFile iniFile = new IniFile(strIni);
				string strCabs = iniFile.IniReadValue("App", "CabFiles");

				strCabs = Path.Combine(clientInfo.ClientInstallPath, strCabs);
				Log.Write("\tCab file: " + strCabs);

				string strCabExpandedPath = Path.GetTempFileName();
				File.Delete(strCabExpandedPath);
				Directory.CreateDirectory(strCabExpandedPath);

				TCabinetFile cabinetFile = new TCabinetFile(strCabs);
				cabinetFile.OutputDirectory = strCabExpandedPath;
				cabinetFile.ExtractAll();

				string[] arrFiles = Directory.GetFiles(strCabExpandedPath);
				foreach( string strFile in arrFiles)
                {
					// Read-only is cleared so that the File.Move below and the final
					// Directory.Delete succeed.
					FileAttributes attrib = File.GetAttributes(strFile);
					attrib &= ~FileAttributes.ReadOnly;
					File.SetAttributes(strFile, attrib);
				}

				Log.Write("Files from cab archive:");
				foreach (string strFullName in arrFiles)
				{
					FileVersionInfo info = FileVersionInfo.GetVersionInfo(strFullName);

					// Files without an embedded original name are left out of the package.
					if (string.IsNullOrEmpty(info.OriginalFilename))
						continue;

					// strFullName is already a full path, so Path.Combine returns it unchanged.
					// Each file is then renamed to its embedded original name inside the same
					// folder.
					string strFileFullPath = Path.Combine(strCabExpandedPath, strFullName);
					string strFileOriginalFullPath = Path.Combine(strCabExpandedPath, info.OriginalFilename);
					File.Move(strFileFullPath, strFileOriginalFullPath);

					arrList.Add(strFileOriginalFullPath);
					Log.Write("\t\t" + strFullName + ", " + info.OriginalFilename + " (v" + info.ProductVersion + ")");
				}

				// Listed paths that do not exist are skipped. Level 9 is SharpZipLib's highest
				// compression, and each entry is named by file name only, through CompressFile.
				using (FileStream streamOut = File.Open(strTempPath, FileMode.Create, FileAccess.Write, FileShare.Read))
				{
					ZipOutputStream zipStream = new ZipOutputStream(streamOut);
					zipStream.SetLevel(9);

					foreach (string str in arrList)
					{
						if (File.Exists(str))
							CompressFile(str, zipStream);
					}
					zipStream.Close();
				}
				// Removes the extracted files only after the zip stream has been closed, since the
				// archive reads them.
				Directory.Delete(strCabExpandedPath, true);

				strTempPath = strTempPath.Substring(_appInstance.Folder.Length);
				strTempPath = strTempPath.Replace('\\', '/');
				return strTempPath;
			}
			catch (Exception ex)
			{
				Log.Write("PrepareMainUpdate failed", ex);
				return null;
			}
		}

		/// <summary>
		/// Expand the special environment variables from app settings.
		/// </summary>
		/// <param name="filePath">Path to the file.</param>
		/// <param name="founded">True if founded.</param>
		/// <returns>File path.</returns>
		private string ExpandCustomEnvironmentVars(string filePath, out bool founded)
		{
			// ToUpper makes the match case-insensitive; only the first marker is replaced.
			// Example: %db root%\Data with folder C:\App gives C:\App\Data. Without an app
			// instance the marker is simply removed. founded tells the caller not to prefix the
			// install path.
			founded = false;
			int index = filePath.ToUpper().IndexOf(DB_ROOT_PATH);
			if (index < 0)
				return filePath;
			founded = true;

			StringBuilder builder = new StringBuilder();
			if (index > 0)
				builder.Append(filePath.Substring(0, index));
			if (_appInstance != null)
				builder.Append(_appInstance.Folder);
			builder.Append(filePath.Substring(index + DB_ROOT_PATH.Length));
			return builder.ToString();
		}

		/// <summary>
		/// Loads the xml with external resolution turned off. For each config/files/add node, it
		/// resolves the from attribute into server file paths added to arrList without duplicates,
		/// and from values starting with device: are ignored. Returns the document, or null if the
		/// file is missing or cannot be parsed.
		/// </summary>
		private XmlDocument ExtractFilesForUpdateToList(string strClientInstallPath, List<string> arrList, string strXmlPath)
		{
			if (!File.Exists(strXmlPath))
				return null;

			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			try
			{
				xmlDoc.Load(strXmlPath);
			}
			catch (Exception ex)
			{
				Log.Write("Can't load " + strXmlPath, ex);
				return null;
			}

			foreach (XmlNode node in xmlDoc.SelectNodes("config/files/add"))
			{
				string strDir = node.Attributes["from"].Value;
				if (!strDir.StartsWith("device:"))
				{
					// System variables are expanded first; unknown ones stay as written. Braces
					// are then dropped before the custom marker is looked up.
					strDir = System.Environment.ExpandEnvironmentVariables(strDir);

					strDir = strDir.Replace("{", "");
					strDir = strDir.Replace("}", "");

					bool isCustom = false;
					strDir = ExpandCustomEnvironmentVars(strDir, out isCustom);
					// Relative paths are taken from the client install path. Path.Combine returns
					// strDir unchanged if it is already rooted.
					if (!isCustom)
						strDir = Path.Combine(strClientInstallPath, strDir);

					// A path with an extension is added as one file even if it is missing, because
					// the zip step skips missing files. Otherwise an existing folder adds only its
					// top-level files, not subfolders.
					if (Path.HasExtension(strDir))
					{
						if (!arrList.Contains(strDir))
							arrList.Add(strDir);
					}
					else if (Directory.Exists(strDir))
					{
						string[] arrSubfolderFiles = Directory.GetFiles(strDir);
						foreach (string str in arrSubfolderFiles)
						{
							if (!arrList.Contains(str))
								arrList.Add(str);
						}
					}
				}
			}
			return xmlDoc;
		}

		/// <summary>
		/// Picks the dated folder the same way IsUserUpdate does. It zips that folder's whole tree
		/// with names relative to it and returns the archive path relative to the app folder, or
		/// null when no folder is newer than dtLastUpdate.
		/// </summary>
		[WebMethod]
        [AuthorizationPermit(RoleUserGroup.Administrators)]
        [AuthorizationPermit(RoleUserGroup.ContentManager)]
        [AuthorizationPermit(RoleUserGroup.Users)]
        public string PrepareUserUpdate(string strPreset, DateTime dtLastUpdate)
		{
			try
			{
				CLIENT_DATA clientInfo = GetClientVersion();
				DateTime serverDateTime;
				string strUserUpdate = GetUpdateDir(clientInfo.ClientInstallPath, strPreset, dtLastUpdate, out serverDateTime);
				if (string.IsNullOrEmpty(strUserUpdate))
					strUserUpdate = GetUpdateDir(clientInfo.ClientInstallPath, null, dtLastUpdate, out serverDateTime);
				if (string.IsNullOrEmpty(strUserUpdate))
					return null;

				string strTempPath = Path.GetTempFileName();
				File.Delete(strTempPath);
				strTempPath = Path.GetFileName(strTempPath);

				strTempPath = Path.Combine(_appInstance.Folders.GetConnectionDataFolder(
					string.Format("{0}_{1}", HttpContext.Current.Request.UserHostAddressSafe(), Guid.NewGuid())), 
					strTempPath);

				string[] arrFiles = Directory.GetFiles(strUserUpdate);

				using (FileStream streamOut = File.Open(strTempPath, FileMode.Create, FileAccess.Write, FileShare.Read))
				{
					ZipOutputStream zipStream = new ZipOutputStream(streamOut);
					zipStream.SetLevel(9);

					// Entry names start after the folder and its separator. Example: C:\U\1 has
					// length 6, so the offset is 7, and C:\U\1\a\b.txt becomes a\b.txt (then
					// a/b.txt after CleanName).
					int nFolderOffset = strUserUpdate.Length + (strUserUpdate.EndsWith("\\") ? 0 : 1);
					CompressFolder(strUserUpdate, zipStream, nFolderOffset);

					zipStream.Close();
				}

				strTempPath = strTempPath.Substring(_appInstance.Folder.Length);
				strTempPath = strTempPath.Replace('\\', '/');
				return strTempPath;
			}
			catch (Exception ex)
			{
				Log.Write("PrepareUserUpdate failed", ex);
				return null;
			}
		}

		#endregion

		/// <summary>
		/// Reverses CompressFolder into strFolder. The UTF-8 name stored in the extra field is
		/// preferred over the entry's own name, and subfolders are created as needed. A failure on
		/// any entry is rethrown with the entry name and stops extraction.
		/// </summary>
		private void ExtractZipFile(string strFolder, byte[] arrData)
		{
			using (MemoryStream streamZip = new MemoryStream(arrData))
			{
				using (ZipFile zip = new ZipFile(streamZip))
				{
					foreach (ZipEntry entry in zip)
					{
						try
						{
							string strEntryName = GetNameFromExtraData(entry.ExtraData);
							if (string.IsNullOrEmpty(strEntryName))
								strEntryName = entry.Name;
							strEntryName = strEntryName.Replace('/', '\\');

							string strFullPath = Path.Combine(strFolder, strEntryName);
							string strFilePath = Path.GetDirectoryName(strEntryName);
							if (strFilePath.Length > 0)
							{
								string strPath = Path.Combine(strFolder, strFilePath);
								if (!Directory.Exists(strPath))
								{
									Directory.CreateDirectory(strPath);
								}
							}
							if (entry.IsFile)
							{
								byte[] buffer = new byte[4096];
								Stream streamInput = zip.GetInputStream(entry);

								using (FileStream streamOutput = File.Open(strFullPath, FileMode.Create, FileAccess.Write, FileShare.Read))
								{
									StreamUtils.Copy(streamInput, streamOutput, buffer);
								}
							}
						}
						catch (Exception ex)
						{
							throw new Exception("Ошибка распаковки папки или файла " + entry.Name, ex);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes the files of a folder first, then recurses into subfolders with the same offset,
		/// so every name stays relative to the top folder. A file that cannot be read is logged and
		/// its entry is still closed.
		/// </summary>
		private static void CompressFolder(string strParentDir, ZipOutputStream zipStream, int nFolderOffset)
		{
			string[] arrFiles = Directory.GetFiles(strParentDir);
			foreach (string strFilePath in arrFiles)
			{
				FileInfo fileInfo = new FileInfo(strFilePath);

				string strFileName = strFilePath.Substring(nFolderOffset);
				strFileName = ZipEntry.CleanName(strFileName);

				ZipEntry entry = new ZipEntry(strFileName);
				entry.DateTime = fileInfo.LastWriteTime;
				entry.Size = fileInfo.Length;
				entry.ExtraData = GetExtraDataFromName(strFileName);
				zipStream.PutNextEntry(entry);

				byte[] buffer = new byte[4096];
				try
				{
					using (FileStream streamReader = File.Open(strFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
					{
						StreamUtils.Copy(streamReader, zipStream, buffer);
					}
				}
				catch (Exception ex)
				{
					Log.Write("CompressFolder", ex);
				}
				zipStream.CloseEntry();
			}
			string[] arrFolders = Directory.GetDirectories(strParentDir);
			foreach (string strFolder in arrFolders)
			{
				CompressFolder(strFolder, zipStream, nFolderOffset);
			}
		}

		/// <summary>
		/// Adds one entry named by the file name alone, so folder structure is not kept.
		/// </summary>
		private static void CompressFile(string strFile, ZipOutputStream streamZip)
		{
			if (!File.Exists(strFile))
				return;

			FileInfo fileInfo = new FileInfo(strFile);

			string strFileName = Path.GetFileName(strFile);
			strFileName = ZipEntry.CleanName(strFileName);

			ZipEntry entry = new ZipEntry(strFileName);
			entry.DateTime = fileInfo.LastWriteTime;
			entry.Size = fileInfo.Length;
			entry.ExtraData = GetExtraDataFromName(strFileName);
			streamZip.PutNextEntry(entry);

			byte[] buffer = new byte[4096];
			try
			{
				using (FileStream streamReader = File.Open(strFile, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					StreamUtils.Copy(streamReader, streamZip, buffer);
				}
			}
			catch (Exception ex)
			{
				Log.Write("Compress file " + strFile + " failed", ex);
			}
			streamZip.CloseEntry();
		}

		/// <summary>
		/// Reads the extra-field tag that GetExtraDataFromName writes. It returns the UTF-8 text
		/// after the first five bytes (a version byte and four CRC bytes), or empty when the tag is
		/// absent so the caller falls back to entry.Name.
		/// </summary>
		private string GetNameFromExtraData(byte[] bEntryExtraData)
		{
			ZipExtraData extraData = new ZipExtraData(bEntryExtraData);
			Stream streamWithCyrillicName = extraData.GetStreamForTag(0x7075);
			if (streamWithCyrillicName == null)
				return string.Empty;

			byte[] bytes = new byte[streamWithCyrillicName.Length];
			streamWithCyrillicName.Read(bytes, 0, (int)streamWithCyrillicName.Length);

			string value = Encoding.UTF8.GetString(bytes, 5, bytes.Length - 5);
			return value;
		}

		/// <summary>
		/// Field layout: byte 1, then the CRC32 of the name encoded in code page 866, lowest byte
		/// first, then the name in UTF-8. Example: a three-letter ASCII name gives 8 data bytes.
		/// </summary>
		private static byte[] GetExtraDataFromName(string strEntryName)
		{
			byte[] bEncoded = Encoding.GetEncoding(866).GetBytes(strEntryName);

			ICSharpCode.SharpZipLib.Checksum.Crc32 crc = new ICSharpCode.SharpZipLib.Checksum.Crc32();
			
			crc.Reset();
			crc.Update(bEncoded);
			int ind = (int)crc.Value;

			byte[] bUTF = Encoding.UTF8.GetBytes(strEntryName);
			byte[] dataUnicodeName = new byte[bUTF.Length + 5];
			dataUnicodeName[0] = 0x01;
			dataUnicodeName[1] = (byte)(ind & 0xFF);
			dataUnicodeName[2] = (byte)((ind >> 8) & 0xFF);
			dataUnicodeName[3] = (byte)((ind >> 16) & 0xFF);
			dataUnicodeName[4] = (byte)((ind >> 24) & 0xFF);

			bUTF.CopyTo(dataUnicodeName, 5);

			ZipExtraData extraData = new ZipExtraData();
			extraData.AddEntry(0x7075, dataUnicodeName);
			return extraData.GetEntryData();
		}

		/// <summary>
		/// Compares full paths after giving the base exactly one trailing separator, so C:\P\a.xml
		/// is inside C:\P but C:\Px\a.xml is not. Case is ignored, and the base folder itself does
		/// not count as inside.
		/// </summary>
		private static bool IsInsideFolder(string strBaseFolder, string strPath)
		{
			string strFullBase = Path.GetFullPath(strBaseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
				+ Path.DirectorySeparatorChar;
			string strFullPath = Path.GetFullPath(strPath);
			return strFullPath.StartsWith(strFullBase, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Sorts numbered parts in descending order. Non-numeric extensions come before numeric
		/// ones, two non-numeric extensions are equal, and a.7z.002 comes before a.7z.001. A name
		/// without an extension makes Substring(1) throw.
		/// </summary>
		private static int CompareFilesByExtension(string file1, string file2)
		{
			//extensions are like .7z.NNN
			string strExt1 = Path.GetExtension(file1).Substring(1);
			string strExt2 = Path.GetExtension(file2);
			strExt2 = strExt2.Substring(1);

			bool fNotANumber1 = false, fNotANumber2 = false;
			int nNumber1 = 0, nNumber2 = 0;
			if (!int.TryParse(strExt1, out nNumber1))
				fNotANumber1 = true;
			if (!int.TryParse(strExt2, out nNumber2))
				fNotANumber2 = true;

			if (fNotANumber1 && fNotANumber2)
				return 0;
			else if (fNotANumber1)
				return -1;
			else if (fNotANumber2)
				return 1;

			if (nNumber1 == nNumber2)
				return 0;
			else if (nNumber1 > nNumber2)
				return -1;
			else
				return 1;
		}

		/// <summary>
		/// Scans every dated subfolder and keeps the one with the latest date that is later than
		/// dtClient. fileDate is
		/// set first so it stays DateTime.MinValue on every null return.
		/// </summary>
		private static string GetUpdateDir(string strClientInstallPath, string strPreset, DateTime dtClient, out DateTime fileDate)
		{
			try
			{
				fileDate = DateTime.MinValue;
				string strSearchPath = strClientInstallPath;
				if (!string.IsNullOrEmpty(strPreset))
				{
					// A preset is a subfolder of the install path. A name resolving outside it, or
					// to the install folder itself, gives null.
					strSearchPath = Path.Combine(strClientInstallPath, strPreset);
					if (!IsInsideFolder(strClientInstallPath, strSearchPath))
						return null;
				}

				if (!Directory.Exists(strSearchPath))
					return null;

				string[] arrPath = Directory.GetDirectories(strSearchPath);
				string strUpdateDir = null;
				foreach (string strFullName in arrPath)
				{
					string strFileName = Path.GetFileName(strFullName);
					DateTime date = DateTime.MinValue;
					// The name is first parsed in the server's current culture, then with the two
					// invariant dot patterns, such as 05.03.2021 14.30 or 05.03.21 14.30. Folders
					// matching neither are ignored.
					if (DateTime.TryParse(strFileName, out date)
						|| DateTime.TryParseExact(strFileName, new string[] { "dd.MM.yyyy HH.mm", "dd.MM.yy HH.mm" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
					{
						// Strictly later than dtClient, so a folder carrying the client's own date
						// is not offered again. The latest qualifying folder wins.
						if (date > dtClient && date > fileDate)
						{
							fileDate = date;
							strUpdateDir = strFullName;
						}
					}
				}
				return strUpdateDir;
			}
			catch (Exception ex)
			{
				// Logs the error and rethrows; both callers catch it and return null.
				Log.Write("Ошибка обновления", ex);
				throw;
			}

		}
	}

}
