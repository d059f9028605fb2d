/*
 * Lets the program exchange files with a handheld terminal through two ITerminal implementations.
 * AndroidDevice talks to a portable device through the PortableDevices library, and RemovableDisk
 * works on a removable drive through the ordinary file system. At construction,
 * Android11PlusDevice probes for a non-empty Android\data\<package>\files folder. When it finds
 * one, AndroidDevice takes its device and folder path from it. Otherwise AndroidDevice searches
 * device trees for a "zalvavikv3" or "zalvavik" folder. Most AndroidDevice file operations use the
 * device stored by Connect, so Connect must find a device before they are called; ProcessInfo only
 * holds three values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Management;
using System.Text.RegularExpressions;
using Alnotor;
using Alnotor.Warehouse;
using Alnotor.Infrastructure;
using Alnotor.ZalvaVik.Desktop;
using PortableDevices;
using MultiLang;
using Alnotor.Connectivity;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Probes all attached portable devices once, in the constructor. Device is the first device
	/// with a non-empty application files folder, and IsAndroid11Plus only records that Device is
	/// non-null.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
    public class Android11PlusDevice
	{
		/// <summary>
		/// May be null; then every known package name is probed.
		/// </summary>
		private readonly AppInstance appInstance;
		/// <summary>
		/// Package names whose Android\data\&lt;name&gt;\files folders are probed. The base
		/// ZalvaVik package is always tried, after the edition-specific one when an app description
		/// is available.
		/// </summary>
		private const string ZALVAVIK_PACKAGE_NAME = "com.alnotor.android.ZalvaVik.v3";
		private const string WAREHOUSE_PACKAGE_NAME = "com.alnotor.android.ZalvaVik.v3.WH";
		private const string CYRONIA_PACKAGE_NAME = "com.alnotor.android.ZalvaVik.v3.krv";
		private const string RETAIL_PACKAGE_NAME = "com.alnotor.android.ZalvaVik.v3.Retail";
		private const string EGAIS3_PACKAGE_NAME = "com.alnotor.android.ZalvaVik.v3.EGAIS3";
		private const string EXPRESS_PACKAGE_NAME = "com.alnotor.android.ZalvaVik.v3.Express";

	    /// <summary>
	    /// Наличие Android 11+
	    /// </summary>
	    public bool IsAndroid11Plus { get; }

	    /// <summary>
	    /// Android-устройство
	    /// </summary>
	    public PortableDevice Device { get; }

	    /// <summary>
	    /// Папка приложения на Android-устройстве
	    /// </summary>
	    public PortableDeviceFolder ApplicationFolder { get; private set; }

	    /// <summary>
	    /// Discovery runs here, so constructing this object connects to each attached device in
	    /// turn. The result then stays fixed for the object's lifetime.
	    /// </summary>
	    public Android11PlusDevice(AppInstance appInstance)
		{
		    this.appInstance = appInstance;

			Device = FindDevice();
		    IsAndroid11Plus = Device != null;
		}

	    /// <summary>
	    /// Поиск Android-устройства
	    /// </summary>
	    /// <returns></returns>
	    private PortableDevice FindDevice()
	    {
	        // A fresh collection is built and refreshed, so only devices attached at construction
	        // time are considered.
	        var devices = new PortableDeviceCollection();
	        devices.Refresh();

	        foreach (PortableDevice device in devices)
	        {
	            // FindDeviceObject sets ApplicationFolder as a side effect, so returning here
	            // leaves ApplicationFolder on the matching device's folder.
	            if (FindDeviceObject(device) != null)
	                return device;
	        }

	        return null;
	    }

	    /// <summary>
	    /// Поиск папки приложения на Android-устройстве
	    /// </summary>
	    /// <param name="device"></param>
	    /// <returns></returns>
	    private PortableDeviceObject FindDeviceObject(PortableDevice device)
	    {
	        try
	        {
	            // The device is opened only for the probe and is disconnected on both the match
	            // and no-match paths. An exception is logged and gives null.
	            device.Connect();

	            var pathsToApplicationFolder = GetPathsToApplicationFolder(device);

	            foreach (string pathToApplicationFolder in pathsToApplicationFolder)
	            {
	                PortableDeviceObject deviceObject = device.GetDeviceObject(pathToApplicationFolder);

	                // A path that resolves to something other than a folder leaves
	                // ApplicationFolder null.
	                ApplicationFolder = deviceObject as PortableDeviceFolder;
	                // The path is stored on the folder so AndroidDevice.GetZalvaVikPath can return
	                // it later.
	                if (ApplicationFolder != null)
	                    ApplicationFolder.Path = pathToApplicationFolder;

	                // With a null folder, the null-conditional comparison is false, as it is for
	                // an empty folder; either way the next candidate path is tried.
	                if (ApplicationFolder?.Files.Count > 0)
	                {
	                    device.Disconnect();

	                    return deviceObject;
	                }
	            }

	            device.Disconnect();
	        }
	        catch (Exception ex)
	        {
                Log.Write(ex);
	        }

	        return null;
        }
        /// <summary>
        /// Пути к папке со всеми файлами в устройстве
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        private List<string> GetPathsToApplicationFolder(PortableDevice device)
        {
            // The name of the first entry in the device contents is taken as the storage root for
            // every candidate path.
            string rootPath = device.GetContents(0).Files.FirstOrDefault()?.Name;

            if (string.IsNullOrEmpty(rootPath))
            {
                Log.Write("GetPathsToApplicationFolder. RootPath can`t be null", Log.LogType.Warning);
                return new List<string>();
            }
            
            // A null appInstance and a null description both lead to the full six-name list below.
            var appDescription = appInstance?.GetAppDescription();

            var pathsToApplicationFolder = new List<string>(2);

            // With a description, the first entry is the edition's package, or an empty string
            // when no edition check matches. For example, a warehouse description gives [WH
            // package, base package], so the WH folder is probed first.
            var packageNames = appDescription == null
                ? new List<string>(6)
                {
                    ZALVAVIK_PACKAGE_NAME,
                    WAREHOUSE_PACKAGE_NAME,
                    CYRONIA_PACKAGE_NAME,
                    RETAIL_PACKAGE_NAME,
                    EGAIS3_PACKAGE_NAME,
                    EXPRESS_PACKAGE_NAME
                }
                : new List<string>(2)
                {
                    AppOptions.IsWareHouse(appDescription)
                        ? WAREHOUSE_PACKAGE_NAME
                        : AppOptions.IsCyronia(appDescription)
                            ? CYRONIA_PACKAGE_NAME
                            : AppOptions.IsRetail(appDescription)
                                ? RETAIL_PACKAGE_NAME
                                : AppOptions.IsEgais3(appDescription)
                                    ? EGAIS3_PACKAGE_NAME
                                    : AppOptions.IsExpress(appDescription)
                                        ? EXPRESS_PACKAGE_NAME
                                        : string.Empty,
                    ZALVAVIK_PACKAGE_NAME,
                };

            // Empty names are dropped, so an unmatched edition leaves only the base package. With
            // root "Phone" and the base package, this gives
            // "\Phone\Android\data\com.alnotor.android.ZalvaVik.v3\files".
            foreach (string name in packageNames.Where(name => !string.IsNullOrEmpty(name)))
                pathsToApplicationFolder.Add($"\\{rootPath}\\Android\\data\\{name}\\files");

            return pathsToApplicationFolder;
        }
    }

    /// <summary>
    /// ITerminal over a portable device. Every file operation goes through dev, which only Connect
    /// sets.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class AndroidDevice : ITerminal, IDisposable
	{
		/// <summary>
		/// Created once. When IsAndroid11Plus is true, device choice and the application path come
		/// from it instead of folder-name searches.
		/// </summary>
		private readonly Android11PlusDevice android11PlusDevice;
        /// <summary>
        /// Null before a successful Connect and after Disconnect; Connected reports exactly that.
        /// </summary>
        private PortableDevice dev;

		/// <summary>
		/// Создает экземпляр коммуникатора с устройством
		/// </summary>
		public AndroidDevice() : this(null) { }

        /// <summary>
        /// Создает экземпляр коммуникатора с устройством
        /// </summary>
	    public AndroidDevice(AppInstance appInstance)
	    {
		    android11PlusDevice = new Android11PlusDevice(appInstance);
	    }

		/// <summary>
		/// Depth-first search over the already enumerated tree; the match's Path is built from
		/// parent names, such as "\Internal storage\ZalvaVikv3".
		/// </summary>
		private PortableDeviceObject FindDeviceObject(string parent, IList<PortableDeviceObject> objects, Predicate<PortableDeviceObject> pr)
		{
			foreach (var o in objects)
			{
				// The predicate is tested before descending, so a matching folder is returned
				// without searching inside it. Children are visited only under non-matching
				// folders.
				if (pr(o))
				{
					// The built path is written onto the matched object itself, and callers read
					// it back from there.
					o.Path = parent + "\\" + o.Name;
					return o;
				}

                if (o is PortableDeviceFolder)
				{
                    var o2 = FindDeviceObject(parent + "\\" + o.Name, ((PortableDeviceFolder)o).Files, pr);
					if (o2 != null) return o2;
				}
			}

			return null;
		}

		/// <summary>
		/// When IsAndroid11Plus is true, the probed device is returned. Otherwise the result is the
		/// first device whose enumerated tree has a zalvavikv3 folder.
		/// </summary>
		private PortableDevice FindDeviceWithZalvaVik()
		{
            if (android11PlusDevice != null && android11PlusDevice.IsAndroid11Plus)
                return android11PlusDevice.Device;

            var result = GetDeviceByFolderName("zalvavikv3");
            // A device whose id contains "activesync" is rejected even though it has the folder.
            if (result != null && result.DeviceId.Contains("activesync")) result = null;
            return result;
		}

		/// <summary>
		/// Проверяет подключен ли какое-либо устройство (терминал)
		/// </summary>
		public bool IsAndroidDeviceConnected()
		{
			// The first folder name found on any device decides the answer, in this fixed order.
			// Android, DCIM, mnt, LOST.DIR and ZalvaVikv3 give true; Windows, Application Data,
			// Program Files and ZalvaVik give false. Each check enumerates all devices again, so a
			// device with both Android and Windows folders reports true because Android is tested
			// first.
			if (GetDeviceByFolderName("Android") != null) return true;
			if (GetDeviceByFolderName("DCIM") != null) return true;
			if (GetDeviceByFolderName("Windows") != null) return false;
			if (GetDeviceByFolderName("mnt") != null) return true;
            if (GetDeviceByFolderName("Application Data") != null) return false;
			if (GetDeviceByFolderName("LOST.DIR") != null) return true;
            if (GetDeviceByFolderName("Program Files") != null) return false;
            if (GetDeviceByFolderName("ZalvaVik") != null) return false;
            if (GetDeviceByFolderName("ZalvaVikv3") != null) return true;
			return false;
		}
	
		/// <summary>
		/// Returns the first device whose GetContents(2) tree has a folder of this name at any
		/// depth, compared case-insensitively. Devices that throw while connecting or enumerating
		/// are skipped without logging.
		/// </summary>
		private PortableDevice GetDeviceByFolderName(string folderName)
		{
			var devices = new PortableDeviceCollection();
			devices.Refresh();

			PortableDevice result = null;
			foreach (PortableDevice device in devices)
			{
				try
				{
					device.Connect();
					PortableDeviceFolder rootFolder = device.GetContents(2);
					var o = FindDeviceObject("", rootFolder.Files, (obj) =>
					{
						PortableDeviceFolder objFolder = obj as PortableDeviceFolder;
						if (objFolder != null && string.Equals(objFolder.Name, folderName, StringComparison.InvariantCultureIgnoreCase))
							return true;
						return false;
					});

					if (o != null)//Папка есть
					{
						result = device;
						break;
					}
				}
				catch (Exception)
				{
				}
			}
            // Every device is disconnected afterwards, including the returned one, so Connect has
            // to open it again before use.
            foreach (PortableDevice device in devices)
            {
                device.Disconnect();
            }
			return result;
		}

		/// <summary>
		/// Проверяет есть ли подключенное устройство с ZalvaVik
		/// </summary>
		public bool DeviceWithZalvaVikConnected()
		{
            return FindDeviceWithZalvaVik() != null;
		}

		/// <summary>
		/// Возвращает путь к папке в которой находится ZalvaVik на устройстве
		/// </summary>
		public string GetZalvaVikPath()
		{
		    // When IsAndroid11Plus is true, the stored folder path is returned without using dev.
		    if (android11PlusDevice != null && android11PlusDevice.IsAndroid11Plus)
		        return android11PlusDevice.ApplicationFolder.Path;

            // Otherwise dev must already be connected, and the same depth-first search runs on its
            // enumerated tree.
            PortableDeviceFolder rootFolder = dev.GetContents(2);

            var o = FindDeviceObject("", rootFolder.Files, (obj) =>
            {
                PortableDeviceFolder objFolder = obj as PortableDeviceFolder;
                if (objFolder != null && string.Equals(objFolder.Name, "zalvavikv3", StringComparison.InvariantCultureIgnoreCase))
                    return true;
                return false;
            });
	
	        // "zalvavikv3" takes priority over "zalvavik"; an empty string means neither
	        // was found.
	        if (o != null) return o.Path;

	        o = FindDeviceObject("", rootFolder.Files, (obj) =>
	        {
	            PortableDeviceFolder objFolder = obj as PortableDeviceFolder;
	            if (objFolder != null && string.Equals(objFolder.Name, "zalvavik", StringComparison.InvariantCultureIgnoreCase))
	                return true;
	            return false;
	        });

	        if (o == null)
	            return "";
	        return o.Path;
		}

		/// <summary>
		/// Подключиться к устройству
		/// </summary>
		public void Connect()
		{
			// dev is cleared first, so a failed search leaves Connected false instead of keeping
			// the previous device.
			dev = null;
			dev = FindDeviceWithZalvaVik();
			if (dev == null)
				return;
			// This reconnect is needed because the search in GetDeviceByFolderName disconnected
			// every device.
			dev.Connect();
		}

		public bool Connected
		{
			get { return dev != null; }
		}

		/// <summary>
		/// Отключиться от устройства
		/// </summary>
		public void Disconnect()
		{
			if (dev != null)
			{
				dev.Disconnect();
				dev = null;
			}
		}

		/// <summary>
		/// Проверка существования файла на устройстве
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public bool DeviceFileExists(string filePath)
		{
			// Any object at the path counts, whether a file or a folder.
			PortableDeviceObject o = dev.GetDeviceObject(filePath);
			return o != null;
		}

		public bool DeviceDirectoryExists(string dirPath)
		{
			PortableDeviceObject o = dev.GetDeviceObject(dirPath);
			return o != null && o is PortableDeviceFolder;
		}

		/// <summary>
		/// Копирует файл с компьютера на устройство
		/// </summary>
		public void CopyFileToDevice(string localFileName, string remoteFileName, bool overwrite)
		{
			try
			{
				// For example, "\Phone\ZalvaVikv3\in.dat" gives dir "\Phone\ZalvaVikv3", which
				// must already exist as a folder on the device.
				string dir = Path.GetDirectoryName(remoteFileName);
				PortableDeviceFolder targetFolder = dev.GetDeviceObject(dir) as PortableDeviceFolder;
				if (targetFolder == null) throw new Exception(TR.Translate("AZ6qDg-123", "Folder not found on the device ") + dir);

				// The transfer takes a name inside the folder, so a rooted path is reduced to its
				// file name. With overwrite, an existing file is deleted first.
				if (overwrite)
				{
					PortableDeviceFile existing = dev.GetDeviceObject(remoteFileName) as PortableDeviceFile;
					if (existing != null) dev.DeleteFile(existing);
				}
				if (Path.IsPathRooted(remoteFileName))
					remoteFileName = Path.GetFileName(remoteFileName);

				dev.TransferContentToDevice(localFileName, remoteFileName, targetFolder.Id);
			}
			catch
			{
				// The error is logged and rethrown unchanged. If the failure came after the
				// rooted-path reduction, the log shows only the file name as the target.
				Log.Write(string.Format(TR.Translate("AZ6p0A-115", "Failed to copy file from {0} to {1}"), localFileName, remoteFileName));
				throw;
			}
		}

		/// <summary>
		/// Копирует файл с устройства на компьютер
		/// </summary>
		public void CopyFileFromDevice(string localFileName, string remoteFileName, bool overwrite)
		{
			try
			{
				//Копируем файл
				PortableDeviceFile sourceFile = dev.GetDeviceObject(remoteFileName) as PortableDeviceFile;
				// A missing path, or one that is not a file, becomes an exception with a
				// translated message, which is logged and rethrown below.
				if (sourceFile == null) throw new Exception(TR.Translate("AZ6qEA-124", "No file found on the device ") + remoteFileName);
				dev.DownloadFile(sourceFile, localFileName);
			}
			catch
			{
				Log.Write(string.Format(TR.Translate("AZ6p0A-115", "Failed to copy file from {0} to {1}"), remoteFileName, localFileName));
				throw;
			}
		}
		public void DeleteDeviceFile(string filePath)
		{
			// A missing path or a non-file is ignored here, whereas DeleteDeviceDirectory throws
			// for a missing folder.
			PortableDeviceFile sourceFile = dev.GetDeviceObject(filePath) as PortableDeviceFile;
			if (sourceFile != null)
				dev.DeleteFile(sourceFile);
		}

		public void DeleteDeviceDirectory(string path, bool recursive)
		{
			PortableDeviceFolder sourceFolder = dev.GetDeviceObject(path) as PortableDeviceFolder;
			if (sourceFolder == null) throw new Exception(TR.Translate("AZ6qDg-123", "Folder not found on the device ") + path);
			dev.DeleteFolder(sourceFolder, recursive);
		}

		public void CreateDeviceDirectory(string path)
		{
			// Only the last segment is created, and its parent must exist. For example,
			// "\Phone\ZalvaVikv3\out" creates "out" inside "\Phone\ZalvaVikv3".
			string dir = Path.GetDirectoryName(path);
			string name = Path.GetFileName(path);
			PortableDeviceFolder targetFolder = dev.GetDeviceObject(dir) as PortableDeviceFolder;
			if (targetFolder == null) throw new Exception(TR.Translate("AZ6qDg-123", "Folder not found on the device ") + dir);
			dev.CreateFolder(name, targetFolder.Id);
		}
		/// <summary>
		/// Эмуляция работы Directory.GetFiles(path, pattern);
		/// </summary>
		/// <param name="path"></param>
		/// <param name="pattern"></param>
		/// <returns></returns>
		public string[] EnumFiles(string path, string pattern)
		{
			//pattern типа *.abc (стандрартный синтаксис шаблонов .NET)

			PortableDeviceFolder dir = dev.GetDeviceObject(path) as PortableDeviceFolder;
			if (dir == null) return new string[0];

			// "*.dat" is escaped to "\*\.dat" and then becomes "^.*\.dat$". Only * and ? act as
			// wildcards; every other character matches literally, and matching ignores case.
			pattern = "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$"; //Привведение шаблона к типу регулярного выражения
			List<string> result = new List<string>();
            foreach (PortableDeviceObject file in dir.Files)
			{
                // Only files directly inside the folder are listed, and as bare names, whereas
                // Directory.GetFiles in RemovableDisk returns paths.
                if (file is PortableDeviceFile && Regex.IsMatch(file.Name, pattern, RegexOptions.IgnoreCase))
				{
					result.Add(file.Name);
				}
			}

			return result.ToArray();
		}

		public string[] EnumDirectories(string path, string pattern)
		{
			// Directory enumeration is not provided for this terminal type, so callers always get
			// NotSupportedException.
			throw new NotSupportedException();
		}

		public long GetDeviceFileSize(string path)
		{
			PortableDeviceFile sourceFile = dev.GetDeviceObject(path) as PortableDeviceFile;
			// A missing path, or one that is not a file, gives 0.
			if (sourceFile == null) return 0;
			return (long)sourceFile.Size;
		}

		public DateTime GetLastWriteTime(string strFile)
		{
			// Returns DateTime.MinValue for every path.
			return DateTime.MinValue;
		}

		public string GetDeviceId()
		{
			try
			{
				// DeviceID is read from the application folder by downloading it to the temp
				// directory and decoding it as UTF-8. A missing folder or file, or any exception,
				// gives an empty string.
				string zalvavikPath = GetZalvaVikPath();
				if (string.IsNullOrEmpty(zalvavikPath)) return "";

                PortableDeviceFile sourceFile = dev.GetDeviceObject(zalvavikPath + "\\DeviceID") as PortableDeviceFile;
				if (sourceFile == null) return "";

				string tempPath = Path.GetTempPath();
				string tempFile = Path.Combine(tempPath, "DeviceID");

				dev.DownloadFile(sourceFile, tempFile);
				if (!File.Exists(tempFile)) return "";
				string DeviceId = "";

				using (FileStream fs = File.OpenRead(tempFile))
				{
					byte[] data = new byte[fs.Length];
					fs.Read(data, 0, (int)fs.Length);
					DeviceId = System.Text.Encoding.UTF8.GetString(data);
				}

				return DeviceId;
			}
			catch
			{
				return "";
			}
		}

		public string GetLastExchangeInfo(string subFolder)
		{
			try
			{
				string zalvavikPath = GetZalvaVikPath();
				if (string.IsNullOrEmpty(zalvavikPath)) return "";

                string dataFolder = Path.Combine(zalvavikPath, subFolder);
				// The file looked for is ExchangeInfo.exch inside <application path>\<subFolder>.
				PortableDeviceFile sourceFile = dev.GetDeviceObject(dataFolder + "\\ExchangeInfo.exch") as PortableDeviceFile;
				if (sourceFile == null)
				{
					// If the subfolder exists but the file does not, the user gets a
					// KnownException with instructions; a missing subfolder gives an empty string.
					// A non-folder object fails the cast, and that failure is caught below and
					// also gives an empty string.
					PortableDeviceFolder folder = (PortableDeviceFolder)dev.GetDeviceObject(dataFolder);
					if (folder != null) throw new KnownException(TR.Translate("AmrZ5Q-398", "The ExchangeInfo.exch file was not found on the device. Disconnect the device, launch ZalvaVik on it, and then connect it again. Sometimes only restarting the device can help."));
					
					return "";
				}

				string tempPath = Path.GetTempPath();
				string tempFile = Path.Combine(tempPath, "ExchangeInfo.exch");

                dev.DownloadFile(sourceFile, tempFile);
				if (!File.Exists(tempFile)) return "";
				string exchInfo = "";

				using (FileStream fs = File.OpenRead(tempFile))
				{
					byte[] data = new byte[fs.Length];
					fs.Read(data, 0, (int)fs.Length);
					exchInfo = System.Text.Encoding.UTF8.GetString(data);
				}

				return exchInfo;
			}
			catch (KnownException)
			{
				throw;
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// Uses Windows path rules, which produce the backslash-separated paths this class builds
		/// for device lookups.
		/// </summary>
		public string CombinePath(string path1, string path2)
		{
			return Path.Combine(path1, path2);		
		}

		/// <summary>
		/// Repeated calls do nothing more, since Disconnect checks for null.
		/// </summary>
		public void Dispose()
		{
			Disconnect();
		}

	}

	/// <summary>
	/// Holds a process id, executable and command line, all fixed at construction.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
    public class ProcessInfo
	{
		private uint processId;
		private string exeFile;
		private string cmdLine;

		public ProcessInfo(uint processId, string exeFile, string cmdLine)
		{
			this.processId = processId;
			this.exeFile = exeFile;
			this.cmdLine = cmdLine;
		}

		public uint ProcessId { get => processId; }
		public string ExeFile { get => exeFile; }
		public string CmdLine { get => cmdLine; }
	}

	/// <summary>
	/// ITerminal over a removable drive. All paths are ordinary file-system paths, so file
	/// operations work without Connect; only the cached application path depends on it.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
    public class RemovableDisk : ITerminal, IDisposable
	{
		/// <summary>
		/// Cached application folder; an empty value means not connected.
		/// </summary>
		private string zalvaVikFolderPath;

		public RemovableDisk()
		{
		}

		/// <summary>
		/// With safe set, errors are logged and give an empty path; otherwise they propagate. Only
		/// ready removable drives are checked, and ZalvaVikv3 is preferred over ZalvaVik.
		/// </summary>
		public static string FindZalvaVikPath(bool safe)
		{
            try
            {
                // Drives are checked in the order returned and the first match wins. For example,
                // E:\ZalvaVik is returned before drive F is looked at.
                foreach (var drive in DriveInfo.GetDrives())
                {
                    if (drive.DriveType == DriveType.Removable && drive.IsReady)
                    {
                        string path = Path.Combine(drive.RootDirectory.Name, "ZalvaVikv3");
                        if (Directory.Exists(path)) return path;
                        path = Path.Combine(drive.RootDirectory.Name, "ZalvaVik");
                        if (Directory.Exists(path)) return path;
                    }
                }
            }
            catch (Exception ex)
            {
                if (!safe) throw;
                Log.Write("Ошибка при поиске подключенного устройства с ZalvaVik.", ex);
            }
            return "";
        }

		/// <summary>
		/// The default is the non-throwing search, so an error reports false.
		/// </summary>
		public static bool DiskWithZalvaVikConnected(bool safe = true)
		{
			return !string.IsNullOrEmpty(RemovableDisk.FindZalvaVikPath(safe));
		}

		public string GetZalvaVikPath()
		{
			// The cache is filled lazily with the non-throwing search. An empty result is not
			// cached, so later calls search again until a folder is found.
			if (string.IsNullOrEmpty(zalvaVikFolderPath))
				zalvaVikFolderPath = RemovableDisk.FindZalvaVikPath(true);
			return zalvaVikFolderPath;
		}

		public void Connect()
		{
			zalvaVikFolderPath = "";
			// Unlike GetZalvaVikPath, Connect lets search errors propagate to the caller.
			zalvaVikFolderPath = RemovableDisk.FindZalvaVikPath(false);
		}
		
		public bool Connected 
		{
			get { return !string.IsNullOrEmpty(zalvaVikFolderPath); }
		}

		public void Disconnect()
		{
			zalvaVikFolderPath = "";
		}

		public bool DeviceFileExists(string filePath)
		{
			return File.Exists(filePath);
		}

		public bool DeviceDirectoryExists(string dirPath)
		{
			return Directory.Exists(dirPath);
		}

		public void CopyFileToDevice(string localFileName, string remoteFileName, bool overwrite)
		{
			// Here the overwrite flag is passed to File.Copy, so false throws when the target
			// already exists.
			File.Copy(localFileName, remoteFileName, overwrite);
		}

		public void CopyFileFromDevice(string localFileName, string remoteFileName, bool overwrite)
		{
			// The arguments are swapped so the copy runs from the device path to the local path.
			File.Copy(remoteFileName, localFileName, overwrite);
		}

		public void DeleteDeviceFile(string filePath)
		{
			File.Delete(filePath);
		}

		public void CreateDeviceDirectory(string path)
		{
			Directory.CreateDirectory(path);
		}

		public void DeleteDeviceDirectory(string path, bool recursive)
		{
			Directory.Delete(path, recursive);
		}

		public string[] EnumFiles(string path, string pattern)
		{
			return Directory.GetFiles(path, pattern);
		}

		public string[] EnumDirectories(string path, string pattern)
		{
			return Directory.GetDirectories(path, pattern);
		}

		public long GetDeviceFileSize(string path)
		{
			FileInfo fi = new FileInfo(path);
			return fi.Length;
		}

		public DateTime GetLastWriteTime(string strFile)
		{
			FileInfo fi = new FileInfo(strFile);
			return fi.LastWriteTime;
		}

		public string GetDeviceId()
		{
			try
			{
				{
					// DeviceID is copied to the temp directory first, overwriting any earlier
					// copy, and then read as UTF-8. Any failure gives an empty string.
					string zalvavikPath = GetZalvaVikPath();
					if (string.IsNullOrEmpty(zalvavikPath)) return "";

					string filename1 = Path.Combine(zalvavikPath, "DeviceID");
					if (!File.Exists(filename1)) return "";

					string tempPath1 = Path.GetTempPath();
					string filename2 = Path.Combine(tempPath1, "DeviceID");

					File.Copy(filename1, filename2, true);
					string DeviceId = "";

					using (FileStream fs = File.OpenRead(filename2))
					{
						byte[] data = new byte[fs.Length];
						fs.Read(data, 0, (int)fs.Length);
						DeviceId = System.Text.Encoding.UTF8.GetString(data);
					}

					return DeviceId;
				}
			}
			catch
			{
				return "";
			}
		}

		public string GetLastExchangeInfo(string subFolder)
		{
			try
			{
				{
					string zalvavikPath = GetZalvaVikPath();
					if (string.IsNullOrEmpty(zalvavikPath)) return "";

					string filename1 = Path.Combine(zalvavikPath, subFolder);
					// Here the file name is ExchangeInfo without an extension. A missing file
					// gives an empty string rather than the KnownException used by AndroidDevice.
					filename1 = Path.Combine(filename1, "ExchangeInfo");
					if (!File.Exists(filename1)) return "";

					string tempPath1 = Path.GetTempPath();
					string filename2 = Path.Combine(tempPath1, "ExchangeInfo");

					File.Copy(filename1, filename2, true);
					string exchInfo = "";

					using (FileStream fs = File.OpenRead(filename2))
					{
						byte[] data = new byte[fs.Length];
						fs.Read(data, 0, (int)fs.Length);
						exchInfo = System.Text.Encoding.UTF8.GetString(data);
					}

					return exchInfo;
				}
			}
			catch
			{
				return "";
			}
		}

		public string CombinePath(string path1, string path2)
		{
			return Path.Combine(path1, path2);
		}

		/// <summary>
		/// Only clears the cached path; no drive handle is held.
		/// </summary>
		public void Dispose()
		{
			Disconnect();
		}
	}
}
