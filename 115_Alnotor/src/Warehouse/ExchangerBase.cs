using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Diagnostics;
using ICSharpCode.SharpZipLib.Zip;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml.Schema;
using MultiLang;
using Alnotor.Connectivity;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Класс для работы с папкой синхронизации (или проще: "через папку").
	/// Пушит объекты из памяти в каталог настроек, из памяти в каталог синхронизации документов и обратно
	/// </summary>
	[ComVisible(false)]
	public abstract class FolderExchangerBase : FileBasedExchanger
	{
		private static string NO_EXCHANGE_FOLDER = TR.Translate("AZ6uFQ-247", @"The exchange folder is not set.");
		
		protected StorageConnector storageConnector;
		
		public FolderExchangerBase(Infrastructure.AppInstance currentApp, StorageConnector storageConnector)
			: base(currentApp, storageConnector)
		{
			if (storageConnector == null) throw new ArgumentNullException("storageConnector");
			
			this.storageConnector = storageConnector;
		}

		/// <summary> Копирует справочник товаров (ProductsBook.xml, индекс и trie-файлы) из каталога обмена в локальный каталог
		/// и при необходимости загружает его в память. При наличии в каталоге обмена ProductsBook.zip - распакует его. </summary>
		/// <param name="loadInMemory">Загружается ли "полная" структура в память (полное тормозит некоторые операции)</param>
		/// <param name="anyway">Перезаписать домашний каталог в любом случае новыми данными</param>
		/// <param name="needDownload">Указывает, скачать ли файл ProductsBook.xml перед открытием это нужно, если в памяти уже есть старая версия
		/// или если при работе на локальном файле в памяти в предыдущий раз не удалось загрузить
		/// его полностью из-за маленькой оперативной памяти самого TSD (для оптимизации следующих обращений, тормозящих работу)</param>
		protected override void LoadProducts(bool loadInMemory, bool anyway, bool needDownload = false, bool throwExc = true)
		{
			if (!anyway)
			{
				// Without anyway, nothing is copied when search is already available and either
				// memory loading was not asked for or the full book is already in memory.
				if (ProductsBook.ProductsSearchAvaible
				    && (!loadInMemory || ProductsBook.PreloadedInMemory)) return;
			}
			

			string path = this.GetExchangeFolder();
			string connDataFolder = currentApp.Folders.GetConnectionDataFolder("");
			string exchangePath = Path.Combine(path, PRODUCTS_FILENAME);
			string connDataFile = Path.Combine(connDataFolder, PRODUCTS_FILENAME);

			// The local copy counts as complete only when the book, the index and all four trie
			// files exist; any missing file, or needDownload, triggers a fresh copy.
			if ((!File.Exists(connDataFile) || !File.Exists(Path.Combine(connDataFolder, "productsIndex.txt")) 
			 	|| !File.Exists(Path.Combine(connDataFolder, "products.trie"))
			 	|| !File.Exists(Path.Combine(connDataFolder, "products.trie.1"))
			 	|| !File.Exists(Path.Combine(connDataFolder, "products.trie.2")))
			 	
			    	|| !File.Exists(Path.Combine(connDataFolder, "products.trie.3")) || needDownload)
			{
			    var zipPath = Path.Combine(path, "ProductsBook.zip");
			    //если есть zip - распаковываем его
			    if (File.Exists(zipPath))
			    {
			        // A ProductsBook.zip in the exchange folder takes precedence, and the loose
			        // files and their checks below are then skipped.
			        ExchangeOps.UnpackProductsFromZip(path, connDataFolder);
			    }
			    else
			    {
			    	if (!File.Exists(exchangePath))
				    {
							if (throwExc) throw new KnownException(TR.Translate("AZ6uFA-246", @"Product reference not found (Clever.Warehouse.ProductsBook.xml) along the way: ") + exchangePath);
							else return;
						}
				    // All trie files and the index are checked before anything is copied, so a
				    // missing file never leaves a partly updated local set.
				    if (!File.Exists(Path.Combine(path, "productsIndex.txt")) 
				    	|| !File.Exists(Path.Combine(path, "products.trie"))
					    || !File.Exists(Path.Combine(path, "products.trie.1"))
					    || !File.Exists(Path.Combine(path, "products.trie.2"))
					    || !File.Exists(Path.Combine(path, "products.trie.3")))
				    {
						if (throwExc) throw new KnownException(TR.Translate("AZ6uEQ-245", @"One of the product Trie files on the path was not found: ") + exchangePath);
						else return;
					}
				    
						ExchangeOps.TryCopyFile(exchangePath, connDataFile);
						ExchangeOps.TryCopyFile(Path.Combine(path, "productsIndex.txt"), Path.Combine(connDataFolder, "productsIndex.txt"));
						
						ExchangeOps.TryCopyFile(Path.Combine(path, "products.trie"), Path.Combine(connDataFolder, "products.trie"));
						ExchangeOps.TryCopyFile(Path.Combine(path, "products.trie.1"), Path.Combine(connDataFolder, "products.trie.1"));
						ExchangeOps.TryCopyFile(Path.Combine(path, "products.trie.2"), Path.Combine(connDataFolder, "products.trie.2"));
						ExchangeOps.TryCopyFile(Path.Combine(path, "products.trie.3"), Path.Combine(connDataFolder, "products.trie.3"));
						
						// products.ver is optional and its absence is not an error.
						if (File.Exists(Path.Combine(path, "products.ver")))
						{
							ExchangeOps.TryCopyFile(Path.Combine(path, "products.ver"), Path.Combine(connDataFolder, "products.ver"));
						}
			    }
			}
			//дополнительно: если информация требуется в памяти...
			if (loadInMemory)
			{
			    products = ExchangeOps.LoadObjectFromFile(connDataFile, storageConnector.Serializer) as ProductsBook;
			    if (products != null) ProductsBook.SetLocalProducts(ProductsBook.Products);
			}
			// Runs even when loadInMemory is false, so search always points at the local
			// connection folder.
			ProductsBook.SetLocalProducts(connDataFolder); 
		}

		protected string BeginExchange()
		{
			string exchangeFolder = GetExchangeFolder();
			// An empty folder name throws; a missing folder is created instead.
			if (String.IsNullOrEmpty(exchangeFolder)) throw new Exception(NO_EXCHANGE_FOLDER);
			if (!Directory.Exists(exchangeFolder))
				Directory.CreateDirectory(exchangeFolder);
			return exchangeFolder;
		}
		
		protected string GetExchangeFolder()
		{
			// A folder set on the connector overrides the application default exchange folder.
			if (!string.IsNullOrEmpty(storageConnector.ExchangeFolder))
				return storageConnector.ExchangeFolder;
			
			return currentApp.Folders.ExchangeDataFolder;
		}

		protected string GetExchangeEnvironmentFileName()
		{
			return Path.Combine(GetExchangeFolder(), ENV_FILENAME);
		}
		protected string GetEnvironmentFileName()
		{
			return Path.Combine(currentApp.Folders.MainDataFolder, ENV_FILENAME);
		}



		internal object GetObjectFromFileFromExchangeFolder(string objFileName)
		{
			string fileName = GetLocalFileNameFromExchangeFolder(objFileName);
			if (string.IsNullOrEmpty(fileName))
				return null;
			return ExchangeOps.LoadObjectFromFile(fileName, storageConnector.Serializer);
		}

		protected override object GetObjectFromFile(string fileName)
		{
			return GetObjectFromFileFromExchangeFolder(fileName);
		}

		protected void SaveFullEnvironmentForTSD(Environment env, bool loadFromMainDataFolder = true, bool updateEnvironment = false)
		{
			// Version and LastUpdate change only when updateEnvironment is set, and only then is
			// the environment persisted back to the main data folder.
			if(updateEnvironment) {
				env.LastUpdate = DateTime.Now;
				env.Version ++;
			}
			
			string connDataFolder = currentApp.Folders.GetConnectionDataFolder("");
			string exchangeFolder = GetExchangeFolder();

			string envFileName = Path.Combine(connDataFolder, ENV_FILENAME);
			string str = ExchangeOps.SaveObjectToString(env, storageConnector.Serializer);
			ExchangeOps.SaveXmlContent(envFileName, str);
			
			// The non-short-circuit & evaluates both sides; the copy is skipped when the exchange
			// folder is the main data folder or when the environment was read from the exchange
			// folder itself.
			if (exchangeFolder != currentApp.Folders.MainDataFolder & loadFromMainDataFolder)
				ExchangeOps.TryCopyFile(envFileName, Path.Combine(exchangeFolder, ENV_FILENAME));
				
			if(updateEnvironment)
				Environment.PersistOnlyEnvironment(env, currentApp.Folders.MainDataFolder);
		}

		public Environment GetEnvironment()
		{
			string mainDataFolder = currentApp.Folders.MainDataFolder;
			string mainBackupFolder = currentApp.Folders.MainBackupFolder;
			
			bool loadFromMainDataFolder = true;
			// With no usable main data folder the environment is read from the exchange folder
			// with no backup, and it is then not copied back there.
			if(string.IsNullOrEmpty(mainDataFolder) || !Directory.Exists(mainDataFolder)) {
				loadFromMainDataFolder = false;
				mainDataFolder = GetExchangeFolder();
				mainBackupFolder = null;
			}
			
			Environment env = Environment.LoadFromDirectory(mainDataFolder, mainBackupFolder);
			SaveFullEnvironmentForTSD(env, loadFromMainDataFolder);
			return env;
		}

		/// <summary>
		/// Находит файл objFileName в папке обмена или первоисточнике и копирует во временную папку, с которой и будет работать клиент.
		/// Возвращает полный путь к новому файлу, если нашел. Если ничего не нашел - возвращает null.
		/// </summary>
		/// <param name="objFileName">имя загружаемого файла объекта</param>
		/// <param name="subfolder">Подпапка, если объект находится в подпапке.</param>
		protected string GetLocalFileNameFromExchangeFolder(string objFileName, string subfolder = "")
		{
			string exchangeFolder = GetExchangeFolder();
			if(string.IsNullOrEmpty(exchangeFolder) || !Directory.Exists(exchangeFolder))
				return null;
			                    
			if (!string.IsNullOrEmpty(subfolder))
				exchangeFolder = Path.Combine(exchangeFolder, subfolder);
			                    
			string exchangeObjectUri = Path.Combine(exchangeFolder, objFileName);
			// The exchange folder is searched first, then the main data folder with the same
			// subfolder; null means neither holds the file.
			if (!File.Exists(exchangeObjectUri))
			{
				exchangeFolder = currentApp.Folders.MainDataFolder;
				if(string.IsNullOrEmpty(exchangeFolder) || !Directory.Exists(exchangeFolder))
					return null;
				
				if (!string.IsNullOrEmpty(subfolder))
					exchangeFolder = Path.Combine(exchangeFolder, subfolder);
				
				exchangeObjectUri = Path.Combine(exchangeFolder, objFileName);
				if (!File.Exists(exchangeObjectUri))		
					return null;
			}
			
			// The copy lands in the connection folder root even when the source came from a
			// subfolder.
			string localObjectUri = Path.Combine(currentApp.Folders.GetConnectionDataFolder(""), objFileName);
			
			ExchangeOps.TryCopyFile(exchangeObjectUri, localObjectUri);
			
			return localObjectUri;
		}
		
		/// <summary>
		/// Сохраняет объект obj как файл fileName с локальном каталоге localFolder и загружает его на компьютер в каталог exchangeFolder
		/// Частный случай - среда - сохраняется сразу в домашний каталог и в каталог обмена
		/// </summary>
		protected void SaveAndUploadObject(object obj, string fileName, string localFolder, string exchangeFolder)
		{
			string destFolder = exchangeFolder;
			string localLocation = localFolder;
			string localFile = Path.Combine(localLocation, fileName);
			string str = ExchangeOps.SaveObjectToString(obj, storageConnector.Serializer);


            //ещё один специально обработанный случай: сохранение среды ОЧЕНЬ желательно, 
            //но если не получилось - всё же определёно лучше сохранить ошибку, чем обойтись без выгрузки данных на компьютер
            if (obj is Environment)
			{
				ExchangeOps.SaveXmlContent(localFile, str);
				Environment.PersistToDirectory(obj as Environment, currentApp.Folders.MainDataFolder);
				// Uploading is skipped when the exchange folder is the main data folder, because
				// PersistToDirectory has already written there.
				if(destFolder != currentApp.Folders.MainDataFolder)
					ExchangeOps.UploadFile(localFile, Path.Combine(destFolder, fileName));
			}
			else
			{
				ExchangeOps.SaveXmlContent(localFile, str);
				ExchangeOps.UploadFile(localFile, Path.Combine(destFolder, fileName));
			}
		}


		protected void SaveAndUploadObject(object obj, string fileName)
		{
			string exchangeFolder = this.BeginExchange();
			string localFolder = currentApp.Folders.GetConnectionDataFolder("");
			SaveAndUploadObject(obj, fileName, localFolder, exchangeFolder);
		}

	}
	
	
	/// <summary>
	/// Класс для работы напрямую через ActiveSync.
	/// В зависимости от инициализации приложения, это может быть наш собственный ActiveSync, либо тот факт, что
	/// сейчас запущен Mobile Device Center или ActiveSync (работает это только для "прямого" коннекта).
	/// Подклассы уже определяют конкретный тип коннекта (собственный или windows mobile).
	/// Не имеет чёткого ответа на вопрос внутреннего совмещения данных, то есть если один компьютер одновременно подключен к двум терминалам.
	/// Для этого нужно уточнить - нужна не абстрактная среда, а конкретная: подразделение или склад, и сверять пути до каждого, или в будущем реализовать проверку по идентификаторам
	/// </summary>
	[ComVisible(false)]
	public abstract class DeviceExchangerBase : FileBasedExchanger
	{
		/// <summary>
		/// Это соединение будет храниться статически. На данный момент сложилось мнение, что более одного соединения с терминалом не требуется, но
		/// если вдруг возникнет потребность, то static нужно будет убрать. На всякий случай оставил, на случай возниконовения multiconnect потребности.
		/// </summary>
		protected static ITerminal terminal = null;

		private static string NO_DEVICE = TR.Translate("AZ6t8g-242", @"Connected device not found.");
		private static string NO_CONNECTION = TR.Translate("AZ6uCw-244", @"The connection to the terminal could not be established. Install the terminal in the dock, connect using ActiveSync (Windows Mobile Device Center), or connect an Android device with ZalvaVik installed and try again.");
										 
		public DeviceExchangerBase(Infrastructure.AppInstance currentApp, StorageConnector connector)
			: base(currentApp, connector)
		{}
		
		
		/// <summary> Скачивает справочник товаров (ProductsBook.xml, индекс и trie-файлы) из папки приложения на терминале
		/// в локальный каталог и при необходимости загружает его в память.
		/// </summary>
		/// <param name="loadInMemory">Загружается ли "полная" структура в память (полное тормозит некоторые операции)</param>
		/// <param name="anyway">Перезаписать домашний каталог в любом случае новыми данными</param>
		/// <param name="needDownload">Указывает, скачать ли файл ProductsBook.xml перед открытием - это нужно, если в памяти уже есть старая версия
		/// или если при работе на локальном файле в памяти в предыдущий раз не удалось загрузить
		/// его полностью из-за маленькой оперативной памяти самого TSD (для оптимизации следующих обращений, тормозящих работу)</param>
		protected override void LoadProducts(bool loadInMemory, bool anyway, bool needDownload = false, bool throwExc = true)
		{
			if (!anyway)
			{
				if (ProductsBook.ProductsSearchAvaible
				    && (!loadInMemory || ProductsBook.PreloadedInMemory)) return;
			}

			string connDataFolder = currentApp.Folders.GetConnectionDataFolder("");
			string terminalPath = GetTerminalAppDataFolder();
			string terminalProductsBookPath = Path.Combine(terminalPath, PRODUCTS_FILENAME);
			string connDataFolderProductsBookPath = Path.Combine(connDataFolder, PRODUCTS_FILENAME);

			if ((!File.Exists(connDataFolderProductsBookPath) || !File.Exists(Path.Combine(connDataFolder, "productsIndex.txt"))
			    || !File.Exists(Path.Combine(connDataFolder, "products.trie"))
			    || !File.Exists(Path.Combine(connDataFolder, "products.trie.1"))
			    || !File.Exists(Path.Combine(connDataFolder, "products.trie.2")))
				|| !File.Exists(Path.Combine(connDataFolder, "products.trie.3"))
			    || needDownload)
			{
				// Качаем ProductsBook.xml
				bool isDownloaded = DownloadFile(Path.Combine(terminalPath, PRODUCTS_FILENAME), Path.Combine(connDataFolder, PRODUCTS_FILENAME), throwExc)  &&
				      DownloadFile(Path.Combine(terminalPath, "productsIndex.txt"), Path.Combine(connDataFolder, "productsIndex.txt"), throwExc) &&
				    DownloadFile(Path.Combine(terminalPath, "products.trie"), Path.Combine(connDataFolder, "products.trie"), throwExc) &&
				      DownloadFile(Path.Combine(terminalPath, "products.trie.1"), Path.Combine(connDataFolder, "products.trie.1"), throwExc) &&
				      	DownloadFile(Path.Combine(terminalPath, "products.trie.2"), Path.Combine(connDataFolder, "products.trie.2"), throwExc) &&
				      	DownloadFile(Path.Combine(terminalPath, "products.trie.3"), Path.Combine(connDataFolder, "products.trie.3"), throwExc);
				if (!isDownloaded && throwExc) throw new KnownException(TR.Translate("AZ6t9A-243", @"Failed to load all files in the directory of the goods. Reload the directory."));
				DownloadFile(Path.Combine(terminalPath, "products.ver"), Path.Combine(connDataFolder, "products.ver"), false);
			}
			//дополнительно: если информация требуется в памяти...
			if (loadInMemory)
			{
				products = ExchangeOps.LoadObjectFromFile(connDataFolderProductsBookPath, serializer) as ProductsBook;
				if (products != null) ProductsBook.SetLocalProducts(ProductsBook.Products);
			}
			ProductsBook.SetLocalProducts(connDataFolder); 
		}
		
		/// <summary>
		/// Пытает установить соединение с девайсом и вернуть обьект-соединение для работы либо броса exceptions
		/// </summary>
        internal static ITerminal ConnectWithDevice(Infrastructure.AppInstance appInstance = null)
        {
            // Any earlier connection is disposed first, because the static terminal field holds at
            // most one open connection.
            CloseTerminalConnection();
            
			ITerminal terminalTmp = null;

            var adil = new AndroidDevice(appInstance);

            // The order of checks sets priority: an Android device with the client wins over a
            // dock connection, and a removable disk is tried only when no dock connection is
            // possible.
            if (adil.DeviceWithZalvaVikConnected())
            {
                terminalTmp = adil;
                terminalTmp.Connect();
                return terminalTmp;
            }

            if (Terminal.CanConnect())
            {
                // для CAB-ок пробуем при соединении перезапустить wmdc.exe процесс
                // так как ActiveSync-winmdc бывает часто сбоит.
                bool isCabApp = CheckWmdc();
                terminalTmp = new Terminal();
                int numberOfTry = 0;

                while (true)
                {

                    try
                    {
                        terminalTmp.Connect();
                        break;
                    }
                    catch
                    {
                        // Only a CAB-style connection gets retries: numberOfTry starts at 0 and
                        // the check runs before the increment, so there are up to 12 Connect
                        // attempts about one second apart before the last error is rethrown.
                        if (!isCabApp || numberOfTry > 10)
                            throw;

                        numberOfTry += 1;
                        Thread.Sleep(1000);
                    }
                }
            }
            else
            {
                if (RemovableDisk.DiskWithZalvaVikConnected(true))
                {
                    terminalTmp = new RemovableDisk();
                    terminalTmp.Connect();
                }
                else return null;
            }

            return terminalTmp;
        }
		
		/// <summary>
		/// Пытает установить соединение с девайсом и сохраняет обьект-соединение в статический член-класса terminal
		/// </summary>
		protected bool ConnectWithTerminal()
		{
			try
			{
				terminal = ConnectWithDevice(currentApp);
				// Falls back to a running desktop client only when ConnectWithDevice returned
				// null.
				if (terminal == null && WinClientDevice.IsWinClientRunning(currentApp.Id)) {
					terminal = new WinClientDevice(currentApp.Id);
					terminal.Connect();
				}
				if (terminal == null) throw new Exception(NO_DEVICE);
				return true;
			}
			catch (Exception exc)
			{
				// Every connection failure, including a missing device, reaches the caller as a
				// KnownException with the original error inside.
				throw new KnownException(NO_CONNECTION, exc);
			}
		}

		public static bool CheckWmdc()
		{
			var minmalVersion = new Version(6, 2, 9200, 0);
			// Only Windows NT builds at or above 6.2.9200 are checked for wmdc.exe; on older
			// systems this returns false and connecting gets no retries.
			if( System.Environment.OSVersion.Platform == PlatformID.Win32NT && System.Environment.OSVersion.Version >= minmalVersion)
			{
				var winFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System);
				var wmdcExePath = Path.Combine(winFolder, @"..\WindowsMobile\wmdc.exe");
				if( !File.Exists(wmdcExePath)) return false;

				var wMActiveSyncProcess = Process.GetProcessesByName("wmdc");
				// Returns true only when wmdc.exe exists and had to be started here; if it is
				// already running the result is false and no retries follow.
				if (wMActiveSyncProcess.Length == 0)
				{
					var start = new ProcessStartInfo(wmdcExePath, "");
					start.WindowStyle = ProcessWindowStyle.Minimized;
					Process.Start(start);
					Thread.Sleep(1000);
					return true;
				}
			}
			return false;
		}
		
		protected static void ReleaseMemory()
		{
			try
			{
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}
			catch
			{}
		}
		
		/// <summary>
		/// Закрывает соединение с терминалом
		/// </summary>
		internal static bool CloseTerminalConnection(ITerminal t = null)
		{
			try
			{
				// With no argument the static connection is closed; the static field is cleared
				// even when another connection is passed in.
				if(t == null) t = terminal;
				if (t != null)
				{
					t.Dispose();
					terminal = null;
					ReleaseMemory();
				}
			}
			catch (Exception) { return false; }
			return true;
		}
		
		/// <summary>
		/// Возвращает путь к папке ZalvaVik на подключенном устройстве.
		/// Бросает Exception в случае ошибки
		/// </summary>
		protected static string GetRemoteProgrammPath(ITerminal terminal)
		{
			string programDir = "";
			// A WinClientDevice matches no branch, so an empty string is returned for it.
			if (terminal is Terminal)
			{
				programDir = GetRemoteProgrammPath(terminal as Terminal);
				if (programDir == null || programDir == String.Empty) throw new KnownException(TR.Translate("AZ6t5w-241", @"The ZalvaVik folder was not found on the terminal. If the terminal is not connected, connect via ActiveSync (Windows Mobile device Center). You might not have a path entry in the registry of the terminal, install and run the application on the terminal."));
				if (!terminal.DeviceDirectoryExists(programDir)) throw new KnownException(String.Format(TR.Translate("AZ6t4w-240", @"The ZalvaVik folder on the terminal at the path '{0}' was not found."), programDir));
			}
			else if (terminal is AndroidDevice)
			{
				programDir = GetRemoteProgrammPath(terminal as AndroidDevice);
				if( programDir == null || programDir == string.Empty) throw new KnownException(TR.Translate("AZ6t3g-239", @"The ZalvaVik folder on your Android device was not found. Check if the ZalvaVik app is installed on it."));
			}
			else if (terminal is RemovableDisk)
			{
				programDir = GetRemoteProgrammPath(terminal as RemovableDisk);
				if( programDir == null || programDir == string.Empty) throw new KnownException(TR.Translate("AZ6t3g-239", @"The ZalvaVik folder on your Android device was not found. Check if the ZalvaVik app is installed on it."));
			}
			return programDir;
		}

		protected static string GetRemoteProgrammPath(AndroidDevice device)
		{
			return device.GetZalvaVikPath();
		}

		protected static string GetRemoteProgrammPath(RemovableDisk device)
		{
			return device.GetZalvaVikPath();
		}

		protected static string GetAssemblyDir()
		{
			string currentDir = AppDomain.CurrentDomain.BaseDirectory;
			return currentDir;
		}

		protected static string GetRemoteProgrammPath(Terminal rapi)
		{
			const string pathKey = "ProgDir";
			string programDir = "";
			try
			{
				object s1 = null;
				try
				{
					s1 = rapi.OpenRegistryLMSubKey(@"SOFTWARE\Apps\MC Sync");
					if (s1 != null)
					{
						try { programDir = rapi.GetRegistryKeyValue(s1, pathKey, "") as string; }
						catch { }
						if (string.IsNullOrEmpty(programDir))
						{
							try { programDir = rapi.GetRegistryKeyValue(s1, "InstallDir", "") as string; }
							catch { }
						}
						// A registry value naming a missing folder is discarded so the next source
						// is tried.
						if (programDir == null || !rapi.DeviceDirectoryExists(programDir))
							programDir = "";
					}
				}
				catch
				{ }
				// The first registry key is tried first, then the second, then fixed folder names
				// in order, then the lines of AdditionalClientPathes.txt next to the assembly; the
				// first existing folder wins.
				if (programDir == "")
				{
					try
					{
						s1 = rapi.OpenRegistryLMSubKey(@"SOFTWARE\Apps\Alnotor ZalvaVik");
						if (s1 != null)
						{
							try { programDir = rapi.GetRegistryKeyValue(s1, pathKey, "") as string; }
							catch { }
							if (string.IsNullOrEmpty(programDir))
							{
								try { programDir = rapi.GetRegistryKeyValue(s1, "InstallDir", "") as string; }
								catch { }
							}
							if (programDir == null || !rapi.DeviceDirectoryExists(programDir))
								programDir = "";
						}
					}
					catch
					{ }
				}
				if (string.IsNullOrEmpty(programDir))
				{
					if (rapi.DeviceDirectoryExists(@"\Application\ZalvaVik"))
						programDir = @"\Application\ZalvaVik";
					else if (rapi.DeviceDirectoryExists(@"\Application\Alnotor ZalvaVik"))
						programDir = @"\Application\Alnotor ZalvaVik";
					else if (rapi.DeviceDirectoryExists(@"\FlashDisk\ZalvaVik"))
						programDir = @"\FlashDisk\ZalvaVik";
					else if (rapi.DeviceDirectoryExists(@"\FlashDisk\Alnotor ZalvaVik"))
						programDir = @"\FlashDisk\Alnotor ZalvaVik";
					else if (rapi.DeviceDirectoryExists(@"\Flash Disk\ZalvaVik"))
						programDir = @"\Flash Disk\ZalvaVik";
					else if (rapi.DeviceDirectoryExists(@"\Flash Disk\Alnotor ZalvaVik"))
						programDir = @"\Flash Disk\Alnotor ZalvaVik";
					else if (rapi.DeviceDirectoryExists(@"\Program Files\ZalvaVik"))
						programDir = @"\Program Files\ZalvaVik";
					else if (rapi.DeviceDirectoryExists(@"\Program Files\Alnotor ZalvaVik"))
						programDir = @"\Program Files\Alnotor ZalvaVik";
					else if (rapi.DeviceDirectoryExists(@"\Program Files\zalvavikdev"))
						programDir = @"\Program Files\zalvavikdev";
				    else
				    {
                        string AssemblyDir = GetAssemblyDir();
                        if (!String.IsNullOrEmpty(AssemblyDir))
                        {
                            string filePath = Path.Combine(AssemblyDir, @"AdditionalClientPathes.txt");
                            if (File.Exists(filePath))
                            {
                                try
                                {
                                    using (var reader = new StreamReader(filePath))
                                    {
                                        string path;
                                        while ((path = reader.ReadLine()) != null)
                                        {
                                            if (rapi.DeviceDirectoryExists(path))
                                            {
                                                programDir = path;
                                                break;
                                            }
                                        }
                                    }
                                }
                                catch (Exception exc)
                                {
                                    Log.Write(TR.Translate("AZ6t3A-238", "Error reading the file: ") + filePath, exc);
                                }
                            }
                        }
                    }
				}
			}
			catch (Exception exc)
			{
				// Errors are logged, not thrown; an empty result is turned into an exception by
				// the ITerminal overload.
				Log.Write(TR.Translate("AZ6t2g-237", @"Error determining the path to ZalvaVik on the device"), exc);
			}
			return programDir;
		}

		/// <summary>
		/// Возвращает значение секции appSettings файла ZalvaVik.exe.config
		/// </summary>
		protected static string GetTerminalSetting(ITerminal terminal, string appPath, string settingName)
		{
			if (terminal == null) throw new KnownException(TR.Translate("AZ6tyQ-235", @"The device was not connected."));
			// A desktop client has no config file, and its DocumentsPath is returned whatever
			// settingName is asked for.
			if (terminal is WinClientDevice)
			{
				WinClientDevice wc = terminal as WinClientDevice;
				return wc.DocumentsPath;
			}
			else
			{
				string configPath = Path.Combine(appPath, "ZalvaVik.exe.config");
				if (!terminal.DeviceFileExists(configPath)) throw new KnownException(TR.Translate("AZ6t0g-236", "The settings file was not found on the terminal on the path: ") + configPath);
				// The config is copied to a fixed name in the temp folder and overwritten on every
				// call.
				string localConfigPath = Path.Combine(Path.GetTempPath(), "ZalvaVik.exe.config");
				terminal.CopyFileFromDevice(localConfigPath, configPath, true);
				XmlDocument configDoc = new XmlDocument();
				configDoc.Load(localConfigPath);
				// The requested key is lowercased here and the XPath translate() lowercases each
				// stored key, so "documentsPath" matches "DocumentsPath" or "DOCUMENTSPATH";
				// translate() only folds A to Z, so non-Latin letters still have to match exactly.
				XmlNode node = configDoc.SelectSingleNode("configuration/appSettings/add[translate(@key, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ', 'abcdefghijklmnopqrstuvwxyz')='" + settingName.ToLower() + "']");
				if (node == null) return null;
				XmlAttribute attr = node.Attributes["value"];
				if (attr != null) return attr.Value;
				return null;
			}
		}
		
		/// <summary>
		/// Указать документы ZalvaVik на терминале
		/// </summary>
		protected static string GetTerminalDocumentsFolder(ITerminal terminal, string appPath)
		{
			if (terminal == null) throw new KnownException(TR.Translate("AZ6tyQ-235", @"The device was not connected."));
			string documentsPath = GetTerminalSetting(terminal, appPath, "documentsPath");
			// Without a documentsPath setting the Documents folder under the program folder is
			// used, and it is created on the device when absent.
			if (string.IsNullOrEmpty(documentsPath))
				documentsPath = Path.Combine(appPath, "Documents");
			if (!terminal.DeviceDirectoryExists(documentsPath))
				terminal.CreateDeviceDirectory(documentsPath);
			return documentsPath;
		}
		
		protected string GetTerminalAppDataFolder(out string programmPath)
		{
			if (terminal == null) throw new KnownException(TR.Translate("AZ6tyQ-235", @"The device was not connected."));

			if (terminal is WinClientDevice)
			{
				WinClientDevice wc = terminal as WinClientDevice;
				programmPath = "";
				if (!Directory.Exists(wc.DocumentsPath))
					Directory.CreateDirectory(wc.DocumentsPath);
				return wc.DocumentsPath;
			}
			else
			{
				programmPath = GetRemoteProgrammPath(terminal);
				string documentsPath = GetTerminalDocumentsFolder(terminal, programmPath);
				string appDataPath = getSafeAppDataFolder(documentsPath, currentApp.Id);
				if (!terminal.DeviceDirectoryExists(appDataPath))
					terminal.CreateDeviceDirectory(appDataPath);

				return appDataPath;
			}
		}

		private string getSafeAppDataFolder(string terminalDocsFolder, string appID)
		{
			// Dots in the app id become underscores, so an id "cab.7.1.8" maps to the folder
			// "cab_7_1_8" under the terminal documents folder.
			if (appID.Contains(".")) //Cab-Application на некоторых устройствах Windows Mobile завязан на Documents/App/{id.version} и не может определить id. версий, и определил на версии 7.1.8 идентификатор cab.7_1_8
				appID = appID.Replace(".", "_");                                              
			return Path.Combine(terminalDocsFolder, appID);	
		}							
		//открывает нужные развертки обмена и настроек и возвращает папку настроек на устройстве
		protected string GetTerminalAppDataFolder()
		{
			// Each call reconnects, which disposes any earlier connection first.
			ConnectWithTerminal();
			string tmp;
			return GetTerminalAppDataFolder(out tmp);
		}
		
		protected string GetTerminalDocumentAttachmentsFolder(string docFilename, bool createIfNotExists = false)
		{
			string terminalAppDataFolder = GetTerminalAppDataFolder();
			string attachDir = Path.Combine(terminalAppDataFolder, docFilename);
			if (createIfNotExists && !terminal.DeviceDirectoryExists(attachDir))
			{
				terminal.CreateDeviceDirectory(attachDir);
			}
			return attachDir;
		}
		
		protected string GetTerminalDocumentProductsFolder(Document doc, bool createIfNotExists = false)
		{
			string terminalAppDataFolder = GetTerminalAppDataFolder();
			string productListDir = Path.Combine(terminalAppDataFolder, DocumentProductsHelper.GetDocumentProductsDir(doc));
			if (createIfNotExists && !terminal.DeviceDirectoryExists(productListDir))
			{
				terminal.CreateDeviceDirectory(productListDir);
			}
			return productListDir;
		}
		
		protected string VerifyLocalFile(string fileName, bool alwaysLoadFromTerminal = false)
		{
			string localConfigFolder = currentApp.Folders.GetConnectionDataFolder("");
			string localFile = Path.Combine(localConfigFolder, fileName);
			// The terminal is read only when the local copy is missing or a fresh one is forced;
			// null means the file is absent on the terminal.
			if (!File.Exists(localFile) || alwaysLoadFromTerminal)
			{
				string terminalAppDataFolder = GetTerminalAppDataFolder();
				string fileOnTerminal = Path.Combine(terminalAppDataFolder, fileName);
				bool downloaded = DownloadFile(fileOnTerminal, localFile);
				if (!downloaded)
					return null;
			}
			return localFile;
		}

		protected object GetObjectFromLocalFileOrTerminal(string fileName, bool alwaysLoadFromTerminal = false)
		{
			string localFile = VerifyLocalFile(fileName, alwaysLoadFromTerminal);
			if (string.IsNullOrEmpty(localFile))
				return null;
			return ExchangeOps.LoadObjectFromFile(localFile, serializer);
		}
		
		protected object GetObjectFromTerminal(string fileName)
		{
			return GetObjectFromLocalFileOrTerminal(fileName, true);
		}

		protected override object GetObjectFromFile(string fileName)
		{
			return GetObjectFromTerminal(fileName);
		}
		
		/// <summary>
		/// Уточняем папку относительно программы - cюда можно оставить файл-флаг, что обмен завершён
		/// </summary>
		protected void UploadObjectToTerminal(object obj, string fileName, string localFolder, string terminalFolder, bool runClient = false, string programmPath = "", bool writeUpdateFile = false)
		{
			string xmlString = ExchangeOps.SaveObjectToString(obj, serializer);
			string localFile = Path.Combine(localFolder, fileName);
			ExchangeOps.SaveXmlContent(localFile, xmlString);
			
			//Может случиться, что у нас обмен в папку, которая также является папкой настроек - тогда не надо писать в эту папку ещё раз
			//!!!в случае записи директорий с разными регистрами File.Copy возвращает Exception
			try
			{
				if(obj is Environment) Environment.PersistToDirectory(obj as Environment, currentApp.Folders.MainDataFolder);
				else File.Copy(localFile, Path.Combine(currentApp.Folders.MainDataFolder, fileName), true);
			}
			catch(Exception exc)
			{
				Log.Write(string.Format(TR.Translate("AZ6txA-234", @"Error writing the {0} file to the {1}folder "), fileName, currentApp.Folders.MainDataFolder), exc);
			}

			UploadFile(localFile, Path.Combine(terminalFolder, fileName));
			if (writeUpdateFile)
				WriteUpdateFile(localFolder, terminalFolder);

			if (runClient)
			{
				try
				{
					// A failed client start is ignored, so the upload still counts as done.
					RunClient(programmPath);
				}
				catch { } //не смогли запустить клиента - не переживаем, можно просто забить пользователя запускать программу руками
			}
		}
		
		/// <summary>
		/// Записываем объект fileName в специально отведённое место на терминале
		/// </summary>
		protected void UploadObjectToTerminal(object obj, string fileName, bool runClient = false, bool writeUpdate = false)
		{
			string localConfigFolder = currentApp.Folders.GetConnectionDataFolder("");
			string programmPath = "";
			string terminalAppDocsPath = GetTerminalAppDataFolder(out programmPath);
			UploadObjectToTerminal(obj, fileName, localConfigFolder, terminalAppDocsPath, runClient, programmPath, writeUpdate);
		}

		protected bool DownloadFile(string from, string to, bool logIfNotExists = true)
		{
			// A missing file on the device returns false instead of throwing; logging depends on
			// logIfNotExists.
			if (!terminal.DeviceFileExists(from))
			{
				if(logIfNotExists) Log.Write(string.Format(TR.Translate("AZ6tww-233", @"Attempt to copy a nonexistent {0}file from the terminal "), from));
				return false;
			}
			else
			{
				terminal.CopyFileFromDevice(to, from, true);
				return true;
			}
		}

		public bool UploadFile(string from, string to)
		{
			if (!File.Exists(from))
			{
				Log.Write(string.Format(TR.Translate("AZ6twA-232", @"Attempt to copy a nonexistent '{0}' file"), from));
				return false;
			}

			int numberOfTry = 0;
			while(true)
			{
				try
				{
					terminal.CopyFileToDevice(from, to, true);
				}
				catch (System.Devices.RapiException exc)
				{
					string msgTxt = string.Format(TR.Translate("AZ6tvw-231", @"Error copying file to device: {0} - > {1}."), from, to);
					if (!string.IsNullOrEmpty(exc.Message)) msgTxt = msgTxt + " " + exc.Message;
					throw new KnownException(msgTxt, exc);
				}
				catch (Exception exc)
				{
					numberOfTry++;
					// Any failure other than RapiException is retried once after a 2 second pause;
					// the second such failure is wrapped in a KnownException. A RapiException is
					// never retried.
					if (numberOfTry == 2)
					{
						throw new KnownException(string.Format(TR.Translate("AZ6tvA-230", @"File access error: {0}, {1}. You may be syncing, so wait a bit and try again."), from, to), exc);
					}
					else
					{
						//Возможно, происходит синхронизация через WMDS и у нас вертаются
						// неправильные сообщения => немного подождём и попробуем "перепосылать"
						Thread.Sleep(2000);
						continue;
					}
				}
				// Reached only after CopyFileToDevice returns without throwing; the continue above
				// skips this line so the copy is tried again.
				break;
			}
			return true;
		}
		
		protected void WriteUpdateFile(string configFolder, string terminalDocsFolder)
		{
			string localUpdateFile = Path.GetTempFileName();

			// update.txt holds the current local time as dd.MM.yyyy HH:mm:ss, for example
			// 05.03.2024 14:07:09.
			using (StreamWriter writer = new StreamWriter(localUpdateFile, false))
			{
				writer.Write(DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"));
			}
			UploadFile(localUpdateFile, Path.Combine(terminalDocsFolder, "update.txt"));

			// Failing to delete the temporary file is ignored.
			try { System.IO.File.Delete(localUpdateFile); }
			catch { }
		}

		/// <summary>
		/// Если на терминале не запущена ни WHClient.exe, ни ZalvaVik.exe - запускает с переданными в параметрах терминала
		/// </summary>
		/// <param name="clientDir">Папка, где в лежит файл WHClient.exe или ZalvaVik.exe</param>
		protected void RunClient(string clientDir)
		{
			RunClient(clientDir, false);
		}

		/// <summary>
		/// Если на терминале не запущена ни WHClient.exe, ни ZalvaVik.exe - запускает с переданными в параметрах терминала.
		/// Если запущен, но restart=true, то запущенную копию останавливает и перезапускает
		/// </summary>
		/// <param name="clientDir">Папка, где в лежит файл WHClient.exe или ZalvaVik.exe</param>
		/// <param name="restart">Нужно ли останавливать и перезапускать WHClient.exe или ZalvaVik.exe</param>
		protected void RunClient(string clientDir, bool restart)
		{
			//запуск поддерживается только для терминалов Windows Mobile
			Terminal rapi = terminal as Terminal;
			// Only a Windows Mobile dock connection can list and start processes; for other
			// devices this does nothing.
			if (rapi == null) return;

			ProcessInfo[] processes = rapi.GetProcessInfo();
			if (processes != null)
			{
				//при перезапуске останавливаем уже запущенный процесс
				foreach (ProcessInfo pi in processes)
					if (pi.ExeFile == "WHClient.exe" || pi.ExeFile == "ZalvaVik.exe")
					{
						// Without restart, an already running client ends the method; with restart
						// each match is killed, with a 1.5 second pause after each.
						if (restart)
						{
							rapi.KillProcess(pi.ProcessId);
							Thread.Sleep(1500);
						}
						else
							return; //уже запущен, не обязательно перезапускать
					}
			}
			try
			{
				string fileName = null;
				//WHClient.exe или ZalvaVik.exe!
				string[] files = rapi.EnumFiles(clientDir, "*.exe");
				// The first executable found in enumeration order is started; if neither name is
				// present nothing starts and no error is raised.
				foreach (string file in files)
				{
					string fileNameOnly = Path.GetFileName(file);
					if (fileNameOnly == "WHClient.exe" || fileNameOnly == "ZalvaVik.exe")
					{
						fileName = fileNameOnly;
						break;
					}
				}
				if (fileName == null) return; //а не запустили никого!
				//запускаем само приложение
				rapi.RunProcess(Path.Combine(clientDir, fileName), "");
			}
			catch (Exception exc)
			{
				throw new KnownException(TR.Translate("AZ6tkQ-229", @"Error when launching the app on the terminal. "), exc);
			}
		}
		
		//этим способом мы пишем в локальный каталог подключения Environment.xml - хранилище настроек
		protected void SaveFullEnvironmentForTSD(Environment env)
		{
			string localConfigFolder = currentApp.Folders.GetConnectionDataFolder("");
			string envFilename = Path.Combine(localConfigFolder, ENV_FILENAME);
		
			string str = ExchangeOps.SaveObjectToString(env, serializer);
			ExchangeOps.SaveXmlContent(envFilename, str);
		}

		protected void CopyEnvironmentForTSD()
		{
			Environment env = Environment.LoadFromDirectory(currentApp.Folders.MainDataFolder, currentApp.Folders.MainBackupFolder);
			SaveFullEnvironmentForTSD(env);
		}

		public Environment GetEnvironment()
		{
			string mainDataFolder = currentApp.Folders.MainDataFolder;
			Environment env = Environment.LoadFromDirectory(mainDataFolder, currentApp.Folders.MainBackupFolder);
			SaveFullEnvironmentForTSD(env);
			return env;
		}
	}
}
