/*
 * Resolves scanned codes and ids into products and packings by searching several sources in turn.
 * The sources are a per-document index, an update index, the main product index (trie files or
 * SQLite), a server call, and the global and session "new products" collections. FindEverywhere
 * checks document products first, then runs the configured search order, sending each mode to the
 * server path or the device path. The device path tries product barcode, then packing barcode
 * (barcode templates first), then marking or id. When tries are merged, a product from an earlier
 * trie hides the same product id in later ones. CheckBatchProductBook loads the main and update
 * tries on first need, and _Update or UpdateDocumentTrie replace them. Process-wide state is
 * shared by every method: the trie fields, the version strings, the memoized count and three keyed
 * caches, which ClearCache resets whenever the tries change.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections.Generic;
using System.Collections;
using System.Text.RegularExpressions;
using System.Globalization;
using System.IO;
using System.Web.Services.Protocols;
using Alnotor.Barcoding;
using Alnotor.Parsing;
using ICSharpCode.SharpZipLib.Zip;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.SQLite.Inventory;
using Alnotor.Warehouse.SQLite.Inventory.Tables;



namespace Alnotor.Warehouse
    {
    /// <summary>
    /// Holds no instance state: every member here is static, so the tries, caches and version
    /// strings are shared by all callers. The static constructor starts the first load.
    /// </summary>
    internal class ProductsManagerInt
    {
        /// <summary>
        /// Window size used by CacheProductsByFirstDocumentItem. Example: with 120 items and the
        /// first visible item at index 100, items 100..119 are collected forward (20), then earlier
        /// items from 99 downward until 50 are gathered.
        /// </summary>
        private const int MAX_CACHE_PRODUCTS_FROM_ITEMS = 50;
        /// <summary>
        /// Built once in the static constructor. It matches every invalid path character plus : * ?
        /// \ /, and each match is replaced by "_" to turn a document id into a directory or file
        /// name, e.g. "A/B:1" becomes "A_B_1".
        /// </summary>
        private static Regex _pathRegex;
        #region Init

        /// <summary>
        /// Name given to placeholder products that CacheProductsByIds stores for ids the server did
        /// not return. IsNotFoundProduct compares only the name, so FindById and FindByIds treat
        /// such cache hits as "not found" without asking the server again.
        /// </summary>
        private static string notFoundProductName = "__NOT_FOUND_PRODUCT__";
        #endregion

        #region Private fields

        /// <summary>
        /// Memoized result of Count. Null means "recompute on next read"; ClearCache and
        /// ClearDocumentProducts reset it, so a changed set of tries is counted again.
        /// </summary>
        private static int? _count;
        #region Trie
        /// <summary>
        /// Serializes UpdateTrie and UpdateUpdTrie so two loads cannot dispose and replace the same
        /// trie field at once. Readers of the trie fields do not take this lock.
        /// </summary>
        private static object _trieUpdateLock = new object();
        /// <summary>
        /// Set once CheckBatchProductBook has logged a load failure. While it is true, later checks
        /// neither throw nor log again. _Update clears it before forcing a fresh load, so a new
        /// failure is reported once more.
        /// </summary>
        private static bool checkExcWriten = false;
        /// <summary>Индекс Trie товарного справочника</summary>
        private static Compact.IProductsAccessor trie = null;
        /// <summary>Индекс Trie дополнения к основному индексу товарного справочника</summary>
        private static Compact.IProductsAccessor updateTrie = null;
        /// <summary>
        /// Sub-version read from the loaded update trie, empty when no update is loaded.
        /// GetFullVersion prefers it over the sub-version stored in the main book.
        /// </summary>
        private static string updateVersion = "";
        /// <summary>
        /// Префикс директории с двоичными файлами товаров документа
        /// </summary>
        private const string DOCUMENT_PRODUCTS_DIR_PREFIX = "Products_";
        /// <summary>
        /// Index of the current document's own products, set by UpdateDocumentTrie. When present it
        /// is searched before the update and main tries, and its product ids hide the same ids in
        /// those tries.
        /// </summary>
        private static Compact.IProductsAccessor documentTrie = null;
        #endregion
        /// <summary>
        /// Lazily built by the UnknownProduct property and reset by ClearCache, so packings added
        /// to it by GetPackingForUnknown last only until the next cache clear.
        /// </summary>
        private static Product unknownProduct = null;
        /// <summary>
        /// Version of the main book, read in UpdateTrie. An update trie is accepted only when its
        /// version equals this value, and NeedToLoadFullBook compares the server's base version
        /// against it.
        /// </summary>
        private static string version = "";
        /// <summary>
        /// Sub-version stored inside the main book itself (trie.SubVersion). GetFullVersion uses it
        /// when no separate update trie has supplied updateVersion.
        /// </summary>
        private static string updateVersionInMainBook = "";

        #endregion

        #region Найти везде

        /// <summary>
        /// Пакует товар (<see cref="PackedProduct"/>) по штрих коду без штрих кодов базовой упаковки
        /// </summary>
        /// <param name="barcode">Штрих код</param>
        /// <returns>Запакованный товар</returns>
        public static PackedProduct FindOneEverywhere(string barcode, bool ignoreBaseBarcodes, bool ignoreQuantityPolicy, bool withBarcodeCache, BarcodeSearchContext searchContext)
        {
            // With the cache on, a hit returns the Clone of the stored entry rather than the entry
            // itself, and no search runs at all.
            if (withBarcodeCache)
            {
                PackedProduct cachedPackedProduct = barcodeProductCache[barcode];
                if (cachedPackedProduct != null)
                    return cachedPackedProduct.Clone();
            }

            PackedProductCollection lst = null;
            // The five-argument overload forces quickSelectProduct to true and passes
            // withBarcodeCache as false, so the collection cache is bypassed here. This method
            // keeps its own single-item cache instead, and its ignoreQuantityPolicy argument is
            // not forwarded.
            lst = FindEverywhere(barcode, ignoreBaseBarcodes, true, false, searchContext);

            // A null or empty list from every source ends the search with null, and nothing is
            // cached for that barcode.
            if (lst == null || lst.Count == 0)
                return null; //Всюду не нашли

            PackedProduct packedProd = null;
            var size = lst.Count;
            // Picks the first entry that has a product. Entries flagged WithoutPacking are rebuilt
            // with the product's base packing, or skipped if it has none. Example: [A without
            // packing and no base packing, B with packing p] gives B/p.
            for (int i = 0; i < size; i++)
            {
                if (lst[i].Product != null)
                {
                    if (lst[i].WithoutPacking)
                    {
                        if (lst[i].Product.BasePacking == null)
                            continue; //не выбираем вариант поиска только по базовому штрихкоду товара

                        packedProd = new PackedProduct(lst[i].Product, lst[i].Product.BasePacking);
                    }
                    else
                        packedProd = lst[i];
                    break;
                }
            }

            // Only successful lookups are cached, so a barcode that found nothing is searched in
            // full again on the next call.
            if (withBarcodeCache && packedProd != null)
            {
                // Stores a Clone under the raw barcode and also passes the product to AddToCache,
                // so later FindById calls for its id are served from productCache.
                barcodeProductCache[barcode] = packedProd.Clone();
                AddToCache(packedProd);
            }

            return packedProd;
        }

        /// <summary>
        /// Convenience overload that never uses the collection cache.
        /// </summary>
        public static PackedProductCollection FindEverywhere(string barcode, bool ignoreBaseBarcodes, bool quickSelectProduct, bool ignoreQuantityPolicy, BarcodeSearchContext searchContext)
        {
            return FindEverywhere(barcode, ignoreBaseBarcodes, quickSelectProduct, ignoreQuantityPolicy, false, searchContext);
        }
        /// <summary>
        /// Находит товары по переданному штрихкоду
        /// </summary>
        /// <param name="barcode">Штрих код</param>
        /// <param name="ignoreBaseBarcodes">Искать только по не базовой упаковке</param>
        /// <param name="quickSelectProduct">Искать быстро</param>
        /// <param name="ignoreQuantityPolicy">Игнорировать политику количества товара (<see cref="ProductsProductQuantityPolicies"/>)</param>
        /// <returns>Запакованный товар</returns>
        public static PackedProductCollection FindEverywhere(string barcode, bool ignoreBaseBarcodes, bool quickSelectProduct, bool ignoreQuantityPolicy, bool withBarcodeCache, BarcodeSearchContext searchContext)
        {
            //исключаем зацикливание
            if (searchContext.SearchedBarcodes.Contains(barcode))
                return null;
            // The barcode is recorded before any search, so a nested lookup of the same barcode
            // (e.g. through a barcode template that yields it again) returns null. Reusing one
            // context for a second, independent lookup of the same barcode also returns null.
            searchContext.SearchedBarcodes.Add(barcode);

            // The cache is checked only after the barcode has been marked as searched, so a cache
            // hit still adds it to the context.
            if (withBarcodeCache)
            {
                PackedProductCollection cachedPackedProductCollection = barcodeProductsCache[barcode];
                if (cachedPackedProductCollection != null)
                    return cachedPackedProductCollection.Clone();
            }

            PackedProductCollection lst = null;

            //ищем в товарах документа
            if (ProductsManager.IsDocumentProductExists())
            {
                // Document products are consulted before any configured search order. A hit here
                // skips both the server and the device search.
                lst = ProductsManager.FindEverywhereInDocumentProducts(barcode, ignoreBaseBarcodes, quickSelectProduct, ignoreQuantityPolicy);
            }
            //Если не нашли ищем в основной базе
            if (lst == null || lst.Count == 0)
            {
                // With no configured order, the server is tried first and the device second, both
                // with a null mode string. FindEverywhereOnServer returns an empty collection when
                // server inventory is off, so the device branch then runs.
                if (Environment.ProductSchema.SearchOrder.Count == 0)
                {
                    lst = FindEverywhereOnServer(barcode, ignoreBaseBarcodes, quickSelectProduct, ignoreQuantityPolicy, null);
                    if (lst == null || lst.Count == 0)
                        lst = FindEverywhereOnDevice(barcode, ignoreBaseBarcodes, quickSelectProduct, ignoreQuantityPolicy, null, searchContext);
                }
                else
                {
                    // Each combined mode goes to the server path when HasServerOrErp is true, and
                    // to the device path otherwise, and the first non-empty result ends the loop.
                    // Example: an order [device, server] searches the device first and asks the
                    // server only if that found nothing.
                    CombinedDataSearchMode[] searchOrder = Environment.ProductSchema.SearchOrder.GetCombinedModes();
                    for (int i = 0; i < searchOrder.Length; i++)
                    {
                        if (searchOrder[i].HasServerOrErp())
                            lst = FindEverywhereOnServer(barcode, ignoreBaseBarcodes, quickSelectProduct, ignoreQuantityPolicy, searchOrder[i].ToCombinedString());
                        else
                            lst = FindEverywhereOnDevice(barcode,
                                                         ignoreBaseBarcodes,
                                                         quickSelectProduct,
                                                         ignoreQuantityPolicy, 
                                                         searchOrder[i].ToCombinedString(),
                                                         searchContext);

                        if (lst != null && lst.Count > 0)
                            break;
                    }
                }
            }

            // A non-empty result is cloned into barcodeProductsCache, and each packed product's
            // product is added to productCache.
            if (withBarcodeCache && lst != null && lst.Count > 0)
            {
                barcodeProductsCache[barcode] = lst.Clone();
                foreach (PackedProduct packedProduct in lst)
                {
                    AddToCache(packedProduct);
                }
            }

            return lst;
        }

        public static PackedProductCollection FindEverywhere(BarcodeData barcodeData, bool ignoreBaseBarcodes, bool quickSelectProduct, bool ignoreQuantityPolicy, BarcodeSearchContext searchContext)
        {
            return FindEverywhere(barcodeData, ignoreBaseBarcodes, quickSelectProduct, ignoreQuantityPolicy, false, searchContext);
        }
        /// <summary>
        /// Same flow as the string overload but driven by BarcodeData. This overload does not check
        /// or record searchContext.SearchedBarcodes itself, so loop protection relies on the calls
        /// made further down.
        /// </summary>
        public static PackedProductCollection FindEverywhere(BarcodeData barcodeData, bool ignoreBaseBarcodes, bool quickSelectProduct, bool ignoreQuantityPolicy, bool withBarcodeCache, BarcodeSearchContext searchContext)
        {
            // Caching is keyed by BarcodeCleared. An empty or null cleared barcode turns both the
            // cache read and the cache write off.
            if (withBarcodeCache && !string.IsNullOrEmpty(barcodeData.BarcodeCleared))
            {
                PackedProductCollection cachedPackedProductCollection = barcodeProductsCache[barcodeData.BarcodeCleared];
                if (cachedPackedProductCollection != null)
                    return cachedPackedProductCollection.Clone();
            }

            PackedProductCollection lst = null;

            //ищем в товарах документа
            if (ProductsManager.IsDocumentProductExists())
            {
                lst = ProductsManager.FindEverywhereInDocumentProducts(barcodeData, ignoreBaseBarcodes, quickSelectProduct, ignoreQuantityPolicy);
            }
            //Если не нашли ищем в основной базе
            if (lst == null || lst.Count == 0)
            {
                if (Environment.ProductSchema.SearchOrder.Count == 0)
                {
                    lst = FindEverywhereOnServer(barcodeData, ignoreBaseBarcodes, quickSelectProduct, ignoreQuantityPolicy, null);
                    if (lst == null || lst.Count == 0)
                        lst = FindEverywhereOnDevice(barcodeData, ignoreBaseBarcodes, quickSelectProduct, ignoreQuantityPolicy, CombinedDataSearchMode.ServerErp, searchContext);
                }
            }
            // This block is not an else branch: it runs whenever nothing has been found yet,
            // including after the empty-order branch above, and walks the combined modes in order.
            if (lst == null || lst.Count == 0)
            {
                CombinedDataSearchMode[] searchOrder = Environment.ProductSchema.SearchOrder.GetCombinedModes();
                for (int i = 0; i < searchOrder.Length; i++)
                {
                    if (searchOrder[i].HasServerOrErp())
                        lst = FindEverywhereOnServer(barcodeData, ignoreBaseBarcodes, quickSelectProduct,
                                                     ignoreQuantityPolicy, searchOrder[i].ToCombinedString());
                    else
                        lst = FindEverywhereOnDevice(barcodeData, ignoreBaseBarcodes, quickSelectProduct,
                                                     ignoreQuantityPolicy, searchOrder[i], searchContext);
                    if (lst != null && lst.Count > 0)
                        break;
                }
            }

            if (withBarcodeCache && !string.IsNullOrEmpty(barcodeData.BarcodeCleared) && lst != null && lst.Count > 0)
            {
                barcodeProductsCache[barcodeData.BarcodeCleared] = lst.Clone();
                foreach (PackedProduct packedProduct in lst)
                {
                    AddToCache(packedProduct);
                }
            }

            return lst;
        }

        /// <summary>
        /// Ищет на сервере справочник по заданному штриху
        /// </summary>
        /// <param name="barcode">Штрих код</param>
        /// <param name="ignoreBaseBarcodes">Искать только по не базовой упаковке</param>
        /// <param name="quickSelectProduct">Искать быстро</param>
        /// <param name="ignoreQuantityPolicy">Игнорировать политику количества товара (<see cref="ProductsProductQuantityPolicies"/>)</param>
        /// <returns>Коллекция запакованных товаров (<see cref="PackedProductCollection"/>)</returns>
        private static PackedProductCollection FindEverywhereOnServer(string barcode, bool ignoreBaseBarcodes, bool quickSelectProduct, bool ignoreQuantityPolicy, string modeStr)
        {
            // Runs only when server inventory is on. Classifier filters are passed as empty
            // collections. A server failure is swallowed when device inventory is also on, so the
            // caller can fall back; otherwise it is rethrown.
            PackedProductCollection lst = null;
            //ищем на сервере
            if (MainApp.ServerSideInventory)
            {
                try
                {
                    lst = ProductsManager.FindOnServerByIdentity(
                        barcode,
                        ignoreBaseBarcodes,
                        ignoreQuantityPolicy,
                        quickSelectProduct, new StringCollection(), new StringCollection(), modeStr);
                }
                catch (Exception)
                {
                    /* если не разрешено использовать только на сервере, то пробуем искать локально */
                    if (!MainApp.DeviceSideInventory)
                        throw;
                }
            }
            // Never returns null: a missing result or a disabled server yields an empty
            // collection, which callers treat as "not found".
            return lst ?? new PackedProductCollection();
        }

        /// <summary>
        /// BarcodeData twin of the string server search, with the same swallow-or-rethrow rule for
        /// server failures.
        /// </summary>
        private static PackedProductCollection FindEverywhereOnServer(BarcodeData barcodeData, bool ignoreBaseBarcodes, bool quickSelectProduct, bool ignoreQuantityPolicy, string modeStr)
        {
            PackedProductCollection lst = null;
            //ищем на сервере
            if (MainApp.ServerSideInventory)
            {
                try
                {
                    lst = ProductsManager.FindOnServerByIdentity(
                        barcodeData,
                        ignoreBaseBarcodes,
                        ignoreQuantityPolicy,
                        quickSelectProduct, new StringCollection(), new StringCollection(), modeStr);
                }
                catch (Exception)
                {
                    /* если не разрешено использовать только на сервере, то пробуем искать локально */
                    if (!MainApp.DeviceSideInventory)
                        throw;
                }
            }
            return lst ?? new PackedProductCollection();
        }

        /// <summary>
        /// Device search chain for BarcodeData: product barcode (skipped when ignoreBaseBarcodes),
        /// then packing barcode with common templates, then marking or id on the cleared barcode,
        /// and finally an optional server retry. Steps 4, 5 and 6 are logged with those numeric
        /// suffixes and swallowed.
        /// </summary>
        private static PackedProductCollection FindEverywhereOnDevice(BarcodeData barcodeData, bool ignoreBaseBarcodes, bool quickSelectProduct, bool ignoreQuantityPolicy, CombinedDataSearchMode mode, BarcodeSearchContext searchContext)
        {
            // With device inventory off the method returns an empty collection at once, leaving
            // the search to the server path.
            if (!MainApp.DeviceSideInventory)
                return new PackedProductCollection(); //ищем только на сервере
            PackedProductCollection lst = null;

            // Product-barcode matches return immediately, so packing barcodes and markings are not
            // consulted when a product barcode already matched.
            if (!ignoreBaseBarcodes)
            {
                PackedProductCollection res = null;
                try
                {
                    res = ProductsManager.FindByProductBarcode(barcodeData, quickSelectProduct);
                }
                catch (Exception ex)
                {
                    Log.Write(LR.Get("Barcode search error") + " 4", ex);
                }

                if (res != null && res.Count > 0)
                    return res;
            }
            try
            {
                // Third argument true means common templates are tried before the trie lookup, and
                // searchContext is passed so nested template searches share the loop guard.
                lst = ProductsManager.FindByPackingBarcodeInt(barcodeData, quickSelectProduct, true, searchContext);
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Barcode search error") + " 5", ex);
            }

            if (lst != null && lst.Count > 0)
                return lst;

            try
            {
                // Marking and id are matched against the cleared barcode, with onlyBase false so
                // all packings of a matched product are returned.
                lst = ProductsManager.FindByMarkingAndId(barcodeData.BarcodeCleared, quickSelectProduct, false);
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Barcode search error") + " 6", ex);
            }
            /* Если не нашли то ищем на сервере */
            if (lst == null || lst.Count == 0)
            {
                /*
                 * Искать на сервере имеет смысл только при включенном приоритете справочника на устройстве 
                 * В противном случае - мы уже проверили товар по данному ШК в справочнике на устройстве и не нашли - повторная проверка на сервере не имеет смысла
                 */
                if (mode != CombinedDataSearchMode.None)
                {
                    // The server is asked here only when both server inventory and
                    // DeviceSearchPriority are on and the mode is not None. This call is not
                    // wrapped in a try block, so its exceptions reach the caller.
                    if (MainApp.ServerSideInventory && Environment.ProductSchema.DeviceSearchPriority)
                        lst = ProductsManager.FindOnServerByIdentity(barcodeData, ignoreBaseBarcodes,
                            ignoreQuantityPolicy, quickSelectProduct, new StringCollection(), new StringCollection(), mode.ToCombinedString());
                }
            }

            return lst ?? new PackedProductCollection();
        }

        /// <summary>
        /// String twin of the device chain. It differs from the BarcodeData version in that its
        /// server retry has no mode check and its server failures are logged (suffix 7) instead of
        /// propagated.
        /// </summary>
        private static PackedProductCollection FindEverywhereOnDevice(string barcode, bool ignoreBaseBarcodes, bool quickSelectProduct, bool ignoreQuantityPolicy, string modeStr, BarcodeSearchContext searchContext)
        {
            // Returns an empty collection with device inventory off.
            if (!MainApp.DeviceSideInventory)
                return new PackedProductCollection(); //ищем только на сервере
            PackedProductCollection lst = null;
            
            if (!ignoreBaseBarcodes)
            {
                PackedProductCollection res = null;
                try
                {
                    res = ProductsManager.FindByProductBarcode(barcode, quickSelectProduct);
                }
                catch (Exception ex)
                {
                    Log.Write(LR.Get("Barcode search error") + " 4", ex);
                }

                if (res != null && res.Count > 0) return res;
            }
            try
            {
                lst = ProductsManager.FindByPackingBarcodeInt(barcode, quickSelectProduct, true, searchContext);
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Barcode search error") + " 5", ex);
            }

            if (lst != null && lst.Count > 0) return lst;

            try
            {
                lst = ProductsManager.FindByMarkingAndId(barcode, quickSelectProduct, false);
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Barcode search error") + " 6", ex);
            }
            if (lst == null || lst.Count == 0)
            {
                try
                {
                    // As in the BarcodeData version, the server retry needs both server inventory
                    // and DeviceSearchPriority. The mode string may be null when no search order
                    // is configured.
                    if (MainApp.ServerSideInventory && Environment.ProductSchema.DeviceSearchPriority)
                        lst = ProductsManager.FindOnServerByIdentity(barcode, ignoreBaseBarcodes,
                            ignoreQuantityPolicy, quickSelectProduct, new StringCollection(), new StringCollection(), modeStr);
                }
                catch (Exception ex)
                {
                    Log.Write(LR.Get("Barcode search error") + " 7", ex);
                }
            }

            return lst ?? new PackedProductCollection();
        }

        #endregion

        #region Кэширование

        /// <summary>
        /// Capacity passed to each of the three caches below. They share it, so changing it resizes
        /// all three.
        /// </summary>
        private static int PRODUCT_CACHE_SIZE = 100;
        /// <summary>
        /// Product id to product. It also holds the "not found" placeholders written by
        /// CacheProductsByIds. FindById and FindByIds read it before any other source.
        /// </summary>
        private static Cache<string, Product> productCache = new Cache<string, Product>(PRODUCT_CACHE_SIZE, 10);
        /// <summary>
        /// Raw barcode to the single result of FindOneEverywhere. ClearCache empties it.
        /// </summary>
        private static Cache<string, PackedProduct> barcodeProductCache = new Cache<string, PackedProduct>(PRODUCT_CACHE_SIZE, 10);
        /// <summary>
        /// Barcode (raw, or BarcodeCleared for BarcodeData) to the full result collection of
        /// FindEverywhere. ClearCache empties it.
        /// </summary>
        private static Cache<string, PackedProductCollection> barcodeProductsCache = new Cache<string, PackedProductCollection>(PRODUCT_CACHE_SIZE, 10);

        /// <summary>
        /// Добавляет позицию в кэш (если таковой есть)
        /// </summary>
        /// <param name="product">Товар (<see cref="Product"/>)</param>
        public static void AddToCache(Product product)
        {
            // If no entry exists, the product is stored as is. If a different object with the same
            // id is cached, packings known only to the old object are copied into the new one
            // before it replaces the old. Example: cached A {pcs, box} and incoming A {pcs,
            // pallet} give cached A {pcs, pallet, box}.
            var prod = productCache[product.Id];
            if (prod == null)
            {
                productCache[product.Id] = product;
            }
            else if (!ReferenceEquals(prod, product))
            {
                // The incoming product itself is changed, so the caller's object gains the
                // packings merged from the cached one.
                foreach (Packing pack in prod.Packings)
                    if (product.Packings.FindById(pack.Id, true, true) == null)
                        product.Packings.Add(pack);

                productCache[product.Id] = product;
            }
        }

        /// <summary>
        /// Добавляет запись справочника (<see cref="PackedProduct"/>) в кэш (если таковой есть)
        /// </summary>
        /// <param name="packedProduct">запись справочника (<see cref="PackedProduct"/>)</param>
        public static void AddToCache(PackedProduct packedProduct)
        {
            // Entries with no product are ignored, and the packing of the entry is not cached
            // separately.
            if (packedProduct.Product != null)
            {
                AddToCache(packedProduct.Product);
            }
        }
        #endregion



        #region not found product

        /// <summary>
        /// Builds a placeholder with the given ids, the marker name and one packing whose id is
        /// packingId. CacheProductsByIds stores these for ids the server did not return, so later
        /// lookups answer null without another request.
        /// </summary>
        public static Product GetNotFoundProduct(string productId, string packingId)
        {
            Product prod = new Product();
            prod.Id = productId;
            prod.Name = notFoundProductName;
            prod.BasePackingId = packingId;
            Packing pack = new Packing();
            pack.Id = packingId;
            pack.Name = LR.Get("pcs");
            prod.Packings.Add(pack);
            return prod;
        }

        /// <summary>
        /// A null product counts as "found"; only a product carrying the marker name is reported as
        /// a placeholder.
        /// </summary>
        public static bool IsNotFoundProduct(Product product)
        {
            if (product == null) 
                return false;
            return product.Name == notFoundProductName;
        }

        #endregion

        #region После скачивания с сервера

        /// <summary>
        /// Ищет на сервере запакованный товар по идентификаторам, маркировке или штрих коду
        /// </summary>
        /// <param name="code">Идентификатор, маркировка или штрихкод</param>
        /// <param name="ignoreBaseBarcodes">Признак игнорирования штрихкодов базовой упаковки</param>
        /// <param name="ignoreQuantityPolicy">Признак игнорирования политики количества</param>
        /// <param name="quickSearch">Признак быстрого поиска</param>
        /// <param name="inclClassificators">Коллекция классификаторов</param>
        /// <param name="exclClassificators">Коллекция исключаемых классификаторов</param>
        /// <returns>Найденный запакованный товар</returns>
        public static PackedProductCollection FindOnServerByIdentity(string code, bool ignoreBaseBarcodes, bool ignoreQuantityPolicy, bool quickSearch, StringCollection inclClassificators, StringCollection exclClassificators, string modeStr)
        {
            // Both availability checks throw rather than return empty, so callers reach this only
            // through paths that check ServerSideInventory or catch exceptions.
            if (!MainApp.GetOne().ServerSearchAvailable)
                throw new Exception(LR.Get("The client is working in folder mode. Product search cannot be called on the server."));
            if (!MainApp.ServerSideInventory)
                throw new Exception(LR.Get("The product search call is not available on the server."));

            PackedProductCollection lst = null;

            // With a mode, the code is replaced by a serialized InvokeArgs carrying the barcode
            // and the search mode, and that string is what is sent to the server.
            if (!string.IsNullOrEmpty(modeStr))
            {
                var invokeArgs = new InvokeArgs();
                invokeArgs.AddArg("barcode", code);
                invokeArgs.AddArg("searchMode", modeStr);
                code = DataExchanging.SaveObjectToString(invokeArgs);
            }

            // The server may answer with an InvokeResult wrapper, which is unwrapped to its Result
            // before the type checks below.
            object tmp = DataExchanging.GetProductsByIdentity(code, ignoreBaseBarcodes, quickSearch, inclClassificators, exclClassificators);
            if (tmp is InvokeResult)
                tmp = (tmp as InvokeResult).Result;
            if (tmp != null)
            {
                // Three result shapes are accepted. A ProductCollection is expanded with
                // PackProduct (one entry per packing unless a quantity policy applies), a single
                // PackedProduct is wrapped in a new collection, and a PackedProductCollection is
                // used as is.
                if (tmp is ProductCollection)
                {
                    lst = new PackedProductCollection();
                    foreach (Product p in tmp as ProductCollection)
                        ProductsManager.PackProduct(p, lst, ignoreQuantityPolicy, false);
                }
                else if (tmp is PackedProduct)
                {
                    lst = new PackedProductCollection();
                    lst.Add(tmp as PackedProduct);
                }
                else if (tmp is PackedProductCollection)
                {
                    lst = tmp as PackedProductCollection;
                }

                // In quick mode any server hit is returned at once, without merging locally
                // created new products.
                if (quickSearch && lst.Count > 0)
                    return lst;
            }

            if (lst == null)
            {
                lst = new PackedProductCollection();
            }

            ProductCollection foundNewProducts;
            // Matches by product barcode among global new products. Matches from the active
            // session are appended to the same collection, and each product not yet represented by
            // id is packed with noRepeats.
            foundNewProducts = ProductsManager.NewProducts.FindByBarcode(code);

            if (ActionSession.ActiveSession != null )
            {
                foreach (Product p in ActionSession.ActiveSession.NewProducts.FindByBarcode(code))
                    foundNewProducts.Add(p);
            }

            if (foundNewProducts != null)
            {
                foreach (Product p in foundNewProducts)
                {
                    if (lst.FindByProductId(p.Id).Count == 0)
                        PackProduct(p, lst, ignoreQuantityPolicy, false, true);
                }

            }

            // Packing-barcode matches from global and then session new products are added only if
            // their product id is not already in the list, so server results win over local ones
            // for the same id.
            PackedProductCollection newProducts = ProductsManager.NewProducts.FindByPackingBarcode(code);
            foreach (PackedProduct p in newProducts)
            {
                if (lst.FindByProductId(p.Product.Id).Count == 0)
                    lst.Add(p);
            }

            if (ActionSession.ActiveSession != null )
            {
                newProducts = ActionSession.ActiveSession.NewProducts.FindByPackingBarcode(code);
                foreach (PackedProduct p in newProducts)
                {
                    if (lst.FindByProductId(p.Product.Id).Count == 0)
                        lst.Add(p);
                }
            }

            // Marking and id pass. A product whose marking equals the code ignoring case, or whose
            // id equals it exactly, gets all packings added (noRepeats). Otherwise only packings
            // whose own marking matches are added, if that product/packing pair is absent.
            // Example: code "abc" with packing marking "ABC" adds just that packing.
            foreach (Product p in foundNewProducts)
            {
                if ((p.Marking != null && string.Compare(p.Marking, code, true) == 0) || p.Id == code)
                    PackProduct(p, lst, ignoreQuantityPolicy, false, true);
                else
                {
                    foreach (Packing pack in p.Packings)
                    {
                        if (pack.Marking != null && string.Compare(pack.Marking, code, true) == 0
                            && lst.FindByIds(p.Id, pack.Id).Count == 0)
                        {
                            PackedProduct packed = new PackedProduct();
                            packed.Product = p;
                            packed.Packing = pack;
                            lst.Add(packed);
                        }
                    }
                }
            }

            // Unlike the global pass, session new products are scanned in full here rather than
            // pre-filtered by barcode.
            if (ActionSession.ActiveSession != null)
            {
                foreach (Product p in ActionSession.ActiveSession.NewProducts)
                {
                    if ((p.Marking != null && string.Compare(p.Marking, code, true) == 0) || p.Id == code)
                        PackProduct(p, lst, ignoreQuantityPolicy, false, true);
                    else
                    {
                        foreach (Packing pack in p.Packings)
                        {
                            if (pack.Marking != null && string.Compare(pack.Marking, code, true) == 0
                                && lst.FindByIds(p.Id, pack.Id).Count == 0)
                            {
                                PackedProduct packed = new PackedProduct();
                                packed.Product = p;
                                packed.Packing = pack;
                                lst.Add(packed);
                            }
                        }
                    }
                }
            }

            return lst;
        }

        private static DataSearchMode GetSearchMode()
        {
            return DataSearchMode.Device;
        }

        /// <summary>
        /// Ищет на сервере запакованный товар по идентификаторам, маркировке или штрих коду
        /// </summary>
        /// <param name="barcodeData">Штрихкод</param>
        /// <param name="ignoreBaseBarcodes">Признак игнорирования штрихкодов базовой упаковки</param>
        /// <param name="ignoreQuantityPolicy">Признак игнорирования политики количества</param>
        /// <param name="quickSearch">Признак быстрого поиска</param>
        /// <param name="inclClassificators">Коллекция классификаторов</param>
        /// <param name="exclClassificators">Коллекция исключаемых классификаторов</param>
        /// <returns>Найденный запакованный товар</returns>
        public static PackedProductCollection FindOnServerByIdentity(BarcodeData barcodeData, bool ignoreBaseBarcodes, bool ignoreQuantityPolicy, bool quickSearch, StringCollection inclClassificators, StringCollection exclClassificators, string modeStr)
        {
            // BarcodeData twin of the server search. The BarcodeData object itself is always
            // serialized under "barcodeData", and "searchMode" is added only when a mode is given.
            if (!MainApp.GetOne().ServerSearchAvailable)
                throw new Exception(LR.Get("The client is working in folder mode. Product search cannot be called on the server."));
            if (!MainApp.ServerSideInventory)
                throw new Exception(LR.Get("The product search call is not available on the server."));

            PackedProductCollection lst = null;

            var invokeArgs = new InvokeArgs();
            invokeArgs.AddArg("barcodeData", barcodeData);
            if (!string.IsNullOrEmpty(modeStr))
                invokeArgs.AddArg("searchMode", modeStr);

            object tmp = DataExchanging.GetProductsByIdentity(DataExchanging.SaveObjectToString(invokeArgs), ignoreBaseBarcodes, quickSearch, inclClassificators, exclClassificators);
            if (tmp is InvokeResult)
                tmp = (tmp as InvokeResult).Result;
            if (tmp != null)
            {
                if (tmp is ProductCollection)
                {
                    lst = new PackedProductCollection();
                    foreach (Product p in tmp as ProductCollection)
                        ProductsManager.PackProduct(p, lst, ignoreQuantityPolicy, false);
                }
                else if (tmp is PackedProduct)
                {
                    lst = new PackedProductCollection();
                    lst.Add(tmp as PackedProduct);
                }
                else if (tmp is PackedProductCollection)
                {
                    lst = tmp as PackedProductCollection;
                }

                if (quickSearch && lst.Count > 0)
                    return lst;
            }

            if (lst == null)
            {
                lst = new PackedProductCollection();
            }

            ProductCollection foundNewProducts;
            // New products are matched with the BarcodeData-specific finders here, while the later
            // marking and id pass uses BarcodeCleared as the code.
            foundNewProducts = ProductsManager.NewProducts.FindProductsByProductBarcode(barcodeData);

            if (ActionSession.ActiveSession != null)
            {
                foreach (Product p in ActionSession.ActiveSession.NewProducts.FindProductsByProductBarcode(barcodeData))
                    foundNewProducts.Add(p);
            }

            if (foundNewProducts != null)
            {
                foreach (Product p in foundNewProducts)
                {
                    if (lst.FindByProductId(p.Id).Count == 0)
                        PackProduct(p, lst, ignoreQuantityPolicy, false, true);
                }
            }

            PackedProductCollection newProducts = ProductsManager.NewProducts.FindProductsByPackingBarcode(barcodeData);
            foreach (PackedProduct p in newProducts)
            {
                if (lst.FindByProductId(p.Product.Id).Count == 0)
                    lst.Add(p);
            }

            if (ActionSession.ActiveSession != null)
            {
                newProducts = ActionSession.ActiveSession.NewProducts.FindProductsByPackingBarcode(barcodeData);
                foreach (PackedProduct p in newProducts)
                {
                    if (lst.FindByProductId(p.Product.Id).Count == 0)
                        lst.Add(p);
                }
            }

            // Marking and id comparisons use the cleared barcode, with the same rules as the
            // string version: the marking is compared ignoring case, the id exactly.
            var barcode = barcodeData.BarcodeCleared;
            foreach (Product p in foundNewProducts)
            {
                if ((p.Marking != null && string.Compare(p.Marking, barcode, true) == 0) || p.Id == barcode)
                    PackProduct(p, lst, ignoreQuantityPolicy, false, true);
                else
                {
                    foreach (Packing pack in p.Packings)
                    {
                        if (pack.Marking != null && string.Compare(pack.Marking, barcode, true) == 0
                            && lst.FindByIds(p.Id, pack.Id).Count == 0)
                        {
                            PackedProduct packed = new PackedProduct();
                            packed.Product = p;
                            packed.Packing = pack;
                            lst.Add(packed);
                        }
                    }
                }
            }

            if (ActionSession.ActiveSession != null)
            {
                foreach (Product p in ActionSession.ActiveSession.NewProducts)
                {
                    if ((p.Marking != null && string.Compare(p.Marking, barcode, true) == 0) || p.Id == barcode)
                        PackProduct(p, lst, ignoreQuantityPolicy, false, true);
                    else
                    {
                        foreach (Packing pack in p.Packings)
                        {
                            if (pack.Marking != null && string.Compare(pack.Marking, barcode, true) == 0
                                && lst.FindByIds(p.Id, pack.Id).Count == 0)
                            {
                                PackedProduct packed = new PackedProduct();
                                packed.Product = p;
                                packed.Packing = pack;
                                lst.Add(packed);
                            }
                        }
                    }
                }
            }

            return lst;
        }

        #endregion

        #region Поиск по штрих коду товара

        /// <summary>
        /// Ищет Товара по штихкоду товара
        /// </summary>
        /// <param name="barcode">Штих код товара</param>
        /// <param name="quick">Экономить ли ресурсы устройства на время поиска</param>
        /// <returns>Коллекция запакованных товаров, найденных по штрих коду товара</returns>
        public static PackedProductCollection FindByProductBarcode(string barcode, bool quick)
        {
            // Returns null when device inventory is off, and otherwise null or a collection. The
            // order is the tries, then the tries with the barcode form from
            // GetBarcodeInOppositeType, then global new products. Session new products are not
            // consulted here.
            PackedProductCollection lst = null;

            if (MainApp.DeviceSideInventory)
            {
                lst = _TrieFindByProductBarcode(barcode, quick);
                if (lst == null || lst.Count == 0)
                {
                    // The alternate form is tried only when the first lookup found nothing and
                    // GetBarcodeInOppositeType returned a non-null string.
                    string bc = barcode.GetBarcodeInOppositeType();
                    if (bc != null)
                        lst = _TrieFindByProductBarcode(bc, quick);
                }
                if (lst == null || lst.Count == 0)
                {
                    // New products are wrapped with a null packing, so callers such as
                    // FindOneEverywhere must pick a packing themselves. If none match, the empty
                    // or null trie result is returned as is.
                    var pf = NewProducts.FindByBarcode(barcode);
                    if (pf == null || pf.Count == 0) return lst;
                    lst = new PackedProductCollection();
                    foreach (Product p in pf)
                    {
                        lst.Add(new PackedProduct(p, null));
                    }
                }
            }
            return lst;
        }

        /// <summary>
        /// Ищет Товара по штихкоду товара
        /// </summary>
        /// <param name="barcodeData">Штих код товара с типом <see cref="BarcodeData"/></param>
        /// <param name="quick">Экономить ли ресурсы устройства на время поиска</param>
        /// <returns>Коллекция запакованных товаров, найденных по штрих коду товара</returns>
        public static PackedProductCollection FindByProductBarcode(BarcodeData barcodeData, bool quick)
        {
            // BarcodeData version: no alternate-form retry, then the tries, then new products
            // matched by FindProductsByProductBarcode with a null packing.
            PackedProductCollection lst = null;

            if (MainApp.DeviceSideInventory)
            {
                lst = _TrieFindByProductBarcode(barcodeData, quick);
                if (lst == null || lst.Count == 0)
                {
                    var pf = NewProducts.FindProductsByProductBarcode(barcodeData);
                    if (pf == null || pf.Count == 0) return lst;
                    lst = new PackedProductCollection();
                    foreach (Product p in pf)
                    {
                        lst.Add(new PackedProduct(p, null));
                    }
                }
            }
            return lst;
        }
        #endregion

        #region Поиск по идентификатору

        #region Product
        /// <summary>
        /// A null id is treated as "". The lookup order is the unknown product ("*"), productCache
        /// (a placeholder there means null), session new products, global new products, and finally
        /// _FindById over the configured search order.
        /// </summary>
        public static Product FindById(string id)
        {
            if (id == null)
                id = "";
            // The unknown product is served before any cache, so "*" never reaches a trie or the
            // server.
            if (id == UnknownProduct.Id)
                return UnknownProduct;
            // A cached placeholder stops the search with null, which avoids a repeated server call
            // for ids already known to be missing.
            Product prod = productCache[id];
            if (prod != null)
            {
                if (IsNotFoundProduct(prod))
                    return null;
                return prod;
            }
            if (ActionSession.ActiveSession != null)
            {
                prod = ActionSession.ActiveSession.NewProducts.FindById(id);
                if (prod != null)
                    return prod;
            }
            prod = ProductsManager.NewProducts.FindById(id);
            if (prod != null)
                return prod;
            // _FindById caches what it finds, so a second call for the same id stops at
            // productCache above.
            return _FindById(id);
        }

        public static Product FindByIds(string productId, string packingId) { return FindByIds(productId, packingId, true); }
        /// <summary>
        /// Like FindById but needs the packing too. A cache hit counts only when its Packings
        /// contain packingId. Otherwise the cached product is still passed down, so server modes
        /// can fetch and attach just the missing packing instead of the whole product.
        /// </summary>
        public static Product FindByIds(string productId, string packingId, bool searchOnServer)
        {
            if (productId == null)
                productId = "";
            if (packingId == null)
                packingId = "";
            if (productId == UnknownProduct.Id)
                return UnknownProduct;
            // Null ids were turned into "" above, so "" is the key used for a missing product id.
            Product prod = productCache[productId];
            if (prod != null && prod.Packings.Contains(packingId))
            {
                if (IsNotFoundProduct(prod))
                    return null;
                return prod;
            }
            // An empty packing id is replaced by the cached product's base packing id before the
            // new-products checks. Example: FindByIds("A", null) with A cached but lacking "" uses
            // A.BasePackingId.
            if ((prod != null) && String.IsNullOrEmpty(packingId))
                packingId = prod.BasePackingId;

            // Session and global new products are returned only when they contain the requested
            // packing id.
            if (ActionSession.ActiveSession != null)
            {
                Product newProd = ActionSession.ActiveSession.NewProducts.FindById(productId);
                if (newProd != null && newProd.Packings.FindById(packingId, true, false) != null)
                    return newProd;
            }

            Product newProduct = ProductsManager.NewProducts.FindById(productId);
            if (newProduct != null && newProduct.Packings.FindById(packingId, true, false) != null)
                return newProduct;

            Product res = null;

            // Each mode asks the private FindByIds with server set by HasServerOrErp. The first
            // non-null result wins, and null is returned when the order is empty or nothing is
            // found.
            CombinedDataSearchMode[] searchOrder = Environment.ProductSchema.SearchOrder.GetCombinedModes();
            for (int i = 0; i < searchOrder.Length; i++)
            {
                if (searchOrder[i].HasServerOrErp())
                    res = FindByIds(prod, productId, packingId, true, searchOnServer, searchOrder[i].ToCombinedString());
                else
                    res = FindByIds(prod, productId, packingId, false, searchOnServer, searchOrder[i].ToCombinedString());
                if (res != null)
                    break;
            }

            return res;
        }
        #endregion

        #region Packings
        /// <summary>Устанавливает коллекцию строк документа, которые будут находиться в кэше</summary>
        /// <param name="docItems">Коллекция строк документа</param>
        public static void SetDocumentItemsForCaching(System.Collections.IList docItems)
        {
            // Only null versus non-null matters here. A list starts caching with a fresh, empty
            // dictionary, and null leaves it off. The items are recorded later by
            // CacheProductsByIds. Any exception falls back to ResetDocumentItemsForCaching.
            try
            {
                cachedItems = null;
                if (docItems == null) return;
                cachedItems = new Dictionary<DocumentItem, object>();
            }
            catch { ResetDocumentItemsForCaching(); }
        }

        /// <summary>
        /// Before caching is turned off, the placeholder entries for every recorded item are
        /// removed from productCache, so those ids are searched again afterwards. Real cached
        /// products stay.
        /// </summary>
        public static void ResetDocumentItemsForCaching()
        {
            if (cachedItems != null)
            {
                foreach(var pr in cachedItems)
                {
                    if (IsNotFoundProduct(productCache[pr.Key.ProductId])) productCache.Remove(pr.Key.ProductId);
                }
            }
            cachedItems = null;
        }

        // В течение одной документной транзакции предполагается только один первый элемент.
        // В зависимости от направления, можно будет только пролистывать вниз или вверх для получения выигрыша.
        // Но для простоты и для двух сразу сделал.
        /// <summary>Кэширует товары с поиском их на сервере</summary>
        /// <param name="firstItem">Первый элемент, начиная с которого необходимо искать товары для кэширования</param>
        public static void CacheProductsByFirstDocumentItem(DocumentItem firstItem)
        {
            // Runs under docItemsProductsCacheLock so concurrent scrolling calls do not collect
            // the same window twice. It does nothing when caching is off, when the item has no
            // owner list, or when the item is not found in it.
            lock (docItemsProductsCacheLock)
            {
                if (cachedItems == null) return;
                // The first item being recorded and having its product cached is taken to mean its
                // window has already been fetched.
                if (cachedItems.ContainsKey(firstItem) && productCache.ContainsKey(firstItem.ProductId)) return;
                System.Collections.IList list = firstItem.OwnerCollection;
                if (list == null) return;
                int index = firstItem.IndexInOwnerCollection;
                if (index == -1) return;
                List<DocumentItem> firstCacheItems = new List<DocumentItem>();

                // The forward scan covers at most 50 items starting at the first item, clipped to
                // the list end, and picks only items not yet recorded or not yet cached.
                int max = index + MAX_CACHE_PRODUCTS_FROM_ITEMS;
                if (max > list.Count) max = list.Count;
                for (int i = index; i < max; i++)
                {
                    DocumentItem di = list[i] as DocumentItem;
                    if (di != null && (!cachedItems.ContainsKey(di) || !productCache.ContainsKey(di.ProductId)))
                    {
                        firstCacheItems.Add(di);
                    }
                }
                // The target is min(50, list.Count). The backward scan runs from index-1 down to
                // index-size, clipped at 0, until the target is reached. Example: 30 items with
                // the first at 25 gives forward 25..29, then backward 24..0, until 30 are
                // collected.
                int size = (list.Count > MAX_CACHE_PRODUCTS_FROM_ITEMS) ? MAX_CACHE_PRODUCTS_FROM_ITEMS : list.Count;
                if (firstCacheItems.Count < size)
                {
                    int minindex = index - size;
                    if (minindex < 0) minindex = 0;
                    for (int i = index - 1; i >= minindex; i--)
                    {
                        DocumentItem di = list[i] as DocumentItem;
                        if (di != null && (!cachedItems.ContainsKey(di) || !productCache.ContainsKey(di.ProductId)))
                        {
                            firstCacheItems.Add(di);
                            if (firstCacheItems.Count >= size) break;
                        }
                    }
                }
                // The cacheLoadedItems argument true makes CacheProductsByIds record every item
                // and store placeholders for ids the server did not return.
                CacheProductsByIds(firstCacheItems, true);
            }
        }
        #endregion

        #region Packing
        /// <summary>
        /// Null ids become "". The unknown product gets a packing created on demand.
        /// </summary>
        public static Packing FindPackingById(string productId, string packingId)
        {
            if (productId == null)
                productId = "";
            if (packingId == null)
                packingId = "";

            if (productId == UnknownProduct.Id)
                return GetPackingForUnknown(packingId);

            // Packing ids starting with "new_" are looked up first in session and then in global
            // new products. If not found there, the configured search order is used like any other
            // packing.
            if (packingId.StartsWith("new_"))
            {
                Product product = null;
                if (ActionSession.ActiveSession != null)
                {
                    product = ActionSession.ActiveSession.NewProducts.FindById(productId);
                    if (product != null)
                    {
                        Packing pack = product.Packings.FindById(packingId, true, false);
                        if (pack != null)
                            return pack;
                    }
                }
                product = ProductsManager.NewProducts.FindById(productId);
                if (product != null && product != null)
                {
                    Packing pack = product.Packings.FindById(packingId, true, false);
                    if (pack != null)
                        return pack;
                }
            }

            Packing res = null;

            // The first mode returning a packing wins. Server modes can attach the fetched packing
            // to a cached product, as the private FindPackingById shows.
            CombinedDataSearchMode[] searchOrder = Environment.ProductSchema.SearchOrder.GetCombinedModes();
            for (int i = 0; i < searchOrder.Length; i++)
            {
                if (searchOrder[i].HasServerOrErp())
                    res = FindPackingById(productId, packingId, true, searchOrder[i].ToCombinedString());
                else
                    res = FindPackingById(productId, packingId, false, searchOrder[i].ToCombinedString());
                if (res != null)
                    break;
            }

            return res;
        }
        #endregion
        #endregion

        #region Доступ по индексу
        /// <summary>
        /// Ищет товар по его индексу в таблице ключей. 
        /// Индекс должен быть от 0 до Count - 1
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static Product FindByIndex(int index)
        {
            // Index space is the concatenation [document trie][update trie][main trie]. Example:
            // 10 document, 5 update and 100 main products make index 12 update item 2, and index
            // 20 main item 5 (20 - 10 - 5).
            if (index < 0)
                return null;
            if (!CheckBatchProductBook())
                return null;

            Product prod = null;

            // The document range is returned directly, and the index is then shifted past it for
            // the next range.
            if (documentTrie != null)
            {
                if (index < documentTrie.Count)
                {
                    prod = documentTrie.FindByIndex(index);
                    return prod;
                }
                index -= documentTrie.Count;
            }

            // Items taken from the update or main range are passed through GetActualProductObject,
            // so a newer version of the same id from the update or document trie replaces the
            // stale one.
            if (updateTrie != null)
            {
                //Теперь по дельте находим позиции
                if (index < updateTrie.Count)
                {
                    prod = updateTrie.FindByIndex(index);
                    if (prod != null && documentTrie != null)
                        prod = ProductsManager.GetActualProductObject(prod);
                }
                else
                {
                    // Main-trie index after subtracting the update range. No upper bound is
                    // checked here; out-of-range handling is left to trie.FindByIndex.
                    int newIndex = index - updateTrie.Count;
                    prod = trie.FindByIndex(newIndex);
                    if (prod != null)
                        prod = ProductsManager.GetActualProductObject(prod);
                }
            }
            else
            {
                // Without an update trie, main results are returned as read, even when a document
                // trie exists.
                prod = trie.FindByIndex(index);
            }
            return prod;
        }

        /// <summary>
        /// Возвращает актуальный объект продукта. Это нужно,
        /// если полученный объект взят из устаревшей таблицы,
        /// и есть более свежая версия продукта в обновлении прайс-листа.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public static Product GetActualProductObject(Product p)
        {
            // Returns the newest known object for the product id. Something already read from the
            // newest source is returned unchanged; otherwise the document version wins over the
            // update version, which wins over the original.
            if (documentTrie != null)
            {
                if (ReferenceEquals(p.SourceTrie, documentTrie)) return p;
                if (documentTrie.ContainsWithId(p.Id))
                    return documentTrie.FindById(p.Id);
                if (updateTrie.ContainsWithId(p.Id))
                    return updateTrie.FindById(p.Id);
                return p;
            }
            // Without document or update tries there is nothing newer, so p is returned as is.
            if (updateTrie == null) return p;
            if (ReferenceEquals(p.SourceTrie, updateTrie)) return p;
            if (updateTrie.ContainsWithId(p.Id))
                return updateTrie.FindById(p.Id);
            return p;
        }

        #endregion

        #region Поиск по штих коду упаковки
        public static PackedProductCollection FindByPackingBarcode(string barcode, BarcodeSearchContext searchContext)
        {
            // Public shortcuts: a full (non-quick) search that tries common templates first.
            return FindByPackingBarcode(barcode, false, true, searchContext);
        }
        public static PackedProductCollection FindByPackingBarcode(BarcodeData barcodeData, BarcodeSearchContext searchContext)
        {
            return FindByPackingBarcode(barcodeData, false, true, searchContext);
        }

        /// <summary>
        /// Ищет налачие товара по штихкоду упакоки (если не нашел по - по базовой упаковке
        /// и по маркировке)
        /// </summary>
        /// <param name="barcode">Штих код товара</param>
        /// <param name="quick">Экономить ли ресурсы устройства на время поиска</param>
        /// <param name="withCommonTemplates">Искать ли по основныи шаблонам (по родителям, тем что <see cref="ProductSchema.CommonTemplates"/>)</param>
        /// <returns>Коллекция запакованных товаров, найденных по штрих коду упаковки, если ничего не найдено <c>null</c></returns>
        public static PackedProductCollection FindByPackingBarcode(string barcode, bool quick, bool withCommonTemplates, BarcodeSearchContext searchContext)
        {
            // Null when device inventory is off. The order is templates plus the tries, then the
            // same with the GetBarcodeInOppositeType form, then global new products by packing
            // barcode. Templates run again on the alternate form.
            PackedProductCollection lst = null;

            if (MainApp.DeviceSideInventory)
            {
                lst = _TrieFindByPackingBarcode(barcode, quick, withCommonTemplates, searchContext);
                if (lst == null || lst.Count == 0)
                {
                    string bc = barcode.GetBarcodeInOppositeType();
                    if (bc != null)
                        lst = _TrieFindByPackingBarcode(bc, quick, withCommonTemplates, searchContext);
                }
                if (lst == null || lst.Count == 0)
                {
                    // Session new products are not consulted here, only the global collection.
                    lst = NewProducts.FindByPackingBarcode(barcode);                          
                }
            }
            return lst;
        }


        /// <summary>
        /// Ищет налачие товара по штихкоду упакоки (если не нашел по - по базовой упаковке
        /// и по маркировке)
        /// </summary>
        /// <param name="barcodeData">Штих код товара с типом <see cref="BarcodeData"/></param>
        /// <param name="quick">Экономить ли ресурсы устройства на время поиска</param>
        /// <param name="withCommonTemplates">Искать ли по основныи шаблонам (по родителям, тем что <see cref="ProductSchema.CommonTemplates"/>)</param>
        /// <returns>Коллекция запакованных товаров, найденных по штрих коду упаковки, если ничего не найдено <c>null</c></returns>
        public static PackedProductCollection FindByPackingBarcode(BarcodeData barcodeData, bool quick, bool withCommonTemplates, BarcodeSearchContext searchContext)
        {
            // BarcodeData version without the alternate-form retry. It falls back to global new
            // products via FindProductsByPackingBarcode.
            PackedProductCollection lst = null;

            if (MainApp.DeviceSideInventory)
            {
                lst = _TrieFindByPackingBarcode(barcodeData, quick, withCommonTemplates, searchContext);
                if (lst == null || lst.Count == 0)
                {
                    lst = NewProducts.FindProductsByPackingBarcode(barcodeData);
                }
            }
            return lst;
        }

        #endregion

        #region Поиск доступности поиска

        /// <summary>
        /// Server search is available whenever server inventory is on. Device search needs the main
        /// trie already loaded, because this check does not trigger loading.
        /// </summary>
        public static bool IsSearchAvailable(bool serverSearch, bool onlyByNames)
        {
            if (serverSearch)
                return MainApp.ServerSideInventory;
            if (trie == null)
                return false;
            // Name search needs lookup support in at least one loaded trie. The document and
            // update tries count even when the main trie lacks it, but the main trie must still be
            // loaded.
            if (onlyByNames)
            {
                return
                    (trie.IsLookupSearchAvailable() ||
                     (documentTrie != null && documentTrie.IsLookupSearchAvailable()) ||
                     ((updateTrie != null) && updateTrie.IsLookupSearchAvailable()));
            }

            return true;
        }

        #endregion

        #region Поиск по наименованию

        /// <summary>
        /// Returns an empty list when the book cannot be loaded.
        /// </summary>
        public static System.Collections.IList SearchLookup(string query)
        {
            if (!CheckBatchProductBook()) return new System.Collections.Generic.List<object>();
            // With extra tries, results are concatenated in the order document, update, main.
            // Duplicate product ids across tries are not filtered here.
            if (documentTrie != null || updateTrie != null)
            {
                HybridCollection list = new HybridCollection();
                if (documentTrie != null)
                    list.AddCollection(documentTrie.SearchInLookup(query, false));
                if (updateTrie != null)
                    list.AddCollection(updateTrie.SearchInLookup(query, false));
                list.AddCollection(trie.SearchInLookup(query, false));
                return list;
            }
            else
            {
                return trie.SearchInLookup(query,false);
            }
        }


        #endregion

        #region Обновление

        /// <summary>
        /// Device inventory only. Pending archives are unpacked first, and UpdateFromArc already
        /// reloads when it handled something; otherwise _Update reloads from the existing files.
        /// </summary>
        public static void Update()
        {
            if (!MainApp.DeviceSideInventory) return;
            // The argument false means a missing ProductsBook.zip is not an error here.
            if (!UpdateFromArc(false))
                _Update();
        }

        #region Инициализация
        /// <summary>
        /// Runs once per process before the first member access. It builds the path-sanitizing
        /// regex and then loads the book.
        /// </summary>
        static ProductsManagerInt()
        {
            // The forbidden set is the platform's invalid path characters plus the separators and
            // wildcards listed below, escaped so they are safe inside a character class.
            List<char> invalids = new List<char>();
            invalids.AddRange(Path.GetInvalidPathChars());
            invalids.AddRange(new [] { ':', '*', '?', '\\', '/' });
            string invalidCharsRGE = new string(invalids.ToArray());
            _pathRegex = new Regex(string.Format("[{0}]", Regex.Escape(invalidCharsRGE)));

            // Load errors are swallowed because an exception escaping a static constructor would
            // make the type unusable for the rest of the process; failures are reported inside
            // _Update instead.
            try
            {
                ProductManagerStateInfo.ProductManagerInitialized = true;
                Update();
            }
            catch {}
        }

        /// <summary>
        /// Деиницилизирует внутренние куски ProductManager. После деинита ProductManager работать нельзя.
        /// Для возобновления работы вызови Update.
        /// </summary>
        public static void Deinitialize()
        {
            // Caches, update data, new products and versions are reset, and the main trie is
            // disposed. The document trie is left as it is.
            ClearCache();
            ClearUpdateData();
            ProductManagerStateInfo.ProductManagerInitialized = false;
            newProducts = new ProductCollection();
            version = "";
            updateVersionInMainBook = "";
            if (trie != null)
            {
                trie.Dispose();
                trie = null;
            }
        }
        #endregion Инициализация

        /// <summary>
        /// False can also mean "not loaded yet", since the main trie is loaded lazily by
        /// CheckBatchProductBook.
        /// </summary>
        public static bool IsInitialized { get { return trie != null; } }

        /// <summary>
        /// Возвращает полную версию справочника товаров (с учетом обновления)
        /// </summary>
        public static string GetFullVersion()
        {
            // SQLite storage reports its own version. Otherwise the format is
            // "{version}_upd_{sub}", preferring the separately loaded update over the sub-version
            // inside the main book. Example: version "12" with update "3" gives "12_upd_3"; with
            // no update and no sub-version it gives "12".
            if (!CheckBatchProductBook())
                return "";
            if (SQLiteBaseProductsManager.IsSQLite)
                return SQLiteBaseProductsManager.Instance.Version;
            if (string.IsNullOrEmpty(updateVersion))
            {
                if (string.IsNullOrEmpty(updateVersionInMainBook))
                    return version;
                return string.Format("{0}_upd_{1}", version, updateVersionInMainBook);
            }
            return string.Format("{0}_upd_{1}", version, updateVersion);
        }

        /// <summary>
        /// Возвращает дату последнего изменения справочника товаров
        /// </summary>
        public static DateTime GetLastChangedDate()
        {
            // DateTime.MinValue means "no book", "device inventory off" or "failed". An existing
            // ProductsUpdate.xml counts as the change time, ahead of the main book file.
            try
            {
                if (!MainApp.DeviceSideInventory)
                    return DateTime.MinValue;
                if (!File.Exists(PathConfiguration.ProductsBookPath))
                    return DateTime.MinValue;
                string updateFile = Path.Combine(PathConfiguration.BooksPath, "ProductsUpdate.xml");
                if (File.Exists(updateFile))
                    return File.GetLastWriteTime(updateFile);
                return File.GetLastWriteTime(PathConfiguration.ProductsBookPath);
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Couldn't get the date when the product directory was changed"), ex);
                return DateTime.MinValue;
            }
        }

        #region Вспомогательное и работа с внутренним хранилищем данных

        #region Вспомогательное

        /// <summary>
        /// Упаковывает товар.
        /// </summary>
        /// <param name="product">Товар</param>
        /// <param name="packedProducts">Коллекция найденных товаров</param>
        /// <param name="ignoreQuantityPolicy">Признак игнорирования политики количества</param>
        /// <param name="onlyBasePack">только базовая упаковка</param>
        public static void PackProduct(Product product, PackedProductCollection packedProducts, bool ignoreQuantityPolicy, bool onlyBasePack)
        {
            // Shortcut that allows the same product/packing pair to be added twice.
            PackProduct(product, packedProducts, ignoreQuantityPolicy, onlyBasePack, false);
        }

        /// <summary>
        /// Упаковывает товар
        /// </summary>
        /// <param name="product">Товар</param>
        /// <param name="packedProducts">Коллекция найденных товаров</param>
        /// <param name="ignoreQuantityPolicy">Признак игнорирования политики количества (<see cref="ProductsProductQuantityPolicies"/>)</param>
        /// <param name="onlyBasePack">Ищем только по базовой упаковке</param>
        /// <param name="noRepeats">Запрещает повторное добавление одной и той же упаковки товара</param>
        public static void PackProduct(Product product, PackedProductCollection packedProducts, bool ignoreQuantityPolicy, bool onlyBasePack, bool noRepeats)
        {
            // Three outcomes. onlyBasePack gives one base-packing entry, a quantity policy that is
            // not ignored also gives one base-packing entry, and otherwise there is one entry per
            // packing. Example: three packings and no policy give three entries.
            if (onlyBasePack)
            {
                PackedProduct pp = new PackedProduct(product, product.BasePacking);
                packedProducts.Add(pp);
                return;
            }
            // A product with a quantity policy is offered only in its base packing unless the
            // caller ignores the policy.
            if (!ignoreQuantityPolicy && product.QuantityPolicy != null)
            {
                PackedProduct pp = new PackedProduct(product, product.BasePacking);
                packedProducts.Add(pp);
                return;
            }
            // With noRepeats, pairs already in the collection are skipped, which lets several
            // merge passes write into one list.
            foreach (Packing pack in product.Packings)
            {
                if (noRepeats && packedProducts.FindByIds(product.Id, pack.Id).Count > 0) continue;
                PackedProduct pp = new PackedProduct(product, pack);
                packedProducts.Add(pp);
            }
        }

        #endregion

        #region Поиск по маркировке и Id

        /// <summary>
        /// Это поиск почти по всему.
        /// </summary>
        /// <param name="code">Маркировка/ID</param>
        /// <returns>Коллекция найденных товаров. Если ничего не найдено, возвращается пустая коллекция</returns>
        public static PackedProductCollection FindByMarkingAndId(string code)
        {
            return FindByMarkingAndId(code, false, false);
        }

        /// <summary>
        /// Ищет товары по Id и маркировке в каталоге, обновлении и Новых товарах
        /// </summary>
        /// <param name="code">Маркировка/ID</param>
        /// <param name="onlyBase">Ищем только по базовой упаковке</param>
        /// <returns>Коллекция найденных товаров. Если ничего не найдено, возвращается пустая коллекция</returns>
        public static PackedProductCollection FindByMarkingAndId(string code, bool onlyBase)
        {
            return FindByMarkingAndId(code, false, onlyBase);
        }

        /// <summary>
        /// Ищет товары по Id и маркировке в каталоге, обновлении и Новых товарах
        /// </summary>
        /// <param name="code">Маркировка/ID</param>
        /// <param name="quick">Заканчивать ли поиск при первом нахождении</param>
        /// <param name="onlyBase">Ищем только по базовой упаковке</param>
        /// <returns>Коллекция найденных товаров. Если ничего не найдено, возвращается пустая коллекция</returns>
        public static PackedProductCollection FindByMarkingAndId(string code, bool quick, bool onlyBase)
        {
            // The code is trimmed before searching, so surrounding spaces from a scanner do not
            // prevent a match. A null code fails here.
            code = code.Trim();
            PackedProductCollection lst = null;

            // Returns an empty collection, never null, when device inventory is off or nothing
            // matches.
            if (MainApp.DeviceSideInventory)
            {
                lst = _TrieFindByMarkingAndId(code, quick, onlyBase);
            }

            return lst ?? new PackedProductCollection();
        }

        #endregion

        #region Новые товары

        /// <summary>
        /// Global list of products created on the device, loaded from NewProducts.xml. It is
        /// replaced rather than edited by UpdateNewProducts and Deinitialize, so a reference taken
        /// earlier from NewProducts keeps pointing at the old list.
        /// </summary>
        private static ProductCollection newProducts = new ProductCollection();
        /// <summary>
        /// Загружает новые товары, которые были созданы инспекцией или поиском на сервере.
        /// Вызывается при обновлении из прайс-листа или при первой инициализации
        /// </summary>
        public static void UpdateNewProducts()
        {
            // A missing file or a read error leaves an empty collection, and errors are logged
            // instead of thrown.
            try
            {
                string file = Path.Combine(PathConfiguration.BooksPath, "NewProducts.xml");
                FileInfo fi = new FileInfo(file);
                if (!fi.Exists)
                {
                    newProducts = new ProductCollection();
                    return;
                }
                // If the file holds another type, the as-cast leaves newProducts null, a case
                // NewPackedProductsCount checks for.
                newProducts = DataExchanging.Serializer.DeserializeFile(file) as ProductCollection;
            }
            catch (Exception e)
            {
                Log.Write("ProductsManager.UpdateNewProducts error: ", e);
                newProducts = new ProductCollection();
            }
        }

        /// <summary>
        /// Записывает все новые товары в постоянную память
        /// </summary>
        public static void PersistNewProducts()
        {
            // Writes the whole current collection to the same file UpdateNewProducts reads.
            // Failures are logged and not rethrown, so callers get no signal of a failed save.
            try
            {
                string file = Path.Combine(PathConfiguration.BooksPath,"NewProducts.xml");
                DataExchanging.Serializer.Serialize(newProducts, file);
            }
            catch (Exception e)
            {
                Log.Write("ProductsManager.PersistNewProducts error: ", e);
            }
        }

        /// <summary>
        /// Возвращает новые товары
        /// </summary>
        public static ProductCollection NewProducts
        {
            // Returns the live collection, so changes made by callers are what PersistNewProducts
            // later saves.
            get { return newProducts; }
        }

        public static int NewPackedProductsCount
        {
            get
            {
                // Counts packed variants, i.e. the total number of packings. Example: two products
                // with 1 and 3 packings give 4.
                if (newProducts == null) return 0;
                int count = 0;
                foreach(Product prod in newProducts)
                {
                    count += prod.Packings.Count;
                }
                return count;
            }
        }
        #endregion

        #region Кэширование

        /// <summary>
        /// Must run whenever the set of tries changes, since cached products, counts and barcode
        /// results may come from a replaced trie. The table-update calls and the tries' own caches
        /// are reset too.
        /// </summary>
        public static void ClearCache()
        {
            _count = null;
            productCache.Clear();
            ProductTable.UpdatedTable();
            PackingTable.UpdatedTable();
            barcodeProductCache.Clear();
            barcodeProductsCache.Clear();
            if (trie != null)
                trie.ClearCache();
            if (updateTrie != null)
                updateTrie.ClearCache();
            if (documentTrie != null)
                documentTrie.ClearCache();
            unknownProduct = null;
        }

        #endregion

        #region Конвертация значений доп полей
        /// <summary>
        /// Если доп поле имеет тип отличный от стандартного
        /// для TSD устройства, то оно преобразуется в нужный тип
        /// </summary>
        /// <param name="product"></param>
        /// <param name="docType"></param>
        public static void ConvertFields(PackedProduct product, DocumentType docType)
        {
            // Only fields named by a column of docType are converted, to that column's type code.
            // Other fields stay untouched, and an unsupported type code makes ProcessFieldType
            // throw.
            foreach (FieldValue value in product.Fields)
            {
                FieldInfo fi = docType.Columns.FindByFieldName(value.FieldName);
                if (fi != null)   
                    ProcessFieldType(value, fi.FieldTypeCode);
            }
        }
        #endregion

        #region Фильтрация по идентификатору

        /// <summary>
        /// Отфильтровывает позиции в таблице ключей по идентификатору.
        /// </summary>
        /// <param name="identity">идентификатор</param>
        /// <returns>объект из которого можно получить смещения в таблице ключей</returns>
        public static PackedProductsOffsetList FilterByIdentity(string identity)
        {
            // Returns null when the book cannot be loaded. Otherwise the offsets come from the
            // document, update and main tries in that order.
            if (!CheckBatchProductBook()) return null;
            return FilterByIdentity(identity, documentTrie, updateTrie, trie);
        }

        /// <summary>
        /// Отфильтровывает позиции в таблице ключей по идентификатору.
        /// </summary>
        /// <param name="identity">идентификатор</param>
        /// <returns>объект из которого можно получить смещения в таблице ключей</returns>
        public static PackedProductsOffsetList FilterByIdentity(string identity, Compact.IProductsAccessor first, Compact.IProductsAccessor second, Compact.IProductsAccessor third)
        {
            // Every non-null trie adds its own offset list, possibly empty, so offsets from
            // different tries are kept apart. The result is null only when all three tries are
            // null.
            PackedProductsOffsetList list = null;
            if (first != null)
            {
                IList res = GetOffsetListFromTrie(identity, first);
                list = new PackedProductsOffsetList(first, res);
            }
            if (second != null)
            {
                IList res = GetOffsetListFromTrie(identity, second);
                if (list == null)
                    list = new PackedProductsOffsetList(second, res);
                else
                    list.Add(second, res);
            }

            if (third != null)
            {
                IList tw = GetOffsetListFromTrie(identity, third);
                if (list == null)
                    list = new PackedProductsOffsetList(third, tw);
                else
                    list.Add(third, tw);
            }
            return list;
        }
        #endregion


        #region Обновление из ProductsBook.zip
        /// <summary>
        /// Разархивирует ProductsBook.zip и продолжает загрузку
        /// </summary>
        public static void UpdateFromArc()
        {
            // Throws when ProductsBook.zip is missing.
            UpdateFromArc(true);
        }
        /// <summary>
        /// Разархивирует ProductsBook.zip и продолжает загрузку
        /// </summary>
        public static bool UpdateFromArc(bool throwIfNotExist)
        {
            // Returns whether a reload was done. A main or update archive, or an existing
            // Inventory.cpv for SQLite, triggers _Update.
            string fileName = Path.Combine(PathConfiguration.BooksPath, "ProductsBook.zip");
            bool res = true;
            if (File.Exists(fileName))
            {
                FastZip unwrapper = new FastZip();
                // Extracts into BooksPath, overwriting existing files without a confirmation
                // callback and with empty filters. The archive is deleted afterwards, so the next
                // call does not unpack it again.
                unwrapper.ExtractZip(fileName, PathConfiguration.BooksPath,
                                     FastZip.Overwrite.Always, null, "", "", true, false);
                File.Delete(fileName);
            }
            else
            {
                if (throwIfNotExist)
                    throw new Exception(String.Format(LR.Get("File '{0}' not found for unpacking"), fileName));
                res = false;
            }

            //для update
            string fileNameUpdate = Path.Combine(PathConfiguration.BooksPath, "ProductsUpdate.zip");
            // The update archive alone is enough to trigger a reload. When throwIfNotExist is true
            // and the main archive is missing, the method has already thrown before reaching this
            // check.
            if (File.Exists(fileNameUpdate))
            {
                FastZip unwrapper = new FastZip();
                unwrapper.ExtractZip(fileNameUpdate, PathConfiguration.BooksPath,
                                     FastZip.Overwrite.Always, null, "", "", true, false);
                File.Delete(fileNameUpdate);
                res = true;
            }

            //Если используется SQLite
            string fileNameOnSQLite = Path.Combine(PathConfiguration.BooksPath, "Inventory.cpv");
            // A present SQLite book counts as something to load even without archives, so Update
            // reloads it through _Update.
            if (File.Exists(fileNameOnSQLite))
            {
                res = true;
            }


            // When nothing new is found, false lets Update call _Update itself.
            if (!res)
                return false;
            _Update();
            return true;
        }

        #endregion

        #region Unknown product


        public static Product UnknownProduct
        {
            get
            {
                // Built once and reused until ClearCache drops it. FindById, FindByIds and
                // FindPackingById answer for "*" from this object without searching.
                if (unknownProduct != null)
                    return unknownProduct;
                unknownProduct = new Product();
                // The id "*" is what the lookups compare against. Marking and barcode are empty
                // strings, and the single packing has UnitsQuantity 1 and also serves as the base
                // packing.
                unknownProduct.Id = "*";
                unknownProduct.Marking = "";
                unknownProduct.Barcode = "";
                unknownProduct.Name = LR.Get("unknown product");
                Packing pack = new Packing();
                pack.Id = LR.Get("pcs");
                pack.Name = LR.Get("pcs");
                pack.UnitsQuantity = 1;
                unknownProduct.Packings.Add(pack);
                unknownProduct.BasePackingId = LR.Get("pcs");
                return unknownProduct;
            }
        }

        /// <summary>
        /// An unknown packing id gets a new packing created on the fly, with id and name set to
        /// packingId and UnitsQuantity 1. It is added to the unknown product so later calls return
        /// the same object until ClearCache.
        /// </summary>
        private static Packing GetPackingForUnknown(string packingId)
        {
            Packing p = UnknownProduct.Packings.FindById(packingId, true, false);
            if (p != null) return p;
            p = new Packing();
            // The packing name is set to the id, as there is no other source for a display name.
            p.Id = p.Name = packingId;
            p.UnitsQuantity = 1;
            unknownProduct.Packings.Add(p);
            return p;
        }
        #endregion

        #region Версия и количество

        /// <summary>
        /// Версия основного справочника товаров
        /// </summary>
        public static string Version
        {
            // Empty when device inventory is off or the book file is missing.
            get
            {
                if (!MainApp.DeviceSideInventory)
                    return "";
                if (!File.Exists(PathConfiguration.ProductsBookPath))
                    return "";
                // Called for its side effect of loading the book, which fills the version field
                // read on the next line.
                CheckBatchProductBook();
                return version;
            }
        }

        /// <summary>
        /// Общее количество товаров в справочнике, обновлении и товарах документа
        /// </summary>
        public static int Count
        {
            get
            {
                // A stored value is returned until ClearCache or ClearDocumentProducts resets it.
                if (_count.HasValue)
                    return _count.Value;
                // Device inventory off is cached as 0.
                if (!MainApp.DeviceSideInventory)
                {
                    _count = 0;
                    return 0;
                }
                try
                {
                    // An unavailable book returns 0 without caching it, so the next read tries
                    // again.
                    if (!CheckBatchProductBook(false))
                        return 0;
                    int count = 0;
                    if (trie != null)
                        count = trie.Count;
                    if (documentTrie != null)
                        count += documentTrie.Count;
                    if (updateTrie != null)
                        count += updateTrie.Count;
                    // A plain sum of the three tries. The same product id in several tries is
                    // counted in each of them. Example: 10 + 5 + 100 gives 115.
                    _count = count;
                    return count;
                }
                catch
                {
                    // A failure returns 0 without caching it.
                    return 0;
                }
            }
        }

        #endregion

        #region Документные товары

        /// <summary>
        /// Проверяет, есть ли документные товары для текущего документа
        /// </summary>
        /// <returns></returns>
        public static bool IsDocumentProductExists()
        {
            // Reports whether a document trie is loaded. FindEverywhere checks this before calling
            // the document-only search methods, which use documentTrie without a null check.
            return documentTrie != null;
        }
        /// <summary>
        /// Удаляем таблицу/индекс документных товаров
        /// </summary>
        public static void ClearDocumentProducts()
        {
            // _count is reset only when a trie was actually dropped. productCache is not cleared
            // here; UpdateDocumentTrie clears it once a new trie loads.
            if(documentTrie != null)
            {
                documentTrie.Dispose();
                _count = null;
            }
            documentTrie = null;
        }
        
        /// <summary>
        /// Обновляет таблицу/индекс документных товаров
        /// </summary>
        /// <param name="doc">Документ</param>
        public static void UpdateDocumentTrie(Document doc)
        {
            // The previous document index is dropped first, so a document without a products
            // directory or files ends up with none.
            ClearDocumentProducts();
            // Example: document id "A/1" gives the directory "Products_A_1" under DocumentsPath,
            // with files named "Products_A_1" plus .zip, .xml, .trie and .trie.1.
            string path = GetDocumentProductsDir(doc);
            if (!Directory.Exists(path)) return;
            string fileName = GetDocumentProductsFileName(doc.Id);
            // A pending archive is unpacked and deleted before the file checks, so the extracted
            // files are what gets loaded.
            if (File.Exists(Path.Combine(path, fileName + ".zip")))
            {
                ExtractZipFile(Path.Combine(path, fileName + ".zip"), path);
            }

            // Both the .xml and the .trie file must exist; otherwise the method returns with no
            // document trie.
            if (!File.Exists(Path.Combine(path, fileName + ".xml")) ||
                !File.Exists(Path.Combine(path, fileName + ".trie")))
                return;

            // Caches are cleared before the new trie is set, so results from the former sources
            // are not served once document products take precedence.
            ClearCache();
            documentTrie = new Compact.TrieProductsWrapper(Path.Combine(path, fileName + ".trie"),
                                                           Path.Combine(path, fileName + ".xml"),
                                                           Path.Combine(path, fileName + ".trie.1"));
        }
        
        /// <summary>
        /// Ищет товары документа по штрих коду товара
        /// </summary>
        /// <param name="barcode">штрих код товара</param>
        /// <param name="quick">ускоренный поиск (не брать несколько, прервать при первом найденном)</param>
        /// <returns>найденные товары</returns>
        public static PackedProductCollection FindByProductBarcodeInDocumentProducts(string barcode, bool quick)
        {
            PackedProductCollection lst = null;

           
            // Passing documentTrie as the third trie with the first two null makes the shared
            // dispatcher search the document trie alone. The GetBarcodeInOppositeType form is
            // retried only when that finds nothing.
            lst = _TrieFindByProductBarcode(barcode, quick, null, null, documentTrie);
            if (lst == null || lst.Count == 0)
            {
                string bc = barcode.GetBarcodeInOppositeType();
                if (bc != null)
                    lst = _TrieFindByProductBarcode(bc, quick, null, null, documentTrie);
            }

            return lst;
        }

        /// <summary>
        /// Ищет товары документа по штрих коду упаковки
        /// </summary>
        /// <param name="barcode">Штрих код упаковки</param>
        /// <param name="quick">Ускоренный поиск (не брать несколько, прервать при первом найденном)</param>
        /// <returns>Найденные товары</returns>
        public static PackedProductCollection FindByPackingBarcodeInDocumentProducts(string barcode, bool quick)
        {
            PackedProductCollection lst = null;

            
            lst = _TrieFindByPackingBarcode(barcode, quick, null, null, documentTrie);
            if (lst == null || lst.Count == 0)
            {
                string bc = barcode.GetBarcodeInOppositeType();
                if (bc != null)
                    lst = _TrieFindByPackingBarcode(bc, quick, null, null, documentTrie);
            }
            
            return lst;
        }

        /// <summary>
        /// Ищет товар документа по маркировке или ID
        /// </summary>
        /// <param name="code">код</param>
        /// <param name="quick">Ускоренный поиск (не брать несколько, прервать при первом найденном)</param>
        /// <param name="onlyBase">Только базовая упаковка</param>
        /// <returns>Товары, найденные по маркировке или id</returns>
        public static PackedProductCollection FindByMarkingAndIdInDocumentProducts(string code, bool quick, bool onlyBase)
        {
            // Same document-only trick: the first and second tries are null, so only the document
            // trie is searched.
            PackedProductCollection lst = _TrieFindByMarkingAndId(code, quick, onlyBase, null, null, documentTrie);
            return lst;
        }

        /// <summary>
        /// Ищет товар документа по штих коду товара
        /// </summary>
        /// <param name="barcodeData">Штих код товара с типом <see cref="BarcodeData"/></param>
        /// <param name="quick">Экономить ли ресурсы устройства на время поиска</param>
        /// <returns>Коллекция запакованных товаров, найденных по штрих коду товара</returns>
        public static PackedProductCollection FindByProductBarcodeInDocumentProducts(BarcodeData barcodeData, bool quick)
        {
            // No alternate-form retry for BarcodeData, matching FindByProductBarcode(BarcodeData).
            PackedProductCollection lst = null;

            lst = _TrieFindByProductBarcode(barcodeData, quick, null, null, documentTrie);

            return lst;
        }

        /// <summary>
        /// Ищет товары документа по штрих коду упаковки
        /// </summary>
        /// <param name="barcodeData">Штрих код упаковки с типом <see cref="BarcodeData"/></param>
        /// <param name="quick">Ускоренный поиск (не брать несколько, прервать при первом найденном)</param>
        /// <returns>Найденные товары</returns>
        public static PackedProductCollection FindByPackingBarcodeInDocumentProducts(BarcodeData barcodeData, bool quick)
        {
            // Document-only packing search; common templates and new products are not involved.
            return _TrieFindByPackingBarcode(barcodeData, quick, null, null, documentTrie);
        }
        /// <summary>
        /// Ищет товар в поиске по всем, только на устройстве
        /// </summary>
        /// <param name="barcode">Штрихкод</param>
        /// <param name="ignoreBaseBarcodes">Игнорировать базовые штрихкоды</param>
        /// <param name="quickSelectProduct">Быстрый выбор</param>
        /// <param name="ignoreQuantityPolicy">Игнорировать политику количества товаров</param>
        /// <returns>Коллекция запакованных товаров</returns>
        public static PackedProductCollection FindEverywhereInDocumentProducts(string barcode, bool ignoreBaseBarcodes, bool quickSelectProduct, bool ignoreQuantityPolicy)
        {
            // Document-only version of the device chain: product barcode (unless
            // ignoreBaseBarcodes), then packing barcode, then marking or id. Templates, new
            // products and the server are not consulted, and ignoreQuantityPolicy is not used.
            PackedProductCollection lst = null;

            if (!ignoreBaseBarcodes)
            {
                PackedProductCollection res = null;
                try
                {
                    res = ProductsManager.FindByProductBarcodeInDocumentProducts(barcode, quickSelectProduct);
                }
                catch (Exception ex)
                {
                    Log.Write(LR.Get("Barcode search error") + " 4", ex);
                }
                if (res != null && res.Count > 0) return res;
            }
            try
            {
                lst = ProductsManager.FindByPackingBarcodeInDocumentProducts(barcode, quickSelectProduct);
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Barcode search error") + " 5", ex);
            }
            if (lst != null && lst.Count > 0) return lst;

            // Marking and id are matched with onlyBase false, so all packings of a matched product
            // are included.
            try
            {
                lst = ProductsManager.FindByMarkingAndIdInDocumentProducts(barcode, quickSelectProduct, false);
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Barcode search error") + " 6", ex);
            }


            // May be null when the marking step failed and was logged, and may be empty when
            // nothing matched.
            return lst;
        }

        /// <summary>
        /// Ищет товар в поиске по всем, только на устройстве
        /// </summary>
        /// <param name="barcodeData">Штрихкод</param>
        /// <param name="ignoreBaseBarcodes">Игнорировать базовые штрихкоды</param>
        /// <param name="quickSelectProduct">Быстрый выбор</param>
        /// <param name="ignoreQuantityPolicy">Игнорировать политику количества товаров</param>
        /// <returns>Коллекция запакованных товаров</returns>
        public static PackedProductCollection FindEverywhereInDocumentProducts(BarcodeData barcodeData, bool ignoreBaseBarcodes, bool quickSelectProduct, bool ignoreQuantityPolicy)
        {
            PackedProductCollection lst = null;

            if (!ignoreBaseBarcodes)
            {
                PackedProductCollection res = null;
                try
                {
                    res = ProductsManager.FindByProductBarcodeInDocumentProducts(barcodeData, quickSelectProduct);
                }
                catch (Exception ex)
                {
                    Log.Write(LR.Get("Barcode search error") + " 4", ex);
                }
                if (res != null && res.Count > 0) return res;
            }
            try
            {
                lst = ProductsManager.FindByPackingBarcodeInDocumentProducts(barcodeData, quickSelectProduct);
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Barcode search error") + " 5", ex);
            }
            if (lst != null && lst.Count > 0) return lst;

            try
            {
                lst = ProductsManager.FindByMarkingAndIdInDocumentProducts(barcodeData.BarcodeCleared, quickSelectProduct, false);
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Barcode search error") + " 6", ex);
            }

            return lst;
        }

        private static string GetDocumentProductsDir(Document doc)
        {
            // The document id is sanitized with _pathRegex so ids with separators or wildcards
            // become a single directory name.
            string docid = _pathRegex.Replace(doc.Id, "_");
            return Path.Combine(PathConfiguration.DocumentsPath, DOCUMENT_PRODUCTS_DIR_PREFIX + docid);
        }

        private static string GetDocumentProductsZipFilePath(Document doc)
        {
            // Gives the same path UpdateDocumentTrie builds from GetDocumentProductsDir and
            // GetDocumentProductsFileName plus ".zip".
            string docid = _pathRegex.Replace(doc.Id, "_"); 
            return Path.Combine(GetDocumentProductsDir(doc), DOCUMENT_PRODUCTS_DIR_PREFIX + docid + ".zip");
        }
        
        /// <summary>
        /// распаковать ZIP-файл
        /// </summary>
        /// <param name="archiveFilenameIn"></param>
        /// <param name="outFolder"></param>
        private static void ExtractZipFile(string archiveFilenameIn, string outFolder)
        {
            // Overwrites files in outFolder and deletes the archive afterwards, so the next
            // UpdateDocumentTrie loads the extracted files directly.
            FastZip unwrapper = new FastZip();
            unwrapper.ExtractZip(archiveFilenameIn, outFolder, FastZip.Overwrite.Always, null, "", "", true, false);
            File.Delete(archiveFilenameIn);
        }

        public static string GetDocumentProductsFileName(string docId)
        {
            // Returns the base file name without an extension; callers append .zip, .xml, .trie or
            // .trie.1.
            string docid = _pathRegex.Replace(docId, "_");
            return DOCUMENT_PRODUCTS_DIR_PREFIX + docid;
        }
        #endregion

        #endregion Вспомогательное и работа с внутренним хранилищем данных

        #region Внутренние переменные

        #region Trie

        #region Dispatching

        private static PackedProductCollection _TrieFindByProductBarcode(string barcode, bool quick)
        {
            // Returns an empty collection when the book cannot be loaded, whereas the
            // packing-barcode dispatcher returns null in that case.
            if (!CheckBatchProductBook()) return new PackedProductCollection();
            return _TrieFindByProductBarcode(barcode, quick, documentTrie, updateTrie, trie);
        }

        private static PackedProductCollection _TrieFindByProductBarcode(BarcodeData barcodeData, bool quick)
        {
            if (!CheckBatchProductBook()) return new PackedProductCollection();
            return _TrieFindByProductBarcode(barcodeData, quick, documentTrie, updateTrie, trie);
        }

        private static PackedProductCollection _TrieFindByProductBarcode(string barcode, bool quick, Compact.IProductsAccessor first, Compact.IProductsAccessor second, Compact.IProductsAccessor third)
        {
            // Three-tier merge, searched in the order first (document), second (update), third
            // (main). In quick mode a non-empty tier ends the search. Later tiers add only
            // products whose id is absent from the earlier tiers. The third trie must not be null.
            if (first == null)
            {
                if (second == null)
                {
                    return third.FindByProductBarcode(barcode, quick);
                }
                else
                {
                    PackedProductCollection res;                    
                    res = second.FindByProductBarcode(barcode, quick);
                    if (res.Count > 0 && quick) return res;
                    _TrieFindByProductBarcodeInNextTrie(barcode, quick, res, third, second);
                    return res;
                }
            }
            else
            {
                // Example: the update trie holds A with barcode X, the main trie holds A and B
                // with X, and there is no document trie. The result is A from the update and B
                // from the main trie, because the main trie's A is hidden by id.
                PackedProductCollection res;
                res = first.FindByProductBarcode(barcode, quick);
                if (res.Count > 0 && quick) return res;
                if (second != null)
                    _TrieFindByProductBarcodeInNextTrie(barcode, quick, res, second, first);
                
                third.FindByProductBarcode(barcode, quick);
                _TrieFindByProductBarcodeInNextTrie(barcode, quick, res, third, first, second);

                return res;
            }
        }

        private static PackedProductCollection _TrieFindByProductBarcode(BarcodeData barcodeData, bool quick, Compact.IProductsAccessor first, Compact.IProductsAccessor second, Compact.IProductsAccessor third)
        {

            if (first == null)
            {
                if (second == null)
                {
                    return third.FindByProductBarcode(barcodeData, quick);
                }
                else
                {
                    PackedProductCollection res;
                    res = second.FindByProductBarcode(barcodeData, quick);
                    if (res.Count > 0 && quick) return res;
                    _TrieFindByProductBarcodeInNextTrie(barcodeData, quick, res, third, second);
                    return res;
                }
            }
            else
            {
                PackedProductCollection res;
                res = first.FindByProductBarcode(barcodeData, quick);
                if (res.Count > 0 && quick) return res;
                if (second != null)
                    _TrieFindByProductBarcodeInNextTrie(barcodeData, quick, res, second, first);

                _TrieFindByProductBarcodeInNextTrie(barcodeData, quick, res, third, first, second);
                return res;
            }
        }

        private static void _TrieFindByProductBarcodeInNextTrie(string barcode, bool quick, PackedProductCollection res, Compact.IProductsAccessor nextTrie, params Compact.IProductsAccessor[] trieForExclude)
        {
            // A later-tier hit is dropped if any earlier trie contains the product id at all, even
            // with a different barcode there. Example: the update trie has A with new barcode Y
            // and the main trie has A with old barcode X, so searching X returns nothing for A.
            foreach (PackedProduct p in nextTrie.FindByProductBarcode(barcode, quick))
            {
                bool skip = false;
                foreach (Compact.IProductsAccessor t in trieForExclude)
                {
                    if (t == null) continue;
                    if (t.ContainsWithId(p.ProductId))
                    {
                        skip = true;
                        break;
                    }
                }
                if (skip) continue;
                res.Add(p);
            }
        }

        private static void _TrieFindByProductBarcodeInNextTrie(BarcodeData barcodeData, bool quick, PackedProductCollection res, Compact.IProductsAccessor nextTrie, params Compact.IProductsAccessor[] trieForExclude)
        {
            // Unlike the string helper, this one accepts a null next trie and does nothing, which
            // covers setups without an update trie.
            if (nextTrie == null) return;
            foreach (PackedProduct p in nextTrie.FindByProductBarcode(barcodeData, quick))
            {
                bool skip = false;
                foreach (Compact.IProductsAccessor t in trieForExclude)
                {
                    if (t == null) continue;
                    if (t.ContainsWithId(p.ProductId))
                    {
                        skip = true;
                        break;
                    }
                }
                if (skip) continue;
                res.Add(p);
            }
        }



        private static Product _FindById(string id)
        {
            Product prod = null;
            // The first mode that finds the product wins. Server modes send the mode string, while
            // device modes search the tries without one.
            CombinedDataSearchMode[] searchOrder = Environment.ProductSchema.SearchOrder.GetCombinedModes();
            for (int i = 0; i < searchOrder.Length; i++)
            {
                if (searchOrder[i].HasServerOrErp())
                    prod = _FindById(id, true, searchOrder[i].ToCombinedString());
                else
                    prod = _FindById(id, false);
                if (prod != null)
                    break;
            }
            return prod;
        }

        private static Product _FindById(string id, bool server)
        {
            return _FindById(id, server, null);
        }

        private static Product _FindById(string id, bool server, string modeStr)
        {
            Product prod = null;
            // The server branch runs only with server inventory on. With a mode, the id is
            // replaced by serialized InvokeArgs carrying the product id and the search mode.
            if (server)
            {
                if (MainApp.ServerSideInventory)
                {
                    if (!string.IsNullOrEmpty(modeStr))
                    {
                        var invokeArgs = new InvokeArgs();
                        invokeArgs.AddArg("productId", id);
                        invokeArgs.AddArg("searchMode", modeStr);
                        id = DataExchanging.SaveObjectToString(invokeArgs);
                    }
                    prod = DataExchanging.GetProductById(id);
                }
            }
            else
            {
                // The device branch searches document, update and then main tries, so the newest
                // copy of an id wins. It returns null when the book cannot be loaded.
                if (MainApp.DeviceSideInventory)
                {
                    if (!CheckBatchProductBook()) return null;
                    if (documentTrie != null) 
                        prod = documentTrie.FindById(id);
                    if (prod == null && updateTrie != null)
                        prod = updateTrie.FindById(id);
                    if (prod == null && trie != null)
                        prod = trie.FindById(id);
                }
            }

            // Every found product goes through AddToCache, which merges packings with an already
            // cached object of the same id.
            if (prod != null)
                AddToCache(prod);
            return prod;
        }

        private static Product FindByIds(Product cacheproduct, string productId, string packingId, bool server, bool searchOnServer, string modeStr)
        {
            Product res = null;
            // Server mode. Without a cached product it fetches by ids and caches the result,
            // skipping the fetch when searchOnServer is false. With a cached product that lacks
            // the packing it fetches only that packing and attaches it.
            if (server)
            {
                if (MainApp.ServerSideInventory)
                {
                    if (cacheproduct == null)
                    {
                        // searchOnServer false ends server modes with null, so CacheProductsByIds
                        // can resolve items locally without one request per item.
                        if (!searchOnServer) return null;
                        if (!string.IsNullOrEmpty(modeStr))
                        {
                            var invokeArgs = new InvokeArgs();
                            invokeArgs.AddArg("productId", productId);
                            invokeArgs.AddArg("searchMode", modeStr);
                            productId = DataExchanging.SaveObjectToString(invokeArgs);
                        }
                        cacheproduct = DataExchanging.GetProductByIds(productId, packingId);
                        if (cacheproduct != null)
                            AddToCache(cacheproduct);
                        res = cacheproduct;
                    }
                    else
                    {
                        // Here searchOnServer is passed as the server flag of FindPackingById, so
                        // with it false the missing packing is looked up on the device instead.
                        Packing packing = cacheproduct.Packings.FindById(packingId);
                        if (packing == null)
                        {
                            packing = FindPackingById(productId, packingId, searchOnServer, modeStr);
                            if (packing != null)
                                if (!cacheproduct.Packings.Contains(packing))
                                   cacheproduct.Packings.Add(packing);
                        }
                        res = cacheproduct;
                    }
                }
            }
            else
            {
                // Device mode returns the cached product even if the packing was not found in it,
                // and otherwise looks up by product id only; the packing id plays no part here.
                if (cacheproduct != null)
                    res = cacheproduct;
                else
                    res = _FindById(productId, false);
            }
            return res;    
        }

        #region Dictionary for caching document items

        /// <summary>
        /// Document items already passed to CacheProductsByIds; the values are always null and only
        /// the keys matter. A null dictionary means caching is off.
        /// </summary>
        private static Dictionary<DocumentItem, object> cachedItems;

        /// <summary>
        /// Guards CacheProductsByFirstDocumentItem so two windows are not collected and requested
        /// at once.
        /// </summary>
        private static object docItemsProductsCacheLock = new object();

        public static void CacheProductsByIds(System.Collections.IList docItems, bool cacheLoadedItems)
        {
            // Parallel lists: the same index in both lists forms one product/packing pair for the
            // batch request.
            StringCollection cachedProductIds = new StringCollection();
            StringCollection cachedPackingIds = new StringCollection();

            foreach(DocumentItem docItem in docItems)
            {
                string productId = string.Empty;
                if (docItem.ProductId != null)
                    productId = docItem.ProductId;
                string packingId = string.Empty;
                if (docItem.PackingId != null)
                    packingId = docItem.PackingId;

                // Resolves locally first, with searchOnServer false, so only items missing locally
                // are sent to the server in one batch.
                Product prod = FindByIds(productId, packingId, false);
                if (prod == null)
                {
                    // A pair is skipped when the first earlier pair with that product id also has
                    // this packing id; IndexOf finds only the first occurrence.
                    int index = cachedProductIds.IndexOf(productId);
                    if (index == -1 || cachedPackingIds[index] != packingId)
                    {
                        cachedProductIds.Add(productId);
                        cachedPackingIds.Add(packingId);
                    }
                }
                else
                {
                    AddToCache(prod);
                }
            }
            
            ProductCollection cachedProducts = null;
            
            // The server is contacted only if at least one item could not be resolved locally.
            bool anyFound = cachedProductIds.Count > 0;
            if (anyFound)
            {
                // Products returned by the batch request are added to productCache one by one;
                // null entries are skipped.
                cachedProducts = DataExchanging.GetProductsByIds(cachedProductIds, cachedPackingIds);
                if (cachedProducts != null)
                {
                    foreach (Product p in cachedProducts)
                    {
                        if (p != null)
                            AddToCache(p);
                    }
                }
            }

            // With recording on, every item is marked as handled. An item whose product is still
            // uncached after a batch request, and absent from the returned set, gets a
            // placeholder, so later lookups return null without another request.
            if(cacheLoadedItems && cachedItems != null)
                foreach(DocumentItem docItem in docItems)
                {
                    cachedItems[docItem] = null;
                    // The placeholder is written only when a request was made; with nothing
                    // requested, every item was already resolved locally.
                    if (anyFound && !productCache.ContainsKey(docItem.ProductId))
                    {
                        if(cachedProducts == null || cachedProducts.FindById(docItem.ProductId) == null)
                        productCache[docItem.ProductId] = GetNotFoundProduct(docItem.ProductId, docItem.PackingId);
                    }
                }
        }

        #endregion  Dictionary for caching document items

        private static Packing FindPackingById(string productId, string packingId, bool server, string modeStr)
        {
            // The unknown product "*" is answered from GetPackingForUnknown before any server or
            // device lookup.
            if (productId == UnknownProduct.Id)
                return GetPackingForUnknown(packingId);

            Packing res = null;
            if (server)
            {
                if (MainApp.ServerSideInventory)
                {
                    if (!string.IsNullOrEmpty(modeStr))
                    {
                        var invokeArgs = new InvokeArgs();
                        invokeArgs.AddArg("productId", productId);
                        invokeArgs.AddArg("searchMode", modeStr);
                        productId = DataExchanging.SaveObjectToString(invokeArgs);
                    }
                    // A server miss returns null at once. A hit is added to a cached product with
                    // the matching key when that product lacks the packing, so later FindByIds
                    // calls find it in the cache.
                    res = DataExchanging.GetPackingById(productId, packingId);
                    if (res == null)
                        return null;
                    Product product = productCache[productId];
                    if (product != null && !product.Packings.Contains(packingId))
                        product.Packings.Add(res);
                }
            }
            else
            {
                // The device branch loads the product through _FindById, which also caches it, and
                // then picks the packing by id. The result is null if the book cannot be loaded or
                // the product is missing.
                if (MainApp.DeviceSideInventory)
                {
                    if (!CheckBatchProductBook()) return null;
                    Product prod = _FindById(productId, false);
                    if (prod == null) return null;
                    res = prod.Packings.FindById(packingId, true, false);
                }
            }
            return res;    
        }

        private static PackedProductCollection _TrieFindByPackingBarcode(string barcode, bool quick, bool withCommonTemplates, BarcodeSearchContext searchContext)
        {
            // Returns null, not an empty collection, when the book cannot be loaded; callers check
            // for both.
            if (!CheckBatchProductBook()) return null;

            // A template hit is returned directly and the trie lookup is skipped, so template
            // results take precedence over a literal packing barcode.
            if (withCommonTemplates)
            {
                PackedProductCollection res = FindByCommonTemplates(barcode, searchContext);
                if (res != null) return res;
            }

            // Merges the document, update and main tries with the same id-based hiding as the
            // product-barcode search.
            return _TrieFindByPackingBarcode(barcode, quick, documentTrie, updateTrie, trie);
        }

        private static PackedProductCollection _TrieFindByPackingBarcode(BarcodeData barcodeData, bool quick, bool withCommonTemplates, BarcodeSearchContext searchContext)
        {
            if (!CheckBatchProductBook()) return null;

            if (withCommonTemplates)
            {
                PackedProductCollection res = FindByCommonTemplates(barcodeData.BarcodeCleared, searchContext);
                if (res != null) return res;
            }

            return _TrieFindByPackingBarcode(barcodeData, quick, documentTrie, updateTrie, trie);
        }

        /// <summary>
        /// Same tier logic as _TrieFindByProductBarcode, applied to packing barcodes; the third
        /// trie must not be null.
        /// </summary>
        private static PackedProductCollection _TrieFindByPackingBarcode(string barcode, bool quick, Compact.IProductsAccessor first, Compact.IProductsAccessor second, Compact.IProductsAccessor third)
        {
            if (first == null)
            {
                if (second == null)
                {
                    return third.FindByPackingBarcode(barcode, quick);
                }
                else
                {
                    PackedProductCollection res;
                    res = second.FindByPackingBarcode(barcode, quick);
                    if (res.Count > 0 && quick) return res;
                    _TrieFindByPackingBarcodeInNextTrie(barcode, quick, res, third, second);
                    return res;
                }
            }
            else
            {
                PackedProductCollection res;
                res = first.FindByPackingBarcode(barcode, quick);
                if (res.Count > 0 && quick) return res;
                if (second != null)
                    _TrieFindByPackingBarcodeInNextTrie(barcode, quick, res, second, first);

                third.FindByPackingBarcode(barcode, quick);
                _TrieFindByPackingBarcodeInNextTrie(barcode, quick, res, third, first, second);
                return res;
            }
        }

        private static PackedProductCollection _TrieFindByPackingBarcode(BarcodeData barcodeData, bool quick, Compact.IProductsAccessor first, Compact.IProductsAccessor second, Compact.IProductsAccessor third)
        {
            if (first == null)
            {
                if (second == null)
                {
                    return third.FindByPackingBarcode(barcodeData, quick);
                }
                else
                {
                    PackedProductCollection res;
                    res = second.FindByPackingBarcode(barcodeData, quick);
                    if (res.Count > 0 && quick) return res;
                    _TrieFindByPackingBarcodeInNextTrie(barcodeData, quick, res, third, second);
                    return res;
                }
            }
            else
            {
                PackedProductCollection res;
                res = first.FindByPackingBarcode(barcodeData, quick);
                if (res.Count > 0 && quick) return res;
                if (second != null)
                {
                    _TrieFindByPackingBarcodeInNextTrie(barcodeData, quick, res, second, first);
                    // In the BarcodeData version, quick mode may also stop after the update trie,
                    // before the main trie is searched.
                    if (res.Count > 0 && quick) return res;
                }

                _TrieFindByPackingBarcodeInNextTrie(barcodeData, quick, res, third, first, second);
                return res;
            }
        }

        private static void _TrieFindByPackingBarcodeInNextTrie(string barcode, bool quick, PackedProductCollection res, Compact.IProductsAccessor nextTrie, params Compact.IProductsAccessor[] trieForExclude)
        {
            // Later-tier packing hits are dropped when an earlier trie contains the product id, so
            // a product's newer packings hide the older ones entirely.
            foreach (PackedProduct p in nextTrie.FindByPackingBarcode(barcode, quick))
            {
                bool skip = false;
                foreach (Compact.IProductsAccessor t in trieForExclude)
                {
                    if (t == null) continue;
                    if (t.ContainsWithId(p.ProductId))
                    {
                        skip = true;
                        break;
                    }
                }
                if (skip) continue;
                res.Add(p);
            }
        }

        private static void _TrieFindByPackingBarcodeInNextTrie(BarcodeData barcodeData, bool quick, PackedProductCollection res, Compact.IProductsAccessor nextTrie, params Compact.IProductsAccessor[] trieForExclude)
        {
            // A null next trie is a no-op here.
            if (nextTrie == null) return;
            foreach (PackedProduct p in nextTrie.FindByPackingBarcode(barcodeData, quick))
            {
                bool skip = false;
                foreach (Compact.IProductsAccessor t in trieForExclude)
                {
                    if (t == null) continue;
                    if (t.ContainsWithId(p.ProductId))
                    {
                        skip = true;
                        break;
                    }
                }
                if (skip) continue;
                res.Add(p);
            }
        }

        //Поиск в новых продуктах
        private static void FindNewPackingsByBarcode(string barcode, PackedProductCollection findProds)
        {
            // Adds global and then session new-product packings matched by packing barcode,
            // skipping product ids already in findProds.
            foreach (PackedProduct p in ProductsManager.NewProducts.FindByPackingBarcode(barcode))
            {
                if (findProds.FindByProductId(p.Product.Id).Count == 0)
                    findProds.Add(p);
            }
            if (ActionSession.ActiveSession != null)
            {
                foreach (PackedProduct p in ActionSession.ActiveSession.NewProducts.FindByPackingBarcode(barcode))
                {
                    if (findProds.FindByProductId(p.Product.Id).Count == 0)
                        findProds.Add(p);
                }
            }
        }

        #endregion

        #region Поиск по маскам штрихкодов (шаблонам)

        private static PackedProductCollection FindByCommonTemplates(string barcode, BarcodeSearchContext searchContext)
        {
            try
            {
                // No templates means null, which lets the callers continue with the plain trie
                // search.
                if (Environment.ProductSchema.CommonTemplates == null || Environment.ProductSchema.CommonTemplates.Count == 0) return null;

                foreach (string template in Environment.ProductSchema.CommonTemplates)
                {
                    // Templates are tried in schema order, and the first one that yields a
                    // non-empty product collection ends the search. Templates that fail to parse
                    // or do not match the barcode are skipped.
                    TemplateDescription templateDescription = TemplateParser.ProcessTemplate(template);
                    if (templateDescription == null)
                        continue;

                    // A null parse result means the barcode does not fit this template.
                    ParsingResult parsingResult = TemplateParser.Parse(barcode, templateDescription);
                    if (parsingResult == null)
                        continue;

                    // A template giving a product id resolves it through FindById. The result has
                    // no packing yet, which is filled in below.
                    string productId = parsingResult.Values["ProductId"];
                    PackedProductCollection pCollection = null;
                    if (!string.IsNullOrEmpty(productId))
                    {
                        Product product = ProductsManager.FindById(productId);
                        if (product == null)
                            continue;
                        
                        pCollection = new PackedProductCollection();
                        PackedProduct pp = new PackedProduct();
                        pp.Product = product;
                        pCollection.Add(pp);
                    }
                    else
                    {
                        // A template giving an embedded barcode searches again with it. A template
                        // that returns the input barcode unchanged is skipped with a warning,
                        // since searching it again would only repeat this lookup.
                        string barcode2 = parsingResult.Values["Barcode"];
                        if (string.IsNullOrEmpty(barcode2))
                            continue;
                        if (barcode == barcode2)
                        {
                            Log.Write(string.Format("FindByCommonTemplates Шаблон '{0}' возвращает оригинальный штрих код", template), Log.LogType.Warning);
                            continue;
                        }
                        // The nested search passes the same searchContext along, so a chain of
                        // templates that leads back to a barcode already recorded there stops
                        // instead of looping.
                        PackedProductCollection res = ProductsManager.FindEverywhereInt(barcode2,
                                                                                  false, false, false, searchContext);
                        if (res == null || res.Count==0)
                            continue;

                        pCollection = res;
                    }

                    if (pCollection != null)
                    {
                        // Entries without a packing get the packing named by the template's
                        // PackingId if the product has it, and otherwise the product's base
                        // packing.
                        foreach (PackedProduct pp in pCollection)
                        {
                            if (pp.Packing == null)
                            {
                                Packing packing = null;
                                string packingId = parsingResult.Values["PackingId"];
                                if (!string.IsNullOrEmpty(packingId))
                                {
                                    packing = pp.Product.Packings.FindById(packingId);
                                }

                                if (packing == null)
                                {
                                    packing = pp.Product.BasePacking;
                                }
                                pp.Packing = packing;
                            }
                        }

                        // Every remaining parsed value is applied to every entry of the
                        // collection. ProductId, PackingId and Barcode were used above and are
                        // skipped here.
                        foreach (PackedProduct pp in pCollection)
                        {
                            foreach (string field in parsingResult.Values.Keys)
                            {
                                if (field == "ProductId" || field == "PackingId" || field == "Barcode")
                                    continue;

                                // SKU and SSCC both write to SSCC; if a template has both, the one
                                // enumerated last wins. Empty values are ignored.
                                if (field == "SKU" || field=="SSCC")
                                {
                                    string val = parsingResult.Values[field];
                                    if (val != null && val != string.Empty) 
                                        pp.SSCC = val;
                                }
                                else if (field == "Date" || field == "RegisteredDate")
                                {
                                    // Dates are parsed exactly with the template's pattern for
                                    // that field under the invariant culture. A value that does
                                    // not fit the pattern throws, the outer catch logs it and the
                                    // method returns null, so the remaining templates are not
                                    // tried.
                                    string val = parsingResult.Values[field];

                                    if (val != null && val != string.Empty)
                                    {
                                        String patternInfo = parsingResult.PatternInfos[field];
                                        pp.RegistrationDate = DateTime.ParseExact(val, patternInfo,
                                                                                  CultureInfo.InvariantCulture);
                                    }
                                }
                                else if (field == "ExpDate" || field == "ExpiredDate")
                                {
                                    string val = parsingResult.Values[field];

                                    if (val != null && val != string.Empty)
                                    {
                                        String patternInfo = parsingResult.PatternInfos[field];
                                        pp.ExpiredDate = DateTime.ParseExact(val, patternInfo,
                                                                             CultureInfo.InvariantCulture);
                                    }
                                    
                                        
                                }
                                else if (field == "Quantity")
                                {
                                    // The quantity is converted using the pattern info for
                                    // "Quantity" and stored on the packed product.
                                    string val = parsingResult.Values["Quantity"];
                                    if (val != null && val != string.Empty)
                                    {
                                        pp.Quantity = AdvancedOps.ConvertToDecimal(val, parsingResult.PatternInfos["Quantity"]);
                                    }
                                }
                                else
                                {
                                    // Any other field becomes a custom field. Its type is inferred
                                    // from the pattern info: a pattern containing a dot is tried
                                    // as a double, a purely numeric pattern keeps the string, and
                                    // anything else is tried as a date format, falling back to the
                                    // string.
                                    FieldValue fieldValue = new FieldValue();
                                    fieldValue.FieldName = field;
                                    string fieldStringValue = parsingResult.Values[field];
                                    String valueCharAttribute = parsingResult.PatternInfos[field];
                                    Boolean doubleTypeAssigned = false;
                                    // В ValueCharAttribute кодируется число десятичных знаков после запятой
                                    // если есть точка - то это дробный тип
                                    // если точки нет - то это дата или строка
                                    if (valueCharAttribute.IndexOf('.') >= 0)
                                    {
                                        try
                                        {
                                           double fieldValueD = AdvancedOps.ConvertToDouble(fieldStringValue, valueCharAttribute);
                                           fieldValue.Value = fieldValueD;
                                           doubleTypeAssigned = true;
                                        }
                                        catch { }
                                    }
                                    // Reached when the pattern has no dot or the double conversion
                                    // failed.
                                    if (doubleTypeAssigned == false)
                                    {
                                        // либо строковый, либо дата,
                                        // если дата сконвертируется в число, то это не дата
                                        try
                                        {
                                            // A pattern that parses as an integer marks a plain
                                            // string field; the parsed number itself is discarded.
                                            Convert.ToInt32(valueCharAttribute);
                                            fieldValue.Value = fieldStringValue;
                                        }
                                        catch
                                        {// если не число, то остается попытка конвертации в дату
                                            try
                                            {
                                                // A non-numeric pattern such as "yyMMdd" is used as
                                                // the date format. A value that does not fit falls
                                                // back to the raw string.
                                                fieldValue.Value = DateTime.ParseExact(fieldStringValue, valueCharAttribute,
                                                                                              CultureInfo.InvariantCulture);
                                            }
                                            catch
                                            {
                                                fieldValue.Value = fieldStringValue;
                                            }
                                        }
                                    }
                                    // A null value is stored as an empty string, so SetField never
                                    // receives null here.
                                    if (fieldValue.Value == null)
                                        fieldValue.Value = string.Empty;
                                    pp.SetField(fieldValue.FieldName, fieldValue.Value);
                                }
                            }
                        }

                        // Returns as soon as one template has produced results.
                        return pCollection;
                    }
                    
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and the method returns null, so a broken template makes the
                // caller fall back to the plain trie search.
                Log.Write(LR.Get("Search for common templates"), ex);
            }
            return null;
        }
        #endregion

        #region Обновление

        private static void _Update()
        {
            try
            {
                // Caches are cleared before the tries are replaced, so nothing cached from the old
                // book survives the reload.
                ClearCache();
                if (MainApp.DeviceSideInventory)
                {
                    // Waits for the storage card where needed, then disposes the main trie and
                    // drops the update so CheckBatchProductBook loads both from the files again.
                    ConnectionManager.WaitForSDCardIfNeeded();
                    if (trie != null)
                    {
                        trie.Dispose();
                        trie = null;
                    }
                    ClearUpdateData();
                    // Without a book file the tries stay unloaded and no error is raised;
                    // CheckBatchProductBook will answer false later.
                    if (File.Exists(PathConfiguration.ProductsBookPath))
                    {
                        // Clearing the flag re-enables error reporting, so a failed reload is
                        // logged and shown even if an earlier failure had been.
                        checkExcWriten = false;
                        if (!CheckBatchProductBook())
                            throw new Exception(LR.Get("Not all files are available for the product directory."));
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Loading the product directory"), ex);
                Alnotor.CompactForms.MessageBox.Show(LR.Get("Error loading the product directory. For more information, see the log file."));
            }
        }

        /// <summary>
        /// Загружает индекс основного справочника товаров
        /// </summary>
        public static void UpdateTrie()
        {
            lock (_trieUpdateLock)
            {
                // Runs under _trieUpdateLock. The old main trie is disposed first, and the version
                // fields are refreshed from the new accessor.
                string booksPath = PathConfiguration.BooksPath;
                if (trie != null)
                    trie.Dispose();
                bool isSQLite = SQLiteBaseProductsManager.IsSQLite;
                // With SQLite storage, the helper removes the XML book files and then adjusts the
                // journal mode.
                if (isSQLite)
                {
                    SQLiteInventoryHelper.RemoveFilesProductsBookXML();
                    SQLiteInventoryHelper.CheckAndSwitchJournalMode();
                }
                // Trie storage needs the trie file, the book XML and the lookup file. SQLite uses
                // the shared accessor instance.
                if (!isSQLite)
                    trie = new Compact.TrieProductsWrapper(Path.Combine(booksPath, "products.trie"), PathConfiguration.ProductsBookPath, PathConfiguration.ProductsLookupPath);
                else
                    trie = SQLiteProductsAccessor.Instance;
                // version and updateVersionInMainBook always describe the currently loaded main
                // book; UpdateUpdTrie compares against version.
                version = trie.Version;
                updateVersionInMainBook = trie.SubVersion;
            }
        }

        private static bool CheckBatchProductBook()
        {
            // The default does not force logging, though the overload forces it when server
            // inventory is off.
            return CheckBatchProductBook(false);
        }

        /// <summary>
        /// Проверяет наличие справочника товаров и при необходимости загружает его индексы
        /// </summary>
        /// <param name="writeExc">Записывать ли ошибку в лог</param>
        private static bool CheckBatchProductBook(bool writeExc)
        {
            // Lazily loads the book. It returns true when a main trie is loaded, or when only a
            // document trie exists and the main files are missing. Failures are logged once, then
            // suppressed until _Update clears checkExcWriten.
            bool notLoadedWarning = false;
            try
            {
                // Fast path: once the main trie is loaded, nothing is checked again until _Update
                // or Deinitialize clears it.
                if (trie != null)
                    return true;
                if (!MainApp.DeviceSideInventory)
                    return false;
                // When the device book is the only product source, load problems are always worth
                // reporting.
                if (!MainApp.ServerSideInventory)
                    writeExc = true;
                // Example: with no server and no book, the first call logs a warning and sets
                // checkExcWriten, and later calls return false silently.
                writeExc = writeExc && !checkExcWriten;

                if (!SQLiteBaseProductsManager.IsSQLite)
                {
                    if (!File.Exists(PathConfiguration.ProductsBookPath))
                    {
                        // A document trie alone counts as an available book, so document-only
                        // searches work before the main book is uploaded.
                        if (documentTrie != null)
                            return true;
                        if (writeExc)
                        {
                            notLoadedWarning = true;
                            throw new Exception(LR.Get("The product directory has not yet been uploaded to the TSD"));
                        }
                        return false;
                    }

                    string booksPath = PathConfiguration.BooksPath;
                    // Trie storage needs products.trie and its three numbered companion files next
                    // to the book; any one missing means the book is unavailable.
                    if (!File.Exists(Path.Combine(booksPath, "products.trie")) ||
                        !File.Exists(Path.Combine(booksPath, "products.trie.1")) ||
                        !File.Exists(Path.Combine(booksPath, "products.trie.2")) ||
                        !File.Exists(Path.Combine(booksPath, "products.trie.3")))
                    {
                        if (documentTrie != null)
                            return true;
                        if (writeExc)
                            throw new Exception(LR.Get("Missing index file for the product directory."));
                        return false;
                    }
                }

                // The update trie is loaded together with the main trie, and only when the main
                // trie was not loaded yet. A version mismatch in the update makes UpdateUpdTrie
                // throw, and this whole check then fails.
                try
                {
                    if (trie == null)
                        UpdateTrie();
                    UpdateUpdTrie();
                }
                catch (Exception)
                {
                    if (writeExc)
                        throw;
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // A missing book is logged as an informational warning; every other failure is
                // logged as an error.
                if (notLoadedWarning)
                    Log.Write(LR.Get("Warning!") + " " + ex.Message, null, Log.LogType.Info);
                else
                    Log.Write("CheckBatchProductBook", ex);
                checkExcWriten = true;
                return false;
            }
        }

        /// <summary>
        /// Удаляет файлы обновления справочника товаров
        /// </summary>
        public static void RemoveUpdate()
        {
            ClearUpdateData();
            // The loaded update is dropped before its files are deleted. File.Delete does not
            // throw for a missing file, so a partly present update is removed without error.
            string booksPath = PathConfiguration.BooksPath;
            try
            {
                File.Delete(Path.Combine(booksPath, "ProductsUpdate.zip"));
                File.Delete(Path.Combine(booksPath, "ProductsUpdate.xml"));
                File.Delete(Path.Combine(booksPath, "productsUpdate.trie"));
                File.Delete(Path.Combine(booksPath, "productsUpdate.trie.1"));
                File.Delete(Path.Combine(booksPath, "productsUpdate.trie.2"));
                File.Delete(Path.Combine(booksPath, "productsUpdate.trie.3"));
            }
            catch (Exception ex)
            {
                Log.Write("ProductsManager.RemoveUpdate", ex);
            }
        }

        /// <summary>
        /// Определяет, нужно ли загружать полный справочник товаров по версии на сервере
        /// </summary>
        public static bool NeedToLoadFullBook(string serverVersion)
        {
            // Empty server version forces a full download.
            if (string.IsNullOrEmpty(serverVersion))
                return true;
            // An exact match with the local full version means nothing is needed.
            if (serverVersion == GetFullVersion())
                return false;
            // Otherwise only the base versions are compared. Example: server "12_upd_4" against
            // local "12_upd_3" with version "12" gives false (an update suffices), while server
            // "13" gives true.
            int updIndex = serverVersion.IndexOf("_upd_");
            if (updIndex > -1)
                serverVersion = serverVersion.Substring(0, updIndex);
            return serverVersion != version;
        }

        private static void ClearUpdateData()
        {
            // Disposes and forgets the update trie and clears its version; _count is not reset
            // here.
            if (updateTrie != null)
                updateTrie.Dispose();
            updateTrie = null;
            updateVersion = "";
        }

        private static void UpdateUpdTrie()
        {
            lock (_trieUpdateLock)
            {
                // SQLite storage has no separate update trie.
                if (SQLiteBaseProductsManager.IsSQLite)
                    return;

                string booksPath = PathConfiguration.BooksPath;
                ClearUpdateData();
                // Both ProductsUpdate.xml and ProductsUpdate.trie must exist; otherwise no update
                // is loaded and no error is raised.
                if (!File.Exists(Path.Combine(booksPath, "ProductsUpdate.xml")) ||
                    !File.Exists(Path.Combine(booksPath, "ProductsUpdate.trie")))
                    return;

                updateTrie = new Compact.TrieProductsWrapper(Path.Combine(booksPath, "ProductsUpdate.trie"),
                                                             Path.Combine(booksPath, "ProductsUpdate.xml"),
                                                             Path.Combine(booksPath, "ProductsUpdate.trie.1"));
                // The update is accepted only if its version equals the main book's version and it
                // has a sub-version. Otherwise it is disposed and the exception is rethrown to
                // CheckBatchProductBook.
                try
                {
                    object ver = updateTrie.Version;
                    if (ver == null)
                        throw new Exception(LR.Get("Couldn't load the item reference version from the update file."));
                    string updVersion = ver.ToString();
                    // Main book version must be loaded before this runs, which UpdateTrie
                    // guarantees when called through CheckBatchProductBook.
                    if (version != updVersion)
                        throw new Exception(string.Format(LR.Get("The version of the product directory and the update file does not match: {0} - {1}. This update will not be counted."), version, updVersion));
                    ver = updateTrie.SubVersion;
                    if (ver == null)
                        throw new Exception(LR.Get("Couldn't load the version of the item update file."));
                    updateVersion = ver.ToString();
                }
                catch
                {
                    ClearUpdateData();
                    throw;
                }
            }
        }

        private static PackedProductCollection _TrieFindByMarkingAndId(string code, bool quick, bool onlyBase)
        {
            if (!CheckBatchProductBook()) return new PackedProductCollection();

            // A document hit is returned alone, without merging update or main results, unlike the
            // barcode searches.
            if (documentTrie != null)
            {
                PackedProductCollection ppc = documentTrie.FindByMarkingAndId(code, quick, onlyBase);
                if (ppc != null && ppc.Count > 0) return ppc;
            }
            // Without an update the main trie answers directly, and an empty collection is
            // returned when no main trie exists.
            if (updateTrie == null)
            {
                if (trie != null)
                    return trie.FindByMarkingAndId(code, quick, onlyBase);
                else
                    return new PackedProductCollection();
            }

            //Если есть обновление то ищем по нему, а потом ищем в старом справочнике то,
            //чего нет в обновлении.
            PackedProductCollection update = updateTrie.FindByMarkingAndId(code, quick, onlyBase);
            if (update.Count > 0 & quick) return update;

            // Main-trie hits are added only when the update trie does not contain the product id.
            // Example: the update holds A and the main trie holds A and B, so the result is A from
            // the update and B from the main trie.
            foreach (PackedProduct p in trie.FindByMarkingAndId(code, quick, onlyBase))
            {
                if (updateTrie.ContainsWithId(p.ProductId))
                    continue;
                update.Add(p);
            }

            return update;
        }

        private static PackedProductCollection _TrieFindByMarkingAndId(string code, bool quick, bool onlyBase, Compact.IProductsAccessor first, Compact.IProductsAccessor second, Compact.IProductsAccessor third)
        {
            // Same three-tier merge as the barcode dispatchers, used with the document trie as the
            // only tier by FindByMarkingAndIdInDocumentProducts.
            if (first == null)
            {
                if (second == null)
                {
                    return third.FindByMarkingAndId(code, quick, onlyBase);
                }
                else
                {
                    PackedProductCollection res;
                    res = second.FindByMarkingAndId(code, quick, onlyBase);
                    if (res.Count > 0 && quick) return res;
                    _TrieFindByMarkingAndIdInNextTrie(code, quick, onlyBase, res, third, second);
                    return res;
                }
            }
            else
            {
                PackedProductCollection res;
                res = first.FindByMarkingAndId(code, quick, onlyBase);
                if (res.Count > 0 && quick) return res;
                if (second != null)
                    _TrieFindByMarkingAndIdInNextTrie(code, quick, onlyBase, res, second, first);

                third.FindByMarkingAndId(code, quick, onlyBase);
                _TrieFindByMarkingAndIdInNextTrie(code, quick, onlyBase, res, third, first, second);
                return res;
            }
        }

        private static void _TrieFindByMarkingAndIdInNextTrie(string code, bool quick, bool onlyBase, PackedProductCollection res, Compact.IProductsAccessor nextTrie, params Compact.IProductsAccessor[] trieForExclude)
        {
            // A later-tier match is dropped when any earlier trie contains the same product id.
            foreach (PackedProduct p in nextTrie.FindByMarkingAndId(code, quick, onlyBase))
            {
                bool skip = false;
                foreach (Compact.IProductsAccessor t in trieForExclude)
                {
                    if (t == null) continue;
                    if (t.ContainsWithId(p.ProductId))
                    {
                        skip = true;
                        break;
                    }
                }
                if (skip) continue;
                res.Add(p);
            }
        }

        #endregion

        /// <summary>
        /// Преобразует fieldValue.Value в объект заданного типа
        /// </summary>
        /// <param name="value">Пара Название поля - Значение</param>
        /// <param name="typeCode">Тип, к которому преобразовывать</param>
        private static void ProcessFieldType(FieldValue value, TypeCode typeCode)
        {
            // Converts in place. String uses ToString. Boolean accepts "0" and "1" before falling
            // back to Convert.ToBoolean. Numbers treat null as 0 and parse its string form.
            // DateTime goes through Convertion.Convert.
            switch (typeCode)
            {
                case TypeCode.String:
                    value.Value = value.Value.ToString();
                    break;
                case TypeCode.Boolean:
                    // Example: "1" becomes true, "0" false, and "True" is handled by
                    // Convert.ToBoolean, which throws for other text.
                    if (value.Value.ToString() == "0")
                        value.Value = false;
                    else if (value.Value.ToString() == "1")
                        value.Value = true;
                    else
                        value.Value = Convert.ToBoolean(value.Value);
                    break;
                case TypeCode.Double:
                    // A null value becomes 0 first, so the conversion below parses "0".
                    if (value.Value == null)
                        value.Value = 0d;
                    value.Value = Alnotor.DataCollection.Convertion.ToDouble(value.Value.ToString());
                    break;
                case TypeCode.Decimal:
                    if (value.Value == null)
                        value.Value = 0m;
                    value.Value = Alnotor.DataCollection.Convertion.ToDecimal(value.Value.ToString());
                    break;
                case TypeCode.DateTime:
                    value.Value = Alnotor.DataCollection.Convertion.Convert(value.Value, typeof(DateTime));
                    break;
                case TypeCode.Int32:
                    if (value.Value == null)
                        value.Value = 0;
                    value.Value = Convert.ToInt32(value.Value.ToString(), CultureInfo.InvariantCulture);
                    break;

                default:
                    
                    // Any other type code throws, which aborts ConvertFields for the rest of the
                    // product's fields.
                    throw new Exception(String.Format("{0} does not supported for fields.", typeCode.ToString()));
            }
        }

        private static IList GetOffsetListFromTrie(string identity, Compact.IProductsAccessor trieArg)
        {
            IList res = null;
            // The accessor is cast to TrieProductsWrapper for its indexer, which yields a single
            // offset, a list of offsets or null for the identity.
            Object tmp = (trieArg as Compact.TrieProductsWrapper)[identity];
            if (tmp != null)
            {
                res = tmp as IList;
                // A single offset is wrapped in a one-element ArrayList, so callers always receive
                // an IList.
                if (res == null)
                {
                    res = new ArrayList(1);
                    res.Add(tmp);
                }
            }
            else
            {
                // No match gives an empty list rather than null, so PackedProductsOffsetList still
                // gets an entry for this trie.
                res = new ArrayList();
            }
            return res;
        }

        #endregion
        #endregion
        #endregion
    }
}
