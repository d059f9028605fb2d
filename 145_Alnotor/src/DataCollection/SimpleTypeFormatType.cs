namespace Alnotor.DataCollection
{	
	/// <summary>
	/// SimpleTypeFormatType enumeration
	/// </summary>
	public enum SimpleTypeFormatType
	{
		/// <summary>
		/// Simple
		/// </summary>
		Simple = 0,	
		/// <summary>
		/// RegExp
		/// </summary>
		RegExp		
	}
}
