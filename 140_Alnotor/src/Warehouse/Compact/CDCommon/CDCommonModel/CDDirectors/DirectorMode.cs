namespace Alnotor.Warehouse.Compact.CDCommon.CDCommonModel.CDDirectors
{
	/// <summary>
	/// Represents Diagnostic requests mode
	/// </summary>
	public enum DirectorMode : int
	{
		/// <summary>
		/// The numeric values can be stored or compared as integers, so they must not be
		/// renumbered.
		/// </summary>
		LOCAL = 0,
		INTERNET = 1
	}
}
