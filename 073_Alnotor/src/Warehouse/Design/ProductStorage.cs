namespace Alnotor.Warehouse.Design
{
	/// <summary>The products of the database the designer is connected to. In no part; written from its callers (EditorMainForm).</summary>
	internal static class ProductStorage
	{
		private static StorageConnector connector;

		public static void Initialize(StorageConnector storageConnector)
		{
			connector = storageConnector;
		}

		public static ProductsBook GetProductsBook()
		{
			return connector.GetProducts();
		}
	}
}
