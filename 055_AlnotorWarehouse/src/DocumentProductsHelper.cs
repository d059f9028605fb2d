/*
 * Turns a document's declared items into a collection of products and packings to save. When a
 * data folder is given, products saved earlier in that document's folder are loaded so they can be
 * reused. ProcessDocumentProducts walks the items in order, keeps a loaded product whose name,
 * marking and barcode still match, and otherwise resolves an id and builds or updates a product.
 * It hands packing work to AddPacking, which builds a candidate with GetPacking, looks for an
 * equal packing with FindEqPacking, or adds the candidate under an id from
 * GenerateUniquePackingId. Items are changed along the way: missing product and packing ids are
 * written back onto them.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

#endregion

namespace Alnotor.Warehouse
{
    /// <summary>
    /// All members are static, and the only shared state is the regex built once in the static
    /// constructor.
    /// </summary>
    public class DocumentProductsHelper
    {
        /// <summary>
        /// Fallback product name, used when an item gives neither a name nor a marking.
        /// </summary>
        private const string DEFAULT_PRODUCT_NAME = "Поз.";
        /// <summary>
        /// Fallback packing id and name, used when an item gives neither.
        /// </summary>
        private const string DEFAULT_PACKING_NAME = "шт";

        /// <summary>
        /// Prefix of the per-document folder name; for example, document id "A/1" becomes
        /// "Products_A_1".
        /// </summary>
        private const string DOCUMENT_PRODUCTS_DIR_PREFIX = "Products_";
        /// <summary>
        /// Items whose product id is exactly this marker are skipped entirely, so their virtual
        /// fields are neither filled nor cleared.
        /// </summary>
        private const string UNKNOWN_PRODUCT_ID = "*";

        private static Regex _pathRegex;
        static DocumentProductsHelper()
        {
            // Builds a character class from the platform's invalid path characters plus the extra
            // separators and wildcards below. Each character that matches is later replaced on its
            // own.
            var invalidChars = new List<char>();

            invalidChars.AddRange(Path.GetInvalidPathChars());
            invalidChars.AddRange(new[] { ':', '*', '?', '\\', '/' });
            var invalidString = new string(invalidChars.ToArray());
            // Regex.Escape keeps characters such as '\\' and '*' literal inside the brackets.
            _pathRegex = new Regex(string.Format("[{0}]", Regex.Escape(invalidString)));
        }

        /// <summary>
        /// processes items in document - adds them to product book
        /// </summary>
        /// <param name="doc">instance of Document</param>
        /// <param name="createDocProductsBook">specifies whether to create product-packing matrix from docItems</param>
        /// <param name="scheme"></param>
        /// <param name="dataFolderPath"></param>
        /// <returns>collection of products to save, or null if nothing was changed</returns>
        public static ProductCollection ProcessDocumentProducts(Document doc, bool createDocProductsBook,
            ProductSchema scheme, string dataFolderPath = null)
        {
            var newProducts = new ProductCollection();
            var newBarcodes = new Dictionary<string, string>();
            bool isChanged = false;
            // With no data folder, dir stays empty and no earlier products are loaded.
            var dir = string.IsNullOrEmpty(dataFolderPath) ? "" : Path.Combine(dataFolderPath, GetDocumentProductsDir(doc));
            ProductCollection existed = null;
            if (!string.IsNullOrEmpty(dir) && Directory.Exists(dir))
            {
                existed = ProductsBook.LoadProducts(dir);
            }
            foreach (var item in doc.DeclaredItems)
            {
                // Undefined product id
                if( item.ProductId == UNKNOWN_PRODUCT_ID)
                    continue;
                // Items missing either id get their virtual fields filled; the flag passed is the
                // inverse of createDocProductsBook.
                if (string.IsNullOrEmpty(item.ProductId) || string.IsNullOrEmpty(item.PackingId))
                // we need to invariably create products
                {
                    item.FillByVirtualProductPackingFields(!createDocProductsBook);
                }
                //create product-packing matrix
                if (createDocProductsBook)
                {
                    // isEq stays true only when a product is found and agrees with the item, and
                    // then the item adds nothing new.
                    bool isEq = true;
                    Product foundProd = null;
                    if (existed != null)
                    {

                        // A loaded product is added to the result once, before comparison; if it
                        // turns out to differ it is removed below and rebuilt.
                        foundProd = existed.FindById(item.ProductId);
                        if (foundProd != null)
                            if (!newProducts.Contains(foundProd))
                                newProducts.Add(foundProd);
                        
                    }
                    // Falls back to the product carried by the item only when no loaded product
                    // matched its id.
                    if(!String.IsNullOrEmpty(item.ProductId) && foundProd == null)
                    {
                        foundProd = item.Product;
                    }
                    if (foundProd == null)
                    {
                        isEq = false;
                    }
                    else
                    {
                        if (foundProd.Name != item.ProductName)
                            isEq = false;
                        else if (foundProd.Marking != item.ProductMarking)
                            isEq = false;
                        else if (foundProd.Barcode != item.ProductBarcode && foundProd.Packings.FindByBarcode(item.ProductBarcode).Count == 0)
                            isEq = false;
                        if (!isEq)
                        {
                            // Removing it lets the rebuilt version be re-added at the end of the
                            // update branch instead of appearing twice.
                            if (newProducts.Contains(foundProd))
                                newProducts.Remove(foundProd);
                        }
                    }


                    if (!isEq)
                    {
                        string prodId = null;

                        // Id priority: the item's product id, then its marking, then a GUID per
                        // product name. Two items both named "Bolt" with no id or marking share
                        // one generated GUID within this call.
                        if (!string.IsNullOrEmpty(item.ProductId))
                            prodId = item.ProductId;
                        else if (!string.IsNullOrEmpty(item.ProductMarking))
                            prodId = item.ProductMarking;
                        else if (!string.IsNullOrEmpty(item.ProductName))
                        {
                            string prodId2;
                            if (newBarcodes.TryGetValue(item.ProductName, out prodId2))
                                prodId = prodId2;
                            else
                            {
                                prodId = Guid.NewGuid().ToString();
                                newBarcodes[item.ProductName] = prodId;
                            }
                        }

                        //cannot resolve productId - skip item
                        if (string.IsNullOrEmpty(prodId))
                            continue;

                        // set item's productId if not specified
                        if (string.IsNullOrEmpty(item.ProductId))
                        {
                            // Writing the id back counts as a change, so the caller gets a
                            // non-null collection to save.
                            item.ProductId = prodId;
                            isChanged = true;
                        }

                        // try to get new product from collection
                        var product = newProducts.FindById(prodId);

                        // if not found - create new and init with item's properties
                        if (product == null)
                        {
                            // A new Product is created only when neither a loaded product nor the
                            // item supplied one. Its Id equals prodId because the item id was just
                            // set.
                            if (foundProd == null)
                            {
                                isChanged = true;
                                foundProd = new Product();
                                foundProd.Id = item.ProductId;
                            }
                            // Non-empty item values overwrite the product's. An empty name then
                            // falls back to the marking, then to the default.
                            if (!string.IsNullOrEmpty(item.ProductName))
                            {
                                foundProd.Name = item.ProductName;
                                isChanged = true;
                            }
                            if (!string.IsNullOrEmpty(item.ProductMarking))
                            {
                                foundProd.Marking = item.ProductMarking;
                                isChanged = true;
                            }
                            if (string.IsNullOrEmpty(foundProd.Name))
                            {
                                if (!string.IsNullOrEmpty(foundProd.Marking))
                                    foundProd.Name = foundProd.Marking;
                                else
                                    foundProd.Name = DEFAULT_PRODUCT_NAME; //"Поз.";
                                isChanged = true;
                            }

                            Packing pack;
                            // `|=` keeps earlier changes. AddPacking reports true only when it
                            // fills the item's packing id or the product's base packing.
                            isChanged |= AddPacking(item, foundProd, scheme, out pack);
                            // add new product to collection
                            newProducts.Add(foundProd);
                        }
                        // use found product
                        else
                        {
                            // A product with this id was already built earlier in this call, so
                            // only the packing is merged into it.
                            Packing pack;
                            isChanged |= AddPacking(item, product, scheme, out pack);
                        }
                    }

                    //clear item's fields
                    item.ClearVirtualProductPackingFields();
                }
            }
            // if nothing was changed return null (nothing to save)
            if (!isChanged)
                return null;

            // When anything changed, the result also holds unchanged loaded products kept at the
            // top of the loop.
            return newProducts;

        }

        /// <summary>
        /// gets product-packing matrix folder name
        /// </summary>
        /// <returns></returns>
        public static string GetDocumentProductsDir(Document doc)
        {
            return GetDocumentProductsDir(doc.Id);
        }


        public static string GetDocumentProductsDir(string docId)
        {
            // Each invalid character becomes one underscore, so ids differing only in such
            // characters share a folder.
            string newDocId = _pathRegex.Replace(docId, "_");
            return DOCUMENT_PRODUCTS_DIR_PREFIX + newDocId;
        }


        /// <summary>
        /// create new Packing from DocumentItem
        /// </summary>
        /// <param name="docItem">source item to take packing from</param>
        /// <param name="product">related product for the packing</param>
        /// <param name="scheme">data schema - for validation of field types</param>
        /// <returns></returns>
        private static Packing GetPacking(DocumentItem docItem, Product product, ProductSchema scheme)
        {
            var pack = new Packing();

            pack.Id = docItem.PackingId;
            pack.Name = docItem.PackingName;
            pack.Barcode = docItem.ProductBarcode;
            var docQty = docItem.PackingUnitsQuantity;
            // A zero quantity means one unit: 0 becomes 1, while 12 stays 12.
            pack.UnitsQuantity = (docQty != 0) ? docQty : 1;

            // Id and name fill each other in; if both are empty, both take the default packing
            // name.
            if (string.IsNullOrEmpty(pack.Id))
            {
                if (!string.IsNullOrEmpty(pack.Name))
                    pack.Id = pack.Name;
                else
                    pack.Id = DEFAULT_PACKING_NAME; //"шт";
            }
                
            if (string.IsNullOrEmpty(pack.Name))
            {
                if (!string.IsNullOrEmpty(pack.Id))
                    pack.Name = pack.Id;
                else
                    pack.Name = DEFAULT_PACKING_NAME; //"шт";
            }

            // Only fields the schema knows by field name, alias or uni are copied; any other
            // document fields are dropped.
            foreach (var item in docItem.Fields)
            {
                if(scheme.Fields.FindByFieldName(item.FieldName) != null || scheme.Fields.FindByAlias(item.FieldName) != null 
                    || scheme.Fields.FindByUni(item.FieldName) != null)
                    pack.SetField(item.FieldName, item.Value);
            }

            return pack;

        }


        /// <summary>
        /// search for equal packing in packs
        /// </summary>
        /// <param name="newP">compare with this packing</param>
        /// <param name="packs">colletion in which search</param>
        /// <returns>equal packing or null</returns>
        private static Packing FindEqPacking(Packing newP, PackingCollection packs)
        {
            // A null or empty candidate list returns null, so the caller adds a new packing.
            if (packs == null || packs.Count == 0)
                return null;

            Packing result = null;
            var list = newP.Fields;


            foreach (var pack in packs)
            {
                bool b = true;
                FieldValueCollection mer;
                FieldValueCollection source;
                // Iterates whichever side has more fields and looks up each one in the other. When
                // counts are equal, the stored packing's fields are iterated.
                if (list.Count > pack.Fields.Count)
                {
                    mer = list;
                    source = pack.Fields;
                }
                else
                {
                    source = list;
                    mer = pack.Fields;
                }
                foreach (var item in mer)
                {
                    // Price and quantity fields, in both spellings, are ignored, so the same
                    // packing at a different price still matches. For example, new {color=red,
                    // price=5} against stored {color=red} is equal.
                    if (item.FieldName != "price" && item.FieldName != "qty" && item.FieldName != "Цена" && item.FieldName != "Колво")
                    {
                        FieldValue fv = source.FindByFieldName(item.FieldName);
                        // A missing field or an unequal value rejects this packing. The first
                        // packing that passes is returned.
                        if (fv != null)
                        {
                            if (!fv.Equals(item))
                            {
                                b = false;
                                break;
                            }
                        }
                        else
                        {
                            b = false;
                            break;
                        }
                    }
                }

                if (b)
                {
                    result = pack;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// creates unique packing id by specifying non-unique base for id
        /// </summary>
        /// <param name="basedOn"></param>
        /// <param name="packs"></param>
        /// <returns></returns>
        private static string GenerateUniquePackingId(string basedOn, PackingCollection packs)
        {
            // Returns the base unchanged when it is free. Otherwise the numbering starts from the
            // count of ids prefixed by base plus "_" and skips any that are taken.
            var exists = packs.FindById(basedOn);
            if (exists == null)
                return basedOn;

            int qty = 0;
            foreach (var item in packs)
            {
                if (item.Id.StartsWith(basedOn + "_"))
                    qty++;
            }
            // With "box", "box_1" and "box_3", qty starts at 2; "box_3" exists so qty becomes 3,
            // and "box_4" is returned.
            while (packs.FindById(string.Format("{0}_{1}", basedOn, qty + 1)) != null)
                qty++;
            return string.Format("{0}_{1}", basedOn, qty+1);
        }

        /// <summary>
        /// adds packing to product on DocumentItem basis
        /// </summary>
        /// <param name="docItem">DocumentItem as data source</param>
        /// <param name="product">Product to add packing</param>
        /// <param name="scheme">current product scheme</param>
        /// <param name="pack"> </param>
        /// <returns>true if something was changed in product</returns>
        private static bool AddPacking(DocumentItem docItem, Product product, 
            ProductSchema scheme, out Packing pack)
        {
            bool isChanged = false;

            pack = GetPacking(docItem, product, scheme);

            // Candidates are first narrowed to packings with the same name, then the same units
            // quantity, before their fields are compared.
            var foundPack = FindEqPacking(pack, product.Packings.FindByName(pack.Name).FindByUnitsQuantity(pack.UnitsQuantity));

            if (foundPack == null)
            {
                // A new packing gets a unique id before being appended, so product packing ids
                // never collide.
                pack.Id = GenerateUniquePackingId(pack.Id, product.Packings);
                product.Packings.Add(pack);
            }
            else
            {
                // Non-empty barcodes from the candidate are merged into the match, and the match
                // becomes the out result so the item points at it.
                foreach (var item in pack.Barcodes)
                {
                    if (!foundPack.Barcodes.Contains(item) && !string.IsNullOrEmpty(item))
                        foundPack.Barcodes.Add(item);
                }
                pack = foundPack;
            }

            // The item's packing id and the product's base packing are filled only when empty.
            // Each write is reported as a change.
            if (string.IsNullOrEmpty(docItem.PackingId))
            {
                docItem.PackingId = pack.Id;
                isChanged = true;
            }
            if (string.IsNullOrEmpty(product.BasePackingId))
            {
                product.BasePackingId = pack.Id;
                isChanged = true;
            }

            return isChanged;
        }
    }
}
