/*
 * A lazily created single instance that scripts use to reach ProductsManager, adding server-side
 * fallbacks. Counts, flags and most lookups pass straight through to ProductsManager, the app
 * settings or the product schema. Product-barcode lookups search locally first. When nothing is
 * found and server-side inventory is on, they query DataStorageService and wrap each product
 * returned as a PackedProduct. Server errors are logged as warnings, and the barcode lookups never
 * return null.
 */
using System;
using Alnotor.Warehouse.Compact;
using Alnotor.Barcoding;
using Alnotor.DataCollection.DataAccess;
using Alnotor.DataCollection.Xml;


namespace Alnotor.Warehouse
{
	[Intellisense(true)]
	public class ProductsAccessObject
	{
		private static ProductsAccessObject obj = null;

		private ProductsAccessObject()
		{
		}

		public static ProductsAccessObject GetObject()
		{
			// The instance is created on the first call and reused after that.
			if (obj == null) { obj = new ProductsAccessObject(); }
			return obj;
		}

		public int Count { get{return ProductsManager.Count;} }
		[Intellisense(true, ContextInfo = ContextInfo.WarehouseScript | ContextInfo.Applications | ContextInfo.ProcessCollection)]
		public int ServerCount
		{
			get
			{
				// The count is 0 when offline or when the server call throws, so a 0 result does
				// not tell these cases from an empty store.
				if (MainApp.Online)
				{
					try
					{
						var count = MainApp.DataStorageService.GetProductsCount();
						return count;
					}
					catch { }
				}
				return 0;
			}
		}
		public bool DeviceSide { get { return MainApp.DeviceSideInventory; } }
		public bool ServerSide { get { return MainApp.ServerSideInventory; } }

		public bool DevicePriority { get { return  Environment.ProductSchema.DeviceSearchPriority; } }
		public bool ServerPriority { get { return Environment.ProductSchema.ServerSearchPriority; } }

		public bool SearchByNameAvaible
		{
			// This reads MainApp.CurrentGroup, so it needs a current group to be set.
			get { return ProductsManager.IsSearchAvailable(MainApp.CurrentGroup.ServerSideInventory, true); }
		}

		[Intellisense(true, ContextInfo = ContextInfo.WarehouseScript | ContextInfo.Applications | ContextInfo.ProcessCollection)]
		public DateTime LastChangeDate
		{
			get
			{
				return ProductsManager.GetLastChangedDate();
			}
		}

		public Product FindById(string id)
		{
			return ProductsManager.FindById(id);
		}

		public PackedProductCollection FindByMarkingAndId(string code, bool quick, bool onlyBase)
		{
			return ProductsManager.FindByMarkingAndId(code, quick, onlyBase);
		}
		public PackedProductCollection FindByPackingBarcode(string barcode, bool quick, bool withCommonTemplates)
		{
			return ProductsManager.FindByPackingBarcode(barcode,quick,withCommonTemplates);
		}
		public PackedProductCollection FindByPackingBarcode(BarcodeData barcodeData, bool quick, bool withCommonTemplates)
		{
			return ProductsManager.FindByPackingBarcode(barcodeData, quick, withCommonTemplates);
		}
		public PackedProductCollection FindByProductBarcode(string barcode)
		{
			PackedProductCollection pc = ProductsManager.FindByProductBarcode(barcode,false);
			// The server is asked only when the local result is null or empty and server-side
			// inventory is enabled.
			if ((pc == null || pc.Count == 0 ) && MainApp.ServerSideInventory)
			{
				try
				{
					var products = MainApp.DataStorageService.GetProductsByBarcode(barcode);
					pc = GetPackedProducts(products);
				}
				catch (Exception ex)
				{
					Log.Write("ProductsAccessObject.FindByProductBarcode error", ex, Log.LogType.Warning);
				}
			
			}
			// A server error leaves pc as null or empty; the null case is replaced so that callers
			// always get a collection.
			if (pc == null)
			{
				pc = new PackedProductCollection();
			}
			return pc;
		}

		public PackedProductCollection FindByProductBarcode(BarcodeData barcodeData)
		{
			PackedProductCollection pc = ProductsManager.FindByProductBarcode(barcodeData, false);
			if ((pc == null || pc.Count == 0) && MainApp.ServerSideInventory)
			{
				try
				{
					// The server is queried with BarcodeCleared rather than the raw barcode data.
					var products = MainApp.DataStorageService.GetProductsByBarcode(barcodeData.BarcodeCleared);
					pc = GetPackedProducts(products);
				}
				catch (Exception ex)
				{
					Log.Write("ProductsAccessObject.FindByProductBarcode error", ex, Log.LogType.Warning);
				}

			}
			if (pc == null)
			{
				pc = new PackedProductCollection();
			}
			return pc;
		}

	

		/// <summary>
		/// A null input or null products produce an empty or shorter result instead of failing.
		/// </summary>
		private PackedProductCollection GetPackedProducts(ProductCollection pp)
		{
			var result = new PackedProductCollection();
			if (pp != null)
			{
				foreach (Product p in pp)
				{
					if (p != null)
						result.Add(PackedProduct.CreatePackedProductForResult(p));
				}
			}
			return result;
		}
	}
}
