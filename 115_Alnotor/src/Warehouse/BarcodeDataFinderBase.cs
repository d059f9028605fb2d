/*
 * Derives the barcode strings that finders compare against from a BarcodeData, once per scan, and
 * keeps them in protected fields. In OriginalBarcodeOnly mode only the cleared barcode is kept.
 * Otherwise each non-empty derived form is stored and the missing ones stay null.
 */
using System;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse
{
    public class BarcodeDataFinderBase
    {
        protected string source;
        protected string ean8;
        protected string ean13;
        protected string upc;
        protected string gtinBase;
        protected string gtin;

        public BarcodeData Data { get; private set; }

		public BarcodeDataFinderBase(BarcodeData barcodeData)
		{
			Data = barcodeData;
            // PT-773 All three barcodes extended search policy trick
            if (Environment.Instance.ProductSchema.BarcodeExtendedSearchMode == ExtendedProductSearchMode.OriginalBarcodeOnly)
            {
                // skip all computations below, they are useless
                source = barcodeData.BarcodeCleared;
                return;
            }
            
            // old implementation algorithm follows:
            var barData = barcodeData.EAN8;
			if (!String.IsNullOrEmpty(barData)) ean8 = barData;
			barData = barcodeData.EAN13;
			if (!String.IsNullOrEmpty(barData)) ean13 = barData;
			// UPC-A is taken only when no EAN-8 was found.
			if (ean8 == null) // если не EAN-8 ...
			{
				barData = barcodeData.UPCA;
				if (!String.IsNullOrEmpty(barData))
				{
					upc = barData;
				}
			}
            barData = barcodeData.GTINBase;
            if (!String.IsNullOrEmpty(barData)) gtinBase = barData;
            if (barcodeData.IsGS1Compatible)
            {
                barData = barcodeData.GTIN;
                // GTIN is kept only for GS1-compatible data and only when it differs from the GTIN
                // base ignoring case, so gtin and gtinBase never hold the same value.
                if (!String.IsNullOrEmpty(barData) && String.Compare(barData, gtinBase, true) != 0)
                    gtin = barData;
            }
			source = barcodeData.BarcodeCleared;

		}
    }
}
