/*
 * Holds the server settings that AppsManager saves to the server settings config file. The
 * process-model and httpRuntime tuning properties are marked NotSerializable and read and write
 * machine.config and three web.config files directly through wrappers. Current loads one shared
 * instance under a lock, and Undo or ResetMainServerSettings clear it so the next access reads the
 * file again. Save writes the XML, then saves the web.config wrappers and any loaded machine
 * config and clears them, so they are opened again the next time they are used. HostIpByName lists
 * the IPv4 addresses for a host name.
 */
using System;
using System.Collections.Generic;
using Alnotor.DataCollection.Xml;
using System.Net;
using System.Net.Sockets;
using System.Linq;
using Alnotor.Common;
// ReSharper disable InconsistentNaming

namespace Alnotor.Infrastructure
{
	public class MainServerSettings
	{
		public const int DEFAULT_PORT = 10501;
        private const string DEFAULT_WSD_SERVER_NAME = "Сервер ZalvaVik";

		/// <summary>
		/// The defaults are HTTP port 10501, HTTPS port 10502, and HTTPS turned on.
		/// </summary>
		public MainServerSettings()
		{
			Port = DEFAULT_PORT;
			HttpsPort = 10502;
			WSDServerName = DEFAULT_WSD_SERVER_NAME;
            IsHttps = true;
		}

		public int Port { get; set; }
		public int HttpsPort { get; set; }
		public string WSDServerName { get; set; }
		public string ExternalServerAddress { get; set; }
		/// <summary>
		/// Always uses http and Port, whatever IsHttps is set to.
		/// </summary>
		public string LocalServerAddress	{
			get { return $"http://localhost:{Port}/ZalvaVik/ManagerService.asmx"; }
		}

		public string LocalServerBaseAddress
		{
			get { return $"http://localhost:{Port}/"; }
		}

		public string LocalServerBaseHttpsAddress
		{
			get { return $"https://localhost:{HttpsPort}/"; }
		}

		public bool HideDBList { get; set; }

		private static MainServerSettings _current = null;
		private static readonly object _lockCurrent = new object();
		/// <summary>
		/// The first access loads the settings through AppsManager, which writes a default file if
		/// none exists. If loading throws, _current stays null and the next access tries again.
		/// </summary>
		public static MainServerSettings Current
		{
			get
			{
				lock (_lockCurrent)
				{
					if (_current == null)
					{
						AppsManager man = new AppsManager();
						_current = man.LoadMainServerSettings();
					}
					return _current;
				}
			}
		}

        /// <summary>
        /// Has the same effect as Undo: the next Current access reloads from disk.
        /// </summary>
        public static void ResetMainServerSettings() { _current = null; }

		public void Save()
		{
			AppsManager man = new AppsManager();
			man.SaveMainServerSettings(this);
			SaveWebConfigFiles();
		}

		/// <summary>
		/// Only drops the shared instance. Any config wrapper edits held by this object are written
		/// only if its Save is called.
		/// </summary>
		public void Undo()
		{
			lock (_lockCurrent)
			{
				_current = null;
			}
		}
		public bool IsHttps { get; set; }
		public bool IsCustomProcessModelSettings { get; set; }

		private int _connectionWatchDogTimeout = 3600000; // hour for default
		public int ConnectionWatchDogTimeout
		{
			get { return _connectionWatchDogTimeout; }
			set { _connectionWatchDogTimeout = value; }
		}

		public static string DEFAULT_WIN_SERVICE_DISPLAYNAME = MultiLang.TR.Translate("AXsP_g-191","ZalvaVik server");
		public const string
			DEFAULT_WIN_SERVICE_NAME = "Zalvavikserver";

		/// <summary>
		/// The labels follow the index order used by ProcessModelAutoconfigIndex: 0 standard, 1
		/// recommended, 2 customizable.
		/// </summary>
		private readonly string[] _processModelAutoConfigEtries = new[] {
			MultiLang.TR.Translate("AXsP1w-190","standard"),
			MultiLang.TR.Translate("AXsP1g-189","recommended"),
			MultiLang.TR.Translate("AXsP1Q-188","customizable")
		};

        [XmlSerializable(XmlSerializationType.NotSerializable)]
        public string[] ProcessModelAutoconfigEtries { get { return _processModelAutoConfigEtries; } }

