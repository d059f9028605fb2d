/*
 * Serves the warehouse server's product book, the products added on devices, their id replacements
 * and the label templates as SOAP web methods, each gated by role attributes. Lookups search the
 * products of server-hosted documents for the calling device first, then the shared ProductsBook.
 * When nothing is found and a handler name is configured, they ask the server events instead.
 * User-added products and id replacements live in UserAddedProducts: SetUserProducts merges client
 * products into it, and SetReplacementIds records new ids, rewrites document items and prunes the
 * store through ClearUserProducts. Label methods list, read and delete .lbl files under the label
 * templates folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Web;
using System.Web.Security;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

using ICSharpCode.SharpZipLib.Zip;

using Alnotor;
using Alnotor.Parsing;
using Alnotor.Security;
using Alnotor.Warehouse.DataService.Authorization;
using Alnotor.Hosting;

using Alnotor.Warehouse.DataService;

namespace Alnotor.Warehouse
{
    public partial class DataStorage : System.Web.Services.WebService
    {
        /// <summary>
        /// Получает список Упаковок товаров, соответствующих данному идентификатору.
        /// </summary>
        /// <param name="productId"> Идентификатор товара </param>
        /// <param name="packingId"> Идентификатор упаковки</param>
        /// <param name="deviceInfoXml">Информация об устройстве</param>
        [WebMethod]
        [AuthorizationPermit(RoleUserGroup.Logon)]
        [AuthorizationPermit(RoleUserGroup.Read)]
        [AuthorizationPermit(RoleUserGroup.Administration)]
        public string GetPackingById(string productId, string packingId, string deviceInfoXml)
        {
            // Every public method here follows the same pattern: the exit message in finally runs
            // on every return path, including the early returns. A failure is passed to
            // ProcessException and then rethrown with a bare throw, so the caller still receives
            // the original exception.
            try
            {
                ProcessMessage("GetPackingById вход ", deviceInfoXml);

                Packing objPacking = null;

                Product objProduct = null;

                // The products of the device's hosted documents take precedence over the shared
                // book. If both hold the same id, the document's version is used. When the device
                // has no such collection (null) or the id is not in it, ProductsBook is searched.
                ProductCollection objServerHostedDocumentProducts = GetServerHostedDocumentProducts(deviceInfoXml);
                if (objServerHostedDocumentProducts != null)
                {
                    objProduct = objServerHostedDocumentProducts.FindById(productId);
                }

                if (objProduct == null)
                {
                    objProduct = ProductsBook.Products.FindById(productId);
                }

                // The packing is looked up only inside the product just found, so a packing id
                // that belongs to another product gives no match.
                if (objProduct != null)
                {
                    objPacking = objProduct.Packings.FindById(packingId);
                }

                // A missing product and a missing packing both end here, so the not-found event
                // receives both ids in either case.
                if (objPacking == null)
                {
                    // The event is invoked only when a handler name is configured. With none, the
                    // caller gets an empty string instead of a serialized object, and clients must
                    // tell that apart from data.
                    if (!String.IsNullOrEmpty(ServerEvents.ProductNotFound))
                    {
                        // The device info is deserialized only on this path. An empty string or
                        // one that is not a DeviceInfo becomes null through the as-cast, and that
                        // null is passed on to the handler.
                        DeviceInfo objDeviceInfo = LoadObjectFromString(deviceInfoXml) as DeviceInfo;
                        return SaveObjectToString(ServerEvents.InvokeProductNotFound(productId, packingId, objDeviceInfo, ServerEvents.SearchProductMode.Packing_ByProductAndPackingId, ContextSafe));
                    }
                    else
                    {
                        return "";
                    }
                }
                // The product is serialized cut down to the found packing. This method passes true
                // for the flag where GetProductByIds passes false.
                return SaveCutProductToString(objProduct, objPacking, true);
            }
            catch (Exception exception)
            {
                ProcessException(exception);
                throw;
            }
            finally
            {
                ProcessMessage("GetPackingById выход", deviceInfoXml);
            }
        }

        /// <summary>
        /// Получает информацию о товаре из справочника на сервере.
        /// </summary>
        /// <param name="productId">Ид. товара.</param>
        /// <param name="packingId">Ид. упаковки.</param>
        /// <param name="deviceInfoXml">Информация об устройстве.</param>
        /// <returns>Товар в строковом формате (XML, сжатый в Base64).</returns>
        [WebMethod]
        [AuthorizationPermit(RoleUserGroup.Logon)]
        [AuthorizationPermit(RoleUserGroup.Read)]
        [AuthorizationPermit(RoleUserGroup.Administration)]
        public string GetProductByIds(string productId, string packingId, string deviceInfoXml)
        {
            Product product = null;
            try
            {
                ProcessMessage("GetProductByIds вход ", deviceInfoXml);

                // This uses the same precedence as GetPackingById: document products of the device
                // first, then the shared book.
                ProductCollection objServerHostedDocumentProducts = GetServerHostedDocumentProducts(deviceInfoXml);
                if (objServerHostedDocumentProducts != null)
                {
                    product = objServerHostedDocumentProducts.FindById(productId);
                }

                if (product == null)
                {
                    product = ProductsBook.Products.FindById(productId);
                }

                if (product != null)
                {
                    Packing packing = null;
                    // An empty packingId means the product is wanted without choosing a packing,
                    // and packing stays null. A non-empty id that the product lacks ends the call
                    // with null.
                    if (!String.IsNullOrEmpty(packingId))
                    {
                        packing = product.Packings.FindById(packingId);
                        if (packing == null)
                        {
                            // This null is distinct from the empty string returned below when no
                            // handler is configured. A missing packing never reaches the not-found
                            // event, unlike in GetPackingById.
                            return null;
                        }
                    }
                    // With device info, the cut form for the chosen packing (or null) is returned.
                    // Without it, the whole product is serialized and packingId served only to
                    // validate.
                    if (!String.IsNullOrEmpty(deviceInfoXml))
                    {
                        return SaveCutProductToString(product, packing, false);
                    }
                    else
                    {
                        return SaveObjectToString(product);
                    }
                }
                else
                {
                    if (!String.IsNullOrEmpty(ServerEvents.ProductNotFound))
                    {
                        DeviceInfo objDeviceInfo = LoadObjectFromString(deviceInfoXml) as DeviceInfo;
                        return SaveObjectToString(ServerEvents.InvokeProductNotFound(productId, packingId, objDeviceInfo, ServerEvents.SearchProductMode.Product_ByProductAndPackingIds, ContextSafe));
                    }
                    else
                    {
                        return "";
                    }
                }
            }
            catch (Exception exception)
            {
                ProcessException(exception);
                throw;
            }
            finally
            {
                ProcessMessage("GetProductByIds выход", deviceInfoXml);
            }
        }


        /// <summary>
        /// Получает информацию о товарах из справочника на сервере.
        /// </summary>
        /// <param name="productIdsXml">Ид. товаров, XML-объект типа StringCollection.</param>
        /// <param name="packingIdsXml">Ид. упаковок, XML-объект типа StringCollection.</param>
        /// <param name="deviceInfoXml">Информация об устройстве.</param>
        /// <returns>Товары в строковом формате (XML-объект типа ProductCollection).</returns>
        [WebMethod]
        [AuthorizationPermit(RoleUserGroup.Logon)]
        [AuthorizationPermit(RoleUserGroup.Read)]
        [AuthorizationPermit(RoleUserGroup.Administration)]
        public string GetProductsByIds(string productIdsXml, string packingIdsXml, string deviceInfoXml)
        {
            // The result is declared outside the try so that the finally block can switch off
            // reduced serializing on every product added before a failure.
            var result = new ProductCollection();
            // This is also kept outside the try: finally must know whether reduced serializing was
            // switched on at all.
            bool isDeviceInfo = false;
            try
            {
                ProcessMessage("GetProductsByIds вход ", deviceInfoXml);

                isDeviceInfo = !String.IsNullOrEmpty(deviceInfoXml);

                // Both lists are read as StringCollection and used as pairs by index:
                // productIds[i] goes with packingIds[i]. A string that does not deserialize to
                // that type gives null and the ArgumentNullException below.
                StringCollection productIds = LoadObjectFromString(productIdsXml) as StringCollection;
                StringCollection packingIds = LoadObjectFromString(packingIdsXml) as StringCollection;
                if (productIds == null)
                {
                    throw new ArgumentNullException("productIds");
                }
                if (packingIds == null)
                {
                    throw new ArgumentNullException("packingIds");
                }
                // Pairs require equal lengths. For example, 3 product ids with 2 packing ids
                // throws before any lookup.
                if (productIds.Count != packingIds.Count)
                {
                    throw new ArgumentException(String.Format("Длина массива ид. товаров {0} не равна длине массива ид. упаковок {1}.", productIds.Count, packingIds.Count));
                }

                // The two lost lists stay parallel, so entry k in both is one requested pair. The
                // handler call and the IndexOf match further down rely on this.
                var lostIdsProducts = new StringCollection();
                var lostIdsPackings = new StringCollection();
                // The device's document products are fetched once for the whole batch rather than
                // per id.
                ProductCollection objServerHostedDocumentProducts = GetServerHostedDocumentProducts(deviceInfoXml);
                for (int i = 0; i < productIds.Count; i++)
                {
                    string productId = productIds[i];
                    string packingId = packingIds[i];

                    Product product = null;
                    // ищем уже в части выходной коллекции
                    product = result.FindById(productId);
                    // If the product is already in the result, the same object is reused and
                    // TurnOnSmallSerializing is called again. For example, ids [A, A] with
                    // packings [p1, p2] add A once, with calls for p1 and then p2.
                    if (product == null)
                    {
                        if (objServerHostedDocumentProducts != null)
                        {
                            product = objServerHostedDocumentProducts.FindById(productId);
                        }
                        if (product == null)
                        {
                            product = ProductsBook.Products.FindById(productId);
                        }
                        // Without device info, the book's own object goes into the result and is
                        // serialized as it is, since reduced serializing is never switched on.
                        if (product != null && isDeviceInfo)
                        {
                            // работаем с копией, чтобы не менять общий объект справочника
                            product = LoadObjectFromBytes(SaveObjectToBytes(product)) as Product;
                        }
                    }

                    if (product != null)
                    {
                        Packing packing = null;
                        // A non-empty packing id that the product lacks makes the pair be skipped
                        // silently. The pair lands neither in the result nor in the lost lists, so
                        // the not-found handler never hears of it.
                        if (!String.IsNullOrEmpty(packingId))
                        {
                            packing = product.Packings.FindById(packingId);
                            if (packing == null)
                            {
                                continue;
                            }
                        }
                        // This check guards against a second add when the product came from the
                        // result lookup above.
                        if (result.FindById(productId) == null)
                        {
                            result.Add(product);
                        }
                        if (isDeviceInfo)
                        {
                            product.TurnOnSmallSerializing(packing);
                        }
                    }
                    else
                    {
                        // Only pairs whose product was not found anywhere are recorded for the
                        // not-found handler.
                        lostIdsProducts.Add(productId);
                        lostIdsPackings.Add(packingId);
                    }
                }

                // The handler is asked only when something was lost and a handler name is
                // configured. Otherwise missing ids are just absent from the output.
                if (lostIdsProducts.Count > 0 && !string.IsNullOrEmpty(ServerEvents.ProductsNotFound))
                {
                    DeviceInfo objDeviceInfo = LoadObjectFromString(deviceInfoXml) as DeviceInfo;
                    object objProductNotFound = ServerEvents.InvokeProductsNotFound(lostIdsProducts.ToArray(), lostIdsPackings.ToArray(), objDeviceInfo, ContextSafe);
                    // Any other return value, including null, is ignored, and the result holds
                    // only what was found locally.
                    if (objProductNotFound is ProductCollection)
                    {
                        var collection = objProductNotFound as ProductCollection;
                        if (isDeviceInfo)
                        {
                            foreach (Product objProduct in collection)
                            {
                                // IndexOf finds the first lost entry with this id. With lost ids
                                // [X, X] and packings [p1, p2], a returned X is reduced to p1. A
                                // returned product whose id was never requested gets a null
                                // packing.
                                int foundIndex = lostIdsProducts.IndexOf(objProduct.Id);
                                Packing packing = null;
                                if (foundIndex >= 0)
                                {
                                    packing = objProduct.Packings.FindById(lostIdsPackings[foundIndex]);
                                }
                                objProduct.TurnOnSmallSerializing(packing);
                            }
                        }
                        // AddRange appends without the duplicate check used in the loop, so an id
                        // already in the result can appear twice.
                        result.AddRange(collection);
                    }
                }

                // Serializing happens before finally runs, so the string already holds the reduced
                // form when the cleanup switches it off again.
                return SaveObjectToString(result);
            }
            catch (Exception exception)
            {
                ProcessException(exception);
                throw;
            }
            finally
            {
                // Switching off covers every product in the result, including copies and those
                // from the handler. If this throws, the exception is logged and rethrown,
                // replacing any exception from the try, and the exit message below is skipped.
                if (isDeviceInfo)
                {
                    try
                    {
                        foreach (Product product in result)
                        {
                            // выключить уменьшенную сериализацию
                            product.TurnOffSmallSerializing();
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Write("GetProductsByIds finally TurnOffSmallSerializing() failed", ex);
                        throw;
                    }
                }
                ProcessMessage("GetProductsByIds выход", deviceInfoXml);
            }
        }

        /// <summary>
        /// Ищет товары по штрихкоду, штрихкоду упаковки, артикулу или идентификатору.
        /// </summary>
        /// <param name="identity">Строка поиска</param>
        /// <param name="ignoreBaseBarcodes">Не искать по штрихкодам базовых упаковок</param>
        /// <param name="quickSearch">Вернуть только один найденный товар</param>
        /// <param name="inclClassIdsStr">Включаемые классы</param>
        /// <param name="exclClassIdsStr">Исключаемые классы</param>
        /// <param name="deviceInfoXml">Информация об устройстве</param>
        [WebMethod]
        [AuthorizationPermit(RoleUserGroup.Logon)]
        [AuthorizationPermit(RoleUserGroup.Read)]
        [AuthorizationPermit(RoleUserGroup.Administration)]
        public string GetProductsByIdentity(string identity, bool ignoreBaseBarcodes, bool quickSearch, string inclClassIdsStr, string exclClassIdsStr, string deviceInfoXml)
        {
            PackedProduct packedProduct = null;
            PackedProductCollection packedProducts = null;
            try
            {
                // Unlike the other lookups, the entry and exit messages here are written without
                // the device info.
                ProcessMessage("GetProductsByIdentity вход ");

                // The device info is parsed up front but used only by the not-found handler at the
                // end.
                DeviceInfo objDeviceInfo = LoadObjectFromString(deviceInfoXml) as DeviceInfo;
                if (!String.IsNullOrEmpty(inclClassIdsStr))
                {
                    LoadObjectFromString(inclClassIdsStr);
                }
                if (!String.IsNullOrEmpty(exclClassIdsStr))
                {
                    LoadObjectFromString(exclClassIdsStr);
                }

                // Searches run in a fixed order: base barcodes (unless ignored), packing barcodes,
                // marking and id, then the handler. The first step with any hit returns, so an
                // identity that matches both a barcode and an article yields only the barcode
                // results.
                if (!ignoreBaseBarcodes)
                {
                    ProductCollection productsByBarcode = _GetProductsByBarcode(identity, deviceInfoXml);
                    if (productsByBarcode.Count > 0)
                    {
                        if (quickSearch)
                        {
                            // A quick search on a barcode returns the first product paired with
                            // its base packing.
                            packedProduct = new PackedProduct(productsByBarcode[0], productsByBarcode[0].BasePacking);
                            return SaveCutPackedProductToString(packedProduct, identity);
                        }
                        // Without quickSearch, every product found by barcode is returned in the
                        // cut form, with false as the flag.
                        return SaveCutProductsToString(productsByBarcode, false);
                    }
                }

                PackedProductCollection productsByPackingBarcode = _GetProductsByPackingBarcode(identity, deviceInfoXml);
                if (productsByPackingBarcode.Count > 0)
                {
                    if (quickSearch)
                    {
                        // The quick rule prefers the first item whose packing is the product's
                        // base packing and otherwise takes the first item. For example, [P1/box,
                        // P1/piece (base)] returns P1/piece.
                        foreach (PackedProduct item in productsByPackingBarcode)
                        {
                            if (item.Packing.Id == item.Product.BasePackingId)
                            {
                                packedProduct = item;
                                return SaveCutPackedProductToString(packedProduct, identity);
                            }
                        }
                        packedProduct = productsByPackingBarcode[0];
                        return SaveCutPackedProductToString(packedProduct, identity);
                    }
                    packedProducts = productsByPackingBarcode;
                    return SaveCutPackedProductsToString(packedProducts, identity);
                }

                // Here onlyBase is false, so matches over every packing are considered, not only
                // base ones.
                PackedProductCollection productsByMarkingAndId = _GetProductsFindByMarkingAndId(identity, false, deviceInfoXml);
                if (productsByMarkingAndId.Count > 0)
                {
                    if (quickSearch)
                    {
                        foreach (PackedProduct item in productsByMarkingAndId)
                        {
                            if (item.Packing.Id == item.Product.BasePackingId)
                            {
                                packedProduct = item;
                                return SaveCutPackedProductToString(packedProduct, identity);
                            }
                        }
                        packedProduct = productsByMarkingAndId[0];
                        return SaveCutPackedProductToString(packedProduct, identity);
                    }
                    packedProducts = productsByMarkingAndId;
                    return SaveCutPackedProductsToString(packedProducts, identity);
                }

                if (!String.IsNullOrEmpty(ServerEvents.ProductNotFound))
                {
                    bool handled = false;
                    // The handled output is not read. Only the returned object decides the reply.
                    object objFound = ServerEvents.InvokeProductNotFound(identity, "", objDeviceInfo, ServerEvents.SearchProductMode.Product_ByIdentity, out handled, ContextSafe);
                    // A null from the handler ends the search with an empty string.
                    if (objFound == null)
                    {
                        return "";
                    }

                    var foundProducts = new PackedProductCollection();
                    InvokeResult demoResult = null;
                    // An InvokeResult is unwrapped to its Result. The wrapper is kept only when
                    // IsDemo is true, so that it can be sent back with the filtered list in place
                    // of its original result.
                    if (objFound is InvokeResult)
                    {
                        demoResult = (objFound as InvokeResult).IsDemo ? objFound as InvokeResult : null;
                        objFound = (objFound as InvokeResult).Result;
                    }

                    // A single PackedProduct is wrapped into a collection. A result of any other
                    // type leaves the empty collection created above, which is then serialized
                    // rather than returning an empty string.
                    if (objFound is PackedProduct)
                    {
                        foundProducts.Add(objFound as PackedProduct);
                    }
                    else if (objFound is PackedProductCollection)
                    {
                        foundProducts = objFound as PackedProductCollection;
                    }

                    if (foundProducts != null)
                    {
                        if (foundProducts.Count > 0)
                        {
                            // This is the same quick rule as above, but it builds a one-item
                            // collection, because this branch replies with a serialized collection
                            // rather than a single cut packed product.
                            if (quickSearch)
                            {
                                var quickProducts = new PackedProductCollection();
                                foreach (PackedProduct item in foundProducts)
                                {
                                    if (item.Packing.Id == item.Product.BasePackingId)
                                    {
                                        quickProducts.Add(item);
                                        break;
                                    }
                                }
                                if (quickProducts.Count == 0)
                                {
                                    quickProducts.Add(foundProducts[0]);
                                }
                                foundProducts = quickProducts;
                            }
                        }

                        // For a demo result, the client receives the InvokeResult wrapper with its
                        // Result replaced, so the demo flag travels with the filtered products.
                        if (demoResult != null)
                        {
                            demoResult.Result = foundProducts;
                            return SaveObjectToString(demoResult);
                        }
                        return SaveObjectToString(foundProducts);
                    }
                }

                // This is reached only when no search step found anything and no not-found handler
                // name is configured.
                return "";
            }
            catch (Exception exception)
            {
                ProcessException(exception);
                throw;
            }
            finally
            {
                ProcessMessage("GetProductsByIdentity выход");
            }
        }

        /// <summary>
        /// Combines marking-and-id matches from the device's document products and from the book.
        /// Document hits come first and book hits are appended after them, so a product present in
        /// both appears twice. The method never returns null: a null result is turned into an empty
        /// collection.
        /// </summary>
        private PackedProductCollection _GetProductsFindByMarkingAndId(string code, bool onlyBase, string deviceInfoXml = null)
        {
            PackedProductCollection prodsUser = null;
            ProductCollection objServerHostedDocumentProducts = GetServerHostedDocumentProducts(deviceInfoXml);
            if (objServerHostedDocumentProducts != null)
            {
                prodsUser = objServerHostedDocumentProducts.FindByMarkingAndId(code, onlyBase);
            }

            PackedProductCollection prods = ProductsBook.Products.FindByMarkingAndId(code, onlyBase);

            if (prodsUser != null)
            {
                // Book hits are appended to the collection returned by the document search rather
                // than to a new one.
                prodsUser.AddRange(prods);
            }
            else
            {
                prodsUser = prods;
            }

            // The result can be null only when the document search was skipped and the book search
            // itself returned null.
            if (prodsUser == null)
            {
                return new PackedProductCollection();
            }
            else
            {
                return prodsUser;
            }
        }
        
        /// <summary>
        /// Performs a single marking-and-id search for clients. When nothing matches and a handler
        /// name is configured, the handler's raw result is serialized as is, without the
        /// InvokeResult unwrapping or quick selection of GetProductsByIdentity. Otherwise the
        /// matches are returned in the cut form with code as the search text.
        /// </summary>
        [WebMethod]
        [AuthorizationPermit(RoleUserGroup.Logon)]
        [AuthorizationPermit(RoleUserGroup.Read)]
        [AuthorizationPermit(RoleUserGroup.Administration)]
        public string GetProductFindByMarkingAndId(string code, bool onlyBase, string deviceInfoXml)
        {
            PackedProductCollection prods = null;
            try
            {
                ProcessMessage("GetProductFindByMarkingAndId вход ", deviceInfoXml);

                prods = _GetProductsFindByMarkingAndId(code, onlyBase, deviceInfoXml);
                if (prods.Count == 0 && !String.IsNullOrEmpty(ServerEvents.ProductNotFound))
                {
                    DeviceInfo objDeviceInfo = LoadObjectFromString(deviceInfoXml) as DeviceInfo;
                    return SaveObjectToString(ServerEvents.InvokeProductNotFound(code, "", objDeviceInfo, ServerEvents.SearchProductMode.Product_ByIdentity, ContextSafe));
                }

                return SaveCutPackedProductsToString(prods, code);
            }
            catch (Exception exception)
            {
                ProcessException(exception);
                throw;
            }
            finally
            {
                ProcessMessage("GetProductFindByMarkingAndId выход", deviceInfoXml);
            }
        }

        /// <summary>
        /// The clients' search by a part of a product's name or code, as a server-kept collection: strQuery is the text
        /// (115's FindProductsByName) or an InvokeArgs with "query" and "searchMode" (140's product list), whose Erp mode
        /// asks the server events' FindProductsByPartOfName when the book finds nothing.
        /// </summary>
        [WebMethod]
        [AuthorizationPermit(RoleUserGroup.Logon)]
        [AuthorizationPermit(RoleUserGroup.Read)]
        [AuthorizationPermit(RoleUserGroup.Administration)]
        public string FindProductsPacked(string strQuery, string strDeviceInfoXml)
        {
            try
            {
                ProcessMessage("FindProductsPacked вход ", strDeviceInfoXml);
                // A query starting with "<" is treated as a serialized InvokeArgs. If it does not
                // deserialize to that type, args is null and the whole string, "<" included,
                // becomes the query. A null strQuery is replaced by "" only for this check.
                InvokeArgs args = (strQuery ?? "").StartsWith("<") ? LoadObjectFromString(strQuery) as InvokeArgs : null;
                string query = args != null ? Convert.ToString(args.GetArg("query")) : strQuery;
                // With plain text the mode is "Server". A missing searchMode argument gives an
                // empty mode, which contains neither word, so the reply is an empty collection. A
                // mode containing both words searches the book first and asks the handler only on
                // an empty result.
                string mode = args != null ? Convert.ToString(args.GetArg("searchMode")) : "Server";
                PackedProductCollection products = mode.Contains("Server") ? ProductsBook.Products.FindByQuery(query) : new PackedProductCollection();
                if (products.Count == 0 && mode.Contains("Erp"))
                {
                    bool isDemo;
                    // A null from the handler keeps the empty collection through ??, while a
                    // result of another type fails the cast. The isDemo output is not read, and no
                    // check for a configured handler name precedes the call.
                    products = (PackedProductCollection)ServerEvents.InvokeGetProductsList(ServerEvents.FindProductsByPartOfName, Environment.Instance.ProductSchema.AllFields,
                        LoadObjectFromString(strDeviceInfoXml) as DeviceInfo, query, ContextSafe, out isDemo) ?? products;
                }
                // The collection is passed to ServerCollectionCollector.AddCollection, and what
                // that returns is serialized for the client.
                return SaveObjectToString(ServerCollectionCollector.AddCollection<PackedProduct>(products));
            }
            catch (Exception exception)
            {
                ProcessException(exception);
                throw;
            }
            finally
            {
                ProcessMessage("FindProductsPacked выход", strDeviceInfoXml);
            }
        }

        // The 1C connector's products upload (115's ServerExchangeHelper and StorageConnector.SetUnits/ClearProducts), in batches
        // through the model's ProductsExchangeManager, as the server's own writing of its book runs it.
        [WebMethod]
        [AuthorizationPermit(RoleUserGroup.Administrator)]
        [AuthorizationPermit(RoleUserGroup.Manager)]
        public void BeginUploadProducts(bool anyway, bool overwrite, bool generateFullTextSearch)
        {
            // The upload methods have no entry or exit logging and no ProcessException, so
            // failures reach the caller as SOAP faults. BeginUpload receives overwrite before
            // anyway, the reverse of this method's parameter order, and every call passes an empty
            // string as the first argument.
            BaseRuntimeContext.Current.ProductsExchange.BeginUpload("", overwrite, anyway, generateFullTextSearch);
        }

        [WebMethod]
        [AuthorizationPermit(RoleUserGroup.Administrator)]
        [AuthorizationPermit(RoleUserGroup.Manager)]
        public void UploadProducts(string productsXml)
        {
            // The direct cast throws InvalidCastException when the text deserializes to another
            // type, while a null deserialization result passes the cast as null.
            BaseRuntimeContext.Current.ProductsExchange.Upload("", (ProductCollection)LoadObjectFromString(productsXml));
        }

        [WebMethod]
        [AuthorizationPermit(RoleUserGroup.Administrator)]
        [AuthorizationPermit(RoleUserGroup.Manager)]
        public void ResetUploadProducts()
        {
            // The same ProductsExchange of the current context is used with the same empty first
            // argument as in the other upload calls.
            BaseRuntimeContext.Current.ProductsExchange.ResetUpload("");
        }

        [WebMethod]
        [AuthorizationPermit(RoleUserGroup.Administrator)]
        [AuthorizationPermit(RoleUserGroup.Manager)]
        public void EndUploadProducts(bool overwriteExisting, bool generateFullTextSearch)
        {
            // Ends the batch sequence with the overwrite and full-text search flags given here,
            // which can differ from those passed to BeginUploadProducts.
            BaseRuntimeContext.Current.ProductsExchange.EndUpload("", overwriteExisting, generateFullTextSearch);
        }

        /// <summary>
        /// Empties the book in memory: the next upload, which merges into it, writes only its own products.
        /// </summary>
        [WebMethod]
        [AuthorizationPermit(RoleUserGroup.Administrator)]
        [AuthorizationPermit(RoleUserGroup.Manager)]
        public void RemoveProducts()
        {
            // Only the in-memory collection is cleared; this method writes nothing to disk.
            ProductsBook.Products.Clear();
        }

        /// <summary>
        /// Keeps the units book in the documents folder (PathConfiguration.UnitsBookPath).
        /// </summary>
        [WebMethod]
        [AuthorizationPermit(RoleUserGroup.Administrator)]
        [AuthorizationPermit(RoleUserGroup.Manager)]
        public void SetUnitsBook(string unitsBookXml)
        {
            // WriteAllText replaces the whole file, creating it if it is missing. The text is
            // stored as received without being parsed, so malformed XML is noticed only when the
            // file is read later.
            File.WriteAllText(PathConfiguration.UnitsBookPath, unitsBookXml);
        }

        /// <summary>
        /// Устанавливает список товаров, добавленных на сервере. Пакетно.
        /// </summary>
        /// <param name="userProductsStr">Строка (массив ProductCollection) в кодировке Base64 с пользовательскими товарами</param>
        [WebMethod]
        [AuthorizationPermit(RoleUserGroup.Logon)]
        [AuthorizationPermit(RoleUserGroup.Administration)]
        public string SetUserProducts(string userProductsStr)
        {
            try
            {
                ProcessMessage("SetUserProducts вход ");

                // Collects the stored replacements that applied to this batch. They are sent back
                // to the client and then removed from the store.
                var replIds = new IdReplacementCollection();

                // This is the live store collection, so adds and packing additions below change
                // UserAddedProducts directly.
                ProductCollection userProds = UserAddedProducts.Products;
                // A string that does not deserialize to a ProductCollection returns an empty
                // string and leaves the store untouched.
                var userProdsSrc = LoadObjectFromString(userProductsStr) as ProductCollection;
                if (userProdsSrc == null)
                {
                    return "";
                }

                foreach (var prod in userProdsSrc)
                {
                    // Подменим ID-шники в товаре в ID-шниках, уже бывших ранее на сервере.
                    IdReplacementCollection replsProduct = UserAddedProducts.IdReplacements.FindByOldId(prod.Id).FindByIsPacking(false);

                    // When the client's product id was mapped earlier, the server product is
                    // looked up by the new id and the first mapping is reported back. For example,
                    // a client sending new_5 with a stored mapping new_5 to 1001 gets book product
                    // 1001 as foundProduct.
                    Product foundProduct = null;
                    if (replsProduct.Count > 0)
                    {
                        replIds.Add(replsProduct[0]);
                        foundProduct = ProductsBook.Products.FindById(replsProduct[0].NewId);
                    }
                    else
                    {
                        foundProduct = ProductsBook.Products.FindById(prod.Id);
                    }

                    // если упаковка найдена (в том числе локально добавленная), то это упаковка не нужна
                    // сработает только когда на клиенте задублирован код упаковки, а сервер новую сгенерит
                    // только для idreplacement
                    for (int i = 0; i < prod.Packings.Count; i++)
                    {
                        Packing packing = prod.Packings[i];

                        IdReplacementCollection replsPacking = UserAddedProducts.IdReplacements.FindByOldId(packing.Id).FindByIsPacking(true);

                        // A mapped packing is dropped from the incoming product. The i-- keeps the
                        // index on the element that moved into the gap: with packings [a, b, c]
                        // and b mapped, c is visited next.
                        if (replsPacking.Count > 0)
                        {
                            replIds.Add(replsPacking[0]);
                            prod.Packings.RemoveAt(i);
                            i--;
                            continue;
                        }
                    }

                    // A mapped product whose packings were all mapped has nothing new left and is
                    // skipped entirely.
                    if (replsProduct.Count > 0 && prod.Packings.Count == 0)
                    {
                        continue;
                    }

                    // If the store already holds a product with the client's id, only packings
                    // that are new both to it and to the server product are appended. The incoming
                    // object itself is not stored.
                    Product userSrvProd = userProds.FindById(prod.Id);
                    if (userSrvProd != null)
                    {
                        foreach (var pack in prod.Packings)
                        {
                            if (userSrvProd.Packings.FindById(pack.Id) == null)
                            {
                                if (foundProduct == null || foundProduct.Packings.FindById(pack.Id) == null) // иначе - такая уже есть на сервере
                                {
                                    userSrvProd.Packings.Add(pack);
                                }
                            }
                        }
                        continue;
                    }

                    // For a product that exists in the book, packings the book already has are
                    // removed, so the stored copy keeps only the packings the client added. It is
                    // stored even if no packings remain.
                    if (foundProduct != null)
                    {
                        for (int i = 0; i < prod.Packings.Count; i++)
                        {
                            var pack = prod.Packings[i];
                            if (foundProduct.Packings.FindById(pack.Id) != null)
                            {
                                prod.Packings.RemoveAt(i);
                                i--;
                            }
                        }
                    }
                    // A product unknown to both the store and the book is stored with all its
                    // remaining packings.
                    userProds.Add(prod);
                }

                // The replacements are serialized before they are removed, so the client receives
                // them once and a later call no longer reports them.
                string tmp = SaveObjectToString(replIds);
                foreach (var item in replIds)
                {
                    UserAddedProducts.IdReplacements.Remove(item);
                }
                // The store is saved once after the whole batch. If an exception occurs earlier,
                // the in-memory changes stay unsaved by this call.
                UserAddedProducts.Persist();

                return tmp;
            }
            catch (Exception exception)
            {
                ProcessException(exception);
                throw;
            }
            finally
            {
                ProcessMessage("SetUserProducts выход");
            }
        }

        /// <summary>
        /// Получает список добавленных на сервере товаров. Пакетно.
        /// </summary>
        /// <param name="filterReplaced">Признак необходимости фильтрации уже замененных ID-шников</param>
        [WebMethod]
        [AuthorizationPermit(RoleUserGroup.Logon)]
        [AuthorizationPermit(RoleUserGroup.Read)]
        public string GetUserProducts(bool filterReplaced)
        {
            try
            {
                ProcessMessage("GetUserProducts вход ");

                ProductCollection data;

                // Without filtering, the store's own collection is serialized directly.
                if (!filterReplaced)
                {
                    data = UserAddedProducts.Products;
                }
                else
                {
                    data = new ProductCollection();

                    foreach (var prod in UserAddedProducts.Products)
                    {
                        // Each product is deep-copied by a byte round-trip, so removing packings
                        // below does not alter the stored product.
                        var data2 = SaveObjectToBytes(prod);
                        var prodCopy = LoadObjectFromBytes(data2) as Product;

                        // Товар должен быть кандидатом на отдачу.
                        if (UserAddedProducts.IdReplacements.FindByOldId(prod.Id).Count == 0)
                        {
                            // Внутри товара исключаем уже перемапленные упаковки.
                            for (int i = 0; i < prodCopy.Packings.Count; i++)
                            {
                                Packing packing = prodCopy.Packings[i];
                                // Both this check and the product check above match on the old id
                                // alone, without filtering replacements by IsPacking.
                                if (UserAddedProducts.IdReplacements.FindByOldId(packing.Id).Count > 0)
                                {
                                    prodCopy.Packings.RemoveAt(i);
                                    i--;
                                }
                            }
                            data.Add(prodCopy);
                        }
                    }
                }

                return SaveObjectToString(data);
            }
            catch (Exception exception)
            {
                ProcessException(exception);
                throw;
            }
            finally
            {
                ProcessMessage("GetUserProducts выход");
            }
        }

        /// <summary>
        /// Returns every id replacement currently held in the store, including ones not yet
        /// reported back by SetUserProducts.
        /// </summary>
        [WebMethod]
        [AuthorizationPermit(RoleUserGroup.Logon)]
        [AuthorizationPermit(RoleUserGroup.Read)]
        public string GetIdReplacementsForUserAddedProducts()
        {
            try
            {
                ProcessMessage("GetIdReplacementsForUserAddedProducts вход ");

                return SaveObjectToString(UserAddedProducts.IdReplacements);
            }
            catch (Exception exception)
            {
                ProcessException(exception);
                throw;
            }
            finally
            {
                ProcessMessage("GetIdReplacementsForUserAddedProducts выход");
            }
        }

        /// <summary>
        /// Устанавливает список соответствий между ID-шниками клиента и сервера.
        /// </summary>
        /// <param name="replStr">Строка с описанием инкремента по соответствиям</param>
        [WebMethod]
        [AuthorizationPermit(RoleUserGroup.Logon)]
        [AuthorizationPermit(RoleUserGroup.Read)]
        public void SetReplacementIds(string replStr)
        {
            try
            {
                ProcessMessage("SetReplacementIds вход ");

                // A string that does not deserialize to an IdReplacementCollection returns at
                // once, and ClearUserProducts is not run.
                var incr = LoadObjectFromString(replStr) as IdReplacementCollection;
                if (incr == null)
                {
                    return;
                }

                // ClearUserProducts runs after this loop even when every incoming replacement was
                // already known.
                foreach (var repl in incr)
                {
                    // A replacement is ignored when the store already has one with the same old id
                    // and the same IsPacking flag, so the first mapping wins. A packing and a
                    // product may share an old id without conflict.
                    var test = UserAddedProducts.IdReplacements.FindByOldId(repl.OldId).FindByIsPacking(repl.IsPacking);
                    if (test.Count == 0)
                    {
                        UserAddedProducts.IdReplacements.Add(repl);
                        // в описи документов найденный элемент нужно переименовать

                        if (repl.IsPacking)
                        {
                            // Every document's DeclaredItems and CurrentItems are rewritten. For
                            // example, a packing mapping new_3 to P77 changes every item with
                            // PackingId new_3 to P77. Product mappings do the same on ProductId
                            // below.
                            foreach (var doc in DocumentStorage.Documents)
                            {
                                foreach (var docItem in doc.DeclaredItems)
                                {
                                    if (docItem.PackingId == repl.OldId)
                                    {
                                        docItem.PackingId = repl.NewId;
                                    }
                                }
                                foreach (var docItem in doc.CurrentItems)
                                {
                                    if (docItem.PackingId == repl.OldId)
                                    {
                                        docItem.PackingId = repl.NewId;
                                    }
                                }
                            }
                        }
                        else
                        {
                            foreach (var doc in DocumentStorage.Documents)
                            {
                                foreach (var docItem in doc.DeclaredItems)
                                {
                                    if (docItem.ProductId == repl.OldId)
                                    {
                                        docItem.ProductId = repl.NewId;
                                    }
                                }
                                foreach (var docItem in doc.CurrentItems)
                                {
                                    if (docItem.ProductId == repl.OldId)
                                    {
                                        docItem.ProductId = repl.NewId;
                                    }
                                }
                            }                        
                        }
                    }
                }

                // сделать корректировку в промежуточных таблицах
                ClearUserProducts();
            }
            catch (Exception exception)
            {
                ProcessException(exception);
                throw;
            }
            finally
            {
                ProcessMessage("SetReplacementIds выход");
            }
        }

        /// <summary>
        /// Prunes the store in three passes and then saves it. Mapped packings are removed first,
        /// so they are not carried into a target product during the merge that follows. Mapped
        /// products are then renamed or merged. Last, products left without any device-created
        /// packing are dropped.
        /// </summary>
        private void ClearUserProducts()
        {
            // удалить из упаковок пользовательских товаров те упаковки, ID которых маруирован. В первую очередь.
            // эти упаковки были локальными, они появились у существующих на сервере товаров
            foreach (var repl in UserAddedProducts.IdReplacements.FindByIsPacking(true))
            {
                foreach (Product prod in UserAddedProducts.Products)
                {
                    // Every stored product carrying a packing with this old id loses it, not only
                    // the first such product.
                    Packing packing = prod.Packings.FindById(repl.OldId);
                    if (packing != null)
                    {
                        prod.Packings.Remove(packing);
                    }
                }
            }

            // далее пошли те товары, которые добавлены пользователем
            // и если есть сопоставление по ИД, то 
            // - надо заменить этот ИД, вне зависимости, есть ли такой товар на сервере
            // - если оказалось, что замена невозможна, т.к. такой ИД уже есть,
            //   то надо мержить документы: идем по упаковкам текущего догерированного товара (ищем через FindById) и добавляем их во второй товар
            foreach (var repl in UserAddedProducts.IdReplacements.FindByIsPacking(false))
            {
                Product replacedUserProduct = UserAddedProducts.Products.FindById(repl.OldId);

                if (replacedUserProduct != null)
                {
                    // A mapped product without packings has nothing to keep and is simply removed
                    // below.
                    if (replacedUserProduct.Packings.Count > 0)
                    {
                        // The target is looked up in the store, not in ProductsBook, so a merge
                        // happens only with an entry already stored under the new id.
                        Product serverProduct = UserAddedProducts.Products.FindById(repl.NewId);
                        if (serverProduct == null)
                        {
                            // The product is renamed in place and kept. RecalcIdHash is called
                            // after the Id change and before the next FindById in this loop.
                            replacedUserProduct.Id = repl.NewId;
                            UserAddedProducts.Products.RecalcIdHash();
                            continue;
                        }
                        else
                        {
                            // When a stored product under the new id exists, the packings are
                            // merged into it and the source is then removed. For example, new_5
                            // [new_a, new_b] into 1001 [new_b] leaves 1001 [new_b, new_a].
                            foreach (Packing packing in replacedUserProduct.Packings)
                            {
                                if (serverProduct.Packings.FindById(packing.Id) == null)
                                {
                                    serverProduct.Packings.Add(packing);
                                }
                            }
                        }
                    }
                    UserAddedProducts.Products.Remove(replacedUserProduct);
                }
            }

            // если в товаре не осталось новых упаковок, добавленных на устройстве, то товар мы удаляем
            for (int i = 0; i < UserAddedProducts.Products.Count; i++)
            {
                var isPackingNeeded = false;
                foreach (Packing pc in UserAddedProducts.Products[i].Packings)
                {
                    // A packing id starting with "new_" marks a packing created on a device.
                    // Products [new_1, P2] are kept, while [P2] or an empty list are removed.
                    if (pc.Id.StartsWith("new_"))
                    {
                        isPackingNeeded = true;
                        break;
                    }
                }
                if (!isPackingNeeded)
                {
                    // The i-- keeps the loop on the product that moved into the removed slot.
                    UserAddedProducts.Products.RemoveAt(i);
                    i--;
                }
            }

            UserAddedProducts.Persist();
        }

        [WebMethod]
        [AuthorizationPermit(RoleUserGroup.Logon)]
        [AuthorizationPermit(RoleUserGroup.Read)]
        [AuthorizationPermit(RoleUserGroup.Administration)]
        public string GetAvailableLabelNames()
        {
            try
            {
                ProcessMessage("GetAvailableLabelNames вход ");

                return SaveObjectToString(GetLabelNames());
            }
            catch (Exception exception)
            {
                ProcessException(exception);
                throw;
            }
            finally
            {
                ProcessMessage("GetAvailableLabelNames выход\r\n");
            }
        }

        /// <summary>
        /// Adds the names of one folder's .lbl files without their extension, prefixed by the
        /// folder name when useDirName is set. For example, Boxes\big.lbl gives Boxes\big, and a
        /// root file gives just its name. The extension match is exact, so .LBL files are skipped.
        /// </summary>
        private void GetLabelNames(DirectoryInfo dirInfo, StringCollection labels, bool useDirName)
        {
            FileInfo[] files = dirInfo.GetFiles();
            
            string dirName = "";

            if (useDirName)
            {
                dirName = dirInfo.Name;
            }

            foreach (FileInfo file in files)
            {
                // пропускаем файлы, не являющиеся шаблонами этикеток
                if (file.Extension != ".lbl")
                {
                    continue;
                }

                labels.Add(Path.Combine(dirName, Path.GetFileNameWithoutExtension(file.Name)));
            }
        }

        /// <summary>
        /// Lists root files without a prefix, then one level of subfolders; deeper folders are not
        /// scanned. A missing templates folder yields an empty list.
        /// </summary>
        private StringCollection GetLabelNames()
        {
            var result = new StringCollection();
            if (!Directory.Exists(PathConfiguration.LabelTemplatesPath))
            {
                return result;
            }

            DirectoryInfo rootInfo = new DirectoryInfo(PathConfiguration.LabelTemplatesPath);
            rootInfo.GetFiles();
            DirectoryInfo[] dirInfos = rootInfo.GetDirectories();
            
            // Root names come first, then each subfolder's names in the order GetDirectories
            // returns them.
            GetLabelNames(rootInfo, result, false);

            foreach (var dirInfo in dirInfos)
            {
                GetLabelNames(dirInfo, result, true);
            }
           
            return result;
        }

        /// <summary>
        /// The name may carry a subfolder prefix, as in the names from GetAvailableLabelNames.
        /// </summary>
        [WebMethod]
        [AuthorizationPermit(RoleUserGroup.Logon)]
        [AuthorizationPermit(RoleUserGroup.Read)]
        public void RemoveLabel(string name)
        {
            try
            {
                ProcessMessage("RemoveLabel вход ");
                
                RemoveLabelInternal(name);
            }
            catch (Exception exception)
            {
                ProcessException(exception);
                throw;
            }
            finally
            {
                ProcessMessage("RemoveLabel выход\r\n");
            }
        }

        /// <summary>
        /// Each failing condition returns silently: a missing folder, a path resolving outside it,
        /// or a missing file. The caller cannot tell a deletion from nothing done.
        /// </summary>
        private void RemoveLabelInternal(string name)
        {
            DirectoryInfo dirInfo = new DirectoryInfo(PathConfiguration.LabelTemplatesPath);
            if (!dirInfo.Exists)
            {
                return;
            }

            string labelPath = Path.Combine(dirInfo.FullName, name + ".lbl");
            if (!IsInsideFolder(dirInfo.FullName, labelPath))
            {
                return;
            }

            FileInfo labelInfo = new FileInfo(labelPath);
            if (labelInfo.Exists)
            {
                labelInfo.Delete();
            }
        }

        /// <summary>
        /// Both paths are resolved with GetFullPath, so ".." segments collapse, and the base gets
        /// one trailing separator. With base C:\Labels: C:\Labels\Boxes\big.lbl passes, while
        /// C:\Labels2\a.lbl and C:\Labels\..\a.lbl fail. Case is ignored.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            string basePath = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        [WebMethod]
        [AuthorizationPermit(RoleUserGroup.Logon)]
        [AuthorizationPermit(RoleUserGroup.Read)]
        [AuthorizationPermit(RoleUserGroup.Administration)]
        public string GetLabelTemplate(string name)
        {
            try
            {
                ProcessMessage("GetLabelTemplate вход ");
                
                if (!Directory.Exists(PathConfiguration.LabelTemplatesPath))
                {
                    return "";
                }
                // A rooted name makes Path.Combine return the name itself, which the
                // IsInsideFolder check then compares against the templates folder.
                var filename = Path.Combine(PathConfiguration.LabelTemplatesPath, name);
                filename += ".lbl";
                if (!IsInsideFolder(PathConfiguration.LabelTemplatesPath, filename))
                {
                    return "";
                }
                // An empty string from LoadXmlContent ends the call with an empty reply, as a
                // missing folder or an outside path do.
                var content = LoadXmlContent(filename);

                if (content == "")
                {
                    return "";
                }
                var labelTempl = new LabelTemplate();
                string dirName;

                // GetNameFromFullName splits the requested name into the label name and, through
                // its output, the folder part stored as DirName.
                labelTempl.Name = LabelTemplate.GetNameFromFullName(name, out dirName);
                labelTempl.DirName = dirName;
                labelTempl.TemplateCode = content;
                return SaveObjectToString(labelTempl);
            }
            catch (Exception exception)
            {
                ProcessException(exception);
                throw;
            }
            finally
            {
                ProcessMessage("GetLabelTemplate выход\r\n");
            }
        }
    }
}
