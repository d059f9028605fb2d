namespace Alnotor.Warehouse
{
	/// <summary>
	/// The server settings the runtime context reads (BaseRuntimeContext.Configuration).
	/// </summary>
	public class ConfigurationWrapper
	{
		/// <summary>
		/// Milliseconds; a device whose last report is older than twice this is not active.
		/// </summary>
		public int ClientExchangeTimeEnd { get; set; }

		/// <summary>
		/// The log level the service's configuration names (appSettings "logLevel"), or null.
		/// </summary>
		public string LogLevel
		{
			get { return System.Configuration.ConfigurationManager.AppSettings["logLevel"]; }
		}

		/// <summary>
		/// Whether document backups are kept (appSettings "enableDocumentBackups"; off unless true).
		/// </summary>
		public bool EnableDocumentBackups
		{
			get { return IsTrue("enableDocumentBackups"); }
		}

		/// <summary>
		/// Whether the data server starts its connectors at start (appSettings "initializeConnectorsAtStartup").
		/// </summary>
		public bool InitializeConnectorsAtStartup
		{
			get { return IsTrue("initializeConnectorsAtStartup"); }
		}

		/// <summary>
		/// Whether the data server keeps its request statistics (appSettings "useStats").
		/// </summary>
		public bool StatsEnabled
		{
			get { return IsTrue("useStats"); }
		}

		static bool IsTrue(string key)
		{
			bool value;
			return bool.TryParse(System.Configuration.ConfigurationManager.AppSettings[key], out value) && value;
		}
	}
}