        [XmlSerializable(XmlSerializationType.NotSerializable)]
        public bool ProcessModelSettingsEnabled
        {
            get { return IsCustomProcessModelSettings && (!ProcessModelAutoConfig); }
        }

        /// <summary>
        /// AutoConfig gives 0 even when the custom flag is also set, custom gives 2, and anything
        /// else gives 1. Setting 0 turns autoconfig on, setting 2 turns on custom, and setting 1
        /// clears both.
        /// </summary>
        [XmlSerializable(XmlSerializationType.NotSerializable)]
        public int ProcessModelAutoconfigIndex
		{
			get
			{
				if (ProcessModelAutoConfig) return 0;
				if (IsCustomProcessModelSettings) return 2;
				return 1;
			}
			set
			{
				if (value == 0)  ProcessModelAutoConfig = true;
				else ProcessModelAutoConfig = false;
				IsCustomProcessModelSettings = value == 2;
			}
		}

        [XmlSerializable(XmlSerializationType.NotSerializable)]
        public bool ProcessModelNotAutoConfig
		{
			get { return !ProcessModelAutoConfig; }
			set { ProcessModelAutoConfig = !value; }
		}

        [XmlSerializable(XmlSerializationType.NotSerializable)]
        public bool ProcessModelAutoConfig
		{
			get { return MachineConfig.ProcessModel.AutoConfig; }
			set { MachineConfig.ProcessModel.AutoConfig = value; }
		}


        /// <summary>
        /// The getters give fixed values unless custom mode is on: 20 under autoconfig and 100 for
        /// recommended. The setters always write to the machine config.
        /// </summary>
        [XmlSerializable(XmlSerializationType.NotSerializable)]
        public int ProcessModelMaxWorkerThreads
        {
            get
            {
                if (ProcessModelAutoConfig) // return default values
                {
                    return 20;
                }
                if (!IsCustomProcessModelSettings) // return default values
                {
                    return 100;
                }
                return MachineConfig.ProcessModel.MaxWorkerThreads;
            }
            set { MachineConfig.ProcessModel.MaxWorkerThreads = value; }
        }

        [XmlSerializable(XmlSerializationType.NotSerializable)]
        public int ProcessModelMaxIoThreads
        {
            get
            {
                if (ProcessModelAutoConfig) // return default values
                {
                    return 1;
                }
                if (!IsCustomProcessModelSettings) // return default values
                {
                    return 100;
                }
                return MachineConfig.ProcessModel.MaxIOThreads;
            }
            set { MachineConfig.ProcessModel.MaxIOThreads = value; }
        }

        [XmlSerializable(XmlSerializationType.NotSerializable)]
        public int HttpRuntimeMinFreeThreads
        {
            get
            {
                ValidateWebConfigArrays();
                if (ProcessModelAutoConfig) // return default values
                {
                    // For example, with 4 processors under autoconfig this gives 88 × 4 = 352.
                    return 88 * Environment.ProcessorCount;
                }
                if (!IsCustomProcessModelSettings) // return default values
                {
                    return 8;
                }
                // Reads from the first wrapper, the data service web.config, while the setter
                // writes to all three.
                return _webConfig[0].HttpRuntime.MinFreeThreads;
            }
            set
            {
                ValidateWebConfigArrays();
                foreach (WebConfigWrapper wrapper in _webConfig)
                {
                    wrapper.HttpRuntime.MinFreeThreads = value;
                }
            }
        }

        [XmlSerializable(XmlSerializationType.NotSerializable)]
        public int HttpRuntimeMinLocalRequestFreeThreads
        {
            get
            {
                ValidateWebConfigArrays();
                if (ProcessModelAutoConfig) // return default values
                {
                    return 76 * Environment.ProcessorCount;
                }
                if (!IsCustomProcessModelSettings) // return default values
                {
                    return 4;
                }
                return _webConfig[0].HttpRuntime.MinLocalRequestFreeThreads;
            }
            set
            {
                ValidateWebConfigArrays();
                foreach (WebConfigWrapper wrapper in _webConfig)
                {
                    wrapper.HttpRuntime.MinLocalRequestFreeThreads = value;
                }
            }
        }

        /// <summary>
        /// These values match what the getters show in recommended mode, so the stored config
        /// agrees with the display.
        /// </summary>
        public void ResetProcessModelToRecomendationSettings()
		{
			IsCustomProcessModelSettings = false;
			ProcessModelAutoConfig = false;
			ProcessModelMaxWorkerThreads = 100;
			ProcessModelMaxIoThreads = 100;
			HttpRuntimeMinFreeThreads = 8;
			HttpRuntimeMinLocalRequestFreeThreads = 4;
		}

