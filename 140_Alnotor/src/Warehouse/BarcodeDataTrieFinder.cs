/*
 * Looks up a scan through a caller-supplied searchFunction, trying the base class's strings in a
 * fixed order for each lookup kind and returning the first non-null answer. In OriginalBarcodeOnly
 * mode each lookup makes a single call with source. Product lookups prepend the literal "\pb" to
 * every key, and packing lookups report whether the hit came from GTIN.
 */
using System;
using System.Collections.Generic;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse
{
	public class BarcodeDataTrieFinder : BarcodeDataFinderBase
	{
		public BarcodeDataTrieFinder(BarcodeData barcodeData): base(barcodeData)
		{
		}

		public class CheckResult
		{
			public object Result { get; set; }
			public bool IsGtin { get; set; }
		}

		/// <summary>
		/// This order puts source last, after EAN-8, EAN-13, UPC, GTIN base and GTIN. FillList
		/// drops null or empty entries.
		/// </summary>
		public object CheckBarcodeInTrieAllPrefixes(Func<string, object> searchFunction)
		{
			object res = null;
			if (Environment.ProductSchema.BarcodeExtendedSearchMode != ExtendedProductSearchMode.OriginalBarcodeOnly)
			{
				List<string> barcodeList =
					FillList(new List<string> { ean8, ean13, upc, gtinBase, gtin, source });

				res = FindInTrie(searchFunction, barcodeList);
			}
			else
			{
				if (source != null)
					res = searchFunction(source);
			}
			return res;
		}

		public CheckResult CheckPackingBarcodeInTrie(Func<string, object> searchFunction)
		{
			object res = null;
			if (Environment.ProductSchema.BarcodeExtendedSearchMode != ExtendedProductSearchMode.OriginalBarcodeOnly)
			{
                // GTIN is tried alone first so that a hit can be flagged with IsGtin. The later
                // list omits GTIN, so every other result, including null, has IsGtin false.
                if (gtin != null)
                {
                    res = searchFunction(gtin);
                    if (res != null)
                        return new CheckResult{Result = res, IsGtin = true};
                }

				List<string> barcodeList =
					FillList(new List<string> { source, ean8, ean13, upc, gtinBase });

				res = FindInTrie(searchFunction, barcodeList);
			}
			else
			{
				if (source != null)
					res = searchFunction(source);
			}

			return new CheckResult {Result = res, IsGtin = false};
		}

		public object CheckProductBarcodeInTrie(Func<string, object> searchFunction)
		{
			object res = null;
			if (Environment.ProductSchema.BarcodeExtendedSearchMode != ExtendedProductSearchMode.OriginalBarcodeOnly)
			{
				List<string> barcodeList =
					FillList(new List<string> { source, ean8, gtin, ean13, upc, gtinBase }, "\\pb");

				res = FindInTrie(searchFunction, barcodeList);
			}
			else
			{
				if (source != null)
					res = searchFunction("\\pb" + source);
			}
			return res;
		}

		private object FindInTrie(Func<string, object> searchFunction, List<string> barcodes)
		{
			object res = null;
			// The condition tests res before each call, so the loop stops at the first non-null
			// result. An empty list returns null without calling searchFunction.
			for (var i = 0; (res == null) && (i < barcodes.Count); res = searchFunction(barcodes[i]), i++) ;
			return res;
		}

		private List<string> FillList(List<string> list)
		{
			return FillList(list, String.Empty);
		}

		private List<string> FillList(List<string> list, string prefix)
		{
			var barcodeList = new List<string>();
			foreach (string str in list)
			{
				if (!String.IsNullOrEmpty(str))
				{
					barcodeList.Add(prefix + str);
				}
			}

			return barcodeList;
		}
	}
}
