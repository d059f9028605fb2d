/*
 * Converts tabular rows into Product, Packing and PackedProduct objects. The input is an
 * IRowSource, or a list of Row objects or a header-first object array wrapped as one. Columns
 * prefixed "Product." or "Product_" fill product fields, and columns prefixed "Packing." or
 * "Packing_" fill packing fields. Other columns are kept as extra fields for the packed product.
 * ConvertToProducts filters rows by requested ids and search mode, groups rows with the same
 * product id into one product, and merges rows that describe an equal packing.
 * ConvertToPackedProducts calls it, expands the products into product-and-packing entries, and
 * attaches the extra fields through a product-id-plus-packing-id key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alnotor.Warehouse
{
    public class ProductConvert
    {

        /// <summary>
        /// Returns the first packing in packs whose fields agree with newP on every field name of
        /// the smaller field set; the larger set may carry extra fields. For example, {Name=box,
        /// Barcode=1} matches {Name=box, Barcode=1, Weight=2}. It returns null for a null or empty
        /// collection, or when no packing matches.
        /// </summary>
        private static Packing FindEqPacking(Packing newP, PackingCollection packs)
        {
            if (packs == null || packs.Count==0)
                return null;
            FieldValueCollection flds = newP.Fields;
            foreach (Packing pack in packs)
            {
                bool equals = true;
                FieldValueCollection lesser, larger;
                // When the counts are equal, the existing packing's fields are the set that gets
                // walked.
                if (flds.Count < pack.Fields.Count)
                {
                    lesser = flds;
                    larger = pack.Fields;
                }
                else
                {
                    larger = flds;
                    lesser = pack.Fields;
                }

                foreach (FieldValue field in lesser)
                {
                    FieldValue fieldLarger = larger.FindByFieldName(field.FieldName);
                    // A field of the smaller set that is absent from the larger one counts as a
                    // mismatch, the same as a different value.
                    if (fieldLarger != null)
                    {
                        if (fieldLarger.Equals(field))
                            continue;
                        else
                        {
                            equals = false;
                            break;
                        }
                    }
                    else
                    {
                        equals = false;
                        break;
                    }
                }
                
                if (equals)
                    return pack;
            }
            return null;
        }

        /// <summary>
        /// Keeps basedOn when no packing has that id. Otherwise it counts the ids beginning with
        /// basedOn plus "_" and appends the count plus one. For example, with "box" and "box_1"
        /// present, the result is "box_2".
        /// </summary>
        private static string GenerateUniquePackingId(string basedOn,PackingCollection packs)
        {
            if (packs.FindById(basedOn, true) == null)
                return basedOn;
            int i = 0;
            foreach (Packing pack in packs)
            {
                if (pack.Id.StartsWith(basedOn + "_"))
                    i++;
            }

            return String.Format("{0}_{1}", basedOn, i+1);
        }

        private static void FillObjectFileds(Expandable obj, FieldValueCollection flds)
        {
            foreach (var fv in flds)
            {
                obj.SetField(fv.FieldName, fv.Value);
            }
        }

        private static string GetProductIdFromRow(Row row)
        {
            // Sources are tried in order: Uid, then the "Product.Id" column, then "Product_Id". A
            // value that is not a string counts as missing because of "as". The result may be
            // null, or empty after trimming.
            string productId = row.Uid; //Product.Id
            if (String.IsNullOrEmpty(productId))
                productId = row.GetField("Product.Id") as String;
            if (String.IsNullOrEmpty(productId))
                productId = row.GetField("Product_Id") as String;
            if (productId != null)
                productId = productId.Trim();
            return productId;
        }

        /// <summary>
        /// Same as the Row version without the Uid step, since IRowSource exposes only named
        /// fields.
        /// </summary>
        private static string GetProductIdFromRow(IRowSource rowSource, int i)
        {
            string productId = rowSource.GetField(i, "Product.Id") as String; //Product.Id
            if (String.IsNullOrEmpty(productId))
                productId = rowSource.GetField(i, "Product_Id") as String;
            if (productId != null)
                productId = productId.Trim();
            return productId;
        }

        /// <summary>
        /// Falls back to "шт" when both packing-id columns are missing, empty or not strings. An id
        /// of spaces only passes that check and becomes an empty string after the trim.
        /// </summary>
        private static string GetPackingIdFromRow(Row row)
        {
            string packingId = row["Packing.Id"] as String; // Packing.Id
            if (String.IsNullOrEmpty(packingId))
                packingId = row["Packing_Id"] as String;
            if (String.IsNullOrEmpty(packingId))
                packingId = "шт";
            packingId = packingId.Trim();
            return packingId;
        }

        private static string GetPackingIdFromRow(IRowSource rowSource, int i)
        {
            string packingId = rowSource.GetField(i,"Packing.Id") as String; // Packing.Id
            if (String.IsNullOrEmpty(packingId))
                packingId = rowSource.GetField(i, "Packing_Id") as String;
            if (String.IsNullOrEmpty(packingId))
                packingId = "шт";
            packingId = packingId.Trim();
            return packingId;
        }

        #region Используется в шаблонах печати
        /// <summary>
        /// Устанавливает поле из указанного объекта
        /// </summary>
        /// <param name="prod"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        /// <remarks>
        /// Используется в Printing.aspx для получения данных для печати анонимных получателей
        /// </remarks>
        public static object GetFieldValue(PackedProduct prod, string fieldName)
        {
            // Dots become underscores, so "Product.Name" and "Product_Name" take the same path.
            // Every dot is replaced, so "Product.A.B" looks up "A_B".
            fieldName = fieldName.Replace(".", "_");

            // The prefix check ignores case. For example, "packing.Weight" becomes
            // "packing_Weight" and reads Packing.GetField("Weight"). A name with neither prefix is
            // read from the packed product itself.
            if (fieldName.StartsWith("Product_", StringComparison.InvariantCultureIgnoreCase))
            {
                var realField = fieldName.Substring("Product_".Length);
                return prod.Product.GetField(realField);
            }
            else if (fieldName.StartsWith("Packing_", StringComparison.InvariantCultureIgnoreCase))
            {
                var realField = fieldName.Substring("Packing_".Length);
                return prod.Packing.GetField(realField);
            }
            else
                return prod.GetField(fieldName);
        }
        #endregion

        #region Преобразование данных для IProductsManager

        /// <summary>
        /// Преобразует набор строк в упаковку, отбирая из этого набора строку, у которой одинаковый productId и packingId
        /// </summary>
        /// <param name="list"></param>
        /// <param name="reqProductId"></param>
        /// <param name="reqPackingId"></param>
        /// <returns>Упаковка с подобранным ProductId и PackingId и анонимными полями из IRowSource</returns>
        /// <remarks>Упаковку нужно доставать из Product.Packings по вышеуказанным идентификаторам, то-есть
        /// достаточно указать Уник. Код в 1С для упаковок
        /// </remarks>
        public static Packing ConvertToPacking(IRowSource list, string reqProductId,string reqPackingId)
        {
            // Takes the first row whose trimmed product and packing ids both equal the requested
            // ones, using an exact, case-sensitive comparison. It returns null when no row
            // matches.
            if (list.Count == 0)
                return null;
            for (int i = 0; i < list.Count; i++)
            {
                string productId = GetProductIdFromRow(list,i); //Product.Id
                if (String.IsNullOrEmpty(productId))
                    continue;
                if (productId != reqProductId)
                    continue;

                string packingId = GetPackingIdFromRow(list,i); // Packing.Id
                
                if (packingId != reqPackingId)
                    continue;

                Packing pack = new Packing();
                // Every packing built from rows starts at one unit.
                pack.UnitsQuantity = 1;
                
                #region Анонимные поля
                foreach (string fld in list.GetFields(i))
                {
                    if (fld.StartsWith("Packing.") || fld.StartsWith("Packing_")) {
                        // "Packing." and "Packing_" are both eight characters long, so one
                        // Substring strips either prefix. Unlike ConvertToProducts, null cell
                        // values are copied here too.
                        string fieldName = fld.Substring("Packing.".Length);
                        object val = list.GetField(i, fld);
                        pack.SetField(fieldName, val);
                    }
                }
                #endregion

                return pack;
                
            }
            return null; //Не нашли нужной упаковки
        }

        /// <summary>
        /// Преобразует набор строк в коллекцию продуктов, отбирая из этого набора только строки, у которых productId в списке reqProductIds
        /// </summary>
        /// <param name="list"></param>
        /// <param name="reqProductIds"></param>
        /// <param name="reqPackingIds"></param>
        /// <param name="mode"></param>
        /// <param name="packProdFields"></param>
        /// <remarks>
        /// Если reqProductIds == null - выбираем все из list
        /// Если mode == Products_ByProductAndPackingIds, обрабатываются попарно reqProductIds и reqPackingIds
        /// </remarks>
        /// <returns></returns>
        public static ProductCollection ConvertToProducts(IList<Row> list, string[] reqProductIds, string[] reqPackingIds,
            ServerEvents.SearchProductMode mode, Dictionary<string, FieldValueCollection> packProdFields=null)
        {
            // Wraps the Row list as an IRowSource and delegates to the main overload.
            return ConvertToProducts(new RowsProductSource(list), reqProductIds, reqPackingIds, mode, packProdFields);
        }

        /// <summary>
        /// Преобразует набор строк в коллекцию продуктов, отбирая из этого набора только строки, у которых productId в списке reqProductIds
        /// </summary>
        /// <param name="list"></param>
        /// <param name="reqProductIds"></param>
        /// <param name="reqPackingIds"></param>
        /// <param name="mode"></param>
        /// <param name="packProdFields"></param>
        /// <remarks>
        /// Если reqProductIds == null - выбираем все из list
        /// Если mode == Products_ByProductAndPackingIds, обрабатываются попарно reqProductIds и reqPackingIds
        /// </remarks>
        /// <returns></returns>
        public static ProductCollection ConvertToProducts(IRowSource list, string[] reqProductIds, string[] reqPackingIds,
            ServerEvents.SearchProductMode mode, Dictionary<string, FieldValueCollection> packProdFields = null)
        {
            // Builds products in row order. Each row either creates a new product or adds to one
            // already collected with the same id.
            ProductCollection ret = new ProductCollection();
            Product lastProduct = null;

            for(int rowInd=0;rowInd<list.Count;rowInd++)
            {
                string productId = GetProductIdFromRow(list, rowInd); //Product.Id
                // Rows without a product id are skipped in every mode.
                if (String.IsNullOrEmpty(productId))
                    continue;

                // In every mode except Product_ByIdentity, a non-null reqProductIds keeps only
                // rows with a listed id. Product_ByIdentity takes rows of any product id.
                if (mode != ServerEvents.SearchProductMode.Product_ByIdentity &&
                    reqProductIds != null && !reqProductIds.Contains(productId))
                    continue;

                string packingId = GetPackingIdFromRow(list, rowInd); // Packing.Id

                // In the two singular by-product-and-packing modes, the packing id only has to
                // appear somewhere in reqPackingIds. It is not paired with the product id.
                if ((mode == ServerEvents.SearchProductMode.Product_ByProductAndPackingIds ||
                    mode == ServerEvents.SearchProductMode.Packing_ByProductAndPackingId) &&
                    reqPackingIds != null && !reqPackingIds.Contains(packingId))
                    continue;

                // In the plural mode, ids are checked in pairs: a row is kept only when some
                // position i has reqProductIds[i] equal to its product id and reqPackingIds[i]
                // equal to its packing id. For example, with products ["A","B"] and packings
                // ["шт","box"], row A/шт is kept and row A/box is skipped. The bounds test covers
                // a packing array shorter than the product array.
                if (mode == ServerEvents.SearchProductMode.Products_ByProductAndPackingIds && reqProductIds != null && reqPackingIds != null)
                {
                    var values = from s in reqProductIds.Select((s, i) => new { i, s })
                                 where s.s == productId
                                 select s.i;
                    var inds = values.ToList();
                    bool skip = true;
                    foreach (int i in inds)
                    {
                        if (i > -1 && i <= reqPackingIds.Length - 1)
                            if (reqPackingIds[i] == packingId)
                            {
                                skip = false;
                                break;
                            }
                    }
                    if (skip)
                        continue;
                }

                Product prod = null;
                bool foundProd = false;
                // Consecutive rows of the same product reuse lastProduct instead of searching ret.
                // foundProd records that this row adds to an existing product.
                if (lastProduct != null && lastProduct.Id == productId) //Предыдущий шаг в цикле работал тоже с этим продуктом
                    prod = lastProduct;
                else
                    prod = ret.FindById(productId);
                if (prod != null)
                    foundProd = true;
                else
                {
                    prod = new Product();
                    prod.Id = productId;
                    ret.Add(prod);
                    lastProduct = prod;
                }
                Packing pack = new Packing();
                pack.UnitsQuantity = 1;

                // Columns without a product or packing prefix are collected per row, for
                // packProdFields.
                FieldValueCollection anonymousFlds = new FieldValueCollection();

                #region Анонимные поля
                foreach (string fld in list.GetFields(rowInd))
                {
                    object val = list.GetField(rowInd, fld);
                    // Null, DBNull and empty-string cells are skipped, so they neither set nor
                    // overwrite a field.
                    if (val == null || val is System.DBNull)
                        continue;
                    if (val is String && ((string)val) == "")
                        continue;

                    if (fld.StartsWith("Product.") || fld.StartsWith("Product_"))
                    {
                        // BasePackingId is taken from any row that has it. Other product fields
                        // come only from a product's first row, so later rows with the same id
                        // cannot change them.
                        if (fld == "Product.BasePackingId" || fld=="Product_BasePackingId")
                            prod.BasePackingId = val as String;
                        else if (!foundProd)
                        {
                            // "Product." and "Product_" have the same length, so either prefix is
                            // stripped by this single Substring.
                            string fieldName = fld.Substring("Product.".Length);
                            prod.SetField(fieldName, val);
                        }
                    }
                    else if (fld.StartsWith("Packing.") || fld.StartsWith("Packing_"))
                    {
                        string fieldName = fld.Substring("Packing.".Length);
                        pack.SetField(fieldName, val);
                    }
                    else 
                    {
                        anonymousFlds.Add(new FieldValue(fld, val));
                    }
                }

                #endregion
                // On a product's first row, the packing is kept with the row's packing id only if
                // it has a Name. Without one, the product may stay with no packings.
                if (!foundProd)
                {
                    if (!String.IsNullOrEmpty(pack.Name))
                    {
                        pack.Id = packingId;
                        prod.Packings.Add(pack);
                    }
                }
                else
                {
                    // On later rows, candidates must have the same name and units quantity, then
                    // equal fields. If none matches, the packing is added with a suffixed id; for
                    // example, a second "шт" row with a different barcode becomes "шт_1".
                    Packing ep = FindEqPacking(pack, prod.Packings.FindByName(pack.Name).FindByUnitsQuantity(pack.UnitsQuantity));
                    if (ep == null)
                    {
                        pack.Id = GenerateUniquePackingId(packingId, prod.Packings);
                        prod.Packings.Add(pack);
                    }
                    else
                    {
                        // If an equal packing exists, only the new barcodes are merged into it.
                        // The row's packing then becomes the existing one, so the key and
                        // base-packing checks below use its id.
                        foreach (string barCode in pack.Barcodes)
                            ep.Barcodes.Add(barCode);
                        
                        pack = ep;
                    }
                }

                if (packProdFields!=null)
                {
                    // The key is the product id concatenated with the packing id. At this point
                    // pack.Id holds the final packing id.
                    string key = prod.Id + pack.Id;
                    FieldValueCollection flds = null;
                    if (packProdFields.ContainsKey(key))
                        flds = packProdFields[key];
                    else
                    {
                        flds = new FieldValueCollection();
                        packProdFields[key] = flds;
                    }
                    // Extra fields from several rows that end up on the same product and packing
                    // accumulate under one key.
                    flds.AddRange(anonymousFlds);
                }
                
                // The first named packing becomes the base packing when the product has none yet.
                if (String.IsNullOrEmpty(prod.BasePackingId) && !String.IsNullOrEmpty(pack.Name))
                {
                    prod.BasePackingId = pack.Id;
                }
                else if (!String.IsNullOrEmpty(pack.Id) && pack.UnitsQuantity == 1)
                {
                    Packing bp = prod.Packings.FindById(pack.Id, true); //flag IgnoreExmlpim
                    if (bp != null && bp.UnitsQuantity != 1)
                        prod.BasePackingId = pack.Id;
                }

                // A barcode that equals the marking is cleared. This includes the case where both
                // are empty.
                if (prod.Barcode == prod.Marking)
                    prod.Barcode = "";
                
            }
            return ret;
        }

        /// <summary>
        /// Преобразует строки в найденный продукт, используя реквизиты, в режиме mode
        /// </summary>
        /// <param name="list"></param>
        /// <param name="productId"></param>
        /// <param name="packingId"></param>
        /// <param name="mode"></param>
        /// <returns>Продукт, найденный в переданных строках. null - если не найден</returns>
        public static Product ConvertToProduct(IRowSource list, string productId, string packingId, ServerEvents.SearchProductMode mode)
        {
            // Passes one-element id arrays, so the mode decides whether the ids filter singly or
            // in pairs. It returns the first product built, or null when no row qualifies. In
            // Product_ByIdentity mode the product-id filter is skipped, so this can be the first
            // row's product.
            Product ret = null;
            ProductCollection coll = ConvertToProducts(list, new[] { productId }, new[] { packingId }, mode, null);
            if (coll.Count > 0)
                ret = coll[0];
            return ret;
        }

        
        /// <summary>
        /// Преобразует list в коллекцию упакованных продуктов, исходя из того, что list содержит упакованные продукты
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static PackedProductCollection ConvertToPackedProducts(IList<Row> list)
        {
            // No id filter, in list mode.
            return ConvertToPackedProducts(new RowsProductSource(list), null, null, ServerEvents.SearchProductMode.Products_GetList);
        }

        /// <summary>
        /// Преобразует list в коллекцию упакованных продуктов, исходя из того, что list содержит упакованные продукты
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        /// <remarks>
        /// См. описание формата в docs\ProductsEncoding\TableRoad.txt
        /// </remarks>
        public static PackedProductCollection ConvertToPackedProducts(object[] list)
        {
            // The array must have the header first, as ArrayProductSource reads it.
            return ConvertToPackedProducts(new ArrayProductSource(list), null, null, ServerEvents.SearchProductMode.Products_GetList);
        }

        /// <summary>
        /// Преобразует list в коллекцию упакованных продуктов, отбирая строки по указанным productId, packingId в режиме mode
        /// </summary>
        /// <param name="list"></param>
        /// <param name="productId"></param>
        /// <param name="packingId"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public static PackedProductCollection ConvertToPackedProducts(IList<Row> list, string productId, string packingId, ServerEvents.SearchProductMode mode)
        {
            return ConvertToPackedProducts(new RowsProductSource(list), productId, packingId, mode);
        }


        /// <summary>
        /// Преобразует list в коллекцию упакованных продуктов, отбирая строки по указанным productId, packingId в режиме mode
        /// </summary>
        /// <param name="list"></param>
        /// <param name="productId"></param>
        /// <param name="packingId"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public static PackedProductCollection ConvertToPackedProducts(IRowSource list, string productId, string packingId, ServerEvents.SearchProductMode mode)
        { 
            PackedProductCollection ret = new PackedProductCollection();
            Dictionary<string, FieldValueCollection> packProdFields = new Dictionary<string, FieldValueCollection>() ;
            // A null productId or packingId becomes a null array, which turns off that filter.
            ProductCollection prodColl = ConvertToProducts(list, productId == null ? null : new string[]{productId},packingId==null ? null :  new[]{ packingId} , mode, packProdFields);

            foreach (Product prod in prodColl)
            {
                // A product with no packings still yields one entry, with no packing set.
                if (prod.Packings.Count == 0)
                {
                    PackedProduct pp = new PackedProduct();
                    pp.Product = prod;
                    ret.Add(pp);
                    continue;
                }
                else
                {

                    // In list mode, when several products were built, a product with several
                    // packings yields one entry without a packing instead of one per packing. For
                    // example, two products where one has three packings give two entries. With a
                    // single product, all of its packings are listed.
                    if (mode == ServerEvents.SearchProductMode.Products_GetList && prod.Packings.Count > 1 && prodColl.Count > 1)
                    {
                        PackedProduct pp = new PackedProduct();
                        pp.Product = prod;
                        ret.Add(pp);
                        continue;
                    }

                    foreach (Packing packing in prod.Packings)
                    {
                        PackedProduct pp = new PackedProduct();
                        pp.Product = prod;
                        pp.Packing = packing;
                        ret.Add(pp);
                    }
                }

            }

            // Extra fields are attached to each entry whose product id and packing id,
            // concatenated, match a key recorded during conversion. Entries with no recorded key
            // keep no extra fields.
            if (packProdFields.Count>0)
            {
                foreach (PackedProduct pp in ret)
                {
                    string key = pp.ProductId + pp.PackingId;
                    if (packProdFields.ContainsKey(key))
                    {
                        FieldValueCollection flds = packProdFields[key];
                        FillObjectFileds(pp, flds);
                    }
                }
            }

            return ret;
        }
        #endregion
    }
}
