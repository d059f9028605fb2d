namespace MelleVia
{
	/// <summary>
	/// Session of inventory
	/// </summary>
	/// <remarks>
	/// Please see the standard on manufacturer of your reader
	/// </remarks>
	public enum InventorySession
	{
		/// <summary>
		/// S0
		/// </summary>
		S0,

		/// <summary>
		/// S1
		/// </summary>
		S1,
		
		/// <summary>
		/// S2
		/// </summary>
		S2,
		
		/// <summary>
		/// S3
		/// </summary>
		S3
	}
}
