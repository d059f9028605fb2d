using System;

namespace MelleVia
{
	/// <summary>
	/// Interface for generic product search
	/// </summary>
	/// <remarks>
	/// The interface is used in the extension method for RfidTagInfo
	/// </remarks>
	public interface IRfidProductsProvider
	{
		/// <summary>
		/// Method to find products
		/// </summary>
		/// <param name="productSearchCode">Filter of product</param>
		/// <returns>Product</returns>
		/// <remarks>
		/// Provider must to know, what the filter is
		/// </remarks>
		Object SelectedProduct( String productSearchCode );
	}
}
