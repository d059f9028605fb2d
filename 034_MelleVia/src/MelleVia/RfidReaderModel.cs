namespace MelleVia
{
	/// <summary>
	/// Model of reader
	/// </summary>
	public enum RfidReaderModel
	{
		/// <summary>
		/// Auto-detection reader
		/// </summary>
		Auto,

		/// <summary>
		/// Motorola FX7400
		/// </summary>
		MotorolaFX7400,

		/// <summary>
		/// Motorola XR480/XR450
		/// </summary>
		MotorolaXR480,

		/// <summary>
		/// Virtual reader for emulation
		/// </summary>
		Virtual,

		/// <summary>
		/// Unknown
		/// </summary>
		Unknown
	}
}
