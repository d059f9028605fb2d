/*
 * Extension methods that search product and packing collections by a scanned barcode's data. Each
 * one creates a BarcodeDataFinder from the BarcodeData, runs one of its internal searches and
 * disposes it, so no finder state outlives the call.
 */
using Alnotor.Barcoding;

namespace Alnotor.Warehouse
{
	public static class BarcodeDataExtensions
	{
		// ProductsManagerInt calls Barcodes' conversion on the scanned string; in no part: written from its callers.
		public static string GetBarcodeInOppositeType(this string barcode)
		{
			return Barcodes.GetBarcodeInOppositeType(barcode);
		}

		public static ProductCollection FindProductsByProductBarcode(this ProductCollection products, BarcodeData barcodeData)
		{
			using (var bdf = new BarcodeDataFinder(barcodeData))
			{
				return bdf.FindProductsByProductBarcodeInt(products);
			}
		}

		public static PackedProductCollection FindProductsByPackingBarcode(this ProductCollection products, BarcodeData barcodeData)
		{
			using (var bdf = new BarcodeDataFinder(barcodeData))
			{
				return bdf.FindProductsByPackingBarcodeInt(products);
			}
		}

		public static PackingCollection FindPackingsByBarcode(this PackingCollection packings, BarcodeData barcodeData)
		{
			using (var bdf = new BarcodeDataFinder(barcodeData))
			{
				return bdf.FindPackingsByPackingBarcodeInt(packings, false);
			}
		}

		/// <summary>
		/// With onlyByGtin true, the variant pass compares stored barcodes only against GTIN. The
		/// overload above always passes false.
		/// </summary>
		public static PackingCollection FindPackingsByBarcode(this PackingCollection packings, BarcodeData barcodeData, bool onlyByGtin)
		{
			using (var bdf = new BarcodeDataFinder(barcodeData))
			{
				return bdf.FindPackingsByPackingBarcodeInt(packings, onlyByGtin);
			}
		}

	}
}
