namespace MelleVia
{
	/// <summary>
	/// Wrapper over RfidProductsProvider for RfidTagInfo class
	/// </summary>
	public class RfidProductsProvider
	{
		/// <summary>
		/// Global products provider for all scripts
		/// </summary>
		public static IRfidProductsProvider ProductsProvider { get; set; }
	}
}
