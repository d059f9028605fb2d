/*
 * Declares begin, upload, end and reset operations for uploading a product collection.
 */
namespace Alnotor.Warehouse
{
	public interface IProductUploadProvider
	{
		void UploadProducts(ProductCollection uploadProducts);
		void BeginUploadProducts(bool v, bool overwriteProducts, bool fullTextSearch);
		void EndUploadProducts();
		void ResetUploadProducts();
	}
}
