/*
 * Reads application settings once from the Config.xml asset into a key/value map held by a lazily
 * created singleton, and exposes typed accessors over that map. The boolean accessors parse
 * strings leniently, and their defaults differ from setting to setting. Static helpers unpack
 * bundled zip assets into the database or launch directories. Other helpers discover add-on
 * assemblies in the app's assets or in a folder on disk, create their extension types by
 * reflection, initialize them, and record and register them. A failure in one assembly or
 * extension is logged and does not stop the others from loading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

using Java.IO;

using Alnotor.Device;
using Alnotor.Carrier;

using Android.App;
using Android.Content.Res;

using ICSharpCode.SharpZipLib.Zip;
using Alnotor.Infrastructure;

namespace Alnotor.Warehouse.Compact.Config
{
	/// <summary>
	/// Instance members read the settings map; the static members handle zip extraction and
	/// extension loading and share only loadedExtentions.
	/// </summary>
	public class Config
	{
	    private static readonly object SyncRoot = new object();
	    /// <summary>
	    /// Volatile so the unlocked null check in Instance reads the fully published reference.
	    /// </summary>
	    private static volatile Config _instance;

	    /// <summary>
	    /// Filled only by Init and keyed case-sensitively. A duplicate key in Config.xml makes Add
	    /// throw, which escapes the Instance getter and leaves _instance null, so the next access
	    /// tries again.
	    /// </summary>
	    private readonly Dictionary<string, string> _configParams = new Dictionary<string, string>();

        private Config()
        {
            
        }

	    /// <summary>
	    /// Double-checked lock. Init runs inside the lock before _instance is assigned, so
	    /// another thread never sees the instance before its parameters are filled.
	    /// </summary>
	    public static Config Instance {
	        get {
                if (_instance == null) {
                    lock (SyncRoot) {
                        if (_instance == null) {
	                        var instance = new Config();
                            instance.Init();
                            _instance = instance;
                        }   
                    }
                }
                return _instance;
	        }
	    }

		/// <summary>
		/// May hold several ids separated by '|', which IsAppFiltered splits; the value is "" when
		/// the key is absent.
		/// </summary>
		public string AppTypeId { get { return getParam("appTypeId"); } }
		/// <summary>
		/// Defaults to true: only "false" in any case, or "0", turns it off. For example "FALSE"
		/// gives false, while "no" or a missing key gives true.
		/// </summary>
		public bool NeedExtractDemo 
        { 
            get 
            {
                string value = getParam("needExtractDemo");
                if (!String.IsNullOrEmpty(value))
                {
                    if (value.ToLowerInvariant() == "false" || value == "0")
                    {
                        return false;
                    }
                }

                return true; 
            } 
        }

	    /// <summary>
	    /// Uses the opposite default: only "true" in any case, or "1", enables it, so a missing key
	    /// or any other text gives false.
	    /// </summary>
	    public bool NeedAutoStartGPS
	    {
	        get
	        {
                string value = getParam("autoEnableGPS");
                if (!String.IsNullOrEmpty(value))
                {
                    if (value.ToLowerInvariant() == "true" || value == "1")
                    {
                        return true;
                    }
                }
                return false;
	        }
	    }

	    /// <summary>
	    /// Follows the same rule as NeedExtractDemo, so it is true unless the value is "false" or
	    /// "0".
	    /// </summary>
	    public bool NeedDeviceId 
        { 
            get
            {
                string value = getParam("needDeviceId");
                if (!String.IsNullOrEmpty(value))
                {
                    if (value.ToLowerInvariant() == "false" || value == "0")
                    {
                        return false;
                    }
                }

                return true; 
            } 
        }

		public string IntentBaseGuid
		{
			get { return getParam ("intentBaseGuid"); }
		}

		/// <summary>
		/// Returns true when the instance should be hidden. With AppTypeId "a|b", AppId "b" gives
		/// false and "c" gives true. Without AppTypeId nothing is filtered, even a null instance.
		/// Matching is exact, with no trimming, so "a| b" does not match "b".
		/// </summary>
		public bool IsAppFiltered(AppInstanceInfo instance)
		{
			if (String.IsNullOrEmpty (AppTypeId)) {
				return false;
			}
			if (instance == null || String.IsNullOrEmpty (instance.AppId)) {
				return true;
			}
			var appIds = AppTypeId.Split ('|');
			foreach (var appId in appIds) {
				if (instance.AppId == appId) {
					return false;
				}
			}
			return true;
		}

	    /// <summary>
	    /// If the asset is missing the map stays empty and every getter returns "". Only
	    /// appSettings/add elements that carry both a key and a value attribute are read.
	    /// </summary>
	    private void Init()
	    {
            var stream = AndroidOps.GetAssetStream ("Config.xml");
			if (stream == null) {
				return;
			}

		    var xDocument = XDocument.Load (stream);
		    var root = xDocument.Root;
		    if (root != null)
		    {
		        var root_appSettings = root.Element("appSettings");

		        if (root_appSettings != null)
		        {
                    foreach (var add in root_appSettings.Elements("add"))
		            {
		                var key = add.Attribute("key");
		                var value = add.Attribute("value");
		                if (key != null && value != null)
		                {
		                    _configParams.Add(key.Value, value.Value);
		                }
		            }
		        }
		    }
		}

        /// <summary>
        /// Returns "" instead of null for absent keys, so callers can test every setting with
        /// String.IsNullOrEmpty.
        /// </summary>
        private string getParam(string paramName)
        {
            if (!_configParams.ContainsKey(paramName))
            {
                return "";
            }

            return _configParams[paramName];
        }

		/// <summary>
		/// Unpacks IntentBase.zip into a subfolder named after appId under the main database path.
		/// </summary>
		public static void ExtractIntent(string appId)
		{
            string location = Path.Combine(PathConfiguration.MainDatabasePath, appId);

			ExtractZip("IntentBase.zip", location);
		}

		public static void ExtractDemoConfig()
		{
            string location = MainApp.LaunchDirectory;

			ExtractZip("Config.zip", location);
		}

		/// <summary>
		/// Asset enumeration starts at the asset root "". Matches are loaded from bytes through
		/// LoadAssemblyFromAsset and are also registered as assets.
		/// </summary>
		public static void LoadAssetsExtentions()
		{
		    Func<string, Assembly> assemblyLoadFunction = (string assemblyFile) =>
		    {
                // A name without a separator is used whole as the file, with an empty folder.
                // Otherwise the last segment is the file and the earlier segments are rejoined as
                // the folder.
                var fileWithSubfolder = assemblyFile.Split(Path.PathSeparator);
                string fileOnly = (assemblyFile);
                string folder = "";
                if (fileWithSubfolder.Length > 1)
                {
                    fileOnly = fileWithSubfolder[fileWithSubfolder.Length - 1];
                    folder = String.Join(Path.PathSeparator, fileWithSubfolder, 0, fileWithSubfolder.Length - 1);
                }
                return LoadAssemblyFromAsset(fileOnly, folder);
		    };

            Func<string, string[]> enumerateFileInDirFunction = (string folder) => Application.Context.Assets.List(folder);
            Func<string, bool> isAddonFolder = (string folderName) => IsAddonFolder(folderName);
		    LoadExtentionsInternal("", assemblyLoadFunction, enumerateFileInDirFunction, isAddonFolder, true);
		}

	    /// <summary>
	    /// Does nothing if the folder does not exist. Otherwise it loads the root folder itself,
	    /// then each direct subdirectory, and goes no deeper.
	    /// </summary>
	    public static void LoadFolderExtentions(string rootFolder)
	    {
	        if (!Directory.Exists(rootFolder))
	        {
	            return;
	        }
			Func<string, string[]> enumerateFileInDir = (string folder) => Directory.GetFiles(folder);
			Func<string, Assembly> assemblyLoadFunction = (string assemblyFile) => Assembly.LoadFrom(assemblyFile);

			// load the extention root folder
			LoadAddonFolderExtention(rootFolder, assemblyLoadFunction, enumerateFileInDir);

			// load all addons subfolders
	        var dirs = Directory.GetDirectories(rootFolder);
	        foreach (var folderName in dirs)
	        {
                LoadAddonFolderExtention(folderName, assemblyLoadFunction, enumerateFileInDir);
	        }
	    }

        /// <summary>
        /// Shared list of extensions whose Initialize returned without throwing, in load order.
        /// Nothing removes duplicates, so a type loaded twice appears twice.
        /// </summary>
        internal static List<IEnvironmentExtension> loadedExtentions = new List<IEnvironmentExtension>();

	    /// <summary>
	    /// Runs in two phases: it loads every .dll in the folder first, then finds and initializes
	    /// the extensions, so all sibling assemblies are already loaded when any of them
	    /// initializes. The outer catch also covers enumeration failures. Extensions loaded here
	    /// are never registered as assets.
	    /// </summary>
	    private static void LoadAddonFolderExtention(string folderName,
	        Func<string, Assembly> assemblyLoadFunction,
	        Func<string, string[]> enumerateFileInDir)
        {
            try
            {
				Log.Write(LR.Get("A folder with extensions has been found: ") + folderName, Log.LogType.Full);

				List<Assembly> extentionsAssemblies = new List<Assembly>();
				var files = enumerateFileInDir(folderName);
				foreach (var assemblyFile in files)
				{
					// The suffix check is case-sensitive, and null entries are skipped.
					if (assemblyFile != null && assemblyFile.EndsWith(".dll"))
					{
						try
						{
							var extAssembly = assemblyLoadFunction(Path.Combine(folderName, assemblyFile));
							extentionsAssemblies.Add(extAssembly);
						}
						catch (Exception ex)
						{
							Log.Write(LR.Get("It is not possible to upload an additional assembly to the application!"), ex);
						}
					}
				}
                List<IEnvironmentExtension> extentions = new List<IEnvironmentExtension>();
                foreach (var extentionAssembly in extentionsAssemblies)
                {
                    var extention = FindAddonExtention(extentionAssembly);
                    if (extention != null)
                    {
                        extentions.Add(extention);
                    }
                }
                if (extentions.Count == 0)
                {
                    Log.Write(string.Format(LR.Get("No extensions were found in the folder with extensions {0}."), folderName));
                    return;
                }

                Log.Write(string.Format(LR.Get("{1} extensions were found in the folder with extensions {0}."), folderName, extentions.Count), Log.LogType.Full);
                foreach (var extention in extentions)
                {
                    // Each extension gets its own try, so a failing Initialize skips only that one
                    // and it is not added to loadedExtentions.
                    try {
                        InitializeExtention(extention);
                    }
                    catch (Exception ex) {
                        
                        Log.Write(LR.Get("Extension initialization error. Type: ") + extention.GetType().Name, ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Error loading Addons."), ex);
            }

        }

	    /// <summary>
	    /// Scans a single level. AddonFolder entries are loaded as whole folders, and at the top
	    /// level only Alnotor.Addons*.dll files are loaded. Assets get isAsset=true so they are
	    /// also registered as assets.
	    /// </summary>
	    private static void LoadExtentionsInternal(string folder,
	        Func<string, Assembly> assemblyLoadFunction,
            Func<string, string[]> enumerateFileInDir, 
            Func<string, bool> isAddonFolder, 
	        bool isAsset = false)
		{
            var assemblyFiles = enumerateFileInDir(folder);

		    foreach (var assemblyFile in assemblyFiles)
		    {
                // Folder entries are checked first, so an AddonFolder entry never reaches the dll
                // name filter.
                if (isAddonFolder(assemblyFile))
                {
                    LoadAddonFolderExtention(assemblyFile, assemblyLoadFunction, enumerateFileInDir);
                    continue;
                }

				if (!IsAddonDllName(assemblyFile)) {
					continue;
                }
			    // The outer catch covers failures in loading the assembly and scanning its types.
			    // The inner catch covers only Initialize and logs the extension type name.
			    try
                {
                    var extAssembly = assemblyLoadFunction(assemblyFile);
				    var extention = FindAddonExtention(extAssembly);
				    if (extention == null) {
					    continue;
				    }

				    try {
                        InitializeExtention(extention, isAsset);
                    }
					catch (Exception ex) {
						Log.Write(String.Format(LR.Get("Couldn't load add-on to configuration '{0}'"), extention.GetType().Name), ex);
					}
				} catch (Exception ex) {
				    Log.Write(LR.Get("It is not possible to upload an additional assembly to the application!"), ex);
				}
		    }
		}

        /// <summary>
        /// Initialize runs first, so an extension that throws is never recorded or registered.
        /// </summary>
        private static void InitializeExtention(IEnvironmentExtension ext, bool isAsset = false)
        {
            ext.Initialize();
			Config.loadedExtentions.Add(ext);
            EnvironmentExtManager.AddExtension(ext);
            if (isAsset)
            {
                EnvironmentExtManager.AddAsset(ext);
            }
        }

        static bool IsAddonFolder(string folderName)
        {
            return folderName != null && folderName.StartsWith("AddonFolder");
        }

        static bool IsAddonDllName(string dllName)
		{
			return dllName != null
				&& dllName.StartsWith("Alnotor.Addons")
				&& dllName.EndsWith(".dll");
		}

		/// <summary>
		/// Only the first type assignable to IEnvironmentExtension is created, through its public
		/// parameterless constructor. GetTypes or CreateInstance failures propagate to the callers'
		/// catch blocks.
		/// </summary>
		static IEnvironmentExtension FindAddonExtention(Assembly assembly)
		{
			var extTypes = assembly.GetTypes();
			foreach (var type in extTypes) {
				if (typeof(IEnvironmentExtension).IsAssignableFrom (type)) {
					return Activator.CreateInstance(type) as IEnvironmentExtension;
				}
			}
			return null;
		}

		/// <summary>
		/// Reads the whole asset into memory and loads the assembly from the byte array; the
		/// StreamReader is used only for its BaseStream.
		/// </summary>
		private static Assembly LoadAssemblyFromAsset (string asset, string folder = "")
		{
			using (var reader = new StreamReader (AndroidOps.GetAssetStream (asset, folder))) {
				using (var memory = new MemoryStream ()) {
					reader.BaseStream.CopyTo (memory);
					return Assembly.Load (memory.ToArray ());
				}
			}
		}

		/// <summary>
		/// Creates the target directory first, so it exists even when the asset is missing.
		/// </summary>
		private static void ExtractZip(string filename, string location)
		{
            if (!Directory.Exists(location))
            {
                Directory.CreateDirectory(location);
            }

			// The previous DefaultCodePage is saved here and restored in finally, including on the
			// early return when the asset is missing.
			int oldCodePage = 0;
			try {
				//запомним старое значение для того, чтобы восстановить поведение по умолчанию
				oldCodePage = ZipConstants.DefaultCodePage;
				ZipConstants.DefaultCodePage = 866;

		        var stream = AndroidOps.GetAssetStream(filename);
				if (stream == null) {
					return;
				}

				var ais = new ZipInputStream (stream);
	            ZipEntry ze = null;
				Log.Write ("Decompress " + filename);
	            while ((ze = ais.GetNextEntry()) != null)
	            {                
					// A name taken from the entry's extra data is preferred over ze.Name, and
					// backslashes are turned into '/' before the name is joined to location.
					var name = DataStorage.GetNameFromExtraData (ze.ExtraData);
					if (String.IsNullOrEmpty (name)) {
						name = ze.Name;
					}
					name = name.Replace ('\\', '/');
                    var path = Path.Combine(location, name);

	                // Need to create directories if not exists, or
	                // it will generate an Exception...
                    if (!ze.IsDirectory)
                    {
	                    var fout = new Java.IO.File (path);
						if (!fout.Exists ()) {
							fout.ParentFile.Mkdirs ();
							fout.CreateNewFile ();
						}

						// Copies in 48 KB chunks until Read returns 0 at the end of the current
						// entry.
						byte[] mBuffer = new byte[49152];
						using (FileOutputStream fos = new FileOutputStream(path)) {
							while (true) {
								int readed = ais.Read (mBuffer, 0, mBuffer.Length);
								if (readed == 0) {
									break;
								}
								fos.Write (mBuffer, 0, readed);
							}
						}
						// Each written file is reported, one call per entry.
						MainApp.NotifyFileChanged(path);

			            ais.CloseEntry();
	                }
	            }
				ais.Close ();
			} catch (Exception ex) {
				// Any exception ends the extraction, but files written before it stay on disk.
				Log.Write ("Decompress error " + filename + ":", ex);
			} finally {
				try {
					ZipConstants.DefaultCodePage = oldCodePage;
				} catch {
				}			
			}
		}
	}
}
