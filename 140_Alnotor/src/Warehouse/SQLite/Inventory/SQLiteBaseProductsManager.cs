/*
 * Searches, reads and deletes products and their packings (units of measure) in a SQLite inventory
 * database, and builds packed-product results that pair a product with one matched packing. Each
 * public operation creates a ProductTable or PackingTable in a using block and runs its SQL
 * through that table's Invoke, passing true as the last argument for deletes and false for reads.
 * Product queries share one column layout: a packing-count subquery, the base barcode from the
 * ItemUnitsOfMeasure row whose UnitOfMeasureId is empty, then all Inventory columns. The private
 * readers decode that layout and give each product a SQLiteLazyPackingCollection that holds a
 * reference back to this manager. Packed-product searches try several strategies in turn and stop
 * at the first one that returns results, and a shared instance is created on demand through
 * Instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;

using Alnotor.Barcoding;
using Alnotor.Warehouse.SQLite.Inventory.Tables;

namespace Alnotor.Warehouse.SQLite.Inventory
{
    public class SQLiteBaseProductsManager : IDisposable
    {
        /// <summary>
        /// Lock object that serialises the check-and-create step in the Instance getter.
        /// </summary>
        private static readonly object instanceLocker = new object();
        /// <summary>
        /// Serves the index-based FindProduct(int) and is the only state that ClearCache resets.
        /// </summary>
        private readonly SQLiteProductPageDataRetriever productPageDataRetriever;
        /// <summary>
        /// Shared instance returned by Instance; Dispose sets it back to null so the next access
        /// builds a fresh manager.
        /// </summary>
        private static SQLiteBaseProductsManager instance = null;
        /// <summary>
        /// The constructor is public, so callers can also create managers that are separate from
        /// the shared Instance.
        /// </summary>
        public SQLiteBaseProductsManager()
        {
            productPageDataRetriever = new SQLiteProductPageDataRetriever(true);
        }

        /// <summary>
        /// Only clears the static shared reference, even when called on a manager that is not the
        /// shared one; the page retriever is left untouched.
        /// </summary>
        public void Dispose()
        {
            instance = null;
        }

        /// <summary>
        /// Checks only whether the database file exists on disk; the database is not opened.
        /// </summary>
        public static bool IsSQLite
        {
            get 
            {
                return File.Exists (ProductTable.GetDatabasePath (false));
            }
        }

        /// <summary>
        /// Each read opens its own read-only table, so repeated reads each go to the database.
        /// </summary>
        public DateTime LastChangeDate
        {
            get
            {
                using (var t = ProductTable.CreateTable (SQLiteFile.OpenType.ReadOnly, false))
                    return t.LastChangeDate;
            }
        }

        public string Version
        {
            get
            {
                using (var t = ProductTable.CreateTable (SQLiteFile.OpenType.ReadOnly, false))
                    return t.Version;
            }
        }

        /// <summary>
        /// Opens a read-only table on each access and casts the table's RecordsCount to int.
        /// </summary>
        public int ProductCount
        {
            get
            {
                using (var t = ProductTable.CreateTable (SQLiteFile.OpenType.ReadOnly, false))
                    return (int)t.RecordsCount;
            }
        }

        /// <summary>
        /// The lock is taken on every access, not just the first, so two threads can never both
        /// create an instance.
        /// </summary>
        public static SQLiteBaseProductsManager Instance
        {
            get
            {
                lock (instanceLocker)
                {
                    if (instance == null)
                    {
                        instance = new SQLiteBaseProductsManager();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// Tries three lookups in order and stops at the first that finds anything: an exact
        /// part-number match, a product Id match, then an SKU match. Marking and SKU are lowercased
        /// before matching, but the Id is compared as given. For example, for code "AB-1", products
        /// whose lowercased part number is "ab-1" win; otherwise a product with Id "AB-1";
        /// otherwise products whose lowercased SKU is "ab-1".
        /// </summary>
        public PackedProductCollection FindPackedProductsByMarkingAndId(string code, bool onlyFirstProduct, bool onlyBasePackings)
        {
            var products = FindProductsByMarking(code, onlyFirstProduct, onlyBasePackings);
            if (products.Count == 0)
            {
                // The Id lookup returns at most one product, so onlyFirstProduct has no effect at
                // this step; packings are always attached here.
                var product = FindProduct(code, onlyBasePackings, true);
                if (product != null)
                {
                    products.Add(product);
                }
            }
            if (products.Count == 0)
            {
                var productsSKU = this.FindProductsBySKU(code, onlyFirstProduct, onlyBasePackings);
                if (productsSKU != null)
                {
                    products.AddRange(productsSKU);
                }
            }
            // Results from whichever step succeeded are wrapped, and a packing is preselected only
            // for products that have exactly one packing.
            return this.GetPackedProducts(products);
        }

        /// <summary>
        /// Exact packing-barcode matching runs first, and the template search on the cleared
        /// barcode runs only when that finds nothing.
        /// </summary>
        public PackedProductCollection FindPackedProductsByPackingBarcodeOrTemplate(BarcodeData barcodeData, bool onlyFirstProduct)
        {
            var result = FindProductsByPackingBarcodeData(barcodeData, onlyFirstProduct);
            if (result.Count == 0)
            {
                result = FindProductsByBarcodeTemplate(barcodeData.BarcodeCleared);
            }
            return result;
        }
        /// <summary>
        /// Each element is cast to Product inside the foreach, so a collection holding anything
        /// else throws InvalidCastException. A product with several packings, or none, gets a
        /// PackedProduct with no Packing set.
        /// </summary>
        public PackedProductCollection GetPackedProducts(System.Collections.IEnumerable products)
        {
            var packedProducts = new PackedProductCollection();
            foreach (Product product in products)
            {
                if (product.Packings.Count == 1)
                {
                    packedProducts.Add(new PackedProduct {Product = product, Packing = product.Packings[0]});
                }
                else
                {
                    packedProducts.Add(new PackedProduct {Product = product});
                }
            }
            return packedProducts;
        }

        /// <summary>
        /// Returns every Inventory row, with no filter and no limit.
        /// </summary>
        public ProductCollection FindProducts(bool onlyBasePackings, bool withPackings)
        {
            using (var productTable = ProductTable.CreateTable(SQLiteFile.OpenType.ReadOnly, false))
            {
                return productTable.Invoke(() =>
                {
                    var command = (SQLiteCommand)productTable.Connection.CreateCommand();
                    // Column 0 is the helper's packing-count subquery and column 1 is the base
                    // barcode. The left join keeps products that have no row with an empty
                    // UnitOfMeasureId; their barcode column is null.
                    command.CommandText = string.Format(
                        "Select ({0}), ItemUnitsOfMeasure.Barcode, Inventory.* from Inventory " +
                        "Left Join ItemUnitsOfMeasure on InventoryItemId = Id and ItemUnitsOfMeasure.UnitOfMeasureId = '' ",
                        SQLiteInventoryHelper.GetCommandPackingsCountOfProduct(onlyBasePackings, string.Empty));
                    return FindProducts(productTable, command, onlyBasePackings, withPackings);
                }, false);
            }
        }

        /// <summary>
        /// Matches on Id through a bound parameter and returns the first row as a product, or null
        /// when no row matches.
        /// </summary>
        public Product FindProduct(string id, bool onlyBasePackings, bool withPackings)
        {
            using (var productTable = ProductTable.CreateTable(SQLiteFile.OpenType.ReadOnly, false))
            {
                return productTable.Invoke(() =>
                {
                    var command = (SQLiteCommand)productTable.Connection.CreateCommand();
                    command.CommandText = string.Format(
                        "Select ({0}), ItemUnitsOfMeasure.Barcode, Inventory.* from Inventory " +
                        "Left Join ItemUnitsOfMeasure on InventoryItemId = Id and ItemUnitsOfMeasure.UnitOfMeasureId = '' "+
                        "Where Id = @id ", SQLiteInventoryHelper.GetCommandPackingsCountOfProduct(onlyBasePackings, string.Empty));
                    command.Parameters.Add(new SQLiteParameter("@id", id));
                    return FindProduct(productTable, command, onlyBasePackings, withPackings);
                }, false);
            }
        }

        /// <summary>
        /// Delegates to the page retriever, which may serve the product from its cache.
        /// </summary>
        public Product FindProduct(int index)
        {
            return this.productPageDataRetriever.FindProduct(index);
        }

        /// <summary>
        /// A limit of 0 means the queries add no LIMIT clause.
        /// </summary>
        public ProductCollection FindByNameAndMarking(string nameOrMarking)
        {
            return FindByNameAndMarking(nameOrMarking, 0);
        }

        /// <summary>
        /// Tries up to four searches and keeps the first non-empty result: name substring,
        /// transliterated name substring, part-number substring, then transliterated part-number
        /// substring. The transliterated steps run only when Translit.ToRU changed the input. For
        /// example, if the input is unchanged by transliteration, at most two queries run: name,
        /// then marking.
        /// </summary>
        public ProductCollection FindByNameAndMarking(string nameOrMarking, int limit)
        {
            string translitedValue = Translit.ToRU(nameOrMarking);
            bool translitIsNeeded = (nameOrMarking != translitedValue);
            var result = FindProductsByName(nameOrMarking, limit);
            if (result.Count == 0 && translitIsNeeded)
            {
                result = FindProductsByName(translitedValue, limit);
            }
            if (result.Count == 0)
            {
                // The int overload is selected here, so exactMatch is false and the part number is
                // matched with LIKE and surrounding wildcards.
                result = FindProductsByMarking(nameOrMarking, false, false, limit);
            }
            if (result.Count == 0 && translitIsNeeded)
            {
                result = FindProductsByMarking(translitedValue, false, false, limit);
            }
            return result;
        }

        /// <summary>
        /// Grows a prefix of the barcode one character at a time. At each step it first checks
        /// whether any template row has a TemplatePrefix starting with the current prefix, and
        /// returns the results collected so far as soon as none does. When some do, it loads only
        /// the rows whose TemplatePrefix equals the prefix exactly and parses the barcode against
        /// each of their templates. For example, with barcode "2512" and one template prefix "25":
        /// prefix "2" passes the probe but loads nothing, "25" loads and parses that template, and
        /// "251" fails the probe and ends the search.
        /// </summary>
        private PackedProductCollection FindProductsByBarcodeTemplate(string barcode)
        {
            // An empty or null barcode returns an empty collection without opening the database,
            // which also keeps Substring from being called on null.
            if (String.IsNullOrEmpty(barcode))
            {
                return new PackedProductCollection();
            }

            using (var productTable = ProductTable.CreateTable(SQLiteFile.OpenType.ReadOnly, false))
            {
                return productTable.Invoke(() =>
                {
                    // Length of the prefix being tried; it starts at 1 and can go up to the
                    // barcode length.
                    int descSize = 1;
                    // Caches products by Id, so several template matches for one product share a
                    // single Product object and each adds another packing to it.
                    var products = new ProductCollection();
                    var packedProducts = new PackedProductCollection();
                    while(true)
                    {
                        var templatePrefix = barcode.Substring(0, descSize);

                        var command = productTable.Connection.CreateCommand();
                        command.CommandText =
                            "Select RowId from ItemUnitsOfMeasure " +
                            "Where IsTemplate = 1 and TemplatePrefix like(@prefix || '%') " +
                            "Limit 1 ";
                        command.Parameters.Add(new SQLiteParameter("@prefix", templatePrefix));

                        // This reader only probes whether any matching template exists; the Limit
                        // 1 keeps the probe cheap.
                        using (var reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                var findKeysCommand = productTable.Connection.CreateCommand();
                                findKeysCommand.CommandText = "Select InventoryItemId, UnitOfMeasureId, Barcode from ItemUnitsOfMeasure " +
                                                              "Where TemplatePrefix = @prefix ";
                                findKeysCommand.Parameters.Add(new SQLiteParameter("@prefix", templatePrefix));

                                using (var keysReader = findKeysCommand.ExecuteReader())
                                {
                                    while (keysReader.Read())
                                    {
                                        // The key takes product Id, packing Id and the Barcode
                                        // column, and that Barcode text is what gets parsed as the
                                        // template.
                                        var key = new PackingKey(keysReader.GetValue<string>(0), keysReader.GetValue<string>(1), keysReader.GetValue<string>(2));
                                        var description = TemplateParser.ProcessTemplate(key.Barcode);
                                        // A template that ProcessTemplate cannot describe, or a
                                        // barcode that does not parse against it, is skipped
                                        // without affecting other rows.
                                        if (description != null)
                                        {
                                            var result = TemplateParser.Parse(barcode, description);
                                            if (result != null)
                                            {
                                                var product = products.FindById(key.ProductId);
                                                // Index -1 is passed through to FindPackings, which
                                                // passes it on to the helper's index condition.
                                                var packing = FindPacking(key.ProductId, key.PackingId, key.Barcode, -1);

                                                if (product == null)
                                                {
                                                    // The product is loaded without a lazy packing
                                                    // collection, because packings are added here one by
                                                    // one as templates match.
                                                    product = FindProduct(key.ProductId, false, false);
                                                    products.Add(product);
                                                }
                                                packing.InternalSetProduct(product);
                                                product.Packings.Add(packing);
                                                var packedProduct = new PackedProduct(product, packing);

                                                // Copies the values parsed from the barcode into the
                                                // packed product.
                                                packedProduct.Fill(result);
                                                packedProducts.Add(packedProduct);
                                            }
                                        }
                                    }
                                }

                                descSize++;
                                // Stops once the prefix already covers the whole barcode, because
                                // Substring would throw for a longer length.
                                if (descSize > barcode.Length)
                                {
                                    return packedProducts;
                                }
                            }
                            else
                            {
                                return packedProducts;
                            }
                        }
                    }
                }, false);
            }
        }

        /// <summary>
        /// Matches the raw barcode exactly against the base-packing barcode (the column from the
        /// join), not against other packing barcodes.
        /// </summary>
        public ProductCollection FindProducts(BarcodeData barcodeData, bool onlyFirstProduct)
        {
            using (var productTable = ProductTable.CreateTable(SQLiteFile.OpenType.ReadOnly, false))
            {
                return productTable.Invoke(() =>
                {
                    var command = (SQLiteCommand)productTable.Connection.CreateCommand();
                    command.CommandText = string.Format(
                        "Select ({0}), ItemUnitsOfMeasure.Barcode, Inventory.* from Inventory " +
                        "Left Join ItemUnitsOfMeasure on InventoryItemId = Id and ItemUnitsOfMeasure.UnitOfMeasureId = '' " +
                        "Where Barcode = @barcode {1} ", 
                        SQLiteInventoryHelper.GetCommandPackingsCountOfProduct(false, string.Empty), 
                        SQLiteInventoryHelper.GetLimitCondition(onlyFirstProduct));
                    command.Parameters.Add(new SQLiteParameter("@barcode", barcodeData.BarcodeRaw));
                    return FindProducts(productTable, command, false, true);
                }, false);
            }
        }

        /// <summary>
        /// Matches any of the candidate barcodes against every packing row, so each result row is
        /// one matched packing together with its product.
        /// </summary>
        public PackedProductCollection FindProductsByPackingBarcodeData(BarcodeData barcodeData, bool onlyFirstProduct)
        {
            var searchStrings = GetSearchBarcodesPriorityList(barcodeData);
            // An empty candidate list still gets one empty-string placeholder, so the IN list is
            // never empty and then matches only packings whose barcode is an empty string.
            if (searchStrings.Count == 0)
            {
                searchStrings.Add(string.Empty);
            }
            // Builds one named placeholder per candidate; for three candidates this gives
            // "@barcode0,@barcode1,@barcode2".
            string barcodesString = String.Join(",", searchStrings.Select((s, i) => "@barcode" + i).ToArray());

            using (var productTable = ProductTable.CreateTable(SQLiteFile.OpenType.ReadOnly, false))
            {
                // The packing table is opened only to decode packing columns; the query itself
                // runs on the product table's connection.
                using (var packingTable = PackingTable.CreateTable(SQLiteFile.OpenType.ReadOnly, false))
                {
                    return productTable.Invoke(() =>
                    {
                        var command = (SQLiteCommand)productTable.Connection.CreateCommand();
                        // Column order matters for the reader: base barcode, then all Inventory
                        // columns, then the __ENDREAD__ marker, then the columns of the matched
                        // packing row.
                        command.CommandText = string.Format(
                            "Select uom2.Barcode, " +
                            "inv.*," +
                            "(1) as __ENDREAD__, uom.* from ItemUnitsOfMeasure as uom "+
                            "LEFT JOIN Inventory as inv on inv.Id = uom.InventoryItemId " +
                            "LEFT JOIN ItemUnitsOfMeasure as uom2 on uom2.InventoryItemId = uom.InventoryItemId and uom2.UnitOfMeasureId = '' " +
                            "Where uom.Barcode in({0}) {1} ",
                            barcodesString, SQLiteInventoryHelper.GetLimitCondition(onlyFirstProduct));
                        for (int i = 0; i < searchStrings.Count; i++)
                        {
                            // A null candidate is bound as an empty string.
                            command.Parameters.Add(new SQLiteParameter("@barcode" + i, searchStrings[i] ?? string.Empty));
                        }

                        // firstIsCount is false because this query has no packing-count column.
                        return ConvertSearchResultToPackedProducts(productTable, packingTable, command, false);
                    }, false);
                }
            }
        }

        /// <summary>
        /// The candidate order does not order the result rows, because SQL IN matches the
        /// candidates as an unordered set. Duplicates, such as the same value in BarcodeCleared and
        /// EAN13, are harmless.
        /// </summary>
        private List<string> GetSearchBarcodesPriorityList(BarcodeData barcodeData)
        {
            var searchStrings = new List<string>();
            if (Environment.ProductSchema.BarcodeExtendedSearchMode == ExtendedProductSearchMode.TryPerfectMatch)
            {
                // In perfect-match mode the cleared barcode is added even when empty, so this list
                // is never empty in that mode.
                searchStrings.Add(barcodeData.BarcodeCleared);
            }
            else if (barcodeData.IsGS1Compatible)
            {
                if (!string.IsNullOrEmpty(barcodeData.EAN8))
                {
                    searchStrings.Add(barcodeData.EAN8);
                }
                if (!string.IsNullOrEmpty(barcodeData.EAN13))
                {
                    searchStrings.Add(barcodeData.EAN13);
                }
                if (!string.IsNullOrEmpty(barcodeData.UPCA))
                {
                    searchStrings.Add(barcodeData.UPCA);
                }
                if (!string.IsNullOrEmpty(barcodeData.GTIN))
                {
                    searchStrings.Add(barcodeData.GTIN);
                }
                if (!string.IsNullOrEmpty(barcodeData.GTINBase))
                {
                    searchStrings.Add(barcodeData.GTINBase);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(barcodeData.BarcodeCleared))
                {
                    searchStrings.Add(barcodeData.BarcodeCleared);
                }
                if (!string.IsNullOrEmpty(barcodeData.EAN13))
                {
                    searchStrings.Add(barcodeData.EAN13);
                }
                if (!string.IsNullOrEmpty(barcodeData.UPCA))
                {
                    searchStrings.Add(barcodeData.UPCA);
                }
                if (!string.IsNullOrEmpty(barcodeData.GTINBase))
                {
                    searchStrings.Add(barcodeData.GTINBase);
                }
            }

            return searchStrings;
        }

        /// <summary>
        /// Produces one PackedProduct per result row but builds only one Product per product Id.
        /// For example, two matched packings of the same product give two packed products that
        /// share one Product instance.
        /// </summary>
        private PackedProductCollection ConvertSearchResultToPackedProducts(ProductTable productTable, PackingTable packingTable, IDbCommand command, bool firstIsCount)
        {
            var packedProducts = new PackedProductCollection();
            var productsInResult = new ProductCollection();
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    int readerIndex = 0;
                    if (firstIsCount)
                    {
                        // Skips the count column when the query starts with one.
                        reader.GetInt32(readerIndex++);
                    }
                    // The column after the base barcode is read as the product Id, so the first
                    // Inventory column must be its Id.
                    string productId = reader.GetString(readerIndex + 1);

                    var product = productsInResult.FindById(productId);
                    if (product == null)
                    {
                        // After CreateProduct, readerIndex is used as the start of the packing
                        // columns, so CreateProduct must leave it just past the __ENDREAD__
                        // marker.
                        product = productTable.CreateProduct(reader, ref readerIndex);
                        product.Packings = new SQLiteLazyPackingCollection(product, -1, false, this);
                        productsInResult.Add(product);
                    }
                    else
                    {
                        // Product columns were already read for this Id, so the index jumps
                        // straight to the first packing column after the marker.
                        readerIndex = reader.GetOrdinal("__ENDREAD__") + 1;
                    }
                   
                    var packedProduct = new PackedProduct();
                    packedProduct.Product = product;
                    var packing = packingTable.CreatePacking(reader, readerIndex);
                    // A packing whose Id is empty is not attached to the packed product, but it
                    // still gets its product set just below.
                    if (! String.IsNullOrEmpty(packing.Id))
                    {
                        packedProduct.Packing = packing;
                    }
                    packing.InternalSetProduct(product);

                    packedProducts.Add(packedProduct);
                }
            }

            return packedProducts;
        }

        public ProductCollection FindProductsByName(string name)
        {
            return FindProductsByName(name, 0);
        }

        /// <summary>
        /// The name is lowercased and matched as a substring of lowercase__Name__; a null name
        /// throws at ToLower before any table is opened. For example, "Milk" becomes the pattern
        /// "%milk%".
        /// </summary>
        public ProductCollection FindProductsByName(string name, int limit)
        {
            name = name.ToLower();
            using (ProductTable productTable = ProductTable.CreateTable(SQLiteFile.OpenType.ReadOnly, false))
            {
                return productTable.Invoke(() =>
                {
                    var command = (SQLiteCommand)productTable.Connection.CreateCommand();
                    command.CommandText = string.Format(
                        "Select ({0}), ItemUnitsOfMeasure.Barcode, Inventory.* from Inventory " +
                        "Left Join ItemUnitsOfMeasure on InventoryItemId = Id and ItemUnitsOfMeasure.UnitOfMeasureId = '' "+
                        "Where Inventory.lowercase__Name__ like('%' || @name || '%') ",
                        SQLiteInventoryHelper.GetCommandPackingsCountOfProduct(false, string.Empty));
                    command.Parameters.Add(new SQLiteParameter("@name", name));
                    if (limit > 0)
                    {
                        // The limit is bound as an unnamed positional parameter after the named
                        // @name parameter.
                        command.CommandText += " LIMIT ?";
                        command.Parameters.Add(new SQLiteParameter(DbType.Int64, limit));
                    }

                    return FindProducts(productTable, command, false, true);
                }, false);
            }
        }

        public ProductCollection FindProductsByMarking(string marking, bool onlyFirstProduct, bool onlyBasePackings)
        {
            // Defaults to exact part-number matching.
            return FindProductsByMarking(marking, onlyFirstProduct, onlyBasePackings, true);
        }

        public ProductCollection FindProductsByMarking(string marking, bool onlyFirstProduct, bool onlyBasePackings, bool exactMatch)
        {
            // onlyFirstProduct becomes a limit of 1; otherwise 0, which means no LIMIT clause.
            return FindProductsByMarking(marking, onlyBasePackings, exactMatch, onlyFirstProduct ? 1 : 0);
        }

        /// <summary>
        /// With exactMatch, the lowercased part number must equal the input; otherwise the input is
        /// wrapped in % for a substring LIKE. For example, "ab" becomes "%ab%". Any % or _ typed by
        /// the caller keeps its LIKE wildcard meaning.
        /// </summary>
        public ProductCollection FindProductsByMarking(string marking, bool onlyBasePackings, bool exactMatch, int limit)
        {
            marking = marking.ToLower();
            using (ProductTable productTable = ProductTable.CreateTable(SQLiteFile.OpenType.ReadOnly, false))
            {
                return productTable.Invoke(() =>
                {
                    var command = (SQLiteCommand)productTable.Connection.CreateCommand();
                    command.CommandText = string.Format(
                        "Select ({0}), ItemUnitsOfMeasure.Barcode, Inventory.* from Inventory " +
                        "Left Join ItemUnitsOfMeasure on InventoryItemId = Id and ItemUnitsOfMeasure.UnitOfMeasureId = '' " +
                        "Where Inventory.lowercase__PartNumber__" + (exactMatch ? " = @search " : " like @search "),
                        SQLiteInventoryHelper.GetCommandPackingsCountOfProduct(onlyBasePackings, string.Empty), marking);
                    command.Parameters.Add(new SQLiteParameter("@search", DbType.String) { Value = exactMatch ? marking : "%" + marking + "%" });
                    if (limit > 0)
                    {
                        command.CommandText += " LIMIT ?";
                        command.Parameters.Add(new SQLiteParameter(DbType.Int64, limit));
                    }

                    return FindProducts(productTable, command, onlyBasePackings, true);
                }, false);
            }
        }

        /// <summary>
        /// Exact match against the lowercased SKU column; a null sku throws at ToLower.
        /// </summary>
        public ProductCollection FindProductsBySKU(string sku, bool onlyFirstProduct, bool onlyBasePackings)
        {
            sku = sku.ToLower();
            using (ProductTable productTable = ProductTable.CreateTable(SQLiteFile.OpenType.ReadOnly, false))
            {
                return productTable.Invoke(() =>
                {
                    var command = (SQLiteCommand)productTable.Connection.CreateCommand();
                    command.CommandText = string.Format(
                        "Select ({0}), ItemUnitsOfMeasure.Barcode, Inventory.* from Inventory " +
                        "Left Join ItemUnitsOfMeasure on InventoryItemId = Id and ItemUnitsOfMeasure.UnitOfMeasureId = '' " +
                        "Where Inventory.lowercase__SKU__ = @sku {1} ",
                        SQLiteInventoryHelper.GetCommandPackingsCountOfProduct(onlyBasePackings, string.Empty),
                        SQLiteInventoryHelper.GetLimitCondition(onlyFirstProduct));
                    command.Parameters.Add(new SQLiteParameter("@sku", sku));

                    return FindProducts(productTable, command, onlyBasePackings, true);
                }, false);
            }
        }

        /// <summary>
        /// The field name is quoted as an identifier rather than bound, since SQL parameters cannot
        /// name columns; the value is bound as a parameter.
        /// </summary>
        public ProductCollection FindProductsByField(string fieldName, string fieldValue)
        {
            using (ProductTable productTable = ProductTable.CreateTable(SQLiteFile.OpenType.ReadOnly, false))
            {
                return productTable.Invoke(() =>
                {
                    var command = (SQLiteCommand)productTable.Connection.CreateCommand();
                    command.CommandText = string.Format(
                        "Select ({0}), ItemUnitsOfMeasure.Barcode, Inventory.* from Inventory "+
                        "Left Join ItemUnitsOfMeasure on InventoryItemId = Id and ItemUnitsOfMeasure.UnitOfMeasureId = '' "+
                        "Where {1} = @value ",
                        SQLiteInventoryHelper.GetCommandPackingsCountOfProduct(false, string.Empty), QuoteIdentifier(fieldName));
                    command.Parameters.Add(new SQLiteParameter("@value", fieldValue));

                    return FindProducts(productTable, command, false, true);
                }, false);
            }
        }

        /// <summary>
        /// Splits on dots, wraps each part in double quotes and doubles any quote inside a part.
        /// For example, Inventory.Name becomes "Inventory"."Name", and a"b becomes "a""b"; null
        /// becomes a single empty quoted identifier.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return string.Join(".", (name ?? string.Empty).Split('.')
                .Select(part => "\"" + part.Replace("\"", "\"\"") + "\"").ToArray());
        }

        /// <summary>
        /// The caller's query must produce the shared layout (packing count as an int in column 0,
        /// then base barcode, then Inventory columns), because the private FindProducts reads rows
        /// in that order.
        /// </summary>
        public ProductCollection FindProductsBySQLQuery(string sqlQuery)
        {
            using (ProductTable productTable = ProductTable.CreateTable(SQLiteFile.OpenType.ReadOnly, false))
            {
                return productTable.Invoke(() =>
                {
                    var command = (SQLiteCommand)productTable.Connection.CreateCommand();
                    command.CommandText = sqlQuery;

                    return FindProducts(productTable, command, false, true);
                }, false);
            }
        }

        /// <summary>
        /// Deletes the Inventory row first, then its packings through DeletePackings, which opens
        /// its own read-write PackingTable while this Invoke is still running.
        /// </summary>
        public void DeleteProduct(string productId)
        {
            using (ProductTable productTable = ProductTable.CreateTable(SQLiteFile.OpenType.ReadWrite, false))
            {
                productTable.Invoke(() =>
                {
                    var command = (DbCommand)productTable.Connection.CreateCommand();
                    command.CommandText = "Delete from Inventory Where Id = @id ";
                    command.Parameters.Add(new SQLiteParameter("@id", productId));
                    command.ExecuteNonQuery();
                    DeletePackings(productId);
                    return true;
                }, true);
            }
        }

        /// <summary>
        /// Issues one delete per Id, each followed by a packing delete; an empty array deletes
        /// nothing but still opens the table.
        /// </summary>
        public void DeleteProducts(string[] productIds)
        {
            using (ProductTable productTable = ProductTable.CreateTable(SQLiteFile.OpenType.ReadWrite, false))
            {
                productTable.Invoke(() =>
                {
                    foreach (string productId in productIds)
                    {
                        var command = (DbCommand)productTable.Connection.CreateCommand();
                        command.CommandText = "Delete from Inventory Where Id = @id ";
                        command.Parameters.Add(new SQLiteParameter("@id", productId));
                        command.ExecuteNonQuery();
                        DeletePackings(productId);
                    }
                    return true;
                }, true);
            }
        }

        /// <summary>
        /// Empties Inventory and then all of ItemUnitsOfMeasure.
        /// </summary>
        public void DeleteProducts()
        {
            using (ProductTable productTable = ProductTable.CreateTable(SQLiteFile.OpenType.ReadWrite, false))
            {
                productTable.Invoke(() =>
                {
                    var command = (DbCommand)productTable.Connection.CreateCommand();
                    command.CommandText = "Delete from Inventory";
                    command.ExecuteNonQuery();
                    DeletePackings();
                    return true;
                }, true);
            }
        }

        /// <summary>
        /// Returns null when nothing matches. When the composite key matches more than one packing,
        /// it logs an error and returns the first one.
        /// </summary>
        public Packing FindPacking(string productId, string packingId, string barcode, int index)
        {
            PackingCollection packings = FindPackings(productId, packingId, barcode, index);
            if (packings.Count > 1)
            {
                Log.Write(string.Format("SQLiteBaseProductsManager.FindPacking() composite key is not unique productId - {0}, packingId - {1}, barcode - {2}!!! Return the first of collection", productId, packingId, barcode), Log.LogType.Error);
            }
            if (packings.Count > 0)
            {
                return packings[0];
            }
            return null;
        }

        /// <summary>
        /// The WHERE clause is assembled from helper conditions. The not-fake condition is added
        /// only when barcode is null, so a lookup by barcode can also return fake packings.
        /// </summary>
        public PackingCollection FindPackings(string productId, string packingId, string barcode, int index)
        {
            using (PackingTable packingTable = PackingTable.CreateTable(SQLiteFile.OpenType.ReadOnly, false))
            {
                return packingTable.Invoke(() =>
                {
                    var command = (SQLiteCommand)packingTable.Connection.CreateCommand();
                    command.CommandText = string.Format(
                        "Select * from ItemUnitsOfMeasure " +
                        "Where {0}{1} {2} {3} {4} ",
                        SQLiteInventoryHelper.GetProductIdCondition(productId),
                        SQLiteInventoryHelper.GetPackingIdCondition(packingId),
                        SQLiteInventoryHelper.GetBarcodeCondition(barcode),
                        barcode == null ? SQLiteInventoryHelper.GetOnlyNotFakePackingsCondition() : "",
                        SQLiteInventoryHelper.GetIndexCondition(index));

                    return FindPackings(packingTable, command);
                }, false);
            }
        }

        /// <summary>
        /// Returns the first packing row flagged IsMain for the product and packing Id, or null
        /// when there is none.
        /// </summary>
        public Packing FindCommonPacking(string productId, string packingId)
        {
            using (PackingTable packingTable = PackingTable.CreateTable(SQLiteFile.OpenType.ReadOnly, false))
            {
                return packingTable.Invoke(() =>
                {
                    var command = (SQLiteCommand)packingTable.Connection.CreateCommand();
                    command.CommandText =
                        "Select * from ItemUnitsOfMeasure " +
                        "Where InventoryItemId = @productId and UnitOfMeasureId = @packingId and IsMain ";
                    command.Parameters.Add(new SQLiteParameter("@productId", productId));
                    command.Parameters.Add(new SQLiteParameter("@packingId", packingId));

                    PackingCollection packings = FindPackings(packingTable, command);
                    return packings.Count > 0 ? packings[0] : null;
                }, false);
            }
        }

        /// <summary>
        /// Treats a packing as not fake when its BarcodesView is not NULL, and returns at most one
        /// such row.
        /// </summary>
        public Packing FindFirstNotFakePacking(string productId, string packingId)
        {
            using (PackingTable packingTable = PackingTable.CreateTable(SQLiteFile.OpenType.ReadOnly, false))
            {
                return packingTable.Invoke(() =>
                {
                    var command = (SQLiteCommand)packingTable.Connection.CreateCommand();
                    command.CommandText =
                        "Select * from ItemUnitsOfMeasure " +
                        "Where InventoryItemId = @productId and UnitOfMeasureId = @packingId and BarcodesView not NULL " +
                        " Limit 1";
                    command.Parameters.Add(new SQLiteParameter("@productId", productId));
                    command.Parameters.Add(new SQLiteParameter("@packingId", packingId));

                    PackingCollection packings = FindPackings(packingTable, command);
                    return packings.Count > 0 ? packings[0] : null;
                }, false);
            }
        }

        /// <summary>
        /// Removes every packing row of one product, whatever its unit of measure.
        /// </summary>
        public void DeletePackings(string productId)
        {
            using (PackingTable packingTable = PackingTable.CreateTable(SQLiteFile.OpenType.ReadWrite, false))
            {
                packingTable.Invoke(() =>
                {
                    var command = (DbCommand)packingTable.Connection.CreateCommand();
                    command.CommandText = "Delete from ItemUnitsOfMeasure Where InventoryItemId = @productId ";
                    command.Parameters.Add(new SQLiteParameter("@productId", productId));
                    command.ExecuteNonQuery();
                    return true;
                }, true);
            }
        }

        public void DeletePackings()
        {
            using (PackingTable packingTable = PackingTable.CreateTable(SQLiteFile.OpenType.ReadWrite, false))
            {
                packingTable.Invoke(() =>
                {
                    var command = (DbCommand)packingTable.Connection.CreateCommand();
                    command.CommandText = "Delete from ItemUnitsOfMeasure";
                    command.ExecuteNonQuery();
                    return true;
                }, true);
            }
        }

        /// <summary>
        /// Reads only the first row; column 0 must be the packing count, and CreateProduct advances
        /// readerIndex past the product columns. Without withPackings, Packings stays as
        /// CreateProduct left it.
        /// </summary>
        private Product FindProduct(ProductTable productTable, IDbCommand command, bool onlyBasePackings, bool withPackings)
        {
            using (IDataReader reader = command.ExecuteReader())
            {
                if (reader.Read())
                {
                    int readerIndex = 0;
                    int packingsCount = reader.GetInt32(readerIndex++);
                    var product = productTable.CreateProduct(reader, ref readerIndex);
                    if (withPackings)
                    {
                        product.Packings = new SQLiteLazyPackingCollection(product, packingsCount, onlyBasePackings, this);
                    }
                    return product;
                }
            }
            return null;
        }

        /// <summary>
        /// Same row decoding as the single-product reader, but for every row. Each lazy collection
        /// receives the packing count read from the row and this manager.
        /// </summary>
        private ProductCollection FindProducts(ProductTable productTable, IDbCommand command, bool onlyBasePackings, bool withPackings)
        {
            var products = new ProductCollection();
            using (IDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    int readerIndex = 0;
                    int packingsCount = reader.GetInt32(readerIndex++);
                    var product = productTable.CreateProduct(reader, ref readerIndex);
                    if (withPackings)
                    {
                        product.Packings = new SQLiteLazyPackingCollection(product, packingsCount, onlyBasePackings, this);
                    }
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Variant that passes the raw barcode to each product's lazy packing collection instead of
        /// the onlyBasePackings flag.
        /// </summary>
        private ProductCollection FindProducts(ProductTable productTable, IDbCommand command, BarcodeData barcodeData)
        {
            var products = new ProductCollection();
            using (IDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    int readerIndex = 0;
                    int packingsCount = reader.GetInt32(readerIndex++);
                    var product = productTable.CreateProduct(reader, ref readerIndex);
                    product.Packings = new SQLiteLazyPackingCollection(product, packingsCount, barcodeData.BarcodeRaw, this);
                    products.Add(product);
                }
            }

            return products;
        }

        /// <summary>
        /// Decodes every row as a packing starting at column 0, so the command must select only
        /// ItemUnitsOfMeasure columns.
        /// </summary>
        private PackingCollection FindPackings(PackingTable packingTable, IDbCommand command)
        {
            var packings = new PackingCollection();
            string productId = String.Empty;
            using (IDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    if (string.IsNullOrEmpty(productId))
                    {
                        productId = reader.GetValue<string>(0);
                    }
                    int readerIndex = 0;
                    var packing = packingTable.CreatePacking(reader, readerIndex);
                    packings.Add(packing);
                }
            }

            return packings;
        }

        /// <summary>
        /// Empties only the page retriever's cache; the SQLite-backed lookups in this class read
        /// the database on each call.
        /// </summary>
        internal void ClearCache()
        {
            this.productPageDataRetriever.ClearCache();
        }
    }
}
