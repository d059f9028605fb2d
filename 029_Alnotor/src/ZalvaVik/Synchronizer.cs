/*
 * Moves warehouse data between a PC and a handheld data-collection terminal: a Windows device
 * reached through Terminal, or an Android device running ZalvaVik. Upload turns source files into
 * XML books and documents in UploadFolder through an IDataConverter, then copies them to the
 * terminal's documents and configuration folders. Download pulls finished documents back, trims
 * them in demo mode, and passes them to the converter. Each run connects, checks the license
 * (which sets the shared demo flag), finds the app folder, and reads its documents path from
 * ZalvaVik.exe.config. Progress builds up through ProgressChanged, each public run ends with one
 * WorkCompleted event, and the Begin methods run the same work on a new thread.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using System.Reflection;
using Alnotor.Warehouse;
using Alnotor.Licensing;
using Alnotor.DataCollection.Xml;
using XmlSerializer = Alnotor.DataCollection.Xml.XmlSerializer;
using System.Windows.Forms;

namespace Alnotor.ZalvaVik
{
	/// <summary>
	/// Holds one terminal connection and the folder settings used across runs. Connect must succeed
	/// before any device call, and the conversion caches (products, pallets, environment) stay
	/// alive between runs of the same instance.
	/// </summary>
	public class Synchronizer
	{
		/// <summary>
		/// Set by every constructor call, so it refers to the most recently created instance.
		/// ShowOnProgress sends static progress calls to it.
		/// </summary>
		public static Synchronizer curSync = null;

		/// <summary>
		/// Built lazily by the Serializer property and shared by all instances.
		/// </summary>
		private static XmlSerializer serializer;
		private ITerminal terminal;
		private string uploadFolder;
		private string uploadConvertFolder;
		private string downloadFolder;
		private string uploadArchiveFolder;
		private string downloadArchiveFolder;
		private string licenseFolder;
        private string secondlicenseFolder;
		/// <summary>
		/// Progress is cumulative: each OnProgress adds its step to this value. OnWorkCompleted
		/// resets it to null, so the next run counts from zero.
		/// </summary>
		private ProgressInfo currentProgressInfo;
		private ProgressEventHandler progressChanged;
		private WorkCompletedEventHandler workCompleted;
		private IDataConverter dataConverter;
		private ProductsBook productsBook;
		private PalletsBook palletsBook;
		/// <summary>
		/// Cached warehouse environment. LoadEnvironment reloads it from UploadFolder, and
		/// ConvertCells always reloads it before use.
		/// </summary>
		private Warehouse.Environment environment = null;
		/// <summary>
		/// Starts true and becomes false only after a license check passes. Download then trims
		/// finished documents to three lines while this stays true.
		/// </summary>
		private bool demo = true;
		private bool isBusy = false;
		private bool notDeleteCompletedDocuments;
		
		/// <summary>
		/// A pipe-separated list of candidate base names; GetQuantityPoliciesFileName adds ".xml"
		/// to each one.
		/// </summary>
		private static string quantityPoliciesFileName = Resource.QuantityPoliciesQty_pol;
		public static string productsBookFileName = "Alnotor.Warehouse.ProductsBook.xml";
		public static string unitsBookFileName = "Alnotor.Warehouse.UnitsBook.xml";
		public static string palletsBookFileName = "Alnotor.Warehouse.PalletsBook.xml";
		public static string environmentFileName = "Alnotor.Warehouse.Environment.xml";

		public Synchronizer(string licenseFolder, string secondLicenseFolder)
		{
			// Only the first license folder is required; the second is stored as given.
			if (licenseFolder == null || licenseFolder == string.Empty) throw new ArgumentNullException("licenseFolder");
			
			this.licenseFolder = licenseFolder;
            this.secondlicenseFolder = secondLicenseFolder;
			// Registers this instance as the target of ShowOnProgress.
			curSync = this;
		}

		/// <summary>
		/// On first access, builds the shared serializer. Every type in the assembly holding
		/// WarehouseModelReference is registered with it, and the two model namespaces are added so
		/// type names can be resolved during deserialization.
		/// </summary>
		internal static XmlSerializer Serializer
		{
			get
			{
				if (serializer == null)
				{
					serializer = new XmlSerializer();
					Assembly ass = typeof(Alnotor.Warehouse.WarehouseModelReference).Assembly;
					Type[] tss = ass.GetTypes();
					foreach (Type t in tss)
					{
						serializer.TypeProvider.Add(t);
					}

					Alnotor.DataCollection.DataAccess.SerializationContext.TryOutNamespaces.Add("Alnotor.Warehouse");
					Alnotor.DataCollection.DataAccess.SerializationContext.TryOutNamespaces.Add("Alnotor.DataCollection");
				}
				return serializer;
			}
		}

		/// <summary>
		/// A null object becomes an empty string, so SaveObjectToFile writes an empty file for it.
		/// </summary>
		private static string SaveObjectToString(object obj)
		{
			if (obj == null) return "";
			return Serializer.Serialize(obj);
		}

		/// <summary>
		/// An empty or null string gives null instead of a deserialization error. This is how a
		/// missing file becomes a null object.
		/// </summary>
		private static object LoadObjectFromString(string objectXml)
		{
			if (objectXml == null || objectXml == "") return null;
			return Serializer.Deserialize(objectXml);
		}

		/// <summary>
		/// Always overwrites the target file, using UTF-8.
		/// </summary>
		private static void SaveXmlContent(string filename, string content)
		{
			using (StreamWriter writer = new StreamWriter(filename, false, Encoding.UTF8))
			{
				writer.Write(content);
			}
		}

		/// <summary>
		/// Gives "" for a missing file, so callers get null back instead of an exception.
		/// </summary>
		private static string LoadXmlContent(string filename)
		{
			if (!File.Exists(filename)) return "";

			string res = "";
			StreamReader reader = new StreamReader(filename);
			try
			{
				res = reader.ReadToEnd();
			}
			finally
			{
				if (reader != null) reader.Dispose();
			}
			return res;
		}

		/// <summary>
		/// Only deserialization errors are caught here: they are reported as an error progress
		/// message and give null. Read errors from LoadXmlContent sit outside the try and
		/// propagate.
		/// </summary>
		internal object LoadObjectFromFile(string fileName)
		{
			string xml = LoadXmlContent(fileName);
			try
			{
				return LoadObjectFromString(xml);
			}
			catch
			{
				OnProgress(0, string.Format(Resource.НеУдалосьЗагрузитьФайл0, fileName), true);
				return null;
			}
		}

		private static void SaveObjectToFile(object obj, string fileName)
		{
			string xml = SaveObjectToString(obj);
			SaveXmlContent(fileName, xml);
		}

		/// <summary>
		/// Gives the type-level ProductsBook.Version a fresh GUID, then persists the book together
		/// with its trie files into the folder. Both calls are static on ProductsBook.
		/// </summary>
		private static void SaveProducts(ProductsBook products, string folder)
		{
			ProductsBook.Version = Guid.NewGuid().ToString();
			ProductsBook.PersistWithTrie(folder, true);
		}

		/// <summary>
		/// Checks each pipe-separated name from quantityPoliciesFileName as "&lt;name&gt;.xml"
		/// inside UploadConvertFolder. Returns the first file that exists, or null if none do. For
		/// names "A|B" where only B.xml exists, the result is the full path of B.xml.
		/// </summary>
		public string GetQuantityPoliciesFileName()
		{
			string[] names = quantityPoliciesFileName.Split('|');
			string fileName = null;
			foreach (string nm in names)
			{
				string fn = Path.Combine(uploadConvertFolder, nm + ".xml");
				if (File.Exists(fn))
				{
					fileName = fn;
					break;
				}
			}
			return fileName;
		}

		/// <summary>
		/// Returns null if no candidate file exists or if the file does not deserialize to a
		/// QuantityPolicyCollection.
		/// </summary>
		public QuantityPolicyCollection GetQuantityPolicies()
		{
			string fileName = GetQuantityPoliciesFileName();
			if (fileName == null || fileName == "") return null;
			return LoadObjectFromFile(fileName) as QuantityPolicyCollection;
		}
		
		/// <summary>
		/// Disposes any previous connection, then picks a device type. A Windows terminal is
		/// preferred when Terminal.CanConnect succeeds. Otherwise an Android device is used if
		/// ZalvaVik is detected on it. Any exception, including a failure of Connect itself, is
		/// rethrown wrapped in the connection-failure message.
		/// </summary>
		private void Connect()
		{
			try
			{
				if (terminal != null) terminal.Dispose();

				if (Terminal.CanConnect())
				{
					terminal = new Terminal();
				}
				else if (new AndroidDevice().DeviceWithZalvaVikConnected())
				{
					terminal = new AndroidDevice();
				}
				terminal.Connect();
			}
			catch (Exception exc)
			{
				throw new Exception(Resource.НеУдалосьСоединение, exc);
			}
		}

		/// <summary>
		/// Ignores disposal errors and clears the field. The next connection check then sees null
		/// and reconnects.
		/// </summary>
		private void CloseTerminalSave()
		{
			try
			{
				if (terminal != null)
				{
					terminal.Dispose();
					terminal = null;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Copies license files from the device first; errors in that step are only logged. The
		/// device id is then checked against both license folders. demo is cleared only when
		/// LicenseManager.CheckLicense returns without throwing. Any failure sets demo back to true
		/// and rethrows, so callers decide whether to fall back to demo mode.
		/// </summary>
		private void CheckLicense()
		{
			try
			{
				try
				{
					LoadLicensesFromTerminal();
				}
				catch (Exception e)
				{
					Log.Write(Resource.НеПроверитьНаличиеЛицензийНаТерминале, e);
				}

				string id = terminal.GetDeviceId();

				LicenseManager.CheckLicense(new string[] { LicenseFolder, SecondLicenseFolder}, id, Resource.УтилитаПакетногоОбменаСТерминаламиСбораДанных);
				demo = false;
			}
			catch
			{
				demo = true;
				throw;
			}
		}

		/// <summary>
		/// Stamps the current local time into update.txt in the local folder and copies it into the
		/// terminal documents folder. IsTerminalProductsDifferent later requires this local file to
		/// exist.
		/// </summary>
		private void WriteUpdateFile(string configFolder, string terminalDocsFolder)
		{
			string file = Path.Combine(configFolder, "update.txt");
			using (StreamWriter writer = new StreamWriter(file, false))
			{
				writer.Write(DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"));
			}
			terminal.CopyFileToDevice(file, Path.Combine(terminalDocsFolder, "update.txt"), true);
		}

		/// <summary>
		/// Picks the overload by runtime type. Any other ITerminal gives "", which every caller
		/// treats as an error.
		/// </summary>
		private string GetRemoteAppPath(ITerminal terminal)
		{
			if (terminal is Terminal)
				return GetRemoteAppPath(terminal as Terminal);
			else if (terminal is AndroidDevice)
				return GetRemoteAppPath(terminal as AndroidDevice);
			else return "";
		}

		private string GetRemoteAppPath(AndroidDevice device)
		{
			return device.GetZalvaVikPath();
		}
		
		/// <summary>
		/// Lookup order: the "MC Sync" registry key, then the ZalvaVik key, each trying ProgDir
		/// before InstallDir. After that come fixed folders in order. A registry path is accepted
		/// only if it exists on the device. All errors are swallowed and give "".
		/// </summary>
		private string GetRemoteAppPath(Terminal rapi)
		{
			string appPath = "";
			try
			{
				object regAppKey = null;
				try
				{
					regAppKey = rapi.OpenRegistryLMSubKey(@"SOFTWARE\Apps\MC Sync");
					if (regAppKey != null)
					{
						// Windows XP
						try
						{
							appPath = rapi.GetRegistryKeyValue(regAppKey, "ProgDir", "") as string;
						}
						catch
						{
						}
						if (string.IsNullOrEmpty(appPath))
						{
							// Windows CE
							try
							{
								appPath = rapi.GetRegistryKeyValue(regAppKey, "InstallDir", "") as string;
							}
							catch
							{
							}
						}
						// The "as string" cast gives null for a value that is not a string. A null
						// path, or one that does not exist on the device, is reset to "" so the
						// next lookup runs.
						if (appPath == null || !rapi.DeviceFileExists(appPath)) appPath = "";
					}
				}
				catch
				{
				}
				if (appPath == "")
				{

					try
					{
						regAppKey = rapi.OpenRegistryLMSubKey(@"SOFTWARE\Apps\Alnotor ZalvaVik");
						if (regAppKey != null)
						{
							// Windows XP
							try
							{
								appPath = rapi.GetRegistryKeyValue(regAppKey, "ProgDir", "") as string;
							}
							catch
							{
							}
							if (string.IsNullOrEmpty(appPath))
							{
								// Windows CE
								try
								{
									appPath = rapi.GetRegistryKeyValue(regAppKey, "InstallDir", "") as string;
								}
								catch
								{
								}
							}
							if (appPath == null || !rapi.DeviceFileExists(appPath)) appPath = "";
						}
					}
					catch
					{
					}
				}
				// No registry entry gave a usable folder, so fixed locations are tried in this
				// order. The first one that exists wins, and "" remains if none do.
				if (string.IsNullOrEmpty(appPath))
				{
					if (rapi.DeviceFileExists(@"\Application\ZalvaVik")) appPath = @"\Application\ZalvaVik";
					else if (rapi.DeviceFileExists(@"\Application\Alnotor ZalvaVik")) appPath = @"\Application\Alnotor ZalvaVik";
					else if (rapi.DeviceFileExists(@"\FlashDisk\ZalvaVik")) appPath = @"\FlashDisk\ZalvaVik";
					else if (rapi.DeviceFileExists(@"\FlashDisk\Alnotor ZalvaVik")) appPath = @"\FlashDisk\Alnotor ZalvaVik";
					else if (rapi.DeviceFileExists(@"\Flash Disk\ZalvaVik")) appPath = @"\Flash Disk\ZalvaVik";
					else if (rapi.DeviceFileExists(@"\Flash Disk\Alnotor ZalvaVik")) appPath = @"\Flash Disk\Alnotor ZalvaVik";
					else if (rapi.DeviceFileExists(@"\Program Files\ZalvaVik")) appPath = @"\Program Files\ZalvaVik";
					else if (rapi.DeviceFileExists(@"\Program Files\Alnotor ZalvaVik")) appPath = @"\Program Files\Alnotor ZalvaVik";
				}
			}
			catch (Exception e)
			{
				Log.Write(Resource.ОшибкаОпределенияПутиКZalvaVikНаТСД, e);
			}
			return appPath;
		}

		/// <summary>
		/// Copies ZalvaVik.exe.config from the device to the temp folder and reads the appSettings
		/// key "documentsPath". If the key is missing, the result is appPath\Documents. If the
		/// value is missing or empty, appPath combined with Resource.Documents is used. Otherwise
		/// the value is used as given. The folder is created on the device if it does not exist.
		/// </summary>
		private string GetTerminalDocumentsFolder(string appPath)
		{
			string configFile = Path.Combine(appPath, "ZalvaVik.exe.config");
			if (!terminal.DeviceFileExists(configFile)) throw new SyncException(Resource.ФайлНастроекZalvaVikExeConfigНеНайденНаТерминалеПоПути + configFile);

			string tmpLoc = Path.Combine(System.IO.Path.GetTempPath(), "ZalvaVik.exe.config");
			terminal.CopyFileFromDevice(tmpLoc, configFile, true);
			XmlDocument config = new XmlDocument();
			config.Load(tmpLoc);
			string docsFolder;

			XmlNode node = config.SelectSingleNode("configuration/appSettings/add[@key='documentsPath']");
			if (node == null)
			{
				docsFolder = Path.Combine(appPath, "Documents");
			}
			else
			{
				XmlAttribute attr = node.Attributes["value"];
				if (attr == null || attr.Value == null || attr.Value == "") docsFolder = Path.Combine(appPath, Resource.Documents);
				else docsFolder = attr.Value;
			}

			if (!terminal.DeviceFileExists(docsFolder)) terminal.CreateDeviceDirectory(docsFolder);
			return docsFolder;
		}

		/// <summary>
		/// Returns true (copy needed) if any of the seven product files is missing on the device,
		/// if the local products.ver is missing, or if the device's products.ver cannot be copied.
		/// </summary>
		private bool NeedToCopyProductsBookToDevice(string docsFolder)
		{
			if (!terminal.DeviceFileExists(Path.Combine(docsFolder, productsBookFileName)) ||
				!terminal.DeviceFileExists(Path.Combine(docsFolder, "productsIndex.txt")) ||
				!terminal.DeviceFileExists(Path.Combine(docsFolder, "products.trie")) ||
				!terminal.DeviceFileExists(Path.Combine(docsFolder, "products.trie.1")) ||
				!terminal.DeviceFileExists(Path.Combine(docsFolder, "products.trie.2")) ||
				!terminal.DeviceFileExists(Path.Combine(docsFolder, "products.trie.3")) ||
				!terminal.DeviceFileExists(Path.Combine(docsFolder, "products.ver"))
				)
			{
				return true;
			}

			if (!File.Exists(Path.Combine(UploadFolder, "products.ver")))
				return true;

			string localVer = Path.Combine(Path.GetTempPath(), "productsLocal.ver");
			string terminalVer = Path.Combine(Path.GetTempPath(), "productsDevice.ver");

			try
			{
				terminal.CopyFileFromDevice(terminalVer, Path.Combine(docsFolder, "products.ver"), true);
			}
			catch
			{
				return true; //probably no file, so assume that locale book is different
			}

			// If the local copy fails, it waits two seconds and retries once. A second failure
			// gives true.
			int fileRepeatNum = 0; //sometimes file is locked, so need repeat attempt to copy
			while (true)
			{
				try
				{
					File.Copy(Path.Combine(UploadFolder, "products.ver"), localVer, true);
				}
				catch
				{
					fileRepeatNum++;
					if (fileRepeatNum == 2)
					{
						return true;
					}
					Thread.Sleep(2000);
					continue;
				}
				break;
			}
			
			string localLastUpdate = "";
			string deviceLastUpdate = "";

            // Only the first line of each version file is compared. A file with no lines is read
            // as "".
            System.IO.StreamReader tr = File.OpenText(localVer);
            try
            {
                localLastUpdate = tr.ReadLine();
                if (localLastUpdate == null) localLastUpdate = "";

                tr.Close();
                tr = File.OpenText(terminalVer);

                deviceLastUpdate = tr.ReadLine();
                if (deviceLastUpdate == null) deviceLastUpdate = "";
            }
            finally
            {
                if (tr != null) tr.Dispose();
            }

			// The copy is skipped only when both first lines match after trimming and are not
			// empty. For example, "abc" and " abc " match and give false, while two empty lines
			// give true.
			if (localLastUpdate.Trim() == deviceLastUpdate.Trim() && localLastUpdate.Trim() != "") return false;
			
			return true;
		}

		/// <summary>
		/// Works only for Windows terminals. If WHClient.exe or ZalvaVik.exe is already running, it
		/// does nothing. Otherwise it starts the first of those two executables found in clientDir.
		/// It also does nothing if neither file is present.
		/// </summary>
		private void RunClient(string clientDir)
		{
			///////////// Only for Windows Terminal for backwards compatibility
			
			Terminal rapi = terminal as Terminal;
			if (rapi == null) return;

			//Find if app is running - abort
			ProcessInfo[] ps = rapi.GetProcessInfo();
			foreach (ProcessInfo pr in ps)
			{
				if (pr.ExeFile == "WHClient.exe" || pr.ExeFile == "ZalvaVik.exe") return;			
			}

			//Find file to
			string startFile = null;
			string[] sfiles = rapi.EnumFiles(clientDir, "*.exe");
			foreach (string file in sfiles)
			{
				string fn = Path.GetFileName(file);
				if (fn == "WHClient.exe" || fn == "ZalvaVik.exe")
				{
					startFile = fn;
					break;
				}
			}
			
			//Not found - no start
			if (startFile == null) return;

			OnProgress(10, Resource.ЗапускКлиента, false);
			rapi.RunProcess(Path.Combine(clientDir, startFile), "");
		}

        /// <summary>
        /// Папка куда выгружаются документы на терминал
        /// </summary>
		public string UploadFolder
		{
			get { return uploadFolder; }
			set
			{
				uploadFolder = value;
				// The model's books (products, units, pallets) are singletons that read their state through the
				// default reader when first used: here, the books last converted into this folder.
				Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader = new XmlSerializationReader(value);
			}
		}
        /// <summary>
        /// Папка для конвертированных на ПК файлов, которые не передаются на терминал
        /// </summary>
		public string UploadConvertFolder
		{
			get { return uploadConvertFolder; }
			set { uploadConvertFolder = value; }
		}
        /// <summary>
        /// Папка откуда загружаются документы с терминала
        /// </summary>
		public string DownloadFolder
		{
			get { return downloadFolder; }
			set { downloadFolder = value; }
		}
        /// <summary>
        /// Архивная папка для выгружаемых файлов
        /// </summary>
		public string UploadArchiveFolder
		{
			get { return uploadArchiveFolder; }
			set { uploadArchiveFolder = value; }
		}
        /// <summary>
        /// Архивная папка для загружаемых файлов
        /// </summary>
		public string DownloadArchiveFolder
		{
			get { return downloadArchiveFolder; }
			set { downloadArchiveFolder = value; }
		}

        public string LicenseFolder
        {
            get { return licenseFolder; }
        }

        public string SecondLicenseFolder
        {
            get { return secondlicenseFolder; }
        }

        /// <summary>
        /// Текущая информация о прогрессе процесса
        /// </summary>
		public ProgressInfo CurrentProgressInfo
		{
			get { return currentProgressInfo; }
		}

		/// <summary>
		/// Событие о прогрессе процесса
		/// </summary>
		public event ProgressEventHandler ProgressChanged
		{
			add { progressChanged = (ProgressEventHandler)Delegate.Combine(progressChanged, value); }
			remove { progressChanged = (ProgressEventHandler)Delegate.Remove(progressChanged, value); }
		}

		internal static void ShowOnProgress(int progress, string message, bool iserror)
		{
			if (curSync != null) curSync.OnProgress(progress, message, iserror);
		}

		/// <summary>
		/// Adds progress to the running total before raising the event. For example, calls with 10,
		/// 0 and 10 report 10, 10 and 20. Pass 0 for a message that should not move the bar.
		/// Handlers run on the calling thread, which is the worker thread for the Begin methods.
		/// </summary>
		public void OnProgress(int progress, string message, bool iserror)
		{
			if (currentProgressInfo == null)
			{
				currentProgressInfo = new ProgressInfo(progress, message, iserror);
			}
			else
			{
				currentProgressInfo = new ProgressInfo(currentProgressInfo.Progress + progress, message, iserror);
			}
			if (progressChanged != null)
				progressChanged(this, currentProgressInfo);
		}

		/// <summary>
		/// Событие об окончании (успешном или с ошибкой) процесса обмена
		/// </summary>
		public event WorkCompletedEventHandler WorkCompleted
		{
			add { workCompleted = (WorkCompletedEventHandler)Delegate.Combine(workCompleted, value); }
			remove { workCompleted = (WorkCompletedEventHandler)Delegate.Remove(workCompleted, value); }
		}

		/// <summary>
		/// Clears the running progress before notifying, so the next run starts from zero. result
		/// carries either the outcome or the exception.
		/// </summary>
		private void OnWorkCompleted(object result, string description)
		{
			currentProgressInfo = null;
			if (workCompleted != null)
				workCompleted(this, new WorkCompleteInfo(result, description));
		}

        /// <summary>
        /// Есть ли активный процесс выгрузки/загрузки данных
        /// </summary>
		public bool IsBusy
		{
			get { return isBusy; }
		}

		public IDataConverter DataConverter
		{
			get { return dataConverter; }
			set { dataConverter = value; }
		}

		#region Upload

		/// <summary>
		/// Runs the conversions in a fixed order: units, products, pallets, extra tables. Does
		/// nothing if no converter is set.
		/// </summary>
		private void ConvertUpload()
		{
			if (dataConverter == null) return;
			OnProgress(0, Resource.ПреобразованиеСправочникаЕдиницИзмерения, false);
			ConvertUnitsBook();

			OnProgress(0, Resource.ПреобразованиеСправочникаНоменклатуры, false);
			ConvertProductsBook();

			OnProgress(0, Resource.ПреобразованиеСправочникаПаллет, false);
			ConvertPallets();

			OnProgress(0, Resource.ПреобразованиеДополнительныхТаблиц, false);
			ConvertTables();
		}

		/// <summary>
		/// Moves the file into the upload archive folder under a "dd.MM.yy HH.mm " prefix. Two
		/// archives of the same name within one minute overwrite each other. When no archive folder
		/// is set, the file stays in place.
		/// </summary>
		private void BackupUpload(string file)
		{
			if (uploadArchiveFolder == null || uploadArchiveFolder == "") return;
			File.Copy(file, Path.Combine(uploadArchiveFolder, DateTime.Now.ToString("dd.MM.yy HH.mm") + " " + Path.GetFileName(file)), true);
			File.Delete(file);
		}

		/// <summary>
		/// Same move-to-archive rule as BackupUpload, but with the archive folder passed in by the
		/// caller.
		/// </summary>
		public static void BackupFile(string archiveFolder, string file)
		{
			if (archiveFolder == null || archiveFolder == "") return;
			File.Copy(file, Path.Combine(archiveFolder, DateTime.Now.ToString("dd.MM.yy HH.mm") + " " + Path.GetFileName(file)), true);
			File.Delete(file);
		}

		/// <summary>
		/// Case-insensitive match against a pipe-separated list. For example, names "Qty|Pol" and
		/// testName "pol" give true.
		/// </summary>
		public static bool CheckName(string names, string testName)
		{
			string[] nms = names.Split('|');
			testName = testName.ToLower();
			foreach (string name in nms)
			{
				if (name.ToLower() == testName) return true;
			}
			return false;
		}

		/// <summary>
		/// Writes the units book only when the converter returns one. Otherwise any existing file
		/// is left unchanged.
		/// </summary>
		private void ConvertUnitsBook()
		{
			UnitsBook book = dataConverter.GetUnitsBook();
			if (book != null)
			{
				string file = Path.Combine(UploadFolder, "Alnotor.Warehouse.UnitsBook.xml");
				SaveObjectToFile(book, file);
			}
		}

		/// <summary>
		/// Skips the conversion when the product book and its trie files already exist in
		/// UploadFolder and the static ProductsBook.Version equals the source file's last-write
		/// time formatted as "dd.MM.yy HH.mm.ss". A missing source file is reported as an error
		/// message, not thrown.
		/// </summary>
		private void ConvertProductsBook()
		{
			string fileName = dataConverter.GetProductsFileName();
			if (fileName == null || fileName == string.Empty) return;

			if (!File.Exists(fileName))
			{
				OnProgress(0, Resource.ФайлНоменклатурыНаОбнаруженВПапкеНаТерминал, true);
				return;
			}

			DateTime lastWriteTime = File.GetLastWriteTime(fileName);
			if (File.Exists(Path.Combine(UploadFolder, productsBookFileName)) &&
				File.Exists(Path.Combine(UploadFolder, "products.trie")) &&
				File.Exists(Path.Combine(UploadFolder, "products.trie.1")) &&
				File.Exists(Path.Combine(UploadFolder, "products.trie.2")) &&
                File.Exists(Path.Combine(UploadFolder, "products.trie.3")) &&
				File.Exists(Path.Combine(UploadFolder, "products.ver"))
				)
			{
				if (productsBook == null) PreloadProductsBook();
				if (productsBook != null)
				{
					if (lastWriteTime.ToString("dd.MM.yy HH.mm.ss") == ProductsBook.Version) return;
				}
			}
			
			ProductsBook book = dataConverter.GetProductsBook();
			if (book != null)
			{
				productsBook = book;
				// The version is set from the source timestamp, and SaveProducts then assigns its
				// own new GUID before persisting.
				ProductsBook.Version = lastWriteTime.ToString("dd.MM.yy HH.mm.ss");
				SaveProducts(productsBook, UploadFolder);
				OnProgress(0, string.Format(Resource.ФайлНоменклатуры0Преобразован, Path.GetFileName(fileName)), false);
			}
			else
			{
				OnProgress(0, Resource.ПреобразованиеФайлаНоменклатурыНеУдалось, true);
			}
		}

		/// <summary>
		/// Loads the cached pallets book first, then reconverts only when the source file's
		/// formatted last-write time differs from the static PalletsBook.Version. A missing or
		/// unnamed source file leaves everything unchanged.
		/// </summary>
		private void ConvertPallets()
		{
			if (palletsBook == null) PreloadPallets();

			string fileName = dataConverter.GetPalletsFileName();
			if (fileName == null || fileName == string.Empty) return;

			if (!File.Exists(fileName)) return;
			DateTime lastWriteTime = File.GetLastWriteTime(fileName);

			if (palletsBook != null)
			{
				if (lastWriteTime.ToString("dd.MM.yy HH.mm.ss") == PalletsBook.Version) return;
			}
			
			PalletsBook book = dataConverter.GetPalletsBook();
			if (book != null)
			{
				palletsBook = book;
				PalletsBook.Version = lastWriteTime.ToString("dd.MM.yy HH.mm.ss");
				SaveObjectToFile(palletsBook, Path.Combine(UploadFolder, palletsBookFileName));
				OnProgress(0, string.Format(Resource.ФайлКонтейнеров0Преобразован, Path.GetFileName(fileName)), false);
			}
			else
			{
				OnProgress(0, Resource.ПреобразованиеФайлаКонтейнеровНеУдалось, true);
			}
		}

		/// <summary>
		/// Tables are written only when an environment exists in UploadFolder. Each table becomes
		/// "&lt;Name&gt;.xml", which UploadInternal later recognises through environment.Tables.
		/// </summary>
		private void ConvertTables()
		{
			if (environment == null) LoadEnvironment();
			if (environment == null) return;

			DocumentTableCollection tables = dataConverter.GetTables();
			foreach (DocumentTable t in tables)
			{
				string file = Path.Combine(UploadFolder, t.Name + ".xml");
				SaveObjectToFile(t, file);
			}
		}

		public Warehouse.Environment Environment
		{
			get { return environment; }
		}

		/// <summary>
		/// Clears the cached environment first, so a missing file leaves it null and dependent
		/// conversions are skipped.
		/// </summary>
		public void LoadEnvironment()
		{
			environment = null;
			string envFile = Path.Combine(UploadFolder, environmentFileName);
			if (File.Exists(envFile)) environment = LoadObjectFromFile(envFile) as Warehouse.Environment;
		}

		/// <summary>
		/// Reloads the environment, which UploadInternal has just pulled from the device when one
		/// was there. Runs only when the cells file's last-write time differs from
		/// environment.LastUpdate. Every warehouse then gets the same full set of cells, replacing
		/// its old ones; a null result from the converter clears them all. The environment is saved
		/// back with the new timestamp.
		/// </summary>
		private void ConvertCells()
		{
			LoadEnvironment();
			if (environment == null) return;

			string fileName = dataConverter.GetCellsFileName();
			if (fileName == null || fileName == string.Empty) return;
			if (!File.Exists(fileName)) return;

			DateTime lastWriteTime = File.GetLastWriteTime(fileName);

			if (lastWriteTime == environment.LastUpdate) return;

			CellCollection cells = dataConverter.GetCells();
			if (cells == null) cells = new CellCollection();

			foreach (Warehouse.Warehouse wh in environment.Warehouses)
			{
				wh.Cells.Clear();
				foreach (Cell c in cells)
					wh.Cells.Add(c);
			}

			environment.LastUpdate = lastWriteTime;
			SaveObjectToFile(environment, Path.Combine(UploadFolder, environmentFileName));
			OnProgress(0, string.Format(Resource.ФайлМестХранения0Преобразован, Path.GetFileName(fileName)), false);
		}

		/// <summary>
		/// For each converted document, the type name is rewritten to the environment's spelling
		/// using a case-insensitive match. The document is then saved as
		/// "&lt;Type&gt;&lt;Id&gt;.xml", plus a description "d_&lt;Type&gt;&lt;Id&gt;.xml" marked
		/// as not opened and unmodified. For example, type "receipt", environment type "Receipt"
		/// and Id 42 give Receipt42.xml and d_Receipt42.xml.
		/// </summary>
		private void ConvertDocuments()
		{
			if (environment == null) LoadEnvironment();
			if (environment == null) return;

			DocumentCollection docs = dataConverter.GetDocuments();

			foreach (Document d in docs)
			{
				foreach (DocumentType dt in environment.DocumentTypes)
					if (dt.Name.ToLower() == d.DocumentTypeName.ToLower())
					{
						d.DocumentTypeName = dt.Name;
						break;
					}
				string qFile = Path.Combine(UploadFolder, d.DocumentTypeName + d.Id + ".xml");
				SaveObjectToFile(d, qFile);

				DocumentDescription desc = new DocumentDescription(d);
				desc.DocumentTypeName = d.DocumentTypeName;
				desc.Name = d.Name;
				desc.InProcess = false;
				desc.Modified = false;
				desc.NotOpenedYet = true;
				string qFileDesc = Path.Combine(UploadFolder, string.Format("d_{0}{1}.xml", d.DocumentTypeName, d.Id));
				SaveObjectToFile(desc, qFileDesc);
			}
		}
		
		/// <summary>
		/// Returns the cached book if there is one. Otherwise it loads the XML file, or converts
		/// from source if the file is missing. The result can still be null.
		/// </summary>
		public ProductsBook GetProductsBook()
		{
			if (productsBook != null) return productsBook;
			string file = Path.Combine(UploadFolder, "Alnotor.Warehouse.ProductsBook.xml");
			if (File.Exists(file)) productsBook = LoadObjectFromFile(file) as ProductsBook;
			else ConvertProductsBook();
			return productsBook;
		}
		
		/// <summary>
		/// Converts first if the book or trie file is missing, then registers them with
		/// ProductsBook only if both now exist.
		/// </summary>
		public void SetLocalProductsTrie()
		{
			string file = Path.Combine(UploadFolder, "Alnotor.Warehouse.ProductsBook.xml");
			string trieFile = Path.Combine(UploadFolder, "products.trie");

			if (!File.Exists(file) || !File.Exists(trieFile)) ConvertProductsBook();
			if (File.Exists(file) && File.Exists(trieFile)) ProductsBook.SetLocalProducts(file, trieFile);
		}

		public void PreloadProductsBook()
		{
			string file = Path.Combine(UploadFolder, productsBookFileName);
			if (File.Exists(file)) productsBook = LoadObjectFromFile(file) as ProductsBook;
		}

		public void PreloadPallets()
		{
			string file = Path.Combine(UploadFolder, palletsBookFileName);
			if (File.Exists(file)) palletsBook = LoadObjectFromFile(file) as PalletsBook;
		}

		/// <summary>
		/// Returns true when no environment is loaded, so documents pass unchecked.
		/// </summary>
		public bool CheckDocumentType(Document doc)
		{
			if (environment == null) return true;
			if (environment.DocumentTypes.FindByName(doc.DocumentTypeName) == null) return false;
			return true;
		}
		
		/// <summary>
		/// Order matters here. Local conversion runs first. Then the connection and license are set
		/// up, and the device folders are resolved. Next, the device environment is pulled so that
		/// cells and documents are built against it. Finally files are copied, the product book is
		/// sent if it changed, update.txt is stamped, and the client is started.
		/// </summary>
		private void UploadInternal(bool checkLicense)
		{
			try
			{
				if (this.UploadFolder == null || this.UploadFolder == "") throw new SyncException(Resource.НеЗаданаПапкаСВыгружаемымиДокументами);

				ConvertUpload();

				OnProgress(0, Resource.ВыгрузкаДокументов, false);

                // Two passes. A failed first license check closes the terminal so the second pass
                // reconnects. A failed second check is reported as demo mode, and the upload
                // continues. When checkLicense is true, both passes run the check.
                for (int i = 0; i < 2; i++)
                {
                    if (terminal == null || !terminal.Connected)
                    {
                        Connect();
                        OnProgress(10, Resource.ПодключениеВыполнено, false);
                    }

                    if (checkLicense)
                    {
                        try
                        {
                            CheckLicense();
                            OnProgress(10, Resource.ЛицензияПроверена, false);
                        }
                        catch (Exception exc)
                        {
                            if (i == 1)
                                OnProgress(10, Resource.РежимДЕМОЗагружаютсяТолькоТриСтрокиДокумента + exc.Message, true);
                            else
                                CloseTerminalSave();
                        }
                    }
                }
				
				string appPath = GetRemoteAppPath(terminal);
				if (appPath == null || appPath == string.Empty) throw new SyncException(Resource.НеНайденаЗаписьВРеестреТерминалаОПапкеУстановкиПрограммыНаТеминалеПопробуйтеПереустановитьКлиентТСД);
				if (!terminal.DeviceFileExists(appPath)) throw new SyncException(Resource.НеНайденаПапкаПрограммыНаТерминалеУстановитеКлиентТСД);

				string docsFolder = GetTerminalDocumentsFolder(appPath);
				if (!terminal.DeviceFileExists(docsFolder)) terminal.CreateDeviceDirectory(docsFolder);

				string configFolder = Path.Combine(appPath, "Configuration");
				// Older installations without a Configuration folder keep configuration files in
				// the documents folder.
				if (!terminal.DeviceFileExists(configFolder)) configFolder = docsFolder;

				// Overwrites the local environment with the device's copy, so ConvertCells merges
				// into what the terminal already has.
				if (terminal.DeviceFileExists(Path.Combine(configFolder, environmentFileName)))
					terminal.CopyFileFromDevice(Path.Combine(this.UploadFolder, environmentFileName), Path.Combine(configFolder, environmentFileName), true);

				ConvertCells();
				ConvertDocuments();

				string[] uploadFiles = Directory.GetFiles(UploadFolder, "*.xml");

				if (environment == null) LoadEnvironment();

				foreach (string file in uploadFiles)
				{
					string shortFileName = Path.GetFileName(file);
					// The product book is skipped here and sent below only when its version
					// differs.
					if (shortFileName == productsBookFileName)
					{
						continue;
					}
					else if (shortFileName == "Alnotor.Warehouse.Environment.xml" ||
						shortFileName == "Alnotor.Warehouse.ClassificatorsBook.xml" ||
						shortFileName == "Alnotor.Warehouse.PalletsBook.xml")
					{
						terminal.CopyFileToDevice(file, Path.Combine(configFolder, shortFileName), true);
					}
					else
					{
						terminal.CopyFileToDevice(file, Path.Combine(docsFolder, shortFileName), true);
					}

					// After copying, description files are deleted locally. Table files are kept,
					// and other files, except the four books, are moved to the archive.
					if (shortFileName.StartsWith("d_"))
					{
						File.Delete(file);
					}
					else if ((environment != null) && (environment.Tables.FindByName(Path.GetFileNameWithoutExtension(shortFileName)) != null))
					{
						terminal.CopyFileToDevice(file, Path.Combine(docsFolder, shortFileName), true);
					}
					else if (shortFileName != productsBookFileName && 
						shortFileName != unitsBookFileName && 
						shortFileName != palletsBookFileName &&
						shortFileName != environmentFileName)
					{
						BackupUpload(file);
					}
				}


				// The book and index are always sent when a copy is needed. The trie files and
				// products.ver are sent only when all five exist locally.
				if (NeedToCopyProductsBookToDevice(docsFolder))
				{
					terminal.CopyFileToDevice(Path.Combine(UploadFolder, productsBookFileName), Path.Combine(docsFolder, productsBookFileName), true);
					terminal.CopyFileToDevice(Path.Combine(UploadFolder, "productsIndex.txt"), Path.Combine(docsFolder, "productsIndex.txt"), true);
					if (File.Exists(Path.Combine(UploadFolder, "products.trie")) &&
						File.Exists(Path.Combine(UploadFolder, "products.trie.1")) &&
						File.Exists(Path.Combine(UploadFolder, "products.trie.2")) &&
						File.Exists(Path.Combine(UploadFolder, "products.trie.3")) &&
						File.Exists(Path.Combine(UploadFolder, "products.ver")))
					{
						terminal.CopyFileToDevice(Path.Combine(UploadFolder, "products.trie"), Path.Combine(docsFolder, "products.trie"), true);
						terminal.CopyFileToDevice(Path.Combine(UploadFolder, "products.trie.1"), Path.Combine(docsFolder, "products.trie.1"), true);
						terminal.CopyFileToDevice(Path.Combine(UploadFolder, "products.trie.2"), Path.Combine(docsFolder, "products.trie.2"), true);
						terminal.CopyFileToDevice(Path.Combine(UploadFolder, "products.trie.3"), Path.Combine(docsFolder, "products.trie.3"), true);
						terminal.CopyFileToDevice(Path.Combine(UploadFolder, "products.ver"), Path.Combine(docsFolder, "products.ver"), true);
					}
				}

				WriteUpdateFile(UploadFolder, docsFolder);

				// A failed client start is reported as an error message but does not fail the
				// upload.
				try
				{
					RunClient(appPath);
				}
				catch
				{
					OnProgress(10, Resource.НетАвтозапуска, true);
				}
			}
			catch
			{
				CloseTerminalSave();
				throw;
			}
		}

		#endregion

		#region Download

		/// <summary>
		/// Every XML in DownloadFolder that deserializes to a Document is passed to the converter
		/// between Begin/EndConvertDocuments. Converted files are moved to the download archive,
		/// which is created if needed, but only when an archive folder is set. Other files stay
		/// where they are.
		/// </summary>
		private void ConvertDownload()
		{
			if (dataConverter == null) return;
			dataConverter.BeginConvertDocuments();

			string[] docFiles = Directory.GetFiles(DownloadFolder, "*.xml");
			foreach (string file in docFiles)
			{
				Document doc = LoadObjectFromFile(file) as Document;
				if (doc != null)
				{
					dataConverter.ConvertDocument(doc);
					if (downloadArchiveFolder != null && downloadArchiveFolder != "")
					{
						if (!Directory.Exists(downloadArchiveFolder)) Directory.CreateDirectory(downloadArchiveFolder);
						File.Copy(file, Path.Combine(downloadArchiveFolder, DateTime.Now.ToString("dd.MM.yy HH.mm") + " " + Path.GetFileName(file)), true);
						File.Delete(file);
					}
				}
			}

			dataConverter.EndConvertDocuments();
		}

		/// <summary>
		/// С этой опцией файлы документов с терминала не будут удаляться
		/// Эта опция нужна для того, чтобы пропускать файлы, загруженные с терминала, после сравнения файла "Alnotor.Warehouse.Environment.xml" и файлов "d_ХХХХХХХХ.xml"
		/// в папке загрузки на компьютера
		/// </summary>
		public bool NotDeleteCompletedDocuments
		{
			get { return notDeleteCompletedDocuments; }
			set { notDeleteCompletedDocuments = value; }
		}

		/// <summary>
		/// Returns true if any of the eight local product files is missing (update.txt included),
		/// if the device has no products.ver, or if the trimmed first lines of the two version
		/// files differ or are both empty.
		/// </summary>
		private bool IsTerminalProductsDifferent(string terminalDocsFolder)
		{
			string lastWriteTime;
			string lastWriteTimeTerminal;

			if (!File.Exists(Path.Combine(UploadFolder, "Alnotor.Warehouse.ProductsBook.xml")) ||
				!File.Exists(Path.Combine(UploadFolder, "productsIndex.txt")) ||
				!File.Exists(Path.Combine(UploadFolder, "products.ver")) ||
				!File.Exists(Path.Combine(UploadFolder, "products.trie")) ||
				!File.Exists(Path.Combine(UploadFolder, "products.trie.1")) ||
				!File.Exists(Path.Combine(UploadFolder, "products.trie.2")) ||
                !File.Exists(Path.Combine(UploadFolder, "products.trie.3")) ||
				!File.Exists(Path.Combine(UploadFolder, "update.txt")))
				return true;
			
			string terminalDate = Path.Combine(terminalDocsFolder, "products.ver");
			
			if (!terminal.DeviceFileExists(terminalDate))
				return true;

			// A GUID file name keeps this temp copy separate from the fixed temp names used by
			// NeedToCopyProductsBookToDevice.
			string tempVerFileOnDevice = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString() + ".ver");
			terminal.CopyFileFromDevice(tempVerFileOnDevice, terminalDate, true);

            System.IO.StreamReader tr = File.OpenText(Path.Combine(UploadFolder, "products.ver"));
            try
            { 
                lastWriteTime = tr.ReadLine();
                if (lastWriteTime == null) lastWriteTime = "";

                tr.Close();
                tr = File.OpenText(tempVerFileOnDevice);
                
                lastWriteTimeTerminal = tr.ReadLine();
                if (lastWriteTimeTerminal == null) lastWriteTimeTerminal = "";
            }
            finally
            {
                if (tr != null) tr.Dispose();
            }

			if (lastWriteTime.Trim() == lastWriteTimeTerminal.Trim() && lastWriteTime.Trim() != "")
				return false;
			return true;
		}

		/// <summary>
		/// Only when versions differ, and only when all six product files exist on the device, the
		/// terminal's product book replaces the local copies in UploadFolder. products.ver is
		/// copied too if present.
		/// </summary>
		private void DownloadProductsBookFromTerminal(string terminalDocsFolder)
		{
			if (!IsTerminalProductsDifferent(terminalDocsFolder))
				return;

			string terminalProductBook = Path.Combine(terminalDocsFolder, "Alnotor.Warehouse.ProductsBook.xml");
			string terminalMiniTrie = Path.Combine(terminalDocsFolder, "products.trie");
			string terminalMiniTrie1 = Path.Combine(terminalDocsFolder, "products.trie.1");
			string terminalMiniTrie2 = Path.Combine(terminalDocsFolder, "products.trie.2");
			string terminalMiniTrie3 = Path.Combine(terminalDocsFolder, "products.trie.3");
			string terminalIndexTxt = Path.Combine(terminalDocsFolder, "productsIndex.txt");
			string terminalVersion = Path.Combine(terminalDocsFolder, "products.ver");

			if (terminal.DeviceFileExists(terminalProductBook) &&
				terminal.DeviceFileExists(terminalMiniTrie) &&
				terminal.DeviceFileExists(terminalMiniTrie1) &&
				terminal.DeviceFileExists(terminalMiniTrie2) &&
				terminal.DeviceFileExists(terminalMiniTrie3) &&
				terminal.DeviceFileExists(terminalIndexTxt))
			{
				string filePath = Path.Combine(UploadFolder, "Alnotor.Warehouse.ProductsBook.xml");
				terminal.CopyFileFromDevice(filePath, terminalProductBook, true);

				filePath = Path.Combine(UploadFolder, "products.trie");
				terminal.CopyFileFromDevice(filePath, terminalMiniTrie, true);

				filePath = Path.Combine(UploadFolder, "products.trie.1");
				terminal.CopyFileFromDevice(filePath, terminalMiniTrie1, true);

				filePath = Path.Combine(UploadFolder, "products.trie.2");
				terminal.CopyFileFromDevice(filePath, terminalMiniTrie2, true);

				filePath = Path.Combine(UploadFolder, "products.trie.3");
				terminal.CopyFileFromDevice(filePath, terminalMiniTrie3, true);

				filePath = Path.Combine(UploadFolder, "productsIndex.txt");
				terminal.CopyFileFromDevice(filePath, terminalIndexTxt, true);

				if (terminal.DeviceFileExists(terminalVersion))
				{
					filePath = Path.Combine(UploadFolder, "products.ver");
					terminal.CopyFileFromDevice(filePath, terminalVersion, true);
				}
			}
		}

		/// <summary>
		/// Shares its connection and license pass with UploadInternal. It then copies each
		/// candidate XML from the terminal's documents folder into DownloadFolder and keeps
		/// finished documents. When run alone it also stamps update.txt.
		/// </summary>
		private void DownloadInternal(bool checkLicense)
		{
			try
			{
				if (DownloadFolder == null || DownloadFolder == "") throw new SyncException(Resource.НеЗаданаПапкаДляЗагрузкиДокументов);

				OnProgress(0, Resource.ЗагрузкаДокументов, false);

                for (int i = 0; i < 2; i++)
                {
                    if (terminal == null || !terminal.Connected)
                    {
                        Connect();
                        OnProgress(10, Resource.ПодключениеВыполнено, false);
                    }

                    if (checkLicense)
                    {
                        try
                        {
                            CheckLicense();
                            OnProgress(10, Resource.ЛицензияПроверена, false);
                        }
                        catch (Exception exc)
                        {
                            if (i == 1)
                                OnProgress(10, Resource.РежимДЕМОЗагружаютсяТолькоТриСтрокиДокумента + exc.Message, true);
                            else
                                CloseTerminalSave();
                        }
                    }
                }
				
				string appPath = GetRemoteAppPath(terminal);
				if (appPath == null || appPath == string.Empty) throw new SyncException(Resource.НеНайденаЗаписьВРеестреОПапкеУстановкиПрограммыНаТерминалеПопробуйтеПереустановитьКлиентТСД);
				if (!terminal.DeviceFileExists(appPath)) throw new SyncException(Resource.НеНайденаПапкаПрограммыНаТерминалеУстановитеКлиентТСД);

				string docsFolder = GetTerminalDocumentsFolder(appPath);

				string[] downloadFiles = terminal.EnumFiles(docsFolder, "*.xml");

			    if (!Directory.Exists(DownloadFolder)) Directory.CreateDirectory(DownloadFolder);
				if (downloadFiles != null)
				{
					DownloadProductsBookFromTerminal(docsFolder);

					foreach (string file in downloadFiles)
					{
						string fileShortName = Path.GetFileName(file);

						// Files starting with "Alnotor.", "d_" or "NewProducts" are skipped. These
						// are catalogs, descriptions and other non-document files on the terminal.
						if (fileShortName.StartsWith("Alnotor.") || fileShortName.StartsWith("d_") || fileShortName.StartsWith("NewProducts")) continue;
						
						string downloadFile = Path.Combine(DownloadFolder, fileShortName);
						string devFile = Path.Combine(docsFolder, fileShortName);
						terminal.CopyFileFromDevice(downloadFile, devFile, true);
						// A file that loads as something other than a Document is left in
						// DownloadFolder and skipped. A null result, from an empty or unreadable
						// file, deletes the local copy and aborts the whole download.
						object pak = LoadObjectFromFile(downloadFile);
						
						if (pak != null && !(pak is Document))
						{
							continue;
						}

						Document doc = pak as Document;
						if (doc == null)
						{
							File.Delete(downloadFile);
							throw new Exception(string.Format(Resource.НеУдалосьЗагрузитьДокумент0, fileShortName));
						}

						// Unfinished documents are deleted locally but stay on the terminal for
						// further work.
						if (doc.Finished)
						{
							if (demo)
							{
								bool modified = false;
								// Demo trimming keeps the first three lines. For example, five
								// items lose the last two. The declared items are then rebuilt
								// from the remaining items' bound lines, without duplicates, and
								// the file is saved again.
								while (doc.CurrentItems.Count > 3)
								{
									doc.CurrentItems.RemoveAt(doc.CurrentItems.Count - 1);
									modified = true;
								}
								if (modified)
								{
									doc.DeclaredItems.Clear();
									foreach (DocumentItem item in doc.CurrentItems)
										if (item.BindedLine != null && !doc.DeclaredItems.Contains(item.BindedLine)) doc.DeclaredItems.Add(item.BindedLine);
								}
								if (modified) SaveObjectToFile(doc, downloadFile);
							}

							if (!NotDeleteCompletedDocuments)
							{
								terminal.DeleteDeviceFile(devFile);

								// The description file is deleted only if it appeared in the
								// listing taken before the loop.
								string descFileName = "d_" + fileShortName;
								foreach (string fl in downloadFiles)
								{
									string name = Path.GetFileName(fl);
									if (name == descFileName)
									{
										terminal.DeleteDeviceFile(Path.Combine(docsFolder, descFileName));
										break;
									}
								}

							}

							// Each downloaded document adds 1 to the running progress.
							OnProgress(1, string.Format(Resource.Документ0Загружен, fileShortName), false);
						}
						else File.Delete(downloadFile);
					}

				}

				OnProgress(0, Resource.КонвертацияЗагруженныхДокументов, false);
				ConvertDownload();
				OnProgress(10, Resource.КонвертацияЗавершена, false);

                // Skipped during Synchronize, where checkLicense is false and the upload that
                // follows stamps the file.
                if (checkLicense)
                    WriteUpdateFile(UploadFolder, docsFolder);
			}
			catch
			{
				CloseTerminalSave();
				throw;
			}
		}
		#endregion
		
		/// <summary>
		/// Запустить процесс загрузки (синхронно этот метод не рекомендуется в настоящее время)
		/// </summary>
		public void Download()
		{
			try
			{
				DownloadInternal(true);
			}
			catch (Exception exc)
			{
				OnWorkCompleted(exc, "Download");
				return;
			}
			finally
			{
				isBusy = false;
			}
			OnWorkCompleted(null, "Download");
		}

		/// <summary>
		/// Запустить процесс выгрузки (синхронно этот метод не рекомендуется в настоящее время)
		/// </summary>
		public void Upload()
		{
			try
			{
				isBusy = true;
				UploadInternal(true);
			}
			catch (Exception exc)
			{
				OnWorkCompleted(exc, "Upload");
				return;
			}
			finally
			{
				isBusy = false;
			}
			OnWorkCompleted(null, "Upload");
		}

		/// <summary>
		/// Запустить процесс синхронизации (синхронно этот метод не рекомендуется в настоящее время)
		/// </summary>
		public void Synchronize()
		{
			try
			{
				isBusy = true;

				for (int i = 0; i < 2; i++)
				{
					if (terminal == null || !terminal.Connected)
					{
						Connect();
						OnProgress(10, Resource.ПодключениеВыполнено, false);
					}

					try
					{
						CheckLicense();
						OnProgress(10, Resource.ЛицензияПроверена, false);
					}
					catch (Exception exc)
					{
						if (i == 1)
							OnProgress(10, Resource.РежимДЕМОЗагружаютсяТолькоТриСтрокиДокумента + exc.Message, true);
						else
							CloseTerminalSave();
					}
				}
				
				DownloadInternal(false);
				UploadInternal(false);
			}
			catch (Exception exc)
			{
				CloseTerminalSave();
				OnWorkCompleted(exc, "Synchronize");
				return;
			}
			finally
			{
				isBusy = false;
			}
			OnWorkCompleted(null, "Synchronize");
		}

		/// <summary>
		/// Lists lic*.xml in the device's app folder. Each file is copied into the second license
		/// folder only when neither license folder already has it. Copy failures are logged and
		/// reported, not thrown.
		/// </summary>
		public void LoadLicensesFromTerminal()
		{
			string appPath = GetRemoteAppPath(terminal);
			if (appPath == null || appPath == string.Empty) throw new SyncException(Resource.НеНайденаЗаписьВРеестреОПапке);
			if (!terminal.DeviceFileExists(appPath)) throw new SyncException(Resource.НеНайденаПапкаПрограммыНаТерминалеУстановитеКлиентТСД);

			string[] downloadFiles = terminal.EnumFiles(appPath, "lic*.xml");

			foreach (string file in downloadFiles)
			{
                FileInfo fi0 = new FileInfo(Path.Combine(licenseFolder, file));
                FileInfo fi1 = new FileInfo(Path.Combine(secondlicenseFolder, file));

                //Если файл уже есть хотя бы в одной из папок, то копирования не происходит
                //Для того, чтобы обновить лицензии достаточно удалить старые из обеих папок
                if (!fi1.Exists && !fi0.Exists)
                {
                    try
                    {
                        terminal.CopyFileFromDevice(fi1.FullName, Path.Combine(appPath, file), true);
                    }
                    catch (Exception e)
                    {
                        Log.Write(string.Format(Resource.НеУдалосьПереписатьЛицензию0В1, file, fi1.FullName), e);
                        OnProgress(0, string.Format(Resource.НеУдалосьПереписатьЛицензию0В1, file, fi1.FullName), true);
                    }
                }
			}
		}

		/// <summary>
		/// Connects if needed and returns the device id, also passing it to WorkCompleted. On
		/// failure the exception goes to WorkCompleted and "" is returned.
		/// </summary>
		public string GetTerminalId()
		{
			try
			{
                if (terminal == null || !terminal.Connected)
                {
                    Connect();
                }
				string id = terminal.GetDeviceId();

				OnWorkCompleted(id, "GetTerminalId");
				return id;
			}
			catch (Exception exc)
			{
				OnWorkCompleted(exc, "GetTerminalId");
				return "";
			}
		}

		/// <summary>
		/// Adapts GetTerminalId to ThreadStart by discarding its return value.
		/// </summary>
		private void GetTerminalIdInternal()
		{
			GetTerminalId();
		}


		/// <summary>
		/// Запустить процесс синхронизации (асинхронно)
		/// </summary>
		public void BeginSynchronize()
		{
			// Each call starts a new thread without checking IsBusy. Events from that run are
			// raised on the new thread.
			Thread t = new Thread(new ThreadStart(Synchronize));
			t.Start();
		}

		/// <summary>
		/// Запустить процесс выгрузки (асинхронно)
		/// </summary>
		public void BeginUpload()
		{
			Thread t = new Thread(new ThreadStart(Upload));
			t.Start();
		}

		/// <summary>
		/// Запустить процесс загрузки (асинхронно)
		/// </summary>
		public void BeginDownload()
		{
			Thread t = new Thread(new ThreadStart(Download));
			t.Start();
		}

		public void BeginGetTerminalId()
		{
			Thread t = new Thread(new ThreadStart(GetTerminalIdInternal));
			t.Start();
		}
	}
}
