/*
 * Wraps the barcode lookups as extension methods on product and packing collections. Each method
 * creates a short-lived BarcodeDataFinder from the scanned barcode data and calls one of its
 * internal search methods inside a using block. The finder's base constructor derives the barcode
 * forms, so that work is done once per lookup.
 */
using Alnotor.Barcoding;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Provides methods to find products and packings by barcode for specified barcode data
    /// </summary>
    [ComVisible(false)]
    public static class BarcodeDataExtensions
    {

        public static ProductCollection FindProductsByProductBarcode(this ProductCollection products, Alnotor.Barcoding.BarcodeData barcodeData)
        {
            using (var finder = new BarcodeDataFinder(barcodeData))
            {
                return finder.FindProductsByProductBarcodeInt(products);
            }
        }

        public static PackedProductCollection FindProductsByPackingBarcode(this ProductCollection products, Alnotor.Barcoding.BarcodeData barcodeData)
        {
            using (var finder = new BarcodeDataFinder(barcodeData))
            {
                return finder.FindProductsByPackingBarcodeInt(products);
            }
        }

        /// <summary>
        /// Same as the overload below with onlyByGtin false, so after an exact miss the fallback
        /// compares every derived barcode form.
        /// </summary>
        public static PackingCollection FindPackingsByBarcode(this PackingCollection packings, Alnotor.Barcoding.BarcodeData barcodeData)
        {
            using (var finder = new BarcodeDataFinder(barcodeData))
            {
                return finder.FindPackingsByPackingBarcodeInt(packings, false);
            }
        }

        /// <summary>
        /// With onlyByGtin true, the fallback matches a packing barcode only against the GS1 GTIN
        /// form. The exact comparison with the cleared barcode is tried first either way.
        /// </summary>
        public static PackingCollection FindPackingsByBarcode(this PackingCollection packings, Alnotor.Barcoding.BarcodeData barcodeData, bool onlyByGtin)
        {
            using (var finder = new BarcodeDataFinder(barcodeData))
            {
                return finder.FindPackingsByPackingBarcodeInt(packings, onlyByGtin);
            }
        }
    }
}
