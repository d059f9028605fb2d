/*
 * Resolves products and packings by id through a chain of sources. The main products book is tried
 * first, then an in-memory cache keyed by product id. Next comes the product-not-found event
 * raised through ServerEvents, and last the product books of server-side documents. Products found
 * by the last two sources are stored in the cache, which is shared by every call on an instance. A
 * cached entry is dropped when it is read later than fifteen minutes after its stored time. Most
 * other public members forward straight to ProductsBook.Products.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace Alnotor.Warehouse
{
    public class DefaultProductsManager : IProductsManager
    {

        /// <summary>
        /// Maps a product id to its cached product and stored time. The capacity of 500 is not a
        /// limit. Entries are removed only in FindInCache, when they are found expired.
        /// </summary>
        Dictionary<string, CacheEntry> productCache = new Dictionary<string, CacheEntry>(500);

        struct CacheEntry
        {
            public Product Product;
            public DateTime LastAccess;

            public CacheEntry(Product product, DateTime lastAccess)
            {
                Product = product;
                LastAccess = lastAccess;
            }
        }

        /// <summary>
        /// The age limit, in minutes, that FindInCache applies.
        /// </summary>
        double ttlInMinutes = 15;

        private Product FindInCache(string productId)
        {
            if (!productCache.ContainsKey(productId))
                return null;

            var val = productCache[productId];
            DateTime now = DateTime.Now;

            // Measures age from the time held in the entry. For example, an entry stored 16
            // minutes ago is removed here and the lookup misses.
            if ((now - val.LastAccess).TotalMinutes > ttlInMinutes) // TTl for cache
            {
                productCache.Remove(productId);
                return null;
            }

            val.LastAccess = now;
            return val.Product;
        }

        private void AddToCache(Product product)
        {
            // A new id is simply stored with the current time.
            if (!productCache.ContainsKey(product.Id))
            {
                productCache[product.Id] = new CacheEntry(product, DateTime.Now);
            }
            else
            {
                // When the id is already cached, the incoming product first takes every old
                // packing whose id it lacks. If the old entry had "шт" and "box" and the new
                // product has only "шт", the new product ends up with both. Note that this adds to
                // the caller's product object.
                foreach (var pack in productCache[product.Id].Product.Packings)
                {
                    if (product.Packings.FindById(pack.Id) == null)
                        product.Packings.Add(pack);
                }

                // Replacing the entry also resets its time, so the product gets a fresh fifteen
                // minutes.
                productCache[product.Id] = new CacheEntry(product, DateTime.Now);
            }    
        }

        /// <summary>
        /// Returns null unless the device reports a server-hosted document. In that case it returns
        /// the product book of that device's document id.
        /// </summary>
        private static ProductCollection GetServerHostedDocumentProducts(DeviceInfo deviceInfo)
        {
            ProductCollection pc = null;
            if (deviceInfo != null)
            {
                if (deviceInfo != null && deviceInfo.ServerHostedDocument)
                {
                    pc = ServerDocumentsProductsManager.GetDocumentProductsBook(deviceInfo.DocumentId);
                }
            }
            return pc;
        }

        /// <summary>
        /// Search order: the book of the explicit docId, then the book of the device's
        /// server-hosted document, then the main products book. A product found in a document book
        /// while no device info was given is marked with the field "_docProduct_" set to true.
        /// </summary>
        private static Product GetProductByIdInternal(string id, string docId, DeviceInfo deviceInfo)
        {
            Product prd = null;
            try
            {
                ProductCollection pcTemp = null;

                if (!String.IsNullOrEmpty(docId))
                    pcTemp = ServerDocumentsProductsManager.GetDocumentProductsBook(docId);

                if (pcTemp == null && deviceInfo != null)
                {
                    pcTemp = GetServerHostedDocumentProducts(deviceInfo);
                }

                if (pcTemp != null)
                {
                    prd = pcTemp.FindById(id);
                    if (prd != null && deviceInfo == null)
                        prd.SetField("_docProduct_", true);
                }
                if (prd == null)
                    prd = ProductsBook.Products.FindById(id);
                return prd;
            }
            finally
            {
                // Because this is a finally block, TurnOffSmallSerializing is applied to whatever
                // was found, including a product from the main book.
                if (prd != null)
                    prd.TurnOffSmallSerializing();
            }
        }

        /// <summary>
        /// A product from the main book is returned without checking the packing. A cached product
        /// counts only if it holds packingId; otherwise the search falls through to the event, so
        /// the new result can be merged into the cache.
        /// </summary>
        public Product FindByIds(string productId, string packingId, DeviceInfo deviceInfo, string docId)
        {
            Product prd = ProductsBook.Products.FindById(productId);

            if (prd != null)
                return prd;

            prd = FindInCache(productId);

            if (prd != null)
            {
                if (prd.Packings.FindById(packingId) != null)
                    return prd;
            }

            // Only a Product result is used. Any other object returned by the handler becomes null
            // through "as", and the document books are searched next.
            prd = ServerEvents.InvokeProductNotFound(productId, packingId, deviceInfo, ServerEvents.SearchProductMode.Product_ByProductAndPackingIds, null) as Product;

            if (prd == null)
                prd = GetProductByIdInternal(productId, docId, deviceInfo);

            if (prd == null)
                return null;

            // Cached through AddToCache, so packings already cached for this id are kept.
            AddToCache(prd);
            return prd;
        }

        /// <summary>
        /// Looks in the cached product first. On a miss it asks the not-found event in packing
        /// mode.
        /// </summary>
        public Packing FindPackingById(string productId, string packingId, DeviceInfo deviceInfo)
        {
            Packing prd = null;

            Product productInCache = FindInCache(productId); 
            if (productInCache != null)
            {
                prd = productInCache.Packings.FindById(packingId, true);
                if (prd != null)
                    return prd;
            }

            prd = ServerEvents.InvokeProductNotFound(productId, packingId, deviceInfo, ServerEvents.SearchProductMode.Packing_ByProductAndPackingId, null) as Packing;

            if (prd == null)
                return null;

            // A packing supplied by the event is added to the cached product, so the next call
            // finds it in the cache. If the product is not cached, the packing is returned but not
            // stored anywhere.
            if (productInCache != null)
            {
                productInCache.Packings.Add(prd);
            }

            return prd;
        }

        public void Register(Product product, DeviceInfo di)
        {
            // Only products shown on devices with a server-hosted document are cached. Calls for
            // other devices, or with no device info, do nothing.
            if (di == null || di.ServerHostedDocument == false)
                return;
            AddToCache(product);
        }

        // The lookups ProductsManager hands on (written from its calls): the products book of the database.

        public Product FindById(string productId)
        {
            return ProductsBook.Products.FindById(productId);
        }

        public Product FindByIndex(int index)
        {
            // An index at or beyond the book's count gives null instead of an exception.
            return index < ProductsBook.Products.Count ? ProductsBook.Products[index] : null;
        }

        public int FindIndexByProductId(string productId)
        {
            return ProductsBook.Products.FindIndexById(productId);
        }

        public PackedProductCollection FindByMarkingAndId(string code, bool quick, bool onlyBase)
        {
            return ProductsBook.Products.FindByMarkingAndId(code, quick, onlyBase);
        }

        public PackedProductCollection FindByPackingBarcode(string barcode, bool quick, bool withCommonTemplates)
        {
            return ProductsBook.Products.FindByPackingBarcode(barcode, quick);
        }

        public PackedProductCollection FindByPackingBarcode(Alnotor.Barcoding.BarcodeData barcodeData, bool quick, bool withCommonTemplates)
        {
            return ProductsBook.Products.FindByPackingBarcode(barcodeData, quick);
        }

        public ProductCollection FindByBarcode(string barcode)
        {
            return ProductsBook.Products.FindByBarcode(barcode);
        }

        public ProductCollection FindByBarcode(Alnotor.Barcoding.BarcodeData barcodeData)
        {
            // Searches by the raw barcode text only.
            return ProductsBook.Products.FindByBarcode(barcodeData.BarcodeRaw);
        }

        public PackedProductCollection FindByQuery(string query)
        {
            return ProductsBook.Products.FindByQuery(query);
        }

        public ProductCollection FindByName(string name)
        {
            return ProductsBook.Products.FindByName(name);
        }

        public ProductCollection FindByMarking(string marking)
        {
            return ProductsBook.Products.FindByMarking(marking);
        }

        /// <summary>
        /// The packed product of a packing barcode, else of a product barcode; a collection when several match.
        /// </summary>
        public object FindEverywhere(Alnotor.Barcoding.BarcodeData barcodeData, string docId = null, DeviceInfo deviceInfo = null, bool ignoreBaseBarcodes = false,
            bool useCache = true, bool logMissingBarcode = true, bool saveBarcode = false)
        {
            // Packing barcodes take precedence. Product barcodes are searched only when no packing
            // matches.
            PackedProductCollection found = ProductsBook.Products.FindByPackingBarcode(barcodeData, false);
            if (found == null || found.Count == 0)
                found = ProductsBook.Products.FindByProductBarcode(barcodeData, false);
            if (found == null || found.Count == 0)
                return null;
            // A single match is returned as the element itself, and several as the whole
            // collection, so callers must check the type of the result.
            return found.Count == 1 ? (object)found[0] : found;
        }

    }
 

}
