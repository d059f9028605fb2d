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
	}
}
