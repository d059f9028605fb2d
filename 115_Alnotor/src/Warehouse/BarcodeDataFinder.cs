/*
 * Searches products and packings for a scanned barcode in two passes. The first pass compares
 * against the cleared original barcode. The second runs only if nothing matched and the schema's
 * extended search mode is not OriginalBarcodeOnly, and it compares against the derived forms
 * (GTIN, EAN-8, EAN-13, UPC-A, GTIN base) that the base constructor fills. Each internal entry
 * point creates an empty result collection, hands a shared walker a match predicate and returns
 * that collection, which may be empty but is never null. CheckFunction instead applies a caller's
 * lookup to each form in turn.
 */
using Alnotor.Barcoding;
using System;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Searcher service for barcode methods
    /// </summary>
    [ComVisible(false)]
    public sealed class BarcodeDataFinder : BarcodeDataFinderBase, IDisposable
    {
        /// <summary>
        /// All barcode forms are computed by the base constructor; this class keeps no state of its
        /// own.
        /// </summary>
        public BarcodeDataFinder(BarcodeData barcodeData)
            : base(barcodeData)
        {
        }

        /// <summary>
        /// Returns true when the barcode equals any non-null derived form, ignoring case, with GTIN
        /// checked first. With onlyByGtin set, a GTIN miss ends the search, so EAN, UPC and
        /// GTIN-base forms are not compared. In OriginalBarcodeOnly mode every form is null, so
        /// this returns false.
        /// </summary>
        private bool SearchBarcodeData(string barcode, bool onlyByGtin)
        {
            if (gtin != null)
            {
                if (string.Compare(barcode, gtin, true /*ignore case*/) == 0)
                {
                    return true;
                }
            }
            // Reached only when GTIN is null or differs from the barcode.
            if (onlyByGtin) return false;

            if (ean8 != null)
            {
                if (string.Compare(barcode, ean8, true /*ignore case*/) == 0)
                {
                    return true;
                }
            }
            if (ean13 != null)
            {
                if (string.Compare(barcode, ean13, true /*ignore case*/) == 0)
                {
                    return true;
                }
            }
            if (upc != null)
            {
                if (string.Compare(barcode, upc, true /*ignore case*/) == 0)
                {
                    return true;
                }
            }
            // The base constructor stores gtin only when it differs from gtinBase, so these two
            // checks never test the same string twice.
            if (gtinBase != null)
            {
                if (string.Compare(barcode, gtinBase, true /*ignore case*/) == 0)
                {
                    return true;
                }
            }
            
            return false;
        }

        /// <summary>
        /// Tests the literal text found before a template's first brace: true when any non-null
        /// derived form begins with it. Unlike SearchBarcodeData this uses the default,
        /// case-sensitive StartsWith. For example, the prefix "460" matches an EAN-13 of
        /// "4601234567890".
        /// </summary>
        private bool SearchStartsBarcodeData(string barcode)
        {
            if (gtin != null)
            {
                if (gtin.StartsWith(barcode))
                {
                    return true;
                }
            }
            if (ean8 != null)
            {
                if (ean8.StartsWith(barcode))
                {
                    return true;
                }
            }
            if (ean13 != null)
            {
                if (ean13.StartsWith(barcode))
                {
                    return true;
                }
            }
            if (upc != null)
            {
                if (upc.StartsWith(barcode))
                {
                    return true;
                }
            }
            if (gtinBase != null)
            {
                if (gtinBase.StartsWith(barcode))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Mirror of SearchStartsBarcodeData for the literal tail after a template's last closing
        /// brace. For example, the tail "890" matches that same EAN-13.
        /// </summary>
        private bool SearchEndsBarcodeData(string barcode)
        {
            if (gtin != null)
            {
                if (gtin.EndsWith(barcode))
                {
                    return true;
                }
            }
            if (ean8 != null)
            {
                if (ean8.EndsWith(barcode))
                {
                    return true;
                }
            }
            if (ean13 != null)
            {
                if (ean13.EndsWith(barcode))
                {
                    return true;
                }
            }
            if (upc != null)
            {
                if (upc.EndsWith(barcode))
                {
                    return true;
                }
            }
            if (gtinBase != null)
            {
                if (gtinBase.EndsWith(barcode))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Walks the products and splits each Barcode on '|' into alternative barcodes. For
        /// example, "4601234567890|ABC" yields two segments that are tested separately. A product
        /// is added to ret when a segment satisfies the predicate. Results accumulate in the
        /// caller's collection, so both search passes write into one result.
        /// </summary>
        private void FindByProductBarcodeInt1(ProductCollection products, ProductCollection ret, Func<string, bool> searchFunction)
        {
            if (products.Count > 0)
            {
                foreach (Product product in products)
                {
                    // Skipping null avoids calling Split on it; an empty barcode could never equal
                    // the non-empty source or derived forms anyway.
                    if (string.IsNullOrEmpty(product.Barcode)) continue;
                    var barcodes = product.Barcode.Split('|');
                    foreach (var bcode in barcodes)
                    {
                        if (searchFunction(bcode))
                        {
                            ret.Add(product);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the products whose barcode segments match. First comes an exact,
        /// case-insensitive comparison with the cleared barcode. The derived-form comparison runs
        /// only when that found nothing and extended search is enabled.
        /// </summary>
        internal ProductCollection FindProductsByProductBarcodeInt(ProductCollection products)
        {
            ProductCollection ret = new ProductCollection();

            // A null or empty cleared barcode skips the exact pass, but the fallback can still
            // match by derived forms.
            if (!String.IsNullOrEmpty(source))
            {
                FindByProductBarcodeInt1(products, ret, barcode => 
                    String.Compare(barcode, source, true) == 0);
            }

            // The fallback runs only on a complete miss, so an exact hit is never mixed with
            // looser matches.
            if (ret.Count == 0 && 
                Environment.Instance.ProductSchema.BarcodeExtendedSearchMode != ExtendedProductSearchMode.OriginalBarcodeOnly)
            {
                FindByProductBarcodeInt1(products, ret, barcode => SearchBarcodeData(barcode, false));
            }
            return ret;
        }

        /// <summary>
        /// Visits each packing of each product and looks only at packing barcodes that pass
        /// checkFunction, a cheap pre-filter on a template's literal head and tail. A barcode that
        /// TemplateParser does not treat as a template is compared with searchFunction, and a match
        /// adds a PackedProduct for that packing. A template barcode is instead used to parse the
        /// scanned barcode, and the first successful parse adds a PackedProduct filled from the
        /// parse result.
        /// </summary>
        private void FindByPackingBarcodeInt1(
            ProductCollection products, PackedProductCollection packedProducts, Func<string, bool> searchFunction,
            Func<string, bool> checkFunction
        )
        {
            foreach (Product product in products)
            {
                foreach (Packing pack in product.Packings)
                {
                    try
                    {
                        if (pack.Barcodes.Count > 0)
                        {
                            // Holds the first successful template parse for this packing; it stays
                            // null when no template barcode parsed the scan.
                            ParsingResult parsingResult = null;
                            // Set on a plain match for a product that has a QuantityPolicy; it
                            // stops the scan of this product's remaining packings.
                            var packStop = false;
                            foreach (string packBarcode in pack.Barcodes)
                            {
                                // Barcodes whose literal head or tail cannot fit the scan are
                                // rejected here, before the costlier template processing.
                                if (!checkFunction(packBarcode)) continue;

                                TemplateDescription templateDescription = TemplateParser.ProcessTemplate(packBarcode);
                                // A null description means the packing barcode is a plain literal
                                // rather than a template.
                                if (templateDescription == null)
                                {
                                    if (searchFunction(packBarcode))
                                    {
                                        PackedProduct prod = new PackedProduct();
                                        prod.Product = product;
                                        prod.Packing = pack;
                                        packedProducts.Add(prod);

                                        if (product.QuantityPolicy != null)
                                        {
                                            packStop = true;
                                        }
                                        // One plain match per packing is enough; the remaining
                                        // barcodes of this packing are not checked.
                                        break;
                                    }
                                }
                                else
                                {
                                    // The template is applied to the scanned cleared barcode, not
                                    // to the packing barcode, so the packing barcode acts as the
                                    // pattern.
                                    parsingResult = TemplateParser.Parse(Data.BarcodeCleared, templateDescription);
                                    if (parsingResult != null)
                                    {
                                        break;
                                    }
                                }
                            }

                            // Leaves the packing loop, so no other packing of this product is
                            // examined.
                            if (packStop)
                            {
                                break; // no point to search packings separately for non-generic products
                            }

                            // Either no template parsed the scan or a plain match was already
                            // added, so nothing more is added for this packing.
                            if (parsingResult == null)
                            {
                                continue;
                            }

                            {
                                PackedProduct prod = new PackedProduct();
                                prod.Product = product;
                                prod.Packing = pack;
                                prod.Fill(parsingResult);
                                packedProducts.Add(prod);
                                // As with plain matches, a product with a QuantityPolicy stops
                                // after its first matching packing.
                                if (prod.Product.QuantityPolicy != null)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Returns product and packing pairs for the scan. The exact pass compares plain packing
        /// barcodes with the cleared barcode using ordinal, case-sensitive equality, unlike the
        /// product search. Its pre-filter requires the scan to start with a template's text before
        /// the first '{' and to end with the text after the last '}'.
        /// </summary>
        internal PackedProductCollection FindProductsByPackingBarcodeInt(ProductCollection products)
        {
            PackedProductCollection packs = new PackedProductCollection();

            if (!String.IsNullOrEmpty(source))
            {
                FindByPackingBarcodeInt1(products, packs, packBarcode => packBarcode == source,

                    // сравнение до вырезанного штрихкода без артиклов (чтоб перекрыть выражения вида 11000000{7-14}, т.к. второй параметр попал в (7-14) blgw-13
                    // сравнение до вырезанного штрихкода с артиклами для табличек вида (при условии что source оканичвается групповым сищфром не приводящим к значимому разделению) 
                    // product = "последний" 
                    // barcode = {\table:Таблица1}{artikul}/{бухгалтерия:code,z40}
                    // это нужно для проверки {бухгалтерия:code,z40} (при этот часть шаблона {артикул} само собой удаляется в барледе, чтобы не мешать распоноованию
                    // source = {Фирма}|{Склад}|3123/sdfsdf/1 (на выходе будет сопоставлено с 3123/{бухгалтерия:code,z40} т.к. такого нет - не подходит)
                    packBarcode => 
                    {
                        // A plain barcode with no braces gets -1 here and from LastIndexOf, so it
                        // passes the filter and is judged by the search predicate alone.
                        int index = packBarcode.IndexOf('{');
                        // index > 0 means there is literal text before the first brace; a barcode
                        // starting with '{' skips the prefix test.
                        if (index > 0)
                        {
                            if (!source.StartsWith(packBarcode.Substring(0, index)))
                            {
                                return false;
                            }
                        }
                        int lastIndex = packBarcode.LastIndexOf('}');
                        // The suffix test applies only when '}' is not the last character. For
                        // example, "AB{x}CD" requires the scan to start with "AB" and end with
                        // "CD", while "AB{x}" checks only "AB".
                        if (lastIndex > 0 && lastIndex < packBarcode.Length - 1)
                        {
                            if (!source.EndsWith(packBarcode.Substring(lastIndex + 1)))
                            {
                                return false;
                            }
                        }
                        return true;
                    }
                );
            }
            
            if (packs.Count == 0 && 
                Environment.Instance.ProductSchema.BarcodeExtendedSearchMode != ExtendedProductSearchMode.OriginalBarcodeOnly)
            {
                // Same walk with the derived forms. Plain barcodes must equal a form ignoring
                // case. A template's head and tail must each be a prefix or suffix of at least one
                // form, and these need not be the same form.
                FindByPackingBarcodeInt1(products, packs, packBarcode => SearchBarcodeData(packBarcode, false),

                    // сравнение до вырезанного штрихкода без артиклов (чтоб перекрыть выражения вида 11000000{7-14}, т.к. второй параметр попал в (7-14) blgw-13
                    // сравнение до вырезанного штрихкода с артиклами для табличек вида (при условии что source оканичвается групповым сищфром не приводящим к значимому разделению) 
                    // product = "последний" 
                    // barcode = {\table:Таблица1}{artikul}/{бухгалтерия:code,z40}
                    // это нужно для проверки {бухгалтерия:code,z40} (при этот часть шаблона {артикул} само собой удаляется в барледе, чтобы не мешать распоноованию
                    // source = {Фирма}|{Склад}|3123/sdfsdf/1 (на выходе будет сопоставлено с 3123/{бухгалтерия:code,z40} т.к. такого нет - не подходит)
                    packBarcode =>
                    {
                        var index = packBarcode.IndexOf('{');
                        if (index > 0)
                        {
                            if (!SearchStartsBarcodeData(packBarcode.Substring(0, index)))
                            {
                                return false;
                            }
                        }
                        var lastIndex = packBarcode.LastIndexOf('}');
                        if (lastIndex > 0 && lastIndex < packBarcode.Length - 1)
                        {
                            if (!SearchEndsBarcodeData(packBarcode.Substring(lastIndex + 1)))
                            {
                                return false;
                            }
                        }
                        return true;
                    }
                );
            }
            return packs;
        }

        /// <summary>
        /// Adds a packing at most once per call, because the loop breaks after the first matching
        /// barcode.
        /// </summary>
        private void FindPackingsByPackingBarcodeInt1(
            PackingCollection packings, PackingCollection selection, Func<string, bool> searchFunction
        )
        {
            foreach (Packing pack in packings)
            {
                foreach (string packBarcode in pack.Barcodes)
                {
                    if (searchFunction(packBarcode))
                    {
                        selection.Add(pack);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The exact pass trims each packing barcode before an ordinal comparison with the cleared
        /// barcode. The fallback uses SearchBarcodeData with onlyByGtin. Empty input returns an
        /// empty collection without reading the schema.
        /// </summary>
        internal PackingCollection FindPackingsByPackingBarcodeInt(PackingCollection packings, bool onlyByGtin)
        {
            PackingCollection selection = new PackingCollection();

            if (packings.Count > 0)
            {
                if (!String.IsNullOrEmpty(source))
                {
                    // Only the stored packing barcode is trimmed, so spaces around it still allow
                    // a match.
                    FindPackingsByPackingBarcodeInt1(packings, selection, packBarcode =>
                        packBarcode.Trim() == source);
                }
                
                if (selection.Count == 0 && Environment.Instance.ProductSchema.BarcodeExtendedSearchMode
                    != ExtendedProductSearchMode.OriginalBarcodeOnly)
                {
                    FindPackingsByPackingBarcodeInt1(packings, selection, packBarcode =>
                        SearchBarcodeData(packBarcode, onlyByGtin));
                }
            }
            return selection;
        }


        /// <summary>
        /// Check function by all possible forms of barcode: source line, gtin, UPC, EAN
        /// </summary>
        /// <param name="searchFunction">check function name</param>
        /// <returns>object which returns from check function</returns>
        public object CheckFunction(Func<string, object> searchFunction)
        {
            // Tries source, then GTIN, EAN-8, EAN-13, UPC-A and GTIN base, skipping null forms. It
            // returns the first non-null lookup result, or null when every lookup returned null.
            // Source is passed even when empty, since only null is skipped. In OriginalBarcodeOnly
            // mode the derived forms are all null, so only source is tried.
            object res = null;
            if (source != null)
            {
                res = searchFunction(source);
            }
            if (res == null)
            {
                if (gtin != null)
                {
                    res = searchFunction(gtin);
                }
                if (res == null)
                {
                    if (ean8 != null)
                    {
                        res = searchFunction(ean8);
                    }
                    if (res == null)
                    {
                        if (ean13 != null)
                        {
                            res = searchFunction(ean13);
                        }
                        if (res == null)
                        {
                            if (upc != null)
                            {
                                res = searchFunction(upc);
                            }
                            if (res == null)
                            {
                                if (gtinBase != null)
                                {
                                    res = searchFunction(gtinBase);
                                }
                            }
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Has nothing to release; the finder stays usable after disposal.
        /// </summary>
        public void Dispose()
        {
        }

    }
}
