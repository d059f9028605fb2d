namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Known states of web server
	/// </summary>
	public enum State
	{
		/// <summary>
		/// Online state
		/// </summary>
		Running = 0,
		/// <summary>
		/// No web requests are allowed
		/// </summary>
		Stopped = 1,
		/// <summary>
		/// Sleeping
		/// </summary>
		Paused = 2
	}
}
