namespace Alnotor
{
	/// <summary>
	/// The value endiness
	/// </summary>
	public enum Endiness
	{
		/// <summary>
		/// The С style, least significant byte first
		/// </summary>
		Little = 0,
		/// <summary>
		/// Most significant byte first
		/// </summary>
		Big = 1,
		/// <summary>
		/// The middle endiness
		/// </summary>
		Middle = 2,
		/// <summary>
		/// The human style ;)
		/// </summary>
		Handwritten = 3,
	}
}
