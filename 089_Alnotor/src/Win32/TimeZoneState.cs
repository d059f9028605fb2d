namespace Alnotor.Win32
{
	/// <summary>
	/// Specifies the current state of the system time zone.
	/// </summary>
	public enum TimeZoneState
	{
		/// <summary>
		/// Unknown.
		/// </summary>
		Unknown = 0,
		/// <summary>
		/// Standard.
		/// </summary>
		Standard = 1,
		/// <summary>
		/// Daylight.
		/// </summary>
		Daylight = 2,
	}
}
