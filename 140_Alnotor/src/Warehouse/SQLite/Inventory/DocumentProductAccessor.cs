/*
 * Gives a product accessor backed by a document's own SQLite products file and caches one instance
 * for the most recent document. A null or server-hosted document gets no accessor. A request for
 * the cached document's Id returns the same instance, and any other document replaces it. Clear
 * drops the cache so the next request builds a fresh one.
 */
using Alnotor.Compact.Common;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.SQLite.Inventory.Tables;

namespace Alnotor.Warehouse.SQLite.Inventory
{
	public class DocumentProductAccessor : SQLiteProductsAccessor
	{
		static private IProductsAccessor currentStorage;

		readonly Document document;

		public static IProductsAccessor GetDocumentsProductAccessor(Document document)
		{
			if (document == null || document.ServerHosted)
				return null;

			if (currentStorage != null && ((DocumentProductAccessor)currentStorage).document.Id == document.Id)
				return currentStorage;

			currentStorage = new DocumentProductAccessor(document);
			return currentStorage;
		}

		public DocumentProductAccessor(Document document) : base(new SQLiteDocumentProductsManager(document))
		{
			this.document = document;
		}

		public override int Count
		{
			get 
			{ 
				// Counts only the user-sourced rows that the manager reports, not every stored
				// product.
				return ((SQLiteDocumentProductsManager)productsManager).NewProductsCount; 
			}
		}

		public override bool CanInsertOrUpdate
		{
			get { return true; }
		}

		public override void InsertOrUpdateProducts(InventoryItemCollection products)
		{
			((SQLiteDocumentProductsManager)productsManager).ValidateStructure();
			// The structure is validated first so the product and packing tables are opened before
			// rows are written, even when the file did not exist when the manager was built.
			base.InsertOrUpdateProducts(products);
		}

		public static void Clear()
		{
			currentStorage = null;
		}
	}
}
