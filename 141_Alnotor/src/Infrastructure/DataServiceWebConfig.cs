/*
 * Typed read and write access to the appSettings of a data service web config file, which the base
 * class opens from a file name. Each getter reads one key from _configFile.AppSettings: it returns
 * a built-in default when the key is absent and parses the stored text otherwise. Each setter
 * writes the value back as text. Boolean and integer values that are present but malformed make
 * the getter throw, while LogLevel falls back to Normal instead.
 */
using System;

namespace Alnotor.Infrastructure
{
	/// <summary>
	/// Класс для работы со службой windows .NET IIS для сервера данных
	/// </summary>
	public class DataServiceWebConfig : ServiceWebConfigBase
	{
		public DataServiceWebConfig(string filename)
			: base(filename)
		{
		}

		public static DataServiceWebConfig CreateByFolder(string folderPath)
		{
			// The path is combined from the folder and the base class's file-name constant; the
			// file is not checked here.
			return new DataServiceWebConfig(System.IO.Path.Combine(folderPath, SERVICE_WEB_CONFIG_FILE_NAME));
		}

		public bool ProcessMessages
		{
			get
			{
				// Boolean.Parse ignores case, so it reads back the True/False text that
				// bool.ToString writes in the setter.
				if (!_configFile.AppSettings.ContainsKey("processMessages"))
				{
					return false;
				}
				else
				{
					return Boolean.Parse(_configFile.AppSettings["processMessages"]);
				}
			}
			set
			{
				_configFile.AppSettings["processMessages"] = value.ToString();
			}
		}


		public bool ZipData
		{
			get
			{
				// An absent key reads as true, so this feature is on unless the key explicitly
				// says False.
				if (!_configFile.AppSettings.ContainsKey("zipData"))
				{
					return true;
				}
				else
				{
					return Boolean.Parse(_configFile.AppSettings["zipData"]);
				}
			}
			set
			{
				_configFile.AppSettings["zipData"] = value.ToString();
			}
		}


		public bool EnableDocumentBackups
		{
			get
			{
				if (!_configFile.AppSettings.ContainsKey("enableDocumentBackups"))
				{
					return true;
				}
				else
				{
					return Boolean.Parse(_configFile.AppSettings["enableDocumentBackups"]);
				}
			}
			set
			{
				_configFile.AppSettings["enableDocumentBackups"] = value.ToString();
			}
		}

		public LevelLog LogLevel
		{
			get
			{
				if (!_configFile.AppSettings.ContainsKey("logLevel"))
				{
					return LevelLog.Normal;
				}
				else
				{
					LevelLog lvl;
					// Text that cannot be parsed is treated like a missing key and yields Normal
					// rather than throwing.
					if (LevelLogHelper.TryParseLevelLog(_configFile.AppSettings["logLevel"], out lvl))
					{
						return lvl;
					}
					else
					{
						return LevelLog.Normal;
					}
				}
			}
			set
			{
				_configFile.AppSettings["logLevel"] = value.ToString();
			}
		}

		public bool InitializeConnectorsAtStartup
		{
			get
			{
				if (!_configFile.AppSettings.ContainsKey("initializeConnectorsAtStartup"))
				{
					return true;
				}
				else
				{
					return Boolean.Parse(_configFile.AppSettings["initializeConnectorsAtStartup"]);
				}
			}
			set
			{
				_configFile.AppSettings["initializeConnectorsAtStartup"] = value.ToString();
			}
		}

		public bool EnableServerDebuger
		{
			get
			{
				// The value is stored under the key CanDebug, not under a key matching the
				// property name.
				if (!_configFile.AppSettings.ContainsKey("CanDebug"))
				{
					return false;
				}
				else
				{
					return Boolean.Parse(_configFile.AppSettings["CanDebug"]);
				}
			}
			set
			{
				_configFile.AppSettings["CanDebug"] = value.ToString();
			}
		}

		public int ServerDebuggerPort
		{
			get
			{
				if (!_configFile.AppSettings.ContainsKey("DebuggerPort"))
				{
					// 6891 is returned when the key is absent. Int32.Parse throws on non-numeric
					// or out-of-range text.
					return 6891;
				}
				else
				{
					return Int32.Parse(_configFile.AppSettings["DebuggerPort"]);
				}
			}
			set
			{
				_configFile.AppSettings["DebuggerPort"] = value.ToString();
			}
		}

		public int LockTimeout
		{
			get
			{
				if (!_configFile.AppSettings.ContainsKey("lockTimeout"))
				{
					return 0;
				}
				else
				{
					return Int32.Parse(_configFile.AppSettings["lockTimeout"]);
				}
			}
			set
			{
				_configFile.AppSettings["lockTimeout"] = value.ToString();
			}
		}

		public int ClientExchangeTimeBegin
		{
			get
			{
				if (!_configFile.AppSettings.ContainsKey("ClientExchangeTimeBegin"))
				{
					return 7000;
				}
				else
				{
					return Int32.Parse(_configFile.AppSettings["ClientExchangeTimeBegin"]);
				}
			}
			set
			{
				// Setting 0 is skipped only when the stored value is already 0. Writing 0 over the
				// 7000 default is stored.
				if (value == 0 && ClientExchangeTimeBegin == 0) return;
				// Negative values are ignored without error, so the previous value stays.
				if (value < 0) return;

				_configFile.AppSettings["ClientExchangeTimeBegin"] = value.ToString();
			}
		}

		public LoggerDebugSettings LoggerDebugSettings
		{
			// Each get calls LoadFromAppSettings again; to store a change, assign the object back,
			// which passes it to SaveToAppSettings.
			get { return LoggerDebugSettings.LoadFromAppSettings(_configFile.AppSettings); }
			set {	LoggerDebugSettings.SaveToAppSettings(value, _configFile.AppSettings); }
		}


