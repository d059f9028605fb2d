namespace Alnotor.DataCollection
{	
	/// <summary>
	/// EntityTypeCode.
	/// </summary>
	public enum EntityTypeCode
	{
		/// <summary>
		/// Default - in this case it is auto detected at serializing
		/// </summary>
		Default = 0,
		/// <summary>
		/// Simple
		/// </summary>
		Simple = 1,
		/// <summary>
		/// Complex
		/// </summary>
		Complex,
		/// <summary>
		/// Collection
		/// </summary>
		Collection,
		/// <summary>
		/// Reference
		/// </summary>
		Reference,
		/// <summary>
		/// Dialog
		/// </summary>
		Dialog,
		/// <summary>
		/// BusinessProcess
		/// </summary>
		BusinessProcess,
		/// <summary>
		/// Icon (the Alnotor.Infrastructure/Warehouse classes use it)
		/// </summary>
		Icon,
		/// <summary>
		/// Application
		/// </summary>
		Application
	}
}
