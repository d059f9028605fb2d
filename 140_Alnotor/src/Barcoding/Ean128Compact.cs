/*
 * Links a parsed GS1-128 barcode to a warehouse product and copies barcode values onto that
 * product. The product is either looked up lazily by Upc the first time SelectedProduct is read,
 * or handed in through SetSelectedProduct. Both routes pass it through FillEan128ProductFields,
 * which writes the quantity, expiry date and SSCC, plus every active document-type column whose
 * EanAI the barcode contains. The chosen product is cached in one field, so later reads return
 * that instance without a new lookup.
 */
namespace Alnotor.Barcoding
{
    using System;
    using Alnotor.Warehouse;
    using Alnotor.Warehouse.Compact;

    /// <summary>
    /// Ean128 class (ean128\sscc) with extra features specific .net compact
    /// </summary>
    [Intellisense(true)]
    public class Ean128Compact : Ean128
    {
        /// <summary>
        /// Cache behind SelectedProduct. It stays null while lookups find nothing, so each read of
        /// SelectedProduct retries the search until a product is found.
        /// </summary>
        private PackedProduct _selectedProduct;

        [Intellisense(false)]
        public Ean128Compact()
        {
        }

        /// <summary>
        /// Gets SelectedProduct by this Upc. If already cached returns cached value
        /// </summary>
        public PackedProduct SelectedProduct
        {
            get
            {
                if (_selectedProduct != null)
                {
                    return _selectedProduct;
                }

                // A null or empty Upc returns null without searching and without caching anything.
                if (this.IsNotSearchableProduct)
                {
                    return null;
                }

                // The found product is changed in place by the fill step, so values it already
                // carries may be overwritten by the barcode's values.
                this._selectedProduct = this.FindProductBySearchKey(Upc);
                this.FillEan128ProductFields(this._selectedProduct);

                return _selectedProduct;
            }
        }

        /// <summary>
        /// Set product directly, without extra request to SelectedProduct
        /// </summary>
        /// <param name="product"></param>
        public void SetSelectedProduct(PackedProduct product)
        {
            // A null argument is ignored, and the product selected before stays in place.
            if (product == null)
            {
                return;
            }

            // Passing the product already held skips the fill, so barcode values are not written
            // onto it a second time.
            if (this._selectedProduct != product)
            {
                this._selectedProduct = product;
                this.FillEan128ProductFields(this._selectedProduct);
            }
        }

        /// <summary>
        /// Find by Search Key
        /// </summary>
        /// <param name="sKey"></param>
        /// <returns></returns>
        private PackedProduct FindProductBySearchKey(string sKey)
        {
            // Lookup errors are logged and swallowed, so callers only ever see null. That is the
            // same result as an empty key or no match.
            try
            {
                if (string.IsNullOrEmpty(sKey))
                {
                    return null;
                }

                return ProductsManager.FindOneEverywhere(sKey, false, false, true);

            }
            catch (Exception ex)
            {
                Log.Write("Ean128.FindProductBySearchKey", ex);
            }

            return null;
        }

        private void FillProductSessionObject(PackedProduct product)
        {
            this.FillEan128ProductFields(product);

            // SelectedProduct
            ActionSession.ActiveSession[SessionKeys.SelectedProduct] = product;
        }

        public bool IsNotSearchableProduct
        {
            get
            {
                return string.IsNullOrEmpty(Upc);
            }
        }

        /// <summary>
        /// Key for internal search
        /// </summary>
        public string ProductSearchKey
        {
            get
            {
                return this.Upc;
            }
        }

        /// <summary>
        /// Fills in some product fields from the Ean128 object
        /// </summary>
        /// <param name="product"></param>
        public void FillEan128ProductFields(PackedProduct product)
        {
            if (product == null)
            {
                return;
            }

            // Quantity
            if (Contains(30))
            {
                // The quantity source is chosen by precedence: AI 30 first, then any 310y weight,
                // then 37. For example, a barcode holding both 30 and 37 takes Qty30. If none of
                // them is present, Quantity is left untouched.
                product.Quantity = Qty30;
            }
            else if (ContainsY(310))
            {
                product.Quantity = WeightInKg;
            }
            else if (Contains(37))
            {
                product.Quantity = Qty;
            }

            // Expired Date
            if (Contains(17))
            {
                product.ExpiredDate = ExpiredDate;
            }

            // SSCC18
            if (!String.IsNullOrEmpty(this.SSCC18))
            {
                // An empty or null SSCC18 leaves any SSCC already on the product unchanged.
                product.SSCC = this.SSCC18;
            }

            // insert all fields
            if (ActionSession.ActiveSession.DocumentType != null)
            {
                // Without an active document type, only the fixed fields above are filled.
                foreach (FieldInfo field in ActionSession.ActiveSession.DocumentType.Columns)
                {
                    // Columns with an EanAI of -1 have no barcode mapping and are skipped.
                    if (field.EanAI == -1)
                    {
                        continue;
                    }
                    if (Contains(field.EanAI))
                    {
                        object val = GetObjectValue(field.EanAI);
                        if (val != null)
                        {
                            // Null values are not written, so the product keeps its own value for
                            // that field.
                            product.SetField(field.FieldName, val);
                        }
                    }
                }
            }
        }
    }
}