		public int ClientExchangeTimeEnd
		{
			get
			{
				if (!_configFile.AppSettings.ContainsKey("ClientExchangeTimeEnd"))
				{
					return 30000;
				}
				else
				{
					return Int32.Parse(_configFile.AppSettings["ClientExchangeTimeEnd"]);
				}
			}
			set
			{
				// Same rule as ClientExchangeTimeBegin: a repeated 0 is skipped and negative
				// values are ignored, here against a 30000 default.
				if (value == 0 && ClientExchangeTimeEnd == 0) return;
				if (value < 0) return;

				_configFile.AppSettings["ClientExchangeTimeEnd"] = value.ToString();
			}
		}

		/// <summary>
		/// Размер файла товаров, до которого сервер поддерживает для него получение обновлений.
		/// </summary>
		public int ProductsXmlSizeForSupportUpdates
		{
			get
			{
				if (!_configFile.AppSettings.ContainsKey("productsXmlSizeForSupportUpdates"))
				{
					// 5000000 is returned when the key is absent.
					return 5000000;
				}
				else
				{
					return Int32.Parse(_configFile.AppSettings["productsXmlSizeForSupportUpdates"]);
				}
			}
			set
			{
				_configFile.AppSettings["productsXmlSizeForSupportUpdates"] = value.ToString();
			}
		}

		public int ProductsUpdateMaxSize
		{
			get
			{
				if (!_configFile.AppSettings.ContainsKey("productsUpdateMaxSize"))
				{
					return 1000000;
				}
				else
				{
					return Int32.Parse(_configFile.AppSettings["productsUpdateMaxSize"]);
				}
			}
			set
			{
				_configFile.AppSettings["productsUpdateMaxSize"] = value.ToString();
			}
		}

		public bool ProductsInMemory
		{
			get
			{
				// The stored key has the opposite meaning. Example: setting true writes
				// productsFromDrive=False; an absent key reads as false, the same as
				// productsFromDrive being True.
				if (!_configFile.AppSettings.ContainsKey("productsFromDrive"))
				{
					return false;
				}
				else
				{
					return !Boolean.Parse(_configFile.AppSettings["productsFromDrive"]);
				}
			}
			set
			{
				_configFile.AppSettings["productsFromDrive"] = (!value).ToString();
			}
		}

		public bool DocumentsInMemory
		{
			get
			{
				// Inverted in the same way as ProductsInMemory, using the documentsFromDrive key.
				if (!_configFile.AppSettings.ContainsKey("documentsFromDrive"))
				{
					return false;
				}
				else
				{
					return !Boolean.Parse(_configFile.AppSettings["documentsFromDrive"]);
				}
			}
			set
			{
				_configFile.AppSettings["documentsFromDrive"] = (!value).ToString();
			}
		}

		public int ServerBusyRequestCount
		{
			get
			{
				if (!_configFile.AppSettings.ContainsKey("serverBusyRequestCount"))
				{
					return 40;
				}
				else
				{
					return Int32.Parse(_configFile.AppSettings["serverBusyRequestCount"]);
				}
			}
			set
			{
				_configFile.AppSettings["serverBusyRequestCount"] = value.ToString();
			}
		}

		public int ExchangeLimitDocCount
		{
			get
			{
				if (!_configFile.AppSettings.ContainsKey("ExchangeLimitDocCount"))
				{
					return 0;
				}
				else
				{
					return Int32.Parse(_configFile.AppSettings["ExchangeLimitDocCount"]);
				}
			}
			set
			{
				_configFile.AppSettings["ExchangeLimitDocCount"] = value.ToString();
			}
		}

		public bool ProcessingWatcherDumpEnabled
		{
			get {
				if (!_configFile.AppSettings.ContainsKey("ProcessingWatcherDumpEnabled"))
				{
					return false;
				}

				return bool.Parse(_configFile.AppSettings["ProcessingWatcherDumpEnabled"]);
			}
			set {
				_configFile.AppSettings["ProcessingWatcherDumpEnabled"] = value.ToString();
			}
		}

		public string ProcessingWatcherDumpFolderName
		{
			get
			{
				if (!_configFile.AppSettings.ContainsKey("ProcessingWatcherDumpFolderName"))
				{
					// An absent key falls back to the platform logs directory; a present value is
					// returned as stored, without parsing.
					return Infrastructure.FolderInfo.GetPlatformLogsDir();
				}

				return _configFile.AppSettings["ProcessingWatcherDumpFolderName"];
			}
			set
			{
				_configFile.AppSettings["ProcessingWatcherDumpFolderName"] = value;
			}
		}

		public int ProcessingWatcherDumpTimeoutInSeconds
		{
			get
			{
				if (!_configFile.AppSettings.ContainsKey("ProcessingWatcherDumpTimeoutInSeconds"))
				{
					// 30 seconds is returned when the key is absent.
					return 30;
				}
				else
				{
					return Int32.Parse(_configFile.AppSettings["ProcessingWatcherDumpTimeoutInSeconds"]);
				}
			}
			set
			{
				_configFile.AppSettings["ProcessingWatcherDumpTimeoutInSeconds"] = value.ToString();
			}
		}

		public int ProcessingWatcherDumpMaxDumpCount
		{
			get
			{
				if (!_configFile.AppSettings.ContainsKey("ProcessingWatcherDumpMaxDumpCount"))
				{
					return 2;
				}
				else
				{
					return Int32.Parse(_configFile.AppSettings["ProcessingWatcherDumpMaxDumpCount"]);
				}
			}
			set
			{
				_configFile.AppSettings["ProcessingWatcherDumpMaxDumpCount"] = value.ToString();
			}
		}
	}
}
