namespace Alnotor.Win32
{
	/// <summary>
	/// Specifies whether the AC power status is offline, online, or backup power.
	/// </summary>
	public enum PowerLineStatus : byte
	{
		/// <summary>
		/// AC power is offline.
		/// </summary>
		Offline = 0,
		/// <summary>
		/// AC power is online.
		/// </summary>
		Online = 1,
		/// <summary>
		/// Backup power is online.
		/// </summary>
		BackupPower = 2,
		/// <summary>
		/// The status of the AC power is unknown.
		/// </summary>
		Unknown = 255,
	}
}
