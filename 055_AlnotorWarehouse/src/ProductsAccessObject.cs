namespace Alnotor.Warehouse
{
    using Alnotor.Barcoding;

    /// <summary>
    /// Provides methods for easily search for products.
    /// </summary>
    [Intellisense]
    public class ProductsAccessObject
    {
        /// <summary>
        /// Lazily created shared instance; the check and the assignment are not locked, so
        /// concurrent first calls can each create one.
        /// </summary>
        static ProductsAccessObject obj;

        /// <summary>
        /// Remembered from BeginUpdate so EndUpdate passes the same options; both stay true until
        /// BeginUpdate succeeds.
        /// </summary>
        private bool _overwrite = true;
        private bool _generateFullTextSearch = true;

        private ProductsAccessObject()
        {

        }

        /// <summary>
        /// Gets the single instance of the products access object
        /// </summary>
        public static ProductsAccessObject GetObject()
        {
            if (obj == null)
            {
                obj = new ProductsAccessObject();
            }
            return obj;
        }

        /// <summary>
        /// Returns number of products inside the current products book
        /// </summary>
        public int Count
        {
            get { return ProductsBook.Products.Count; }
        }


        /// <summary>
        /// Indicates whether the product entries are available locally (in "ProductsBook")
        /// </summary>
        public bool DeviceSide
        {
            get { return Environment.Instance.ProductSchema.DeviceSide; }
        }

        /// <summary>
        /// Indicates whether the product entries are available on the server (it may be not loaded in the product book)
        /// </summary>
        public bool ServerSide
        {
            get { return Environment.Instance.ProductSchema.ServerSide; }
        }

        /// <summary>
        /// Indicated whether we should first to search in product book, and then try to download unresolved items from the server
        /// </summary>
        public bool DevicePriority
        {
            // Always the opposite of ServerPriority, since both read the same schema flag.
            get { return !Environment.Instance.ProductSchema.ServerSearchPriority; }
        }

        /// <summary>
        /// Indicates whether we should try to get product records from the server in the first order (and then use the records in the product book as a "channel side cache")
        /// </summary>
        public bool ServerPriority
        {
            get { return Environment.Instance.ProductSchema.ServerSearchPriority; }
        }

        public bool SearchByNameAvaible
        {
            get { return ProductsBook.IsSearchAvailable(); }
        }

        /// <summary>
        /// Get the product item corresponding to the specified id
        /// </summary>
        public Product FindById(string id)
        {
            return ProductsManager.FindById(id);
        }

        /// <summary>
        /// Finds a list of products corresponding to their barcode described by the item marking template
        /// </summary>
        /// <param name="quick">Search records in the in-memory (or query cache) images</param>
        /// <param name="onlyBase">Only search items in the base template</param>
        public PackedProductCollection FindByMarkingAndId(string code, bool quick, bool onlyBase)
        {
            return ProductsManager.FindByMarkingAndId(code, quick, onlyBase);
        }

        /// <summary>
        /// Finds a list of products corresponding to their barcode described by the package marking template
        /// </summary>
        /// <param name="quick">Search records in the in-memory image</param>
        /// <param name="withCommonTemplates">Whether to check item series parse templates and other common templates, or check only "on package" templates</param>
        public PackedProductCollection FindByPackingBarcode(string barcode, bool quick, bool withCommonTemplates)
        {
            return ProductsManager.FindByPackingBarcode(barcode, quick, withCommonTemplates);
        }

        /// <summary>
        /// Finds a list of products corresponding to their barcode described by the package marking template
        /// </summary>
        /// <param name="quick">Search records in the in-memory image</param>
        /// <param name="withCommonTemplates">Whether to check item series parse templates and other common templates, or check only "on package" templates</param>
        public PackedProductCollection FindByPackingBarcode(BarcodeData barcodeData, bool quick, bool withCommonTemplates)
        {
            return ProductsManager.FindByPackingBarcode(barcodeData, quick, withCommonTemplates);
        }

        /// <summary>
        /// Finds a list of products corresponding to their barcode described in the product item alternate barcode list
        /// </summary>
        public PackedProductCollection FindByProductBarcode(string barcode)
        {
            return FindByProductBarcode(new BarcodeData(barcode));
        }

        /// <summary>
        /// Finds a list of products corresponding to their barcode described in the product item alternate barcode list
        /// </summary>
        public PackedProductCollection FindByProductBarcode(BarcodeData barcodeData)
        {
            ProductCollection pp = ProductsManager.FindByBarcode(barcodeData);
            // Null entries, and a null collection, are skipped, so the result is never null but
            // may be empty.
            return GetPackedProducts(pp);
        }

        private PackedProductCollection GetPackedProducts(ProductCollection pp)
        {
            PackedProductCollection packedProducts = new PackedProductCollection();
            if (pp != null)
            {
                foreach (var p in pp)
                {
                    if (p != null)
                        packedProducts.Add(PackedProduct.CreatePackedProductForResult(p));
                }
            }
            return packedProducts;
        }

        #region BEGIN SAVE PRODUCTS DATA

        /// <summary>
        /// Starts begin product reg
        /// </summary>
        /// <param name="generateFullTextSearch">Whether to fill indexed fields of uploaded products</param>
        [Intellisense(ContextInfo = ContextInfo.Procedure)]
        public bool BeginUpdate(bool overwrite, bool generateFullTextSearch)
        {
            try
            {
                // All upload calls here use the empty string as the exchange name, so they work on
                // the same upload session.
                BaseRuntimeContext.Current.ProductsExchange.BeginUpload("", overwrite, false, generateFullTextSearch, true);

                // The options are stored only after BeginUpload succeeds, so a failed start keeps
                // the previous values for EndUpdate.
                _overwrite = overwrite;
                _generateFullTextSearch = generateFullTextSearch;

                return true;
            }
            catch (System.Exception ex)
            {
                Log.Write(ex);
                // A failed start resets the upload, so a half-opened session is not left behind.
                BaseRuntimeContext.Current.ProductsExchange.ResetUpload("");
                return false;
            }
        }

        /// <summary>
        /// Reset data from product upload.
        /// </summary>
        [Intellisense(ContextInfo = ContextInfo.Procedure)]
        public bool ResetUpdate()
        {
            try
            {
                BaseRuntimeContext.Current.ProductsExchange.ResetUpload("");
                return true;
            }
            catch (System.Exception ex)
            {
                Log.Write(ex);
                return false;
            }
        }

        /// <summary>
        /// Ends begin product reg
        /// </summary>
        [Intellisense(ContextInfo = ContextInfo.Procedure)]
        public bool EndUpdate()
        {
            try
            {
                // Uses the options saved by the last successful BeginUpdate; calling this without
                // BeginUpdate uses overwrite and full-text generation, both true.
                BaseRuntimeContext.Current.ProductsExchange.EndUpload("", _overwrite, _generateFullTextSearch);

                return true;
            }
            catch (System.Exception ex)
            {
                Log.Write(ex);
                // On failure the whole upload is reset, so products sent by Update in this session
                // are not kept.
                BaseRuntimeContext.Current.ProductsExchange.ResetUpload("");
                return false;
            }
        }

        /// <summary>
        /// Uploads a collection of products
        /// </summary>
        [Intellisense(ContextInfo = ContextInfo.Procedure)]
        public bool Update(ProductCollection products)
        {
            try
            {
                // Exceptions are logged and reported as false; the upload session stays open, so
                // the caller decides whether to call ResetUpdate.
                BaseRuntimeContext.Current.ProductsExchange.Upload("", products);
                return true;
            }
            catch (System.Exception ex)
            {
                Log.Write(ex);
                return false;
            }
        }

        /// <summary>
        /// Uploads a single products
        /// </summary>
        [Intellisense(ContextInfo = ContextInfo.Procedure)]
        public bool Update(Product product)
        {
            try
            {
                // Wraps the single product in a collection so it goes through the same upload path
                // as a batch.
                ProductCollection pc = new ProductCollection();
                pc.Add(product);
                BaseRuntimeContext.Current.ProductsExchange.Upload("", pc);
                return true;
            }
            catch (System.Exception ex)
            {
                Log.Write(ex);
                return false;
            }
        }

        #endregion
    }
}
