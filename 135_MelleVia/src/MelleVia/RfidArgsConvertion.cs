namespace MelleVia
{
	/// <summary>
	/// Conventions for string args
	/// </summary>
	public enum RfidArgsConvertion
	{
		/// <summary>
		/// Default value - HEX string to/from bytes
		/// </summary>
		Default = 0,
		/// <summary>
		/// HEX string to/from bytes
		/// </summary>
		Hex = 0,
		/// <summary>
		/// Int string to/from bytes
		/// </summary>
		Int = 1,
		/// <summary>
		/// UInt string to/from bytes
		/// </summary>
		Uint = 2,
		/// <summary>
		/// ASCII text to/from bytes
		/// </summary>
		ASCII = 3,
		/// <summary>
		/// ANSI text to/from bytes
		/// </summary>
		ANSI = 4,
	}
}
