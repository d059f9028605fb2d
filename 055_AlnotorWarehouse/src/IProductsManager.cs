using Alnotor.Barcoding;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// The source of products that ProductsManager and the runtime context ask; the host sets it
	/// (ProductsManager.Initialize, BaseRuntimeContext.Init).
	/// </summary>
	public interface IProductsManager
	{
		Product FindByIds(string productId, string packingId, DeviceInfo deviceInfo, string docId);
		Packing FindPackingById(string productId, string packingId, DeviceInfo deviceInfo);
		void Register(Product product, DeviceInfo di);
		Product FindById(string productId);
		Product FindByIndex(int index);
		int FindIndexByProductId(string productId);
		PackedProductCollection FindByMarkingAndId(string code, bool quick, bool onlyBase);
		PackedProductCollection FindByPackingBarcode(string barcode, bool quick, bool withCommonTemplates);
		PackedProductCollection FindByPackingBarcode(BarcodeData barcodeData, bool quick, bool withCommonTemplates);
		ProductCollection FindByBarcode(string barcode);
		ProductCollection FindByBarcode(BarcodeData barcodeData);
		PackedProductCollection FindByQuery(string query);
		ProductCollection FindByName(string name);
		ProductCollection FindByMarking(string marking);

		/// <summary>
		/// Looks a barcode up in every place the manager knows; the result is a Product, a
		/// PackedProduct or a collection of them, or null when nothing matches.
		/// </summary>
		object FindEverywhere(BarcodeData barcodeData, string docId = null, DeviceInfo deviceInfo = null, bool ignoreBaseBarcodes = false,
			bool useCache = true, bool logMissingBarcode = true, bool saveBarcode = false);
	}
}
