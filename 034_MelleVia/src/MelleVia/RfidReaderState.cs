namespace MelleVia
{
	/// <summary>
	/// Internal state of the reader
	/// </summary>
	/// <remarks>
	/// The event DeviceStateChange is called only once when the state change.
	/// <para>
	/// Because it does not participates in the reading of the status.
	/// </para>
	/// </remarks>
	public enum RfidReaderState
	{
		/// <summary>
		/// Initial state
		/// </summary>
		Disconnected,

		/// <summary>
		/// Trying to connect reader
		/// </summary>
		Connecting,

		/// <summary>
		/// Successfully connected
		/// </summary>
		Connected,

		/// <summary>
		/// Reading of tags is in progress
		/// </summary>
		ReadingTags,

		/// <summary>
		/// Recording of tags is in progress
		/// </summary>
		WritingTags,

		/// <summary>
		/// Closing of the reader
		/// </summary>
		Disconnecting,

		/// <summary>
		/// Fatal error
		/// </summary>
		Error
	}
}