        #region WebConfig and Config.
        /// <summary>
        /// An empty array means the wrappers have not been loaded. SaveWebConfigFiles sets it back
        /// to empty, so the three files are opened again after a save.
        /// </summary>
        private void ValidateWebConfigArrays()
		{
			if (_webConfig.Length > 0) return;
			_webConfig = new [] { 
				WebConfigWrapper.CreateWebConfigWrapper(FolderInfo.GetPlatformDataServiceWebConfigFileName()),
				WebConfigWrapper.CreateWebConfigWrapper(FolderInfo.GetPlatformPrintServiceWebConfigFileName()),
				WebConfigWrapper.CreateWebConfigWrapper(FolderInfo.GetPlatformManagerServiceWebConfigFileName())
			};
		}

		private WebConfigWrapper _machineConfig;
		/// <summary>
		/// A 32-bit process on a 64-bit OS uses the x64 machine configuration wrapper. Otherwise
		/// the default machine config wrapper is used.
		/// </summary>
		private WebConfigWrapper MachineConfig {
			get {
				if (_machineConfig == null)
				{
					if ((!Is64Bit.Process) && Is64Bit.OperatingSystem) // x32 app on x64 machine
					{
						_machineConfig = WebConfigWrapper.CreateMachinex64ConfigurationWrapper(); // accessing x64 configuration registry
					}
					else
					{
						_machineConfig = WebConfigWrapper.CreateMachineConfigWrapper();
					}
				}
				return _machineConfig;
			}
		}
		/// <summary>
		/// Saves every loaded wrapper and then drops it. If a Save throws, the wrappers after it
		/// are not saved and the fields keep their old values.
		/// </summary>
		private void SaveWebConfigFiles()
		{
			foreach (WebConfigWrapper wrapper in _webConfig)
			{
				wrapper.Config.Save();
			}
			_webConfig = new WebConfigWrapper[0];
			if (_machineConfig != null)
			{
				_machineConfig.Config.Save();
				_machineConfig = null;
			}
		}

		private WebConfigWrapper[] _webConfig = new WebConfigWrapper[0];

        [XmlSerializable(XmlSerializationType.NotSerializable)]
        // web.config
        public bool VerifyAssemblyAtRuntime
		{
			// Reads from the first wrapper and writes to all three.
			get { ValidateWebConfigArrays(); return _webConfig[0].VerifyAssemblyAtRuntime; }
			set
			{
				ValidateWebConfigArrays();
				foreach (WebConfigWrapper wrapper in _webConfig)
				{
					wrapper.VerifyAssemblyAtRuntime = value;
				}
			}
		}
        #endregion 
        /// <summary>
        /// Returns an empty list for null or for a name that is already an IP address. Otherwise it
        /// does a DNS lookup and keeps IPv4 addresses, skipping the name itself and anything that
        /// starts with "127." or "169.". Exceptions are swallowed, so the list may be partial.
        /// </summary>
        public static List<string> HostIpByName(string name, int maxCount = 0)
		{
			int cnt = 0;
			List<string> res = new List<string>();
			try{
				if (name == null) return res;

				IPAddress addr = null;
				if (IPAddress.TryParse(name, out addr)) return res;
				if (addr == null)
				{
					IPHostEntry entry = Dns.GetHostEntry(name);
					if (entry.AddressList.Length > 0)
					{
						// ReSharper disable SuspiciousTypeConversion.Global
						foreach (System.Net.IPAddress ip in entry.AddressList.Where(ip => ip.AddressFamily == AddressFamily.InterNetwork))
						// ReSharper restore SuspiciousTypeConversion.Global
						{
							string s = ip.ToString();
							if ((name != s) && !string.IsNullOrEmpty(s) && (!s.StartsWith("127.")) && (!s.StartsWith("169.")))
							{
								res.Add(s);
								cnt++;
								// The check runs after each add, so up to maxCount+1 addresses
								// come back. With maxCount 2, the third address is added and then
								// the loop stops.
								if ((maxCount > 0) && (cnt > maxCount)) break;
							}
						}
					}
				}
			}catch{}
			return res; 
		}
	}
}
