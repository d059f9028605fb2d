/*
 * Offers lookups through a caller-supplied function that try the barcode forms prepared by the
 * base class in a fixed order and return the first non-null result. The product lookup prefixes
 * each form with a literal \pb marker. The packing lookup reports whether the hit came from the
 * GTIN. All three lookups use only the cleared barcode in OriginalBarcodeOnly mode.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using Alnotor.Barcoding;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    public class BarcodeDataTrieFinder : BarcodeDataFinderBase
    {
        public BarcodeDataTrieFinder(BarcodeData barcodeData)
            : base(barcodeData)
        {
        }

        public object CheckBarcodeInTrieAllPrefixes(Func<string, object> searchFunction)
        {
            object res = null;
            if (Environment.Instance.ProductSchema.BarcodeExtendedSearchMode != ExtendedProductSearchMode.OriginalBarcodeOnly)
            {
                // Order sets precedence: EAN-8 is tried first and the cleared barcode last.
                var barcodes = FillList(new List<string> { ean8, ean13, upc, gtinBase, gtin, source});
                res = FindInTrie(searchFunction, barcodes);    
            }
            else
            {
                if (source != null)
                {
                    res = searchFunction(source);
                }
            }

            return res;
        }

		public CheckResult CheckPackingBarcodeInTrie(Func<string, object> searchFunction)
		{
			object res = null;
			if (Environment.Instance.ProductSchema.BarcodeExtendedSearchMode != ExtendedProductSearchMode.OriginalBarcodeOnly)
			{
                // GTIN is tried on its own first so that a hit can be flagged with IsGtin; it is
                // left out of the list below.
                if (gtin != null)
                {
                    res = searchFunction(gtin);
                    if (res != null)
                    {
                        return new CheckResult { Result = res, IsGtin = true };
                    }
                }
				var barcodes = FillList(new List<string> { ean8, ean13, upc, gtinBase, source });
				res = FindInTrie(searchFunction, barcodes);
			}
			else
			{
				if (source != null)
				{
				    res = searchFunction(source);
				}
			}

			// A miss still returns a CheckResult, with Result null and IsGtin false.
			return new CheckResult { Result = res, IsGtin = false };
		}

        /// <summary>
        /// PT-773 trick #2, add all three products barcodes in to the trie with a prefix
        /// </summary>
        /// <param name="searchFunction">Lookup function applied to each prefixed barcode form</param>
        /// <returns>First non-null lookup result, or null</returns>
        public object CheckProductBarcodeInTrie(Func<string, object> searchFunction)
        {
            object res = null;
            if (Environment.Instance.ProductSchema.BarcodeExtendedSearchMode != ExtendedProductSearchMode.OriginalBarcodeOnly)
            {
                // Here GTIN is tried right after EAN-8, and every candidate carries the \pb
                // prefix, as in \pb4601234567890.
                var barcodes = FillList(new List<string> { ean8, gtin, ean13, upc, gtinBase, source }, @"\pb");
                res = FindInTrie(searchFunction, barcodes);
            }
            else
            {
                if (source != null)
                {
                    res = searchFunction(@"\pb" + source);
                    
                }
            }

            return res;
        }


		private object FindInTrie(Func<string, object> searchFunction, List<string> barcodes)
		{
			object res = null;
			// Stops at the first non-null result; an empty list yields null without calling the
			// lookup.
			for (int i = 0; res == null && i < barcodes.Count; i++)
			{
				res = searchFunction(barcodes[i]);
			}

			return res;
		}

		private List<string> FillList(List<string> list)
		{
			return FillList(list, string.Empty);
		}

		/// <summary>
		/// Drops null and empty entries, so forms absent from the scan are never looked up.
		/// </summary>
		private List<string> FillList(List<string> list, string prefix)
		{
			var res = new List<string>();
			foreach (var item in list)
			{
				if (!string.IsNullOrEmpty(item))
					res.Add(prefix + item);
			}
			return res;
		}

		/// <summary>
		/// IsGtin is true only when Result came from the separate GTIN lookup in
		/// CheckPackingBarcodeInTrie.
		/// </summary>
		public class CheckResult
		{
			public object Result { get; set; }
			public bool IsGtin { get; set; }
		}

    }
}
