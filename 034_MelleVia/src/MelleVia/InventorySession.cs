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
		S3,
		// 144's RFID3 reader's names.
		Session0 = S0,
		Session1 = S1,
		Session2 = S2,
		Session3 = S3
	}
}
