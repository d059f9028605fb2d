/*
 * Prepares, from one BarcodeData, the strings the finder classes compare against: source, which is
 * the cleared scan, plus the EAN-8, EAN-13, UPC, GTIN base and GTIN variants. In
 * OriginalBarcodeOnly mode only source is set and every variant stays null. Otherwise each variant
 * is stored only when non-empty, so subclasses test for null rather than empty.
 */
using System;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse
{
	public class BarcodeDataFinderBase
	{
		public BarcodeData Data { get; private set; }

		protected string source;

		protected string ean8;
		protected string ean13;
		protected string upc;
		protected string gtinBase;
		protected string gtin;

		public BarcodeDataFinderBase(BarcodeData barcodeData)
		{
			Data = barcodeData;

			if (Environment.ProductSchema.BarcodeExtendedSearchMode == ExtendedProductSearchMode.OriginalBarcodeOnly)
			{
				source = barcodeData.BarcodeCleared;
				return;
			}

			string barcodeEan8 = barcodeData.EAN8;
			if (!String.IsNullOrEmpty(barcodeEan8))
				ean8 = barcodeEan8;

			string barcodeEan13 = barcodeData.EAN13;
			if (!String.IsNullOrEmpty(barcodeEan13))
				ean13 = barcodeEan13;

			// UPC-A is kept only when there is no EAN-8 variant.
			if (ean8 == null)
			{
				string barcodeUpca = barcodeData.UPCA;
				if (!String.IsNullOrEmpty(barcodeUpca))
					upc = barcodeUpca;
			}

			string barcodeGTINBase = barcodeData.GTINBase;
			if (!String.IsNullOrEmpty(barcodeGTINBase))
				gtinBase = barcodeGTINBase;

			// GTIN is read only for GS1-compatible data.
			if (barcodeData.IsGS1Compatible)
			{
				string barcodeGTIN = barcodeData.GTIN;
				if (!String.IsNullOrEmpty(barcodeGTIN))
				{
					//не сохраняем, если совпадает с gtinBase
					if (String.Compare(barcodeGTIN, gtinBase, true) != 0)
						gtin = barcodeGTIN;
				}

			}

			source = barcodeData.BarcodeCleared;
		}
	}
}
