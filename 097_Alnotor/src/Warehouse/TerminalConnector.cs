/*
 * Exposes device and server exchange operations to a COM host and keeps the connection settings
 * and the last error in instance fields. Open resets every setting, then reads new values from a
 * host-supplied list through late-bound calls in GetConnectionParams. It then connects either to a
 * server through StorageConnector or to a Windows Mobile or Android device, checks the license,
 * and returns the device ID. Failures are caught and stored through SetLastError, and the host
 * reads them back through GetLastError. The static constructor prepares logging, the serialization
 * reader and reflection aliases once, before any instance is used, and useFullTextSearch and the
 * lazily built serializer are shared by all instances.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Xml;
using System.Diagnostics;
using System.Threading;
using System.Collections.Generic;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection.DataAccess;
using ICSharpCode.SharpZipLib.Zip;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Драйвер, осуществляющий обмен с ZalvaVik и предоставляющий COM-интерфейс для вызова методов обмена.
	/// </summary>
	[ComVisible(true)]
	[Guid("90BD9942-533B-44fb-9A2C-495262948025")]
	[ProgId("AddIn.Cl.TerminalConnector")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public partial class TerminalConnector : BusinessObject
	{
		private const long _lMemoryPressure = 1073741824L;

		private static uint _nCallCount = 0;
	    
		#region Constructors

	    /// <summary>
	    /// Default constructor
	    /// </summary>
	    public TerminalConnector()
	    {
	    }

	    /// <summary>
	    /// Default destructor
	    /// </summary>
	    ~TerminalConnector()
	    {
			// Drops the cached upload product and unit collections through ReleaseMemory when the
			// object is finalized.
			ReleaseMemory();
	    }

	     
		/// <summary>
		/// Runs once per process before the first use of the type; any failure is logged and
		/// rethrown, so the type cannot initialize.
		/// </summary>
		static TerminalConnector()
		{
			try
			{
				// The log is placed under the common application data folder, so every user of the
				// machine writes to the same file.
				string path = System.IO.Path.Combine(
					System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData),
					"Alnotor\\Logs\\driver_errors.log");
				Log.Initialize(path);

				// When the designer folder is found, errors are also written to a second log file
				// inside it.
				string designerFolder = GetEasyWarehouseDesignerDir();
				if (!String.IsNullOrEmpty(designerFolder))
					Log.SecondFilePath = Path.Combine(designerFolder, "errors.log");

				// The shared default reader is constructed with the system temp path as its
				// argument.
				SerializationContext.DefaultReader = new XmlSerializationReader(Path.GetTempPath());

				XmlDocument aliases = new XmlDocument();

				// The resource name must match the embedded resource exactly; a null stream means
				// the assembly does not contain it.
				System.IO.Stream aliasStream =
					typeof(TerminalConnector).Assembly.GetManifestResourceStream(
					"Alnotor.Warehouse.TerminalConnector.ReflectionAliases.xml");
				if (aliasStream == null)
					throw new KnownException("Не удалось загрузить файл ресурсов 'Alnotor.Warehouse.TerminalConnector.ReflectionAliases.xml'.");
				aliases.Load(aliasStream);
				// Registers the aliases globally, so they are in place before any instance
				// serializes or deserializes.
				ReflectionAliases.AddAliasXml(aliases);
			}
			catch(Exception ex)
			{
				Log.Write("static ctor.TerminalConnector", ex);
				throw;
			}
		}

		/// <summary>
		/// Returns true only when it started wmdc itself. On a Win32NT system of version 6.2.9200
		/// or later, it looks for wmdc.exe in the WindowsMobile folder beside the system folder. It
		/// returns false if that file is missing, if a wmdc process is already running, or on older
		/// systems. ConnectWithTerminal uses the result to decide whether to retry the device
		/// connection.
		/// </summary>
		private bool CheckWmdc()
		{
			Version vistaVersion = new Version(6, 2, 9200, 0);
			if (System.Environment.OSVersion.Platform == PlatformID.Win32NT
			    && System.Environment.OSVersion.Version >= vistaVersion)
			{
				string system = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System);
				// The path is relative to the System folder, so System32\..\WindowsMobile resolves
				// to a WindowsMobile folder next to System32.
				string exePath = Path.Combine(system, @"..\WindowsMobile\wmdc.exe");

				if (!File.Exists(exePath))
					return false;

				Process[] processes = Process.GetProcessesByName("wmdc");
				if (processes.Length == 0)
				{
					ProcessStartInfo startInfo = new ProcessStartInfo(exePath, "");
					startInfo.WindowStyle = ProcessWindowStyle.Minimized;
					Process.Start(startInfo);
					// The one-second pause lets the new process start; any further waiting happens
					// in the retry loop of ConnectWithTerminal.
					Thread.Sleep(1000);
					return true;
				}
			}

			return false;
		}

        #endregion

		#region Impl of 'Alnotor.WarehouseDriver.BusinessObject'

		/// <summary>
		/// Зарегистрировать расширение
		/// </summary>
		/// <param name="bstrExtensionName">bstrExtensionName</param>
		protected virtual void RegisterExtensionInternal(ref string bstrExtensionName)
		{
			// Returns the name through the ref parameter; it equals the ProgId without its
			// "AddIn." prefix.
			bstrExtensionName = "Cl.TerminalConnector";
		}

		#endregion

		#region Serializer

		private static XmlSerializer serializer;
		/// <summary>
		/// Built on first access. The assembly of WarehouseModelReference is registered with the
		/// type provider, and the two namespaces are added to the global TryOutNamespaces list.
		/// Because this happens inside the null check, the namespaces are added only once.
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

        #endregion
        
		#region Transport

		/// <summary>
		/// Set by ConnectWithServer and dropped by CloseServerConnection; it is used only in server
		/// mode.
		/// </summary>
		private StorageConnector storageConnector;
		/// <summary>
		/// errorMessage, lastException, errorInfo and lastErrorFolder together form the last-error
		/// state that GetLastError reads and ResetLastError clears.
		/// </summary>
		private string errorMessage;
		private System.Exception lastException;
		private string errorInfo;
		private string lastErrorFolder = null;
		/// <summary>
		/// Holds the open device between ConnectWithTerminal and CloseTerminalConnection; it is
		/// null when no device is connected.
		/// </summary>
		private ITerminal terminal;

		/// <summary>
		/// A null object becomes an empty string, which LoadObjectFromString turns back into null,
		/// so null survives the round trip.
		/// </summary>
		public static string SaveObjectToString(object obj)
		{
			if (obj == null)
				return "";
			return Serializer.Serialize(obj);
		}

		/// <summary>
		/// A new random version string is assigned before anything is written. The book is then
		/// persisted with its trie into configFolder, using the process-wide useFullTextSearch
		/// flag. Finally the local products are pointed at the written XML and "products.trie"
		/// files, and then set from ProductsBook.Products.
		/// </summary>
		private static void SaveProducts(ProductsBook products, string configFolder)
		{
			ProductsBook.Version = Guid.NewGuid().ToString();
			string fileName = System.IO.Path.Combine(configFolder, "Alnotor.Warehouse.ProductsBook.xml");

			ProductsBook.PersistWithTrie(configFolder, useFullTextSearch);

			ProductsBook.SetLocalProducts(fileName, System.IO.Path.Combine(configFolder, "products.trie"));
			ProductsBook.SetLocalProducts(ProductsBook.Products);
		}

		private static object LoadObjectFromString(string objectXml)
		{
			if (objectXml == null || objectXml == "")
				return null;
			return Serializer.Deserialize(objectXml);
		}

		public static void SaveXmlContent(string filename, string content)
		{
			// Overwrites any existing file, because append is false, and writes UTF-8.
			using (System.IO.StreamWriter stream = new System.IO.StreamWriter(filename, false, Encoding.UTF8))
			{
				stream.Write(content);
			}
		}

		private static string LoadXmlContent(string filename)
		{
			// A missing file yields an empty string, which LoadObjectFromFile turns into null
			// instead of an error.
			if (!File.Exists(filename))
				return "";
			string xml = "";
			System.IO.StreamReader reader = new System.IO.StreamReader(filename);
			try
			{
				xml = reader.ReadToEnd();
			}
			finally
			{
				reader.Dispose();
			}
			return xml;
		}

		private static object LoadObjectFromFile(string fileName)
		{
			string xml = LoadXmlContent(fileName);
			return LoadObjectFromString(xml);
		}

		#endregion

		#region Settings

		/// <summary>
		/// Selects the method names and the index base that GetConnectionParams uses on the host
		/// list: "v7" uses ПолучитьЗначение starting at 1, and any other value uses Получить
		/// starting at 0.
		/// </summary>
		private string oneCVersion = "v8";
		public void SetOneCVersion(string version)
		{
			// The input is lowered before validation, so "V8" is accepted and stored as "v8".
			version = version.ToLower();
			if (version != "v7" && version != "v8")
				throw new ArgumentException("Поддерживаются версии: v7, v8. Передано: "+version);
			oneCVersion = version;
		}
		public string GetOneCVersion()
		{
			return oneCVersion;
		}

		private bool workWithServer = false;
		public void SetWorkWithServer(bool workWithServer)
		{
			this.workWithServer = workWithServer;
		}
		public bool GetWorkWithServer()
		{
			return workWithServer;
		}

		private string serverConnnectionString = "";
		public void SetServerConnectionString(string serverConnnectionString)
		{
			this.serverConnnectionString = serverConnnectionString;
		}
		public string GetServerConnectionString()
		{
			return serverConnnectionString;
		}

		private string serverProxy = "";
		/// <summary>
		/// Static, so a value set through SetFullTextSearch on one instance applies to SaveProducts
		/// in every instance.
		/// </summary>
		private static bool useFullTextSearch = true;

		public void SetServerProxy(string serverProxy)
		{
			this.serverProxy = serverProxy;
		}

		public void SetFullTextSearch(bool useFullTextSearch)
		{
			TerminalConnector.useFullTextSearch = useFullTextSearch;
		}
		public string GetServerProxy()
		{
			return serverProxy;
		}

		private int proxyPort = 0;
		public void SetProxyPort(int proxyPort)
		{
			this.proxyPort = proxyPort;
		}
		public int GetProxyPort()
		{
			return proxyPort;
		}

		private bool rewriteProductsBook = true;
		public void SetRewriteProductsBook(bool rewriteProductsBook)
		{
			this.rewriteProductsBook = rewriteProductsBook;
		}
		public bool GetRewriteProductsBook()
		{
			return rewriteProductsBook;
		}
		
		private string exchangeFolder = null;
		public void SetExchangeFolder(string exchangeFolder)
		{
			this.exchangeFolder = exchangeFolder;
		}
		public string GetExchangeFolder()
		{
			return exchangeFolder;
		}
		/// <summary>
		/// A non-empty exchange folder switches the object into folder-exchange mode. In that mode
		/// Connect opens no device, Connected reports true, CheckLicense clears demo without a
		/// check, and GetConfigFolder maps the folder to a stored config folder.
		/// </summary>
		public bool UseExchangeFolder
		{ 
			get { return exchangeFolder != null && exchangeFolder != ""; }
		}

		private bool checkDocumentItems = true;
		public void SetCheckDocumentItems(bool checkDocumentItems)
		{
			this.checkDocumentItems = checkDocumentItems;
		}
		public bool GetCheckDocumentItems()
		{
			return checkDocumentItems;
		}
		/// <summary>
		/// Applies the optional host list first, so its settings persist afterwards. Every failure,
		/// including direct-terminal mode, is stored through SetLastError and reported as false.
		/// The previous error is not reset beforehand.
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

		#endregion

		#region Connection
        
        #region Server connection

        /// <summary>
        /// Creates a new StorageConnector on each call, replacing any earlier one. Failures are
        /// wrapped in KnownException, so GetLastError shows only the message and no stack trace.
        /// </summary>
        private bool ConnectWithServer()
        {
            try
            {
                storageConnector = new StorageConnector();
                storageConnector.InitializeProxyServerConnection(serverConnnectionString, serverProxy, proxyPort);
                return true;
            }
            catch (Exception ex)
            {
                throw new KnownException(
                    "Не удалось установить соединение с сервером. Проверьте строку подключения и возможность соединения с сервером.", ex);
            }
        }

        #endregion
		public string GetVersion()
		{
			return Alnotor.Common.AssemblyFileInfo.GetFileVersion(this.GetType().Assembly, false);
		}

		/// <summary>
		/// Returns 0 with an empty description when there is neither a message nor an exception,
		/// and 1 otherwise. With both, the text is the message, then " Описание ошибки: ", the
		/// exception's full type name and its message. A KnownException stops there, while any
		/// other exception also gets its stack trace and every inner exception with its type,
		/// message and stack trace.
		/// </summary>
		public int GetLastError(ref string ErrorDescription)
		{
			// Always empty here, so it adds nothing to any of the branches.
			string prefix = "";

			int oResult;
			if (lastException == null)
			{
				if (errorMessage != "" && errorMessage != null)
				{
					ErrorDescription = prefix + errorMessage;
					oResult = 1;
				}
				else
				{
					ErrorDescription = "";
					oResult = 0;
				}
			}
			else
			{
				StringBuilder message = new StringBuilder();
				if (errorMessage != null && errorMessage != string.Empty)
					message.Append(prefix).Append(errorMessage).Append(" Описание ошибки: ")
						.Append(lastException.GetType().FullName + ", ").Append(lastException.Message);
				else
					message.Append(prefix).Append(lastException.Message);
				if (!(lastException is KnownException))
				{
					message.Append(System.Environment.NewLine).Append(System.Environment.NewLine)
						.Append("Stack trace: " + lastException.StackTrace);
					for (Exception inner = lastException.InnerException; inner != null; inner = inner.InnerException)
					{
						message.Append(System.Environment.NewLine).Append("Inner exception:");
						message.Append(System.Environment.NewLine).Append(inner.GetType().FullName + ", ").Append(inner.Message);
						if (!string.IsNullOrEmpty(inner.StackTrace))
						{
							message.Append(System.Environment.NewLine).Append("Inner exception stack trace:");
							message.Append(System.Environment.NewLine).Append(inner.StackTrace);
						}
					}
				}

				ErrorDescription = message.ToString();
				oResult = 1;
			}

			// When SetLastError saved a report folder, its path is appended to the returned
			// description.
			if (oResult != 0 && !string.IsNullOrEmpty(lastErrorFolder))
			{
				ErrorDescription = ErrorDescription + "\r\n Подробная информация об ошибке cодержится в папке " + lastErrorFolder + ". Пожалуйста, заархивируйте данную папку и пришлите на support@driver-vendor.example.";
			}

			return oResult;
		}

		[ComVisible(false)]
		public void ResetLastError()
		{
			// errorMessage becomes an empty string rather than null; GetLastError treats both as
			// "no message".
			lastException = null;
			lastErrorFolder = null;
			errorInfo = null;
			errorMessage = "";
		}

		[ComVisible(false)]
		public void SetLastError(string message, Exception exc)
		{
			SetLastError(message, exc, false);
		}

		[ComVisible(false)]
		public void SetLastError(string message, Exception exc, bool writeExtendedInfo)
		{
			// The fields are stored before the report is written, because GetLastError is called
			// below to build error.txt from them. A null message is replaced only for logging; the
			// field keeps null.
			errorMessage = message;
			lastException = exc;
			if (message == null)
				message = "";
			Log.Write(message, exc);

			// Cleared here so a folder saved for an earlier error is not reported with this one.
			lastErrorFolder = null;
			// Extended reports are written only when requested and only for exceptions that are
			// not KnownException. The two- and one-argument overloads always pass false.
			if (writeExtendedInfo && !(exc is KnownException))
			{ // Если нужно, запишем расширенную информацию о проблеме.
				try
				{
					string reportFolder = GetDriverAppDataFolder();
					if (reportFolder != null)
					{
						string tempFolder;
						if (UseExchangeFolder)
							tempFolder = exchangeFolder;
						else
							tempFolder = GetConfigFolder();
						// Returns without a report and leaves lastErrorFolder null, so
						// GetLastError adds no folder path.
						if (string.IsNullOrEmpty(tempFolder) || !Directory.Exists(tempFolder))
							return; // ошибки никуда не выгружаем, чтобы драйвер продолжил работать 
						string errorsInfoFolder = Path.Combine(reportFolder, @"ErrorsInfo");
						if (!Directory.Exists(errorsInfoFolder))
							Directory.CreateDirectory(errorsInfoFolder);
						
						// The folder name is the exception type name, then the date as day, month
						// and year, then the time as hours, minutes and seconds.
						string currentErrorFolder = Path.Combine(errorsInfoFolder, 
							exc.GetType().Name + "_" + DateTime.Now.ToString("ddMMyyyy_HHmmss"));
						if (!Directory.Exists(currentErrorFolder))
							Directory.CreateDirectory(currentErrorFolder);

						string errorTxt = "";
						GetLastError(ref errorTxt);
						string errorFilePath = Path.Combine(currentErrorFolder, "error.txt");
						StreamWriter writer = new StreamWriter(errorFilePath, false);
						try
						{
							writer.Write(DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + " " + errorTxt);
						}
						finally
						{
							writer.Dispose();
						}
						// Copies only the top-level files of the temp folder. File.Copy without
						// overwrite throws when a name already exists; the catch below logs that,
						// and lastErrorFolder stays null.
						foreach (string filePath in Directory.GetFiles(tempFolder))
						{
							string fileName = System.IO.Path.GetFileName(filePath);
							File.Copy(filePath, Path.Combine(currentErrorFolder, fileName));
						}

						if (!String.IsNullOrEmpty(errorInfo))
						{
							string errorDataFile = Path.Combine(currentErrorFolder, "errorData.txt");
							writer = new StreamWriter(errorDataFile, false);
							try
							{
								writer.Write(errorInfo);
							}
							finally
							{
								writer.Dispose();
							}
							// Cleared after writing, so the same extra data goes into only one
							// report.
							errorInfo = null;
						}

						lastErrorFolder = currentErrorFolder;

					}
				}
				catch (Exception backupEx)
				{
					Log.Write("Ошибка при записи расширенной информации об исключении.", backupEx);
				}
			}
		}

		[ComVisible(false)]
		public void SetLastError(Exception exc)
		{
			SetLastError(null, exc, false);
		}

		/// <summary>
		/// demo records the result of the last license check; it is false only after a successful
		/// check or in exchange-folder mode.
		/// </summary>
		private bool demo = true;
		/// <summary>
		/// previousCheck, previousCheckTermId and previousCheckRes form a one-entry cache that
		/// CheckLicense(string) uses to skip repeated checks.
		/// </summary>
		private DateTime previousCheck = DateTime.MinValue;
		private string previousCheckTermId = "";
		private bool previousCheckRes = true;

		/// <summary>
		/// Exchange-folder mode needs no license and clears demo. Otherwise the device must already
		/// be connected, because its ID comes from terminal; Open calls this after Connect. An
		/// empty ID is only logged, and the check still runs with it.
		/// </summary>
		[ComVisible(false)]
		public void CheckLicense()
		{
			if (UseExchangeFolder)
			{
				demo = false;
			}
			else
			{
				string termId = null;
				try
				{
					termId = terminal.GetDeviceId();
				}
				catch(Exception ex)
				{
					Log.Write("Ошибка получения ид. терминала", ex);
					throw;
				}
				if (string.IsNullOrEmpty(termId))
					Log.Write("Получен пустой ид. терминала.");

				CheckLicense(termId);
			}
		}

        [ComVisible(false)]
		public bool SafeCheckLicense(string termId)
		{
			try
			{
				return CheckLicense(termId);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// With a designer folder, the license subfolder inside it is returned and not created.
		/// Otherwise the subfolder under the user's Documents folder is created if it is missing.
		/// </summary>
		public string GetLicenseFolder()
		{
			string wareDesignerFolder = GetEasyWarehouseDesignerDir();
			string licensePath = null;
			if (String.IsNullOrEmpty(wareDesignerFolder))
			{
				string baseFolder = System.IO.Path.Combine(
					System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal),
					"Alnotor Soft");
				licensePath = System.IO.Path.Combine(baseFolder, "Лицензии терминалов");
				if (!Directory.Exists(licensePath))
					Directory.CreateDirectory(licensePath);
			}
			else
			{
				licensePath = Path.Combine(wareDesignerFolder, "Лицензии терминалов");
			}
			return licensePath;
		}

		[ComVisible(false)]
		public bool CheckLicense(string termId)
		{
			if ((DateTime.Now - previousCheck).TotalMilliseconds < 1000
				&& previousCheckTermId == termId)
			{
				demo = !previousCheckRes;
				return previousCheckRes;
			}

			string exeFolderLicensePath = GetLicenseFolder();
			string appDataLicensePath = GetDriverAppDataLicenseFolder();
	    
			try
			{
				// Searches both folders for a license for termId; the product names are passed as
				// one string joined with '|'. Any exception from this call counts as a failed
				// check.
				List<Alnotor.Licensing.LicensingInfo> licenseInfos = Alnotor.Licensing.LicenseManager.CheckLicense(
					new string[] { exeFolderLicensePath, appDataLicensePath },
					termId,
					"1С Драйвер ТСД|1С Драйвер ТСД Wi-Fi|1С Драйвер ТСД Wi-Fi ПРОФ|1С Драйвер ТСД Демо"
					);
			    
				// Проверка даты на случай возврата даты назад
				bool useDates = false;
				foreach(Alnotor.Licensing.LicensingInfo info in licenseInfos)
					if (info.UseEndDate)
					{
						useDates = true;
						break;
					}
			    
				// Runs only when at least one found license has an end date. The allowed backward
				// clock drift is two hours. If the last run was 12:00 and now is 10:30, then 12:30
				// is not earlier than 12:00 and the check passes. If now is 9:30, then 11:30 is
				// earlier than 12:00, so the check throws and returns false.
				if (useDates)
				{
					DateTime lastLaunchDate = GetLastRunningDate();

					if (DateTime.Now + new TimeSpan(2, 0, 0) < lastLaunchDate)
						throw new Exception("Текущая дата меньше даты последнего запуска. Возможно, был выполнен перевод даты назад. Требуется переустановка приложения.");

					// Recorded only after the date check passes, so a clock moved back does not
					// overwrite the later stored date.
					SetLastRunningDate(DateTime.Now);
				}
			}
			catch (Exception ex)
			{
				demo = true;
				SetLastError(String.Format(
					"Ошибка проверки лицензии для терминала '{0}'. " +
					"Файл лицензии для вашего терминала должен находиться в папке {1} или в папке {2}",
					termId, exeFolderLicensePath, appDataLicensePath), ex);
				previousCheckRes = false;
				return false;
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

		/// <summary>
		/// Checks licenses without a device ID and sets demo from the outcome. A failure is only
		/// logged, and the last-error state is left untouched.
		/// </summary>
		private void CheckCommonLicense()
		{
			try
			{
				string folder = GetLicenseFolder();
				string appDataLicensePath = GetDriverAppDataLicenseFolder();
				
				Alnotor.Licensing.LicenseManager.CheckCommonLicense(
					new string[] { folder, appDataLicensePath },
					"1С Драйвер ТСД|1С Драйвер ТСД Wi-Fi|1С Драйвер ТСД Wi-Fi ПРОФ|1С Драйвер ТСД Инвентаризация ОС|ZalvaVik 2008" );
			}
			catch (Exception ex)
			{
				demo = true;
				Log.Write("Ошибка общей проверки лицензии", ex );
				return;
			}
			demo = false;
		}

		public StorageConnector CreateStorageConnector()
		{
			return new StorageConnector();
		}

		/// <summary>
		/// Reads the settings through late-bound calls on the host list; fields that are not read
		/// keep the defaults Open set. For v7 the positions are 1-based: 1 folder, 2 mode, then in
		/// server mode 3 connection string, 4 proxy, 5 port and 6 rewrite flag. Each read is
		/// guarded by a size check, and a size of 0 reads nothing.
		/// </summary>
		private void GetConnectionParams(object ValuesArray)
		{
			int size;
			Exception ex;
			if (oneCVersion == "v7")
			{
				try
				{
					size = Convert.ToInt32(InvokeExternalMethod(ValuesArray, "РазмерСписка"));
				}
				catch(Exception _ex)
				{
					ex = _ex;
					throw new KnownException("Ошибка при получении 'РазмерСписка'", ex);
				}

				if (size > 0)
				{
					// Папка обмена
					try
					{
						SetExchangeFolder(Convert.ToString(InvokeExternalMethod(ValuesArray, "ПолучитьЗначение", 1)));
					}
					catch(Exception _ex)
					{
						ex = _ex;
						throw new KnownException("Ошибка при получении 'Папка обмена' (exchangeFolder)", ex);
					}
					if (size > 1)
					{
						// Режим соединения
						object workWithServerVal = InvokeExternalMethod(ValuesArray, "ПолучитьЗначение", 2);
					    // Null or DBNull counts as false. Integer types map 0 to false and any
					    // other value to true, so 2 becomes true. Other values go through
					    // Convert.ToBoolean, so the string "true" works and unknown text raises a
					    // KnownException that includes the value.
					    if (workWithServerVal == null || workWithServerVal is System.DBNull)
					        workWithServerVal = false;
						if (workWithServerVal is int || workWithServerVal is short || workWithServerVal is long)
						{
							int val = Convert.ToInt32(workWithServerVal);
							if (val == 0)
								workWithServerVal = false;
							else
								workWithServerVal = true;
						}
						try
						{
							workWithServer = Convert.ToBoolean(workWithServerVal);
						}
						catch (Exception _ex)
						{
							ex = _ex;
							throw new KnownException(
								"Ошибка при получении 'Режим соединения' (workWithServer), получено: " +
								workWithServerVal.ToString(), ex);
						}

						if (workWithServer)
						{
							try
							{
								serverConnnectionString = Convert.ToString(InvokeExternalMethod(ValuesArray, "ПолучитьЗначение", 3));
							}
							catch(Exception _ex)
							{
								ex = _ex;
								throw new KnownException("Ошибка при получении 'Строка соединения' (serverConnnectionString)", ex);
							}
							if (size > 3)
							{
								try
								{
									serverProxy = Convert.ToString(InvokeExternalMethod(ValuesArray, "ПолучитьЗначение", 4));
								}
								catch(Exception _ex)
								{
									ex = _ex;
									throw new KnownException("Ошибка при получении 'Прокси' (serverProxy)", ex);
								}
								if (size > 4)
								{
									object serverPort = InvokeExternalMethod(ValuesArray, "ПолучитьЗначение", 5);
									// A missing port becomes 0 before conversion.
									if (serverPort == null || serverPort is System.DBNull)
										serverPort = 0;
									try
									{
										proxyPort = Convert.ToInt32(serverPort);
									}
									catch(Exception _ex)
									{
										ex = _ex;
										throw new KnownException("Ошибка при получении 'Порт прокси' (proxyPort), получено: "
											+ serverPort.ToString(), ex);
									}
									if (size > 5)
									{
										object rewriteProductsBookVal = InvokeExternalMethod(ValuesArray, "ПолучитьЗначение", 6);
										if (rewriteProductsBookVal == null || rewriteProductsBookVal is System.DBNull)
											rewriteProductsBookVal = false;
										try
										{
											rewriteProductsBook = Convert.ToBoolean(rewriteProductsBookVal);
										}
										catch(Exception _ex)
										{
											ex = _ex;
											throw new KnownException("Ошибка при получении 'Переписывать номенклатуру' (rewriteProductsBook), получено: "
												+ rewriteProductsBookVal.ToString(), ex);
										}
									}
								}
							}
						}
					}
				}
			}
			else
			{ // v8
				
				// For v8 the positions are 0-based, and nothing is read unless the size exceeds 1.
				// In server mode the order is 0 mode, 1 connection string, 2 proxy, 3 port, 4
				// rewrite flag and 5 folder. Without a server, 1 is the rewrite flag and 2 the
				// folder.
				try
				{
					size = Convert.ToInt32(InvokeExternalMethod(ValuesArray, "Количество"));
				}
				catch (Exception _ex)
				{
					ex = _ex;
					throw new KnownException("Ошибка при получении 'Количество'", ex);
				}

				if (size > 1)
				{
					// Режим соединения
					object workWithServerVal = InvokeExternalMethod(ValuesArray, "Получить", 0);
					if (workWithServerVal == null || workWithServerVal is System.DBNull)
						workWithServerVal = false;
					if (workWithServerVal is int || workWithServerVal is short || workWithServerVal is long)
					{ // Блин, бывает, в качестве булева типа передаются просто целые числа
						int val = Convert.ToInt32(workWithServerVal);
						if (val == 0)
							workWithServerVal = false;
						else
							workWithServerVal = true;
					}
					try
					{
						workWithServer = Convert.ToBoolean(workWithServerVal);
					}
					catch (Exception _ex)
					{
						ex = _ex;
						throw new KnownException(
							"Ошибка при получении 'Режим соединения' (workWithServer), получено: " +
							workWithServerVal.ToString(), ex);
					}

                    if (workWithServer)
                    {
                        try
                        {
                            serverConnnectionString = Convert.ToString(InvokeExternalMethod(ValuesArray, "Получить", 1));
                        }
                        catch (Exception _ex)
                        {
                            ex = _ex;
                            throw new KnownException("Ошибка при получении 'Строка соединения' (serverConnnectionString)", ex);
                        }
                        if (size > 2)
                        {
                            try
                            {
                                serverProxy = Convert.ToString(InvokeExternalMethod(ValuesArray, "Получить", 2));
                            }
                            catch (Exception _ex)
                            {
                                ex = _ex;
                                throw new KnownException("Ошибка при получении 'Прокси' (serverProxy)", ex);
                            }
                            if (size > 3)
                            {
                                object serverPort = InvokeExternalMethod(ValuesArray, "Получить", 3);
                                if (serverPort == null || serverPort is System.DBNull)
                                    serverPort = 0;
                                try
                                {
                                    proxyPort = Convert.ToInt32(serverPort);
                                }
                                catch (Exception _ex)
                                {
                                    ex = _ex;
                                    throw new KnownException("Ошибка при получении 'Порт прокси' (proxyPort), получено: "
                                        + serverPort.ToString(), ex);
                                }

                                if (size > 4)
                                {
                                    object rewriteProductsBookVal = InvokeExternalMethod(ValuesArray, "Получить", 4);
                                    if (rewriteProductsBookVal == null || rewriteProductsBookVal is System.DBNull)
                                        rewriteProductsBookVal = false;
                                    try
                                    {
                                        rewriteProductsBook = Convert.ToBoolean(rewriteProductsBookVal);
                                    }
                                    catch (Exception _ex)
                                    {
                                        ex = _ex;
                                        throw new KnownException("Ошибка при получении 'Переписывать номенклатуру' (rewriteProductsBook), получено: "
                                            + rewriteProductsBookVal.ToString(), ex);
                                    }

                                    if (size > 5)
                                    {
                                        // Папка обмена
                                        try
                                        {
                                            SetExchangeFolder(Convert.ToString(InvokeExternalMethod(ValuesArray, "Получить", 5)));
                                        }
                                        catch (Exception _ex)
                                        {
                                            ex = _ex;
                                            throw new KnownException("Ошибка при получении 'Папка обмена' (exchangeFolder)", ex);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        object rewriteProductsBookVal = InvokeExternalMethod(ValuesArray, "Получить", 1);
                        if (rewriteProductsBookVal == null || rewriteProductsBookVal is System.DBNull)
                            rewriteProductsBookVal = false;
                        try
                        {
                            rewriteProductsBook = Convert.ToBoolean(rewriteProductsBookVal);
                        }
                        catch (Exception _ex)
                        {
                            ex = _ex;
                            throw new KnownException("Ошибка при получении 'Переписывать номенклатуру' (rewriteProductsBook), получено: "
                                + rewriteProductsBookVal.ToString(), ex);
                        }
                        if (size > 2)
                        {
                            // Папка обмена
                            try
                            {
                                SetExchangeFolder(Convert.ToString(InvokeExternalMethod(ValuesArray, "Получить", 2)));
                            }
                            catch (Exception _ex)
                            {
                                ex = _ex;
                                throw new KnownException("Ошибка при получении 'Папка обмена' (exchangeFolder)", ex);
                            }
                        }
                    }
                }
			}
		}

		/// <summary>
		/// Подключение к базе данных
		/// </summary>
		/// <param name="DeviceID">Уникальный номер устройства</param>
		/// <returns>Флаг успешного подключения</returns>
		public bool Open(object ValuesArray, ref string DeviceID)
		{
			// Every setting is reset before the host list is read, so values from an earlier Open
			// call do not carry over.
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

				// Connect stores its exception instead of throwing it, and it is rethrown here.
				// Because the error was reset above, a non-null lastException can only come from
				// this Connect. A false result with no exception, as in exchange-folder mode, is
				// not treated as an error.
				if (!Connected && !Connect() && lastException != null)
					throw lastException;
				// The license check and the device ID apply only to the direct device mode.
				if (!workWithServer && !UseExchangeFolder)
				{
					CheckLicense();
					DeviceID = terminal.GetDeviceId();
				}
			}
			catch (Exception exception)
			{
				DeviceID = "";
				SetLastError("Ошибка при подключении терминала.", exception);
				return false;
			}
			finally
			{
				// Runs on success and on failure, so outside server mode the device is closed
				// again before Open returns; the ID was already read above.
				if (!workWithServer)
					CloseTerminalConnection();
			}
			return true;
		}

		/// <summary>
		/// Подключиться к терминалу (индивидуальная)
		/// </summary>
		[ComVisible(false)]
		public bool Connect()
		{
			try
			{
				if (workWithServer)
				{
					bool ret = ConnectWithServer();
					return ret;
				}
				else if (!UseExchangeFolder)
				{
					return ConnectWithTerminal();
				}
				return false;
			}
			catch (Exception exception)
			{
				lastException = exception;
				return false;
			}
		}

		/// <summary>
		/// In server mode this is true only when a connector exists and its check succeeds, with
		/// exceptions counted as false. It is always false in direct device mode, so Open
		/// reconnects the device on every call.
		/// </summary>
		private bool Connected
		{
			get
			{
				if (workWithServer)
				{
					if (storageConnector == null)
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
				else if (UseExchangeFolder)
					return true;
				return false;
			}
		}

		/// <summary>
		/// Подключиться к терминалу (индивидуальный)
		/// </summary>
		[ComVisible(false)]
		public bool ConnectWithTerminal()
		{
			try
			{
				// Any previous device is disposed first, so a second call does not leak the old
				// connection.
				CloseTerminalConnection();
				
				if (Terminal.CanConnect())
				{
					bool isInstalled = CheckWmdc();

					// Assigned before the ActiveSync check, so if that check throws, the object is
					// still disposed by the next CloseTerminalConnection.
					terminal = new Terminal();

					if (!Terminal.IsActiveSyncInstalled())
						throw new KnownException("ActiveSync (Windows Mobile Device Center) не установлен!");

					// Retries only when CheckWmdc started wmdc. A failed attempt k leaves i equal
					// to k-1, and the loop throws once i exceeds 10. That allows up to 12 attempts
					// with 11 one-second pauses in between.
					for (int i = 0;; )
					{
						try
						{
							terminal.Connect();
							break;
						}
						catch
						{
							if (!isInstalled || i > 10)
								throw;
							i++;

							Thread.Sleep(1000);
						}
					}
				}
				else if (new Alnotor.Warehouse.AndroidDevice().DeviceWithZalvaVikConnected())
				{
					terminal = new Alnotor.Warehouse.AndroidDevice();
					terminal.Connect();
				}
				else
					throw new Exception("Не найдено подключенное устройство.");
					
				// Runs only after one of the two branches has connected successfully.
				CopyLicensesFromTerminal();
				return true;
			}
			catch (Exception ex)
			{
				// Every failure is wrapped in a KnownException, so GetLastError shows this message
				// and the direct cause's type and message, but no stack trace or inner chain.
				throw new KnownException("Не удалось установить соединение с терминалом. Установите терминал в док, " +
					"выполните соединение при помощи ActiveSync (Windows Mobile Device Center) или подключите Android-устройство " +
					"c установленным ZalvaVik и повторите попытку.", ex);
			}
		}
        
		/// <summary>
		/// Закрыть соединение с терминалом (индивидуальный)
		/// </summary>
		[ComVisible(false)]
		public bool CloseTerminalConnection()
		{
			// Does nothing and returns true when no device is open. ReleaseMemory runs only after
			// a device was actually disposed.
			try
			{
				if (terminal != null)
				{
					terminal.Dispose();
					terminal = null;
					ReleaseMemory();
				}
			}
			catch (Exception exception)
			{
				SetLastError("Ошибка при отключении устройства.", exception);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Закрыть соединение с сервером
		/// </summary>
		private bool CloseServerConnection()
		{
			try
			{
				// Only the reference is dropped; no close method is called on the connector
				// itself.
				storageConnector = null;
				ReleaseMemory();
			}
			catch (Exception exception)
			{
				SetLastError("Ошибка при отключении от сервера.", exception);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Закрыть соединение с базой данных
		/// </summary>
		/// <param name="DeviceID">Уникальный номер устройства</param>
		/// <returns>Флаг успешного отключения</returns>
		public bool Close(string DeviceID)
		{
			// The error state is reset first, and the mode set by the last Open or setter chooses
			// which connection is closed.
			ResetLastError();
			if (workWithServer)
				return CloseServerConnection();
			else
				return CloseTerminalConnection();
		}

		/// <summary>
		/// Освободить закэшированную память
		/// </summary>
		public void ReleaseMemory()
		{
			try
			{
				// Clears the cached upload collections, forces a full collection and waits for
				// finalizers. Any exception is swallowed.
				uploadProducts = null;
				uploadUnits = null;

				System.GC.Collect();
				System.GC.WaitForPendingFinalizers();
			}
			catch
			{
			}
		}

		private object InvokeExternalMethod(object obj, string methodName, params object[] parameters)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			Type oType = obj.GetType();
			// InvokeInvokeMember is called with both InvokeMethod and GetProperty, so the name may
			// be a method or a property of the host object. Exceptions from the call propagate to
			// the callers, which wrap them in KnownException.
			object tmp = oType.InvokeMember(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, obj, parameters);
			return tmp;
		}

		[ComVisible(false)]
		public string GetConfigFolder()
		{
			// Without an exchange folder, the base config folder is returned. With one, each
			// exchange folder is mapped to its own GUID-named config folder, stored in the RDP
			// folders config and reused on later calls.
			if (!UseExchangeFolder)
			{
				return GetBaseConfigFolder();
			}
			else
			{
				Dictionary<string, string> folders = LoadRDPFoldersConfig();
				
				string configFolder = "";
				if (folders.ContainsKey(exchangeFolder))
					configFolder = folders[exchangeFolder];

				// создаем папку
				if (String.IsNullOrEmpty(configFolder))
				{
					// A UNC or network path gets its config folder under the base config folder; a
					// local path gets it inside the exchange folder itself.
					bool isNetwork = PathIsNetworkPath(exchangeFolder);
					if (isNetwork)
						configFolder = Path.Combine(GetBaseConfigFolder(), Guid.NewGuid().ToString());
					else						
						configFolder = Path.Combine(exchangeFolder, Guid.NewGuid().ToString());
					folders[exchangeFolder] = configFolder;
					// The mapping is saved before the directory exists; the check below recreates
					// the directory if it was deleted later.
					SaveRDPFoldersConfig(folders);
				}
				if (!Directory.Exists(configFolder))
					Directory.CreateDirectory(configFolder);
				
				return configFolder;
			}
		}
		/// <summary>
		/// The shlwapi function returns true for UNC paths and for drive letters mapped to network
		/// shares.
		/// </summary>
		[DllImport("shlwapi.dll", EntryPoint = "PathIsNetworkPath")]
		private static extern bool PathIsNetworkPath(string pszPath);

		#endregion

		#region Working with cache

		private Hashtable columnNameToIndex = new Hashtable();

		/// <summary>
		/// These static tables and fields are shared by every instance in the process, unlike the
		/// instance-level columnNameToIndex.
		/// </summary>
		private static Hashtable uploadTableFieldToName = null;
		private static Hashtable fieldNameToIndex = null;
		private static Hashtable aliasToFieldName = null;

		private static string[] fields;

		private string[] uploadTableColumns;
		private ProductCollection newProducts;
		private RowCollection newPacks;
		/// <summary>
		/// Cleared by ReleaseMemory together with uploadUnits.
		/// </summary>
		private ProductCollection uploadProducts;
		private UnitsBook uploadUnits;

		private int newBarcodePos = 0;
		private Product lastProduct = null;
		private List<Thread> uploadThreads = new List<Thread>();
		private object asyncUploadLock = new object();
		private int asyncCallsCount = 0;
		private bool asyncUploadBreak = false;
		private Exception asyncUploadException = null;
		private bool unitsLoaded = false;
		private string[] product_schema = null;
		/// <summary>
		/// Both indexes start at -1, a value no valid array index can take.
		/// </summary>
		private int prodIdIndex = -1;
		private int packIdIndex = -1;

		#region Working with documents

		private Document downloadDocument;
		private DocumentCollection demoDocs = null;
		private System.Collections.IList downloadDocuments;
		private bool selectDocument;
		private int currentItemIndex;
		private int currentDocumentIndex;
		private DocumentItem currentDocumentItem;

		#endregion


		private ProductsBook products;
		private UnitsBook units;


		#endregion
	}
}
