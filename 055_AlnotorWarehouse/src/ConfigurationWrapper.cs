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
	}
}
