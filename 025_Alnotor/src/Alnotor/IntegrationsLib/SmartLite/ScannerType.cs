namespace Alnotor.IntegrationsLib.SmartLite
{
	/// <summary>
	/// Member order fixes the underlying values, SE1800 being zero; reordering changes any stored
	/// or cast numbers.
	/// </summary>
	public enum ScannerType
	{
		/// <summary>
		/// LS4278
		/// </summary>
		SE1800,
		/// <summary>
		/// E6 (loc.8) 
		/// </summary>
        SE4710,
        /// <summary>
        /// E3 (loc.12) - SE3700
        /// </summary>
        E3
	}
}
