/*
 * This class is a COM-visible add-in that the host accounting system calls to open and close a
 * link to a handheld terminal, a server storage or an exchange folder, to report errors and to
 * check licenses. Open clears the connection settings, reads new ones from the host's value list
 * through late-bound calls that differ between host versions v7 and v8, and then Connect picks
 * server, terminal or exchange-folder mode. In direct terminal mode, Open also checks the license
 * and reads the device id, and its finally block closes the terminal link again. Failures are not
 * thrown to the host: methods catch them, store the message and exception through SetLastError and
 * return false, and the host reads the text later through GetLastError. License checks cache their
 * result for one second per terminal id and set the demo flag that the rest of the class reads.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Threading;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security.AccessControl;
using ICSharpCode.SharpZipLib.Zip;
using Alnotor.Warehouse;
using Alnotor.DataCollection;
using Alnotor.Licensing;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection.DataAccess;
using System.Linq;
using Alnotor.Common;
using Environment = System.Environment;

namespace Alnotor.InventoryChecking
{
	/// <summary>
	/// Класс для передачи данных и вызова методов из 1с.
	/// Документация к 1С, в области помощи "Разработка"->"Драйвер ТСД"
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("04A539C6-D823-4adc-B34B-72137E617DAB")]
	[ProgId("AddIn.Inv.TerminalConnector")]
	public partial class TerminalConnector : BusinessObject
	{

		private const string regnamekey = "Driver 1C InventoryChecking";
		private const string datafolder = "Driver1C InventoryChecking";

		/// <summary>
		/// Runs once per process before the class is first used. If the alias resource is missing,
		/// the KnownException escapes the type initializer, and the class then cannot be used in
		/// this process.
		/// </summary>
		static TerminalConnector()
		{
			try
			{
				SerializationContext.DefaultReader = new XmlSerializationReader(Path.GetTempPath());

				XmlDocument aliasXml = new XmlDocument();
				// The resource name is the default namespace plus the file name, so moving or
				// renaming the embedded XML changes this name and makes the null check below
				// throw.
				Stream stream = typeof(TerminalConnector).Assembly.GetManifestResourceStream("Alnotor.InventoryChecking.TerminalConnector.ReflectionAliases.xml");
				if (stream == null)	throw new KnownException("Не удалось загрузить файл ресурсов 'Alnotor.InventoryChecking.TerminalConnector.ReflectionAliases.xml'.");
				aliasXml.Load(stream); 
				ReflectionAliases.AddAliasXml(aliasXml);
				
				// The primary log sits in the machine-wide common application data folder, so
				// every user of the machine writes errors to the same file.
				string logPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Alnotor\Logs\invdriver_errors.log");
				Log.Initialize(logPath);

				// Errors are also written to errors.log in the directory that
				// GetEasyWarehouseDesignerDir returns.
				Log.SecondFilePath = Path.Combine(GetEasyWarehouseDesignerDir(), "errors.log");
			}
			catch
			{
				throw;
			}
		}


		/// <summary>
		/// Returns true only when this call has itself just started wmdc.exe: the OS must be
		/// Windows NT 6.2.9200 or later, the executable must exist and no wmdc process may be
		/// running. It returns false if the process is already running, if the file is absent or on
		/// an older OS. ConnectWithTerminal allows connection retries only when this returns true.
		/// </summary>
		bool CheckWmdc()
		{
			Version minVer = new Version(6, 2, 9200, 0);
			if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= minVer)
			{
				//Win 8
				string system32Folder = Environment.GetFolderPath(Environment.SpecialFolder.System);
				// The path goes up from the system folder into its sibling WindowsMobile folder.
				string fileName = Path.Combine(system32Folder, @"..\WindowsMobile\wmdc.exe");
				if (!File.Exists(fileName)) return false;

				Process[] wmdcProcess = Process.GetProcessesByName("wmdc");

				if (wmdcProcess.Length == 0)
				{
					// The process starts minimized, and the one-second pause gives it time to come
					// up before the first connect attempt.
					Process.Start(new ProcessStartInfo(fileName, "") { WindowStyle = ProcessWindowStyle.Minimized });
					Thread.Sleep(1000);

					return true;
				}

			}
			return false;
		}

		private List<object[]> testVals = new List<object[]>(50000);

		/// <summary>
		/// Reads the element count through "Количество" and each element through "Получить" with a
		/// 0-based index, which is the v8 list protocol. It then appends the collected array to
		/// testVals.
		/// </summary>
		public void Test([MarshalAs(UnmanagedType.IDispatch)]object values)
		{
			int count = Convert.ToInt32(InvokeExternalMethod(values, "Количество", null));
			object[] arr = new object[count];
			for (int i = 0; i < count; i++)
				arr[i] = InvokeExternalMethod(values, "Получить", new object[] { i });
			testVals.Add(arr);

		}

		/// <summary>
		/// Hands the registration name back through the ref parameter. Because the method is
		/// virtual, a derived class can register under a different name.
		/// </summary>
		protected virtual void RegisterExtensionInternal(ref string bstrExtensionName)
		{
			bstrExtensionName = "Inv.TerminalConnector";
		}


		/// <summary>
		/// Only "v7" or "v8" are allowed here, because SetOneCVersion rejects any other value. This
		/// field decides which late-bound method names and which index base GetConnectionParams and
		/// InvokeGetValue use.
		/// </summary>
		private string oneCVersion = "v8";
		/// <summary>
		/// Open resets this field and the five after it to these defaults before it reads the
		/// host's settings, so values from an earlier Open never carry over.
		/// </summary>
		private bool workWithServer = false;
		private string serverConnnectionString = "";
		private string serverProxy = "";
		private int proxyPort = 0;
		private bool rewriteProductsBook = true;
		/// <summary>
		/// A null or empty value means the exchange-folder mode is off; see UseExchangeFolder.
		/// </summary>
		private string exchangeFolder = null;
		private bool checkDocumentItems = true;

		private static XmlSerializer serializer;
		/// <summary>
		/// The serializer is built on first access. That same first access also adds the two
		/// namespaces to the shared SerializationContext list.
		/// </summary>
		internal static XmlSerializer Serializer
		{
			get
			{
				if (serializer == null)
				{
					serializer = new XmlSerializer();
                    serializer.TypeProvider.AddAssembly(typeof(WarehouseModelReference).Assembly);
					SerializationContext.TryOutNamespaces.Add("Alnotor.Warehouse");
					SerializationContext.TryOutNamespaces.Add("Alnotor.DataCollection");
				}
				return serializer;
			}
		}

		/// <summary>
		/// A null object becomes an empty string, and LoadObjectFromString turns an empty string
		/// back into null, so a null value survives the round trip.
		/// </summary>
		private static string SaveObjectToString(object obj)
		{
			if (obj == null) return "";
			return Serializer.Serialize(obj);
		}

		private static void SaveProducts(ProductCollection products, string configFolder)
		{
			// Every save stamps a fresh random version, even when the product list itself has not
			// changed.
			ProductsBook.Version = Guid.NewGuid().ToString();

			string productsPath = Path.Combine(configFolder, "Alnotor.Warehouse.ProductsBook.xml");
			// The model's book is one static book: the saved products become its products, and its trie persist writes
			// the book, its index and trie into the folder.
			if (products != ProductsBook.Products)
			{
				// The copy is skipped when products is the book's own collection, because clearing
				// it first would also empty the source.
				ProductsBook.Products.Clear();
				foreach (Product product in products) ProductsBook.Products.Add(product);
			}
			ProductsBook.PersistWithTrie(configFolder, false);

			// After the book is persisted, the local products are set twice: first to the XML and
			// trie files just written to configFolder, then to the in-memory collection.
			ProductsBook.SetLocalProducts(productsPath, Path.Combine(configFolder, "products.trie"));
			ProductsBook.SetLocalProducts(products);
		}

		private static object LoadObjectFromString(string objectXml)
		{
			if (objectXml == null || objectXml == "") return null;
			return Serializer.Deserialize(objectXml);
		}

		private static void SaveXmlContent(string filename, string content)
		{
			// The file is overwritten (append is false). StreamWriter with Encoding.UTF8 writes a
			// UTF-8 byte order mark first.
			using (StreamWriter xmlDoc = new StreamWriter(filename, false, Encoding.UTF8))
			{
				xmlDoc.Write(content);
			}
		}

		/// <summary>
		/// A missing file yields an empty string, which LoadObjectFromString maps to null, so
		/// LoadObjectFromFile returns null for a file that does not exist. The reader detects the
		/// encoding from the byte order mark and falls back to UTF-8.
		/// </summary>
		private static string LoadXmlContent(string filename)
		{
			if (!File.Exists(filename)) return "";
			string xmls = "";
			using (StreamReader xmlDoc = new StreamReader(filename))
			{
				xmls = xmlDoc.ReadToEnd();
			}
			return xmls;
		}

		private static object LoadObjectFromFile(string fileName)
		{
			string xmls = LoadXmlContent(fileName);
			return LoadObjectFromString(xmls);
		}


		public void SetOneCVersion(string version)
		{
			// The value is lower-cased first, so "V8" is accepted. Any other value throws
			// ArgumentException and leaves the current version unchanged, and a null argument
			// throws at ToLower.
			version = version.ToLower();
			if (version != "v7" && version != "v8")
				throw new ArgumentException("Поддерживаются версии: v7, v8. Передано: " + version);
			oneCVersion = version;
		}

		public string GetOneCVersion()
		{
			return oneCVersion;
		}

		public void SetWorkWithServer(bool workWithServer)
		{
			this.workWithServer = workWithServer;
		}

		public bool GetWorkWithServer()
		{
			return workWithServer;
		}

		public void SetServerConnectionString(string serverConnnectionString)
		{
			this.serverConnnectionString = serverConnnectionString;
		}

		public string GetServerConnectionString()
		{
			return serverConnnectionString;
		}

		public void SetServerProxy(string serverProxy)
		{
			this.serverProxy = serverProxy;
		}

		public string GetServerProxy()
		{
			return serverProxy;
		}

		public void SetProxyPort(int proxyPort)
		{
			this.proxyPort = proxyPort;
		}

		public int GetProxyPort()
		{
			return proxyPort;
		}

		public void SetRewriteProductsBook(bool rewriteProductsBook)
		{
			this.rewriteProductsBook = rewriteProductsBook;
		}

		public bool GetRewriteProductsBook()
		{
			return rewriteProductsBook;
		}

		public void SetExchangeFolder(string exchangeFolder)
		{
			this.exchangeFolder = exchangeFolder;
		}

		public string GetExchangeFolder()
		{
			return exchangeFolder;
		}

		public bool UseExchangeFolder
		{
			get
			{
				// Any non-empty string turns this mode on, including whitespace. While it is on,
				// Connect, Open and CheckLicense skip the terminal.
				return exchangeFolder != null && exchangeFolder != string.Empty;
			}
		}

		public void SetCheckDocumentItems(bool checkDocumentItems)
		{
			this.checkDocumentItems = checkDocumentItems;
		}

		public bool GetCheckDocumentItems()
		{
			return checkDocumentItems;
		}

		/// <summary>
		/// When a value list is given, the settings are read again from it, which can switch the
		/// mode. In direct mode, the method records an error and returns false. In server mode,
		/// each call builds a new StorageConnector before it pings. Exceptions never escape this
		/// method; they go through SetLastError and the result is false.
		/// </summary>
		public bool CheckServerConnection(object ValuesArray)
		{
			try
			{
				if (ValuesArray != null)
					GetConnectionParams(ValuesArray);
				if (!workWithServer)
					throw new KnownException("Задан режим прямого соединения с терминалом. Проверка соединения с сервером невозможна.");

				Connect();
				return storageConnector.CheckConnection();
			}
			catch (Exception ex)
			{
				SetLastError("Ошибка при проверке соединения. ", ex);
				return false;
			}
		}

		private bool ConnectWithServer()
		{
			try
			{
				storageConnector = new StorageConnector();
				storageConnector.InitializeProxyServerConnection(serverConnnectionString, serverProxy, proxyPort);
				return true;
			}
			catch (Exception exc)
			{
				// Wrapping the failure in KnownException makes GetLastError show only the
				// messages, without stack traces.
				throw new KnownException("Не удалось установить соединение с сервером. Проверьте строку подключения и возможность соединения с сервером.", exc);
			}
		}

		public string GetVersion()
		{
			return AssemblyFileInfo.GetFileVersion(GetType().Assembly, false);
		}

		private Alnotor.Warehouse.StorageConnector storageConnector;

		private string errorMessage;
		private Exception lastException;
		private string errorInfo;
		/// <summary>
		/// Returns 0 with an empty description when there is neither a message nor an exception,
		/// and 1 otherwise. With an exception, the text is the message plus the exception's type
		/// and message. Only when the outer exception is not a KnownException does it add the stack
		/// trace and every inner exception. For example, a KnownException that wraps an IOException
		/// shows just one line, and the IOException itself is not listed.
		/// </summary>
		public int GetLastError(ref string ErrorDescription)
		{
			string formatMessage = "";
			int result;

			if (lastException == null)
			{
				if (errorMessage != "" && errorMessage != null)
				{
					ErrorDescription = formatMessage + errorMessage;
					result = 1;
				}
				else
				{
					ErrorDescription = "";
					result = 0;
				}
			}
			else
			{
				StringBuilder msg = new StringBuilder();

				if (errorMessage != null && errorMessage != String.Empty)
					msg.Append(formatMessage).Append(errorMessage).Append(" Описание ошибки: ").Append(lastException.GetType().FullName + ", ").Append(lastException.Message);
				else
					msg.Append(formatMessage).Append(lastException.Message);

				if (!(lastException is KnownException))
				{
					msg.Append(Environment.NewLine).Append(Environment.NewLine).Append("Stack trace: " + lastException.StackTrace);
					for (Exception iex = lastException.InnerException; iex != null; iex = iex.InnerException)
					{
						msg.Append(Environment.NewLine).Append("Inner exception:");
						msg.Append(Environment.NewLine).Append(iex.GetType().FullName + ", ").Append(iex.Message);
						if (!String.IsNullOrEmpty(iex.StackTrace))
						{
							msg.Append(Environment.NewLine).Append("Inner exception stack trace:");
							msg.Append(Environment.NewLine).Append(iex.StackTrace);
						}

					}
				}
				ErrorDescription = msg.ToString();

				result = 1;
			}

			// This sentence is appended only when SetLastError managed to save the extended error
			// folder.
			if (result != 0 && !String.IsNullOrEmpty(lastErrorFolder))
			{
				ErrorDescription = ErrorDescription + "\r\n Подробная информация об ошибке cодержится в папке " + lastErrorFolder + ". Пожалуйста, заархивируйте данную папку и пришлите на support@vendor.example.";
			}
			return result;
		}

		/// <summary>
		/// Set only at the end of a successful extended write in SetLastError. ResetLastError and
		/// every SetLastError call clear it first.
		/// </summary>
		string lastErrorFolder = null;

		/// <summary>
		/// Open and Close call this first, so an error left over from an earlier call is not
		/// reported again. An empty errorMessage and a null one count the same in GetLastError.
		/// </summary>
		private void ResetLastError()
		{
			lastException = null;
			lastErrorFolder = null;
			errorInfo = null;
			errorMessage = "";
		}

		private void SetLastError(string message, Exception exc)
		{
			SetLastError(message, exc, false);
		}

		private string GetTempFolder()
		{
			// A fixed subfolder of the user's temp path, created on demand. SetLastError uses it
			// as a fallback source folder.
			string tempFolder = Path.Combine(Path.GetTempPath(), "Alnotor.TEMP");

			if (!Directory.Exists(tempFolder))
				Directory.CreateDirectory(tempFolder);

			return tempFolder;
		}

		/// <summary>
		/// The message and exception are stored first, because the GetLastError call further down
		/// builds its text from these fields. Extended info is written only when writeExtendedInfo
		/// is true and the exception is not a KnownException; both overloads in this class pass
		/// false. The extended write makes ErrorsInfo\&lt;type&gt;_&lt;timestamp&gt; under the
		/// driver data folder, writes error.txt, copies the source folder's files into it, adds
		/// errorData.txt if there is one and records the folder. Any failure during this is logged
		/// and swallowed, so the original error stays reported.
		/// </summary>
		private void SetLastError(string message, Exception exc, bool writeExtendedInfo)
		{
			errorMessage = message;
			lastException = exc;

			// Only the value passed to Log is normalized here; errorMessage was assigned before
			// this line and keeps a null.
			if (message == null) message = "";

			Log.Write(message, exc);

			lastErrorFolder = null;

			if (writeExtendedInfo && !(exc is KnownException))
			{
				try
				{
					string appdataFolder = GetDriverAppDataFolder();
					if (appdataFolder != null)
					{
						string folder;
						// The source folder is the exchange folder if one is set, otherwise the
						// config folder, and if that is missing the temp folder.
						if (UseExchangeFolder)
						{
							folder = exchangeFolder;
						}
						else
						{
							folder = GetConfigFolder();
							if (folder == null || folder == string.Empty || !Directory.Exists(folder))
							{
								folder = GetTempFolder();
							}
						}

						//Если директория для данного терминала ещё не создана, то не надо записывать ошибку. 
						if (String.IsNullOrEmpty(folder) || !Directory.Exists(folder))
							return;

						string errorsFolder = Path.Combine(appdataFolder, "ErrorsInfo");

						if (!Directory.Exists(errorsFolder))
							Directory.CreateDirectory(errorsFolder);

						// The name is the exception type name plus the day, month, year and time
						// to the second, so two errors of the same type within one second share a
						// folder.
						string folderName = Path.Combine(errorsFolder, exc.GetType().Name + "_" + DateTime.Now.ToString("ddMMyyyy_HHmmss"));
						if (!Directory.Exists(folderName))
							Directory.CreateDirectory(folderName);

						string errorMsg = "";
						// lastErrorFolder was cleared above, so the text written into error.txt
						// does not carry the pointer to this folder.
						GetLastError(ref errorMsg);
						string errrorFilename = Path.Combine(folderName, "error.txt");

						using (StreamWriter sw = new StreamWriter(errrorFilename, false))
						{
							sw.Write(DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + " " + errorMsg);
						}

						// Only the files at the top level of the source folder are copied;
						// subfolders are not.
						string[] files = Directory.GetFiles(folder);
						foreach (string file in files)
						{
							string fileName = Path.GetFileName(file);
							File.Copy(file, Path.Combine(folderName, fileName));
						}

						if (!string.IsNullOrEmpty(errorInfo))
						{
							string filename_data = Path.Combine(folderName, "errorData.txt");
							using (StreamWriter sw = new StreamWriter(filename_data, false)) sw.Write(errorInfo);
							// errorInfo is used once and cleared after it is written, so it never
							// appears in a later error folder.
							errorInfo = null;
						}

						lastErrorFolder = folderName;

					}
				}
				catch (Exception ex)
				{
					Log.Write("Ошибка при записи расширенной информации об исключении.", ex);
				}
			}
		}

		private void SetLastError(Exception exc)
		{
			SetLastError(null, exc, false);
		}

		/// <summary>
		/// Starts as true. Only a successful license check sets it to false, and every failed check
		/// sets it back to true.
		/// </summary>
		bool demo = true;
		LicensingInfo licInfo = null;
		/// <summary>
		/// These three fields are the one-second cache of CheckLicense(string): when it ran last,
		/// for which terminal id, and with which result.
		/// </summary>
		private DateTime previousCheck = DateTime.MinValue;
		private string previousCheckTermId = "";
		private bool previousCheckRes = true;

		/// <summary>
		/// The current device link, or null when closed. In non-server mode, Open always disposes
		/// it in its finally block.
		/// </summary>
		private ITerminal terminal;
		private static Hashtable uploadTableFieldToName;
		private static Hashtable fieldNameToIndex;
		private static Hashtable aliasToFieldName;
		private static string[] fields;

		private string[] uploadTableColumns;

		private ProductCollection newProducts = null;

		private ProductCollection uploadProducts = null;

		private UnitsBook uploadUnits = null;

		private Document downloadDocument = null;
		private IList downloadDocuments = null;
		private bool selectDocument = false;
		private int currentItemIndex = -1;
		private int currentDocumentIndex = -1;

		private DocumentItem currentDocumentItem = null;

		private bool loadDeclared = false;

		private DocumentCollection demoDocs = null;

		string[] product_schema = null;

		int prodIdIndex = -1;
		int packIdIndex = -1;

		private ProductCollection curProducts = null;
		private bool productsLoaded = false;

		private object ean13Barcode = null;
		private object code39Barcode = null;
		const string PrintUnilityAssemblyName = "Alnotor.InventoryChecking.TerminalConnector_Printing";
		const string PrintUtilityClassName = "Alnotor.InventoryChecking.PrintUtility";

		static string InventoryLabelFileName = "InventoryLabel.xaml";
		private static System.Reflection.Assembly printingAssembly = null;
		private static object printUtilityObject = null;

		static System.Reflection.Assembly reportingAssembly = null;

		/// <summary>
		/// This Windows API returns true for UNC paths and paths on mapped network drives.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("shlwapi.dll")]
		private static extern bool PathIsNetworkPath(string pszPath);

		static Dictionary<string, System.Reflection.Assembly> resolvedAssemblies = new Dictionary<string, System.Reflection.Assembly>();

		/// <summary>
		/// The finalizer only forces a collection. The device link itself is released by
		/// CloseTerminalConnection.
		/// </summary>
		~TerminalConnector()
		{
			ReleaseMemory();
		}

		/// <summary>
		/// With a null value list, the reset defaults stand, which means direct terminal mode.
		/// Server mode and exchange-folder mode return true without a license check and leave
		/// DeviceID as passed. Only direct mode fills DeviceID from the device, or with an empty
		/// string when there is no terminal.
		/// </summary>
		public bool Open(object ValuesArray, ref string DeviceID)
		{
			ResetLastError();
			try
			{
				workWithServer = false;
				serverConnnectionString = "";
				serverProxy = "";
				proxyPort = 0;
				rewriteProductsBook = true;
				exchangeFolder = null;
				if (ValuesArray != null)
					GetConnectionParams(ValuesArray);

				// Connect stores its exceptions in lastException instead of throwing them, and
				// this rethrow routes them to the catch below. Exchange-folder mode returns false
				// with lastException still null from the reset, so Open goes on.
				if (!Connect() && lastException != null)
					throw lastException;

				if (!workWithServer && !UseExchangeFolder)
				{
					CheckLicense();
					if (terminal != null)
						DeviceID = terminal.GetDeviceId();
					else
						DeviceID = "";
				}
			}
			catch (Exception ex)
			{
				DeviceID = "";
				SetLastError("Ошибка при подключении терминала.", ex);
				return false;
			}
			finally
			{
				// In direct mode, the terminal link is closed even on success, so Open leaves no
				// device connection open.
				if (!workWithServer)
					CloseTerminalConnection();
			}
			return true;
		}

		/// <summary>
		/// Server mode takes priority; otherwise the terminal is used unless an exchange folder is
		/// set, and exchange-folder mode returns false. Exceptions are stored in lastException, not
		/// thrown.
		/// </summary>
		private bool Connect()
		{
			try
			{
				if (workWithServer)
					return ConnectWithServer();
				else if (!UseExchangeFolder)
					return ConnectWithTerminal();
				else
					return false;
			}
			catch (Exception ex)
			{
				lastException = ex;
				return false;
			}
		}

		/// <summary>
		/// Server mode reports the result of a ping and turns any exception into false. Otherwise
		/// the result is true only in exchange-folder mode, so a direct terminal link never counts
		/// as connected here.
		/// </summary>
		private bool Connected
		{
			get
			{
				if (workWithServer)
				{
					if (storageConnector==null)
						return false;

					try
					{
						return storageConnector.CheckConnection();
					}
					catch
					{
						return false;
					}
				}
				else
				{
					if (UseExchangeFolder)
						return true;
					else
						return false;
				}
			}
		}

		private bool ConnectWithTerminal()
		{
			try
			{
				// Any earlier link is disposed first, so only one device object is alive at a
				// time.
				CloseTerminalConnection();
				
				if(Terminal.CanConnect())
				{
					bool wmdcStarted = CheckWmdc();
					terminal = new Terminal();

					if(!Terminal.IsActiveSyncInstalled())
						throw new KnownException("ActiveSync (Windows Mobile Device Center) не установлен!");
					
					// Retries happen only when CheckWmdc has just started the process. The attempt
					// whose failure sees counter 11 throws, so there are up to 12 attempts with 11
					// one-second pauses between them.
					int counter = 0;
					while (true)
					{
						try
						{
							terminal.Connect();
							break;
						}
						catch
						{
							if (!wmdcStarted || counter>10)
								throw;
							counter++;
							System.Threading.Thread.Sleep(1000);
						}
					}
				}
				else if (new AndroidDevice().DeviceWithZalvaVikConnected())
				{
					terminal = new AndroidDevice();
					terminal.Connect();
				}
				else
					throw new Exception("Не найдено подключенное устройство.");
				
				// License files are copied from the device only after a successful connection.
				CopyLicensesFromTerminal();
				
				return true;
			}
			catch (Exception exc)
			{
				// Every failure, including "no device found", becomes this one KnownException
				// carrying connection advice, so GetLastError shows the advice and the messages
				// without stack traces.
				throw new KnownException("Не удалось установить соединение с терминалом. Установите терминал в док, выполните соединение при помощи ActiveSync (Windows Mobile Device Center) или подключите Android-устройство c установленным ZalvaVik и повторите попытку.", exc);
			}
		}

		/// <summary>
		/// Drops the connector reference and collects; no explicit disconnect is sent to the
		/// server.
		/// </summary>
		private bool CloseServerConnection()
		{
			try
			{
				storageConnector = null;
				ReleaseMemory();
			}
			catch (Exception exc)
			{
				SetLastError("Ошибка при отключении от сервера.", exc);
				return false;
			}
			return true;
		}

		/// <summary>
		/// DeviceID is ignored. The branch follows the current workWithServer value, which the last
		/// Open or CheckServerConnection set.
		/// </summary>
		public bool Close(string DeviceID)
		{
			ResetLastError();

			if (workWithServer)
				return CloseServerConnection();
			else
				return CloseTerminalConnection();
		}

		/// <summary>
		/// Forces a full collection and waits for finalizers, so objects whose references were just
		/// dropped are finalized now rather than later. Any exception from this is swallowed.
		/// </summary>
		public void ReleaseMemory()
		{
			try
			{
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}
			catch
			{ 
				//При закрытии соединения произошёл сбой в виду независящих обстоятельств. 
				//Например: закрыли форму выбора типа соединения у Android-устройства, 
				//а мы пытается выполнить GC.WaitForPendingFinalizers() –это вызывает подвисание приложения.
			}
		}

		/// <summary>
		/// With no terminal open, this only runs ReleaseMemory. Any failure is recorded through
		/// SetLastError and gives false.
		/// </summary>
		private bool CloseTerminalConnection()
		{
			try
			{
				if (terminal != null)
				{
					terminal.Dispose();
					terminal = null;
				}
				ReleaseMemory();
			}
			catch (Exception exc)
			{
				SetLastError("Ошибка при отключении устройства.", exc);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Late binding through Type.InvokeMember. With both InvokeMethod and GetProperty set, a
		/// name works whether the host object exposes it as a method or as a property. A name that
		/// matches neither throws.
		/// </summary>
		private object InvokeExternalMethod(object obj, string methodName, params object[] parameters)
		{
			if (obj == null) throw new ArgumentNullException("obj");
			Type type = obj.GetType();
			object objectRes = type.InvokeMember(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, obj, parameters);
			return objectRes;
		}

		/// <summary>
		/// v8 lists are 0-based and read with "Получить", while v7 lists are 1-based and read with
		/// "ПолучитьЗначение". So index 0 is read as v7 position 1.
		/// </summary>
		private object InvokeGetValue(object obj, int index)
		{
			object value = null;

			if (oneCVersion == "v8")
			{
				value = InvokeExternalMethod(obj, "Получить", index);
			}
			else
			{
				value = InvokeExternalMethod(obj, "ПолучитьЗначение", index + 1);
			}
			return value;
		}

		/// <summary>
		/// The Documents subfolder of the driver data folder, created on demand.
		/// </summary>
		private string GetConfigFolder()
		{
			string configFolder = Path.Combine(GetDriverAppDataFolder(), "Documents");
			if (!Directory.Exists(configFolder))
				Directory.CreateDirectory(configFolder);
			return configFolder;
		}

		/// <summary>
		/// v7 positions (1-based): 1 exchange folder, 2 server mode, 3 connection string, 4 proxy,
		/// 5 port, 6 rewrite flag. v8 positions (0-based): 0 server mode; in server mode 1
		/// connection string, 2 proxy, 3 port, 4 rewrite flag, 5 exchange folder; otherwise 1
		/// rewrite flag, 2 exchange folder. Example: a v8 list of false, true and a folder path
		/// gives direct mode, rewriteProductsBook true and that exchange folder. A v8 list with a
		/// single element is ignored entirely.
		/// </summary>
		private void GetConnectionParams(object ValuesArray)
		{
			if (oneCVersion == "v7")
			{
				int lenght;
				try
				{
					lenght = Convert.ToInt32(InvokeExternalMethod(ValuesArray, "РазмерСписка"));
				}
				catch (Exception exc)
				{
					throw new KnownException("Ошибка при получении 'РазмерСписка'", exc);
				}
				if (lenght > 0)
				{
					try
					{
						exchangeFolder = Convert.ToString(InvokeExternalMethod(ValuesArray, "ПолучитьЗначение", 1));
					}
					catch (Exception exc)
					{
						throw new KnownException("Ошибка при получении 'Папка обмена' (exchangeFolder)", exc);
					}
					if (lenght > 1)
					{
						object workWithServerTmp = InvokeExternalMethod(ValuesArray, "ПолучитьЗначение", 2);
						// null and DBNull are mapped to false (or to 0 for the port) first,
						// because Convert throws on DBNull.
						if (workWithServerTmp == null || workWithServerTmp is System.DBNull)
							workWithServerTmp = false;
						try
						{
							workWithServer = Convert.ToBoolean(workWithServerTmp);
						}
						catch (Exception exc)
						{
							// The message includes the received value, so the host can see what
							// was passed.
							throw new KnownException("Ошибка при получении 'Режим соединения' (workWithServer), получено: " + workWithServerTmp.ToString(), exc);
						}
						if (workWithServer)
						{
							try
							{
								serverConnnectionString = Convert.ToString(InvokeExternalMethod(ValuesArray, "ПолучитьЗначение", 3));
							}
							catch (Exception exc)
							{
								throw new KnownException("Ошибка при получении 'Строка соединения' (serverConnnectionString)", exc);
							}
							if (lenght > 3)
							{
								try
								{
									serverProxy = Convert.ToString(InvokeExternalMethod(ValuesArray, "ПолучитьЗначение", 4));
								}
								catch (Exception exc)
								{
									throw new KnownException("Ошибка при получении 'Прокси' (serverProxy)", exc);
								}
								if (lenght > 4)
								{
									object proxyPortTmp = InvokeExternalMethod(ValuesArray, "ПолучитьЗначение", 5);
									if (proxyPortTmp == null || proxyPortTmp is System.DBNull)
										proxyPortTmp = 0;
									try
									{
										proxyPort = Convert.ToInt32(proxyPortTmp);
									}
									catch (Exception exc)
									{
										throw new KnownException("Ошибка при получении 'Порт прокси' (proxyPort), получено: " + proxyPortTmp.ToString(), exc);
									}
									if (lenght > 5)
									{
										object rewriteProductsBookTmp = InvokeExternalMethod(ValuesArray, "ПолучитьЗначение", 6);
										if (rewriteProductsBookTmp == null || rewriteProductsBookTmp is System.DBNull)
											rewriteProductsBookTmp = false;
										try
										{
											rewriteProductsBook = Convert.ToBoolean(rewriteProductsBookTmp);
										}
										catch (Exception exc)
										{
											throw new KnownException("Ошибка при получении 'Переписывать номенклатуру' (rewriteProductsBook), получено: " + rewriteProductsBookTmp.ToString(), exc);
										}
									}
								}
							}
						}
					}
				}
			}
			else
			{
				int lenght;
				try
				{
					lenght = Convert.ToInt32(InvokeExternalMethod(ValuesArray, "Количество"));
				}
				catch (Exception exc)
				{
					throw new KnownException("Ошибка при получении 'Количество'", exc);
				}
				if (lenght > 1)
				{
					object workWithServerTmp = InvokeExternalMethod(ValuesArray, "Получить", 0);
					if (workWithServerTmp == null || workWithServerTmp is System.DBNull)
						workWithServerTmp = false;
					try
					{
						workWithServer = Convert.ToBoolean(workWithServerTmp);
					}
					catch (Exception exc)
					{
						throw new KnownException("Ошибка при получении 'Режим соединения' (workWithServer), получено: " + workWithServerTmp.ToString(), exc);
					}
					if (workWithServer)
					{
						try
						{
							serverConnnectionString = Convert.ToString(InvokeExternalMethod(ValuesArray, "Получить", 1));
						}
						catch (Exception exc)
						{
							throw new KnownException("Ошибка при получении 'Строка соединения' (serverConnnectionString)", exc);
						}
						if (lenght > 2)
						{
							try
							{
								serverProxy = Convert.ToString(InvokeExternalMethod(ValuesArray, "Получить", 2));
							}
							catch (Exception exc)
							{
								throw new KnownException("Ошибка при получении 'Прокси' (serverProxy)", exc);
							}
							if (lenght > 3)
							{
								object proxyPortTmp = InvokeExternalMethod(ValuesArray, "Получить", 3);
								if (proxyPortTmp == null || proxyPortTmp is System.DBNull)
									proxyPortTmp = 0;
								try
								{
									proxyPort = Convert.ToInt32(proxyPortTmp);
								}
								catch (Exception exc)
								{
									throw new KnownException("Ошибка при получении 'Порт прокси' (proxyPort), получено: " + proxyPortTmp.ToString(), exc);
								}
								if (lenght > 4)
								{
									object rewriteProductsBookTmp = InvokeExternalMethod(ValuesArray, "Получить", 4);
									if (rewriteProductsBookTmp == null || rewriteProductsBookTmp is System.DBNull)
										rewriteProductsBookTmp = false;
									try
									{
										rewriteProductsBook = Convert.ToBoolean(rewriteProductsBookTmp);
									}
									catch (Exception exc)
									{
										throw new KnownException("Ошибка при получении 'Переписывать номенклатуру' (rewriteProductsBook), получено: " + rewriteProductsBookTmp.ToString(), exc);
									}
									if (lenght > 5)
									{
										try
										{
											exchangeFolder = Convert.ToString(InvokeExternalMethod(ValuesArray, "Получить", 5));
										}
										catch (Exception exc)
										{
											throw new KnownException("Ошибка при получении 'Папка обмена' (exchangeFolder)", exc);
										}
									}
								}
							}
						}
					}
					else
					{
						object rewriteProductsBookTmp = InvokeExternalMethod(ValuesArray, "Получить", 1);
						if (rewriteProductsBookTmp == null || rewriteProductsBookTmp is System.DBNull)
							rewriteProductsBookTmp = false;
						try
						{
							rewriteProductsBook = Convert.ToBoolean(rewriteProductsBookTmp);
						}
						catch (Exception exc)
						{
							throw new KnownException("Ошибка при получении 'Переписывать номенклатуру' (rewriteProductsBook), получено: " + rewriteProductsBookTmp.ToString(), exc);
						}
						if (lenght > 2)
						{
							try
							{
								exchangeFolder = Convert.ToString(InvokeExternalMethod(ValuesArray, "Получить", 2));
							}
							catch (Exception exc)
							{
								throw new KnownException("Ошибка при получении 'Папка обмена' (exchangeFolder)", exc);
							}
						}
					}
				}
			}
		}



		/// <summary>
		/// This is the host process's base directory, which is not necessarily the folder this
		/// assembly was loaded from.
		/// </summary>
		private string GetAssemblyDir()
		{
			return AppDomain.CurrentDomain.BaseDirectory;
		}


		/// <summary>
		/// Exchange-folder mode counts as licensed without any device check. Otherwise the method
		/// connects if needed and checks the device id; in server mode no terminal gets set, so it
		/// throws.
		/// </summary>
		private void CheckLicense()
		{
			if (UseExchangeFolder)
			{
				demo = false;
				return;
			}
			else
			{
				if (terminal == null)
					Connect();
				if (terminal == null)
					throw new KnownException("Не удалось установить подключение с ТСД. Если терминал не подключен к ПК, выполните подключение через ActiveSync (Центр устройств Windows Mobile).");
				string termId = terminal.GetDeviceId();
				CheckLicense(termId);
			}
		}

		/// <summary>
		/// Turns any exception into false, so the host never sees an exception from this call.
		/// </summary>
		public bool SafeCheckLicense(string termId)
		{
			try
			{
				return CheckLicense(termId);
			}
			catch { }
			return false;
		}

		/// <summary>
		/// When the directory from GetEasyWarehouseDesignerDir is empty, the license folder is a
		/// fixed path under the user's Documents folder and is created if missing. Otherwise it
		/// sits under that directory and is not created.
		/// </summary>
		public string GetLicenseFolder()
		{
			string dir = GetEasyWarehouseDesignerDir();

			string folder = null;
			if (String.IsNullOrEmpty(dir))
			{
				dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"Alnotor Soft");
				folder = Path.Combine(dir, @"Лицензии терминалов");
				if (!Directory.Exists(folder))
					Directory.CreateDirectory(folder);
			}
			else
			{
				folder = Path.Combine(dir, @"Лицензии терминалов");
			}
			return folder;
		}


		/// <summary>
		/// A repeat call for the same terminal id within 1000 ms returns the cached result without
		/// reading license files. For example, a second call 0.4 s later is served from the cache,
		/// while a call for another id runs the full check. The finally block stamps the time and
		/// id after both success and failure. Success means LicenseManager.CheckLicense did not
		/// throw; the returned list only decides whether the date check runs.
		/// </summary>
		public bool CheckLicense(string termId)
		{
			if ((DateTime.Now - previousCheck).TotalMilliseconds < 1000 && previousCheckTermId == termId)
			{
				demo = !previousCheckRes;
				return previousCheckRes;
			}
			try
			{
				string licenseFolder = GetLicenseFolder();
				string appdataLicensesFolder = GetDriverAppDataLicenseFolder();
				List<LicensingInfo> licenses = LicenseManager.CheckLicense(new string[] { licenseFolder, appdataLicensesFolder }, termId,
					"1С Драйвер ТСД Инвентаризация ОС");

				bool hasExpDateLicense = false;
				foreach (LicensingInfo li in licenses)
					if (li.UseEndDate)
					{
						hasExpDateLicense = true;
						break;
					}
				if (hasExpDateLicense)
				{
					DateTime lastRunningDate = GetLastRunningDate();
					// The stored last-run time may be ahead of now by at most two hours. With a
					// last run at 18:00 and the clock at 15:00, 17:00 < 18:00 and the check
					// throws; at 16:30 it passes, and the stored time moves back to 16:30.
					if (DateTime.Now + new TimeSpan(2, 0, 0) < lastRunningDate)
						throw new Exception("Текущая дата меньше даты последнего запуска. Возможно, был выполнен перевод даты назад. Требуется переустановка приложения.");
					SetLastRunningDate(DateTime.Now);
				}
			}
			catch(Exception x)
			{
				demo = true;
				SetLastError("Ошибка проверки лицензии", x);
				// The assignment stores false in the cache and returns it in one step.
				return previousCheckRes = false;
			}
			finally
			{
				previousCheck = DateTime.Now;
				previousCheckTermId = termId;
			}
			previousCheckRes = true;
			demo = false;
			return true;
		}

		//Получение соединения с сервером
		public StorageConnector CreateStorageConnector()
		{
			return new StorageConnector();
		}


		private Hashtable columnNameToIndex = new Hashtable();
		/// <summary>
		/// Accepts a license for any of the product names joined by '|'. A failure is only logged
		/// and switches demo on; it does not go through SetLastError, so GetLastError does not
		/// report it.
		/// </summary>
		private void CheckCommonLicense()
		{
			try
			{
				string licenseFolder = GetLicenseFolder();
				string appdataLicensesFolder = GetDriverAppDataLicenseFolder();
				LicenseManager.CheckCommonLicense(new string[] { licenseFolder, appdataLicensesFolder }, "1С Драйвер ТСД" +
				"|1С Драйвер ТСД Wi-Fi|1С Драйвер ТСД Wi-Fi ПРОФ|1С Драйвер ТСД Инвентаризация ОС|ZalvaVik 2008");
			}
			catch (Exception exc)
			{
				demo = true;
				Log.Write("Ошибка общей проверки лицензии", exc);
				return;
			}
			demo = false;
		}
	}
}
