using System;
using System.Windows;
using Alnotor.Barcoding;
using Alnotor.Diagnostics;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.SQLite.Inventory.Tables;

namespace Alnotor.Warehouse.SQLite.Inventory
{
    /// <summary>
    /// Represent SQLite Products Accessor
    /// </summary>
    public class SQLiteProductsAccessor : IProductsAccessor, IDisposable
    {
        private static SQLiteProductsAccessor instance;
        private static readonly object instanceLocker = new object();

        /// <summary>
        /// Singleton. Intance of SQLiteProductsAccessor
        /// </summary>
        public static SQLiteProductsAccessor Instance
        {
            get
            {
                lock (instanceLocker)
                {
                    if (instance == null)
                    {
                        // Created lazily under the lock, so concurrent first calls produce a
                        // single instance.
                        instance = new SQLiteProductsAccessor();
                    }

                    return instance;
                }
            }
        }

        public SQLiteProductsAccessor()
        {
            // ignored
        }

        /// <summary>
        /// Remove some resources
        /// </summary>
        public void Dispose()
        {
            // ignored
        }

        /// <summary>
        /// Bound to the manager singleton when the instance is created; ClearCache and all lookups
        /// go through it.
        /// </summary>
        private readonly SQLiteBaseProductsManager productsManager = SQLiteBaseProductsManager.Instance;

        /// <summary>
        /// Count of products in accessor
        /// </summary>
        public int Count
        {
            get
            {
                return productsManager.ProductCount;
            }
        }

        /// <summary>
        /// Version of goods book
        /// </summary>
        public string Version
        {
            get
            {
                return productsManager.Version;
            }
        }

        /// <summary>
        /// Advanced version of goods book
        /// </summary>
        public string SubVersion
        {
            get
            {
                // Always empty; the SQLite catalogue has no sub-version.
                return string.Empty;
            }
        }

        /// <summary>
        ///  Clears runtime cache in memory (it doesn't clean in-file cache)
        /// </summary>
        public void ClearCache()
        {
            productsManager.ClearCache();
        }

        /// <summary>
        /// Returns true if the product exists, false if it doesn't
        /// </summary>
        /// <param name="id">Product ID</param>
        /// <returns>True if the product exists, false if it doesn't</returns>
        public bool ContainsWithId(string id)
        {
            return FindById(id) != null;
        }

        /// <summary>
        /// Returns product with given ID or null if it doesn't exist
        /// </summary>
        /// <param name="id">Product ID</param>
        /// <returns>Product or null</returns>
        public Product FindById(string id)
        {
            return productsManager.FindProduct(id, false, true);
        }

        /// <summary>
        /// Returns product by given index or raise exception in case of bad index
        /// </summary>
        /// <param name="index">Product index</param>
        /// <returns>Product</returns>
        public Product FindByIndex(int index)
        {
            return productsManager.FindProduct(index);
        }

        /// <summary>
        /// Find possible variants of packed products by marking and ID of product.
        /// </summary>
        /// <param name="code">Marking or ID</param>
        /// <param name="quick">If true then will be search for 1 second else will be search until find result or user cancel it</param>
        /// <param name="onlyBase">if true then find only base packings else find all packings</param>
        /// <returns>collection of packed products</returns>
        public PackedProductCollection FindByMarkingAndId(string code, bool quick, bool onlyBase)
        {
            return productsManager.FindPackedProductsByMarkingAndId(code, quick, onlyBase);
        }

        /// <summary>
        /// Returns possible variants of packed products found by given barcode
        /// </summary>
        /// <param name="barcode">Packing barcode or template</param>
        /// <param name="quick">if true then will be search for 1 second else will be search until find result or user cancel it</param>
        /// <returns>Collection of packed products</returns>
        public PackedProductCollection FindByPackingBarcode(string barcode, bool quick)
        {
            return FindByPackingBarcode(new BarcodeData(barcode), quick);
        }

        /// <summary>
        /// Returns possible variants of packed products found by given barcode
        /// </summary>
        /// <param name="barcodeData">Data structure with barcode information</param>
        /// <param name="quick">if true then will be search for 1 second else will be search until find result or user cancel it</param>
        /// <returns>Collection of packed products</returns>
        public PackedProductCollection FindByPackingBarcode(BarcodeData barcodeData, bool quick)
        {
            return productsManager.FindPackedProductsByPackingBarcodeOrTemplate(barcodeData, quick);
        }

        /// <summary>
        /// Returns possible variants of packed products found by given barcode
        /// </summary>
        /// <param name="barcode">Product's barcode</param>
        /// <param name="quick">if true then will be search for 1 second else will be search until find result or user cancel it</param>
        /// <returns>Collection of packed products</returns>
        public PackedProductCollection FindByProductBarcode(string barcode, bool quick)
        {
            return FindByProductBarcode(new BarcodeData(barcode), quick);
        }

        /// <summary>
        /// Returns possible variants of packed products found by given barcode
        /// </summary>
        /// <param name="barcodeData">Data structure with barcode information</param>
        /// <param name="quick">if true then will be search for 1 second else will be search until find result or user cancel it</param>
        /// <returns>Collection of packed products</returns>
        public PackedProductCollection FindByProductBarcode(BarcodeData barcodeData, bool quick)
        {
            ProductCollection collection = productsManager.FindProducts(barcodeData, quick);
            return productsManager.GetPackedProducts(collection);
        }

        /// <summary>
        /// Checked possibility to search in lookup
        /// </summary>
        /// <returns>true if search in lookup is avaiable</returns>
        public bool IsLookupSearchAvailable()
        {
            return true;
        }

        /// <summary>
        /// Searches product by name and returns their collection. Can search by vendorCode of packings.
        /// </summary>
        ///<param name="nameOrMarking">Specifies name of the product</param>
        ///<param name="onlyInNames">Specifies in what fields search will be taked place: names of products or optionaly search results in names and markings </param>
        /// <returns>Collection of product objects or empty collection if nothing was found</returns>
        public System.Collections.IList SearchInLookup(string nameOrMarking, bool onlyInNames)
        {
            // onlyInNames is ignored; results are capped at 1000 items.
            return productsManager.FindByNameAndMarking(nameOrMarking, 1000);
        }
    }
}
