/*
 * Resolves a scanned barcode to warehouse products for the Excel/CSV connectivity layer.
 * FindByCommonTemplates tries each configured common template on the barcode. It turns the first
 * match that names a known product into a PackedProduct, filling in packing, SSCC, dates, quantity
 * and any other parsed fields. The packing-barcode lookup tries templates first and then the
 * product book's packing-barcode index, repeating both with the barcode in its opposite type when
 * nothing is found. All three lookup helpers return an empty collection instead of null.
 */
using System;
using System.Globalization;

using Alnotor.Collections;

using Alnotor.Warehouse;

namespace Alnotor.Connectivity.ExcelCsv
{
    public class ProductSearchUtil
    {
        /// <summary>
        /// Returns the first product resolved by any common template, or null when there are no
        /// templates, none match, none resolve to a product, or an exception occurs.
        /// </summary>
        public static PackedProduct FindByCommonTemplates(string barcode) {
            try {
                // With no templates configured there is nothing to parse against, so the search
                // stops before doing any work.
                if (Alnotor.Warehouse.Environment.Instance.ProductSchema.CommonTemplates == null || Alnotor.Warehouse.Environment.Instance.ProductSchema.CommonTemplates.Count == 0)
                    return null;

                // Templates are tried in configured order and the first one that yields a product
                // wins, so order decides which interpretation of an ambiguous barcode is used.
                foreach (string tplText in Alnotor.Warehouse.Environment.Instance.ProductSchema.CommonTemplates) {
                    TemplateDescription tpl = TemplateParser.ProcessTemplate(tplText);
                    if (tpl != null) {
                        // A null result means this template does not fit the barcode, and the next
                        // template is tried.
                        ParsingResult result = TemplateParser.Parse(barcode, tpl);
                        if (result != null) {
                            string productId = result.Values["ProductId"];
                            PackedProduct foundProduct = null;
                            // An explicit ProductId takes precedence over a Barcode field; an
                            // unknown id skips to the next template instead of falling back to the
                            // barcode.
                            if (!string.IsNullOrEmpty(productId)) {
                                Warehouse.Product prByID = ProductsBook.Products.FindById(productId);
                                if (prByID == null)
                                    continue;
                                foundProduct = new PackedProduct();
                                foundProduct.Product = prByID;
                            }
                            else {
                                // Without a product id, the template must capture a barcode; a
                                // template that captures neither is skipped.
                                string codeStr = result.Values["Barcode"];
                                if(string.IsNullOrEmpty(codeStr))
                                    continue;

                                // The captured code is tried as a product barcode, then as a
                                // packing barcode, then as a marking or id with onlyBase false;
                                // the first non-empty result is used.
                                ProductCollection products = ProductsBook.Products.FindByBarcode(codeStr);
                                if (products == null || products.Count == 0) {
                                    Warehouse.PackedProductCollection packedProducts = ProductsBook.Products.FindByPackingBarcode(codeStr);
                                    if (packedProducts == null || packedProducts.Count == 0) {
                                        packedProducts = ProductsBook.Products.FindByMarkingAndId(codeStr, false);
                                        if (packedProducts == null || packedProducts.Count == 0)
                                            continue;
                                    }
                                    // A hit from the packing or marking lookups may already carry
                                    // its Packing, which is why packing is only assigned below
                                    // when still null.
                                    foundProduct = packedProducts[0];
                                }
                                else {
                                    foundProduct = new PackedProduct();
                                    foundProduct.Product = products[0];
                                }
                            }

                            if (foundProduct != null) {
                                // Packing comes from the template's PackingId when it names a
                                // packing of this product, otherwise from the product's base
                                // packing.
                                if (foundProduct.Packing == null) {
                                    Packing pack = null;
                                    string packid = result.Values["PackingId"];
                                    if (!string.IsNullOrEmpty(packid))
                                        pack = foundProduct.Product.Packings.FindById(packid);
                                    if (pack == null)
                                        pack = foundProduct.Product.BasePacking;

                                    foundProduct.Packing = pack;
                                }

                                // Identifying keys were consumed above; every other captured field
                                // is copied onto the found product.
                                foreach (string fieldName in result.Values.Keys) {
                                    if (fieldName == "ProductId" || fieldName == "PackingId" || fieldName == "Barcode")
                                        continue;

                                    // SKU and SSCC both write SSCC, so when both are present the
                                    // one enumerated later wins; empty values are ignored.
                                    if (fieldName == "SKU" || fieldName == "SSCC") {
                                        string value = result.Values[fieldName];
                                        if(value != null && value != "")
                                            foundProduct.SSCC = value;
                                    }
                                    else if (fieldName == "Date" || fieldName == "RegisteredDate") {
                                        string value = result.Values[fieldName];
                                        if (value != null && value != "") {
                                            // The pattern captured for the field serves as the
                                            // exact date format, parsed with the invariant
                                            // culture; a value that does not fit throws and ends
                                            // the whole search.
                                            string format = result.PatternInfos[fieldName];
                                            foundProduct.RegistrationDate = DateTime.ParseExact(value, format, CultureInfo.InvariantCulture);
                                        }
                                    }
                                    else if (fieldName == "ExpDate" || fieldName == "ExpiredDate") {
                                        string value = result.Values[fieldName];
                                        if (value != null && value != "") {
                                            string format = result.PatternInfos[fieldName];
                                            foundProduct.ExpiredDate = DateTime.ParseExact(value, format, CultureInfo.InvariantCulture);
                                        }
                                    }
                                    else if (fieldName == "Quantity") {
                                        string value = result.Values["Quantity"];
                                        if (value != null && value != "") {
                                            // Quantity is converted using the field's pattern as
                                            // the conversion hint.
                                            foundProduct.Quantity = AdvancedOps.ConvertToDecimal(value, result.PatternInfos["Quantity"]);
                                        }
                                    }
                                    else {
                                        // Remaining fields are stored generically, typed by their
                                        // pattern: for example a pattern containing a dot is tried
                                        // as a double.
                                        FieldValue fv = new FieldValue();
                                        fv.FieldName = fieldName;
                                        string v = result.Values[fieldName];
                                        string p = result.PatternInfos[fieldName];
                                        bool dbl = false;
                                        if (p.IndexOf('.') >= 0) {
                                            try {
                                                double dv = AdvancedOps.ConvertToDouble(v, p);
                                                fv.Value = dv;
                                                dbl = true;
                                            }
                                            catch { }
                                        }

                                        // When the pattern itself converts to an integer (e.g.
                                        // "8"), the raw string is kept. Otherwise the pattern is
                                        // tried as a date format (e.g. "yyMMdd"), and on failure
                                        // the raw string is kept.
                                        if (!dbl) {
                                            try {
                                                int v2 = Convert.ToInt32(p);
                                                fv.Value = v;
                                            }
                                            catch {
                                                try {
                                                    fv.Value = DateTime.ParseExact(v, p, CultureInfo.InvariantCulture);
                                                }
                                                catch {
                                                    fv.Value = v;
                                                }
                                            }
                                        }

                                        // A null value is stored as an empty string so every added
                                        // field carries a value.
                                        if (fv.Value == null)
                                            fv.Value = "";

                                        foundProduct.Fields.Add(fv);
                                    }
                                }

                                return foundProduct;
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                // Any exception from any template lands here, so the templates after it are not
                // tried and the method returns null.
                Alnotor.Log.Write("\x43f\x43e\x438\x441\x43a\x20\x43f\x43e\x20\x43e\x431\x449\x438\x43c\x20\x448\x430\x431\x43b\x43e\x43d\x430\x43c", ex);
            }
            return null;
        }

        /// <summary>
        /// Looks up products by barcode and, if nothing is found, by the same barcode converted to
        /// its opposite type; never returns null.
        /// </summary>
        public static ProductCollection _GetProductsByBarcode(string barcode) {
            ProductCollection foundByBarcode = ProductsBook.Products.FindByBarcode(barcode);
            if (foundByBarcode == null || foundByBarcode.Count == 0) {
                // A null from the conversion means there is no opposite form, and the first (null
                // or empty) result is kept.
                string opBarcode = Barcodes.GetBarcodeInOppositeType(barcode);
                if (opBarcode != null)
                    foundByBarcode = ProductsBook.Products.FindByBarcode(opBarcode);
            }
            if (foundByBarcode == null)
                return new ProductCollection();
            return foundByBarcode;
        }

        /// <summary>
        /// Template parsing takes precedence over the packing-barcode index. If both fail, the same
        /// two steps are repeated with the opposite-type barcode. Returns a single-item collection
        /// for a template hit.
        /// </summary>
        public static PackedProductCollection _GetProductsByPackingBarcode(string barcode) {
            PackedProductCollection products = null;
            PackedProduct foundProduct = FindByCommonTemplates(barcode);
            if (foundProduct != null) {
                products = new PackedProductCollection();
                products.Add(foundProduct);
            }
            else
                products = ProductsBook.Products.FindByPackingBarcode(barcode);
            // Reached also when the template search found nothing and the index returned null or
            // an empty collection.
            if (products == null || products.Count == 0) {
                string opbarcode = Barcodes.GetBarcodeInOppositeType(barcode);
                if (opbarcode != null) {
                    foundProduct = FindByCommonTemplates(opbarcode);
                    if (foundProduct != null) {
                        products = new PackedProductCollection();
                        products.Add(foundProduct);
                    }
                    else
                        products = ProductsBook.Products.FindByPackingBarcode(opbarcode);
                }
            }

            // Callers always get a collection; null from every lookup becomes an empty one.
            if (products == null)
                return new PackedProductCollection();
            return products;
        }

        /// <summary>
        /// Thin wrapper over the marking/id lookup that replaces a null result with an empty
        /// collection.
        /// </summary>
        public static PackedProductCollection _GetProductsFindByMarkingAndId(string code, bool onlyBase) {
            PackedProductCollection foundByMarkingAndId = ProductsBook.Products.FindByMarkingAndId(code, onlyBase);
            if (foundByMarkingAndId == null)
                return new PackedProductCollection();
            return foundByMarkingAndId;
        }
    }
}
