/*
 * Matches one scanned barcode against products, their packings, or bare packings, using source and
 * the variant strings prepared by the base class. Each search fills one result in two passes. The
 * first is an exact pass on source. The second runs only when the first found nothing and the
 * extended search mode is not OriginalBarcodeOnly, and it compares against the EAN-8, EAN-13, UPC,
 * GTIN base and GTIN variants. Dispose does nothing, so the using blocks around the finder only
 * bound its scope.
 */
using System;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse
{
	public sealed class BarcodeDataFinder : BarcodeDataFinderBase, IDisposable
	{
		public BarcodeDataFinder(BarcodeData barcodeData)
			: base(barcodeData)
		{
		}

		#region FindProductsByProductBarcode methods

		/// <summary>
		/// Compares the barcode with each non-null variant, ignoring case, and checks GTIN first,
		/// so onlyByGtin stops after that single comparison. With no variants set, the result is
		/// false.
		/// </summary>
		private bool SearchBarcodeData(string barcode, bool onlyByGtin)
		{
			if (gtin != null)
				if (String.Compare(barcode, gtin, true) == 0)
					return true;
			if (onlyByGtin)
				return false;
			if (ean8 != null)
				if (String.Compare(barcode, ean8, true) == 0)
					return true;
			if (ean13 != null)
				if (String.Compare(barcode, ean13, true) == 0)
					return true;
			if (upc != null)
				if (String.Compare(barcode, upc, true) == 0)
					return true;
			if (gtinBase != null)
				if (String.Compare(barcode, gtinBase, true) == 0)
					return true;
			return false;
		}

		/// <summary>
		/// Case-sensitive prefix test of the fragment against each non-null variant. The method
		/// below does the same for suffixes.
		/// </summary>
		private bool SearchStartsBarcodeData(string barcode)
		{
			if (gtin != null)
				if (gtin.StartsWith(barcode))
					return true;
			if (ean8 != null)
				if (ean8.StartsWith(barcode))
					return true;
			if (ean13 != null)
				if (ean13.StartsWith(barcode))
					return true;
			if (upc != null)
				if (upc.StartsWith(barcode))
					return true;
			if (gtinBase != null)
				if (gtinBase.StartsWith(barcode))
					return true;
			return false;
		}

		private bool SearchEndsBarcodeData(string barcode)
		{
			if (gtin != null)
				if (gtin.EndsWith(barcode))
					return true;
			if (ean8 != null)
				if (ean8.EndsWith(barcode))
					return true;
			if (ean13 != null)
				if (ean13.EndsWith(barcode))
					return true;
			if (upc != null)
				if (upc.EndsWith(barcode))
					return true;
			if (gtinBase != null)
				if (gtinBase.EndsWith(barcode))
					return true;
			return false;
		}

		/// <summary>
		/// A product's Barcode may hold several codes separated by '|'. The product is added once
		/// for each accepted part, so two matching parts add it twice. A null or empty Barcode is
		/// skipped.
		/// </summary>
		private void FindByProductBarcodeInt1(ProductCollection products, ProductCollection ret, Func<string, bool> searchFunction)
		{
			if (products.Count > 0)
			{
				foreach (Product product in products)
				{
					if (!String.IsNullOrEmpty(product.Barcode))
					{
						String[] arrBarcodes = product.Barcode.Split(new[] { '|' });
						foreach (string barcode in arrBarcodes)
							if (searchFunction(barcode))
							{
								ret.Add(product);
							}
					}
				}


			}
		}

		/// <summary>
		/// The variant pass runs only on an empty selection, so an exact hit hides any variant
		/// hits. Example: a product stored as "A1|B2" with source "b2" matches in the exact pass,
		/// because the comparison ignores case.
		/// </summary>
		internal ProductCollection FindProductsByProductBarcodeInt(ProductCollection products)
		{
			var selection = new ProductCollection();

			//Поиск по полной строке
			if (!String.IsNullOrEmpty(source))
			{
				FindByProductBarcodeInt1(products, selection,
										 barcode => (String.Compare(barcode, source, true) == 0));
			}

			//пробуем найти подходящие
			if (selection.Count == 0 && Environment.ProductSchema.BarcodeExtendedSearchMode != ExtendedProductSearchMode.OriginalBarcodeOnly)
			{
				FindByProductBarcodeInt1(products, selection,
										 barcode => SearchBarcodeData(barcode, false));
			}


			return selection;
		}

		/// <summary>
		/// For each packing, barcodes that fail checkFunction are skipped. A plain barcode accepted
		/// by searchFunction adds a product–packing pair. A barcode that TemplateParser turns into
		/// a template is instead parsed against Data.BarcodeCleared, and the first successful parse
		/// adds a pair filled from the parsed values. A hit on a product with a non-null
		/// QuantityPolicy stops the search of that product's remaining packings.
		/// </summary>
		private void FindByPackingBarcodeInt1(ProductCollection products, PackedProductCollection packedProducts, Func<string, bool> searchFunction, Func<string, bool> checkFunction)
		{
			//пробегаемся по номенклатуре
			foreach (Product product in products)
			{
				//пробегаем по упаковке штрихкоду и пробуем сопоставить с поступившем
				foreach (Packing packing in product.Packings)
				{
					// An exception while handling one packing is caught and ignored, so that
					// packing yields no match and the loop moves on.
					try
					{
						if (packing.Barcodes.Count > 0)
						{
							ParsingResult parsingResult = null;
							//Поиск по полной строке
							bool breakSearching = false;

							foreach (string packBarcode in packing.Barcodes)
							{
								if (!checkFunction(packBarcode))
									continue;

								TemplateDescription template = TemplateParser.ProcessTemplate(packBarcode); //если разобрали шаблон
								if (template == null)
								{
									if (searchFunction(packBarcode))
									{
										var packedProduct = new PackedProduct();
										packedProduct.Product = product;
										packedProduct.Packing = packing;
										packedProducts.Add(packedProduct);
										if (product.QuantityPolicy != null)
											breakSearching = true;
										break;
									}
								}
								else
								{
									//парсим нашу строчку по нашему шаблону
									parsingResult = TemplateParser.Parse(Data.BarcodeCleared, template);
									if (parsingResult != null)
										break;
								}
							}
							if (breakSearching)
								break;

							//пробуем найти подходящие
							if (parsingResult == null)
								continue;

							var selPackedProduct = new PackedProduct();
							selPackedProduct.Product = product;
							selPackedProduct.Packing = packing;
							selPackedProduct.Fill(parsingResult);
							packedProducts.Add(selPackedProduct);

							//Если у нас вдруг не штучный товар, то поиск окончен, мы нашли самое точное сочетание
							if (selPackedProduct.Product.QuantityPolicy != null)
								break;
						}
					}
					catch
					{
					}
				}
			}
		}

		internal PackedProductCollection FindProductsByPackingBarcodeInt(ProductCollection products)
		{
			var selection = new PackedProductCollection();

			//Поиск по полной строке
			if (!String.IsNullOrEmpty(source))
			{
				// Pre-filter for template barcodes: the text before the first '{' must be a prefix
				// of source, and the text after the last '}' must be a suffix of it. Example:
				// stored "29{W5}1" with source "2912341" passes on "29" and "1". A '{' at index 0
				// or a '}' at the end skips that check, and barcodes with no braces always pass.
				// Equality here is case-sensitive.
				FindByPackingBarcodeInt1(products, selection, packBarcode => packBarcode == source, packBarcode =>
				{
					//проверка по границам наполнения штрихкода
					int indexOfBrace = packBarcode.IndexOf('{');
					if (indexOfBrace > 0)
					{
						if (!source.StartsWith(packBarcode.Substring(0, indexOfBrace)))
							return false;
					}
					int lastIndexOfBrace = packBarcode.LastIndexOf('}');
					if (lastIndexOfBrace > 0)
					{
						if (lastIndexOfBrace < packBarcode.Length - 1)
						{
							if (!source.EndsWith(packBarcode.Substring(lastIndexOfBrace + 1)))
								return false;
						}
					}
					return true;
				});
			}

			//пробуем найти подходящие
			if (selection.Count == 0 && Environment.ProductSchema.BarcodeExtendedSearchMode != ExtendedProductSearchMode.OriginalBarcodeOnly)
			{
				// In this pass, plain barcodes must equal a variant, and the pre-filter checks the
				// literal prefix and suffix against the variants instead of source. Template
				// parsing still uses Data.BarcodeCleared.
				FindByPackingBarcodeInt1(products, selection,
					packBarcode => SearchBarcodeData(packBarcode, false), 
					packBarcode =>
					{
						//проверка по границам наполнения штрихкода
						int indexOfBrace = packBarcode.IndexOf('{');
						if (indexOfBrace > 0)
						{
							var val = packBarcode.Substring(0, indexOfBrace);
							if (!SearchStartsBarcodeData(val))
								return false;
						}
						int lastIndexOfBrace = packBarcode.LastIndexOf('}');
						if (lastIndexOfBrace > 0)
						{
							if (lastIndexOfBrace < packBarcode.Length - 1)
							{
								if (!SearchEndsBarcodeData(packBarcode.Substring(lastIndexOfBrace + 1)))
									return false;
							}
						}
						return true;
					});
			}
			return selection;
		}

		private void FindPackingsByPackingBarcodeInt1(PackingCollection packings, PackingCollection selection, Func<string, bool> searchFunction)
		{
			foreach (Packing packing in packings)
			{
				foreach (string packBarcode in packing.Barcodes)
				{
					if (searchFunction(packBarcode))
					{
						selection.Add(packing);
						break;
					}
				}
			}
		}

		/// <summary>
		/// The exact pass trims each stored barcode and compares it case-sensitively. An empty
		/// packings collection returns an empty result without running either pass.
		/// </summary>
		internal PackingCollection FindPackingsByPackingBarcodeInt(PackingCollection packings, bool onlyByGtin)
		{
			var selection = new PackingCollection();
			if (packings.Count > 0)
			{
				// поиск по полной строке
				if (!String.IsNullOrEmpty(source))
				{
					FindPackingsByPackingBarcodeInt1(packings, selection, barBarcode => barBarcode.Trim() == source);
				}

				//пробуем найти подходящие
				if (selection.Count == 0 && Environment.ProductSchema.BarcodeExtendedSearchMode != ExtendedProductSearchMode.OriginalBarcodeOnly)
				{
					FindPackingsByPackingBarcodeInt1(packings, selection, barBarcode => SearchBarcodeData(barBarcode, onlyByGtin));
				}
			}
			return selection;
		}

		/// <summary>
		/// Calls searchFunction on source, then GTIN, EAN-8, EAN-13, UPC and GTIN base, skipping
		/// nulls. It returns the first non-null result, or null if every call returns null.
		/// </summary>
		public object CheckFunction(Func<string, object> searchFunction)
		{
			object result = null;

			if (source != null)
				result = searchFunction(source);

			if (result == null)
			{
				if (gtin != null)
					result = searchFunction(gtin);
				if (result == null)
				{
					if (ean8 != null)
						result = searchFunction(ean8);
					if (result == null)
					{
						if (ean13 != null)
							result = searchFunction(ean13);

						if (result == null)
						{
							if (upc != null)
								result = searchFunction(upc);

							if (result == null)
							{
								if (gtinBase != null)
									result = searchFunction(gtinBase);
							}
						}
					}
				}
			}
			return result;
		}

		#endregion //FindProductsByProductBarcode methods

		public void Dispose()
		{
		}
	}
}
