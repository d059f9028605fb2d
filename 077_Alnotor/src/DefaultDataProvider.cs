/*
 * Implements IWarehouseDataProvider by forwarding warehouse data requests to methods on a
 * connector registered with the data server's ConnectivityManager. Initialize stores the chosen
 * connector id and any remote method names overridden in appSettings. Most public calls then
 * resolve an enabled connector through GetConnectorName, build a "connectorId:methodName" string
 * and call InvokeMethod with an argument array whose first element is the current thread's session
 * id. Outgoing objects are serialized to strings, and string replies are deserialized back into
 * warehouse types or merged into the local products book. When no usable connector is found, the
 * error is logged and the method returns early with a neutral value or nothing; a reply of the
 * wrong type, or one that does not deserialize, raises KnownException instead.
 */
extern alias DataService;
using System;
using System.Collections.Specialized;
using System.Threading;

using ServerEvents = DataService::Alnotor.Warehouse.ServerEvents;
using static DataService::Alnotor.Warehouse.DataStorage;
using Alnotor.Warehouse;
using Environment = Alnotor.Warehouse.Environment;
using StringCollection = Alnotor.Warehouse.StringCollection;


namespace Alnotor
{
    namespace Connectivity
    {
        /// <summary>
        /// Keeps its configuration in the fields below. Only Initialize writes them, so until it
        /// runs the default method names are used and no connector id is set.
        /// </summary>
        public class DefaultDataProvider : IWarehouseDataProvider
        {
            /// <summary>
            /// Connector id taken from the "connectorName" setting. Empty, or null after
            /// Initialize, means GetConnectorName picks the first enabled connector on every call.
            /// A non-empty id must name an existing, enabled connector or the lookup fails. The
            /// public methods declare a local with the same name, so inside them the name refers to
            /// the resolved id and this field is left untouched.
            /// </summary>
            string connectorName = "";
            /// <summary>
            /// Remote method names, one per operation, each joined after the connector id to form
            /// the invoked name. Each default can be replaced by the appSettings key spelled like
            /// the field. For example, setting needUpdateUsersMethodName to "CheckUsers" makes
            /// NeedUpdateUsers invoke "erp:CheckUsers" when the connector id is "erp".
            /// </summary>
            string needUpdateUsersMethodName = "NeedUpdateUsers";
            string needUpdateWarehousesMethodName = "NeedUpdateWarehouses";
            string needUpdatePalletsMethodName = "NeedUpdatePallets";
            string needUpdateClassificatorsMethodName = "NeedUpdateClassificators";
            string needUpdateProductsMethodName = "NeedUpdateProducts";
            string needExchangeDocumentsMethodName = "NeedExchangeDocuments";
            /// <summary>
            /// Read by GetDistributedDocumentsCount, whose public name differs from this field's.
            /// </summary>
            string getServerDocumentsCountMethodName = "GetServerDocumentsCount";
            string getUsersMethodName = "GetUsers";
            string getWarehousesMethodName = "GetWarehouses";
            string getPalletsMethodName = "GetPallets";
            string getClassificatorsMethodName = "GetClassificators";
            string getProductsMethodName = "GetProducts";
            /// <summary>
            /// Read by GetDocumentByBarcode.
            /// </summary>
            string getDocumentByBarcodeMethodName = "GetDocumentByBarcode";
            string getDocumentsForProcessingMethodName = "GetDocumentsForProcessing";
            /// <summary>
            /// Read by SubmitDocuments, whose public name differs from this field's.
            /// </summary>
            string confirmDocumentsCheckInMethodName = "ConfirmDocumentsCheckIn";
            string checkRemovingDocumentsFromTerminalMethodName = "CheckRemovingDocumentsFromTerminal";
            string setDocumentsMethodName = "SetDocuments";
            string releaseDocumentsMethodName = "ReleaseDocuments";
            /// <summary>The data server's connectors (its ServerEvents book).</summary>
            static ConnectivityManager ConnectivityManager { get { return ServerEvents.ConnectivityManager; } }

            //-----------------------------------------------------------
            public DefaultDataProvider()
            {
            }
            //-----------------------------------------------------------
            bool CanWork()
            {
                // Reports whether a connector can be resolved by running the same lookup the
                // public methods use. Any exception is turned into false, so this method itself
                // never throws.
                try
                {
                    GetConnectorName();
                    return true;
                }
                catch (Exception error)
                {
                    // Logging is skipped while the log is not set up, so a check that fails before
                    // logging starts still just returns false.
                    if(Log.IsInitialized)
                        Log.Write("DefaultDataProvider error", error);
                    return false;
                }
            }
            //-----------------------------------------------------------
            string GetConnectorName()
            {
                // Without a configured id, the first enabled connector in registry order wins. The
                // result is not stored back, so enabling or disabling connectors later changes
                // which one the next call returns.
                if (string.IsNullOrEmpty(connectorName))
                {
                    // An empty registry and a registry holding only disabled connectors fail with
                    // different KnownException messages, which tells the two situations apart in
                    // the log.
                    if (ConnectivityManager.Connectors.Count == 0)
                        throw new KnownException("Вызов невозможен. Ни одного коннектора не зарегистрировано.");

                    foreach (IConnector connector in ConnectivityManager.Connectors)
                        if (connector.Enabled)
                            return connector.Id;

                    // Reached only when every registered connector is disabled.
                    throw new KnownException("Вызов невозможен. Ни один коннектор не разрешен.");

                }
                else
                {
                    // A configured id is looked up again on every call. The as-cast makes a
                    // registry entry that is not an IConnector fail with the same "not found"
                    // error as a missing id.
                    IConnector connector = ConnectivityManager.Connectors.FindById(connectorName) as IConnector;
                    if (connector == null)
                        throw new KnownException(String.Format("Вызов невозможен. Коннектор с id = {0} не найден.", connectorName));

                    // A configured but disabled connector is not replaced by some other enabled
                    // one; the call fails instead.
                    if (!connector.Enabled)
                        throw new KnownException(String.Format("Вызов невозможен. Коннектор с id = {0} не разрешен.", connectorName));

                    return connectorName;
                }
            }
            //-----------------------------------------------------------
            string GetSessionId()
            {
                // Looks up the server session bound to the current thread, so the session id sent
                // to the connector belongs to the thread making the provider call. With no session
                // an empty string is sent rather than null.
                ServerSession session = ServerSession.Get(Thread.CurrentThread);
                if (session == null)
                    return "";
                return session.Id;
            }
            #region IWarehouseDataProvider Members

            //-----------------------------------------------------------
            public void Initialize(NameValueCollection appSettings)
            {
                // Assigned without a check: a missing key yields null from NameValueCollection,
                // and GetConnectorName treats null the same as an empty id. A null appSettings
                // throws here.
                connectorName = appSettings["connectorName"];
                // Each method-name override follows the same pattern. A missing or empty value
                // leaves the current name in place, so a setting can only replace a name, never
                // clear it.
                if (!string.IsNullOrEmpty(appSettings["needUpdateUsersMethodName"]))
                    needUpdateUsersMethodName = appSettings["needUpdateUsersMethodName"];
                if (!string.IsNullOrEmpty(appSettings["needUpdateWarehousesMethodName"]))
                    needUpdateWarehousesMethodName = appSettings["needUpdateWarehousesMethodName"];
                if (!string.IsNullOrEmpty(appSettings["needUpdatePalletsMethodName"]))
                    needUpdatePalletsMethodName = appSettings["needUpdatePalletsMethodName"];
                if (!string.IsNullOrEmpty(appSettings["needUpdateClassificatorsMethodName"]))
                    needUpdateClassificatorsMethodName = appSettings["needUpdateClassificatorsMethodName"];
                if (!string.IsNullOrEmpty(appSettings["needUpdatePalletsMethodName"]))
                    needUpdatePalletsMethodName = appSettings["needUpdatePalletsMethodName"];
                if (!string.IsNullOrEmpty(appSettings["needUpdateProductsMethodName"]))
                    needUpdateProductsMethodName = appSettings["needUpdateProductsMethodName"];
                if (!string.IsNullOrEmpty(appSettings["getClassificatorsMethodName"]))
                    getClassificatorsMethodName = appSettings["getClassificatorsMethodName"];
                if (!string.IsNullOrEmpty(appSettings["getPalletsMethodName"]))
                    getPalletsMethodName = appSettings["getPalletsMethodName"];
                if (!string.IsNullOrEmpty(appSettings["getUsersMethodName"]))
                    getUsersMethodName = appSettings["getUsersMethodName"];
                if (!string.IsNullOrEmpty(appSettings["getWarehousesMethodName"]))
                    getWarehousesMethodName = appSettings["getWarehousesMethodName"];
                if (!string.IsNullOrEmpty(appSettings["needExchangeDocumentsMethodName"]))
                    needExchangeDocumentsMethodName = appSettings["needExchangeDocumentsMethodName"];
                if (!string.IsNullOrEmpty(appSettings["getServerDocumentsCountMethodName"]))
                    getServerDocumentsCountMethodName = appSettings["getServerDocumentsCountMethodName"];
                if (!string.IsNullOrEmpty(appSettings["getDocumentByBarcodeMethodName"]))
                    getDocumentByBarcodeMethodName = appSettings["getDocumentByBarcodeMethodName"];
                if (!string.IsNullOrEmpty(appSettings["getDocumentsForProcessingMethodName"]))
                    getDocumentsForProcessingMethodName = appSettings["getDocumentsForProcessingMethodName"];
                if (!string.IsNullOrEmpty(appSettings["confirmDocumentsCheckInMethodName"]))
                    confirmDocumentsCheckInMethodName = appSettings["confirmDocumentsCheckInMethodName"];
                if (!string.IsNullOrEmpty(appSettings["checkRemovingDocumentsFromTerminalMethodName"]))
                    checkRemovingDocumentsFromTerminalMethodName = appSettings["checkRemovingDocumentsFromTerminalMethodName"];
                if (!string.IsNullOrEmpty(appSettings["setDocumentsMethodName"]))
                    setDocumentsMethodName = appSettings["setDocumentsMethodName"];
                if (!string.IsNullOrEmpty(appSettings["releaseDocumentsMethodName"]))
                    releaseDocumentsMethodName = appSettings["releaseDocumentsMethodName"];
            }
            //--------------------------------------------------------
            public bool NeedUpdateUsers(string version)
            {
                // The local shadows the field and receives the resolved connector id. The other
                // NeedUpdate methods below have the same shape and differ only in the method-name
                // field and the version parameter.
                string connectorName = "";
                try
                {
                    connectorName = GetConnectorName();
                }
                catch (Exception error)
                {
                    if (Log.IsInitialized)
                        Log.Write("DefaultDataProvider error", error);
                    // A connector lookup failure reads as "no update needed": the error is logged
                    // and false is returned. Failures after this point propagate to the caller.
                    return false;
                }
                // For example, connector id "erp" with the default name gives
                // "erp:NeedUpdateUsers".
                string method = String.Format("{0}:{1}",
                    connectorName, needUpdateUsersMethodName);
                // The remote method receives the session id first and the caller's version string
                // second. The version is passed on as is, null included.
                object[] args = new object[] { GetSessionId(), version };
                // Exceptions thrown by InvokeMethod are not caught here and reach the caller.
                object result = ConnectivityManager.InvokeMethod(method, args);
                // Unlike a connector lookup failure, a null reply is an error here rather than
                // false.
                if (result == null)
                    throw new KnownException(String.Format("Вызов {0} возвращает null.", method));
                // Only a boxed bool is accepted. A reply such as the string "true" or an int is
                // rejected, with its runtime type in the message.
                if (result is bool)
                    return (bool)result;
                else
                    throw new KnownException(String.Format("Вызов {0} возвращает объект типа {1} вместо bool.", 
                        method, result.GetType()));
            }
            //--------------------------------------------------------
            public bool NeedUpdateWarehouses(string version)
            {
                string connectorName = "";
                try
                {
                    connectorName = GetConnectorName();
                }
                catch (Exception error)
                {
                    if (Log.IsInitialized)
                        Log.Write("DefaultDataProvider error", error);
                    // As in NeedUpdateUsers, a missing connector reads as no update needed.
                    return false;
                }
                string method = String.Format("{0}:{1}", 
                    connectorName, needUpdateWarehousesMethodName);
                // The warehouses version goes second, after the session id.
                object[] args = new object[] { GetSessionId(), version };
                object result = ConnectivityManager.InvokeMethod(method, args);
                if (result == null)
                    throw new KnownException(String.Format("Вызов {0} возвращает null.", method));
                if (result is bool)
                    return (bool)result;
                else
                    throw new KnownException(String.Format("Вызов {0} возвращает объект типа {1} вместо bool.",
                        method, result.GetType()));
            }
            //--------------------------------------------------------
            public bool NeedUpdatePallets(string palletsBookVersion)
            {
                string connectorName = "";
                try
                {
                    connectorName = GetConnectorName();
                }
                catch (Exception error)
                {
                    if (Log.IsInitialized)
                        Log.Write("DefaultDataProvider error", error);
                    // Without a connector the pallets book is reported as current.
                    return false;
                }
                string method = String.Format("{0}:{1}", 
                    connectorName, needUpdatePalletsMethodName);
                // The pallets book version goes second in the argument array, after the session
                // id.
                object[] args = new object[] { GetSessionId(), palletsBookVersion };
                object result = ConnectivityManager.InvokeMethod(method, args);
                if (result == null)
                    throw new KnownException(String.Format("Вызов {0} возвращает null.", method));
                if (result is bool)
                    return (bool)result;
                else
                    throw new KnownException(String.Format("Вызов {0} возвращает объект типа {1} вместо bool.",
                        method, result.GetType()));
            }
            //--------------------------------------------------------
            public bool NeedUpdateClassificators(string classificatorsVersion)
            {
                string connectorName = "";
                try
                {
                    connectorName = GetConnectorName();
                }
                catch (Exception error)
                {
                    if (Log.IsInitialized)
                        Log.Write("DefaultDataProvider error", error);
                    // Without a connector the classificators are reported as current.
                    return false;
                }
                string method = String.Format("{0}:{1}", 
                    connectorName, needUpdateClassificatorsMethodName);
                object[] args = new object[] { GetSessionId(), classificatorsVersion };
                object result = ConnectivityManager.InvokeMethod(method, args);
                // A null reply throws, with the full "connector:method" name in the message to
                // identify which remote call misbehaved.
                if (result == null)
                    throw new KnownException(String.Format("Вызов {0} возвращает null.", method));
                if (result is bool)
                    return (bool)result;
                else
                    throw new KnownException(String.Format("Вызов {0} возвращает объект типа {1} вместо bool.", 
                        method, result.GetType()));
            }
            //--------------------------------------------------------
            public bool NeedUpdateProducts(string productsBookVersion)
            {
                string connectorName = "";
                try
                {
                    connectorName = GetConnectorName();
                }
                catch (Exception error)
                {
                    if (Log.IsInitialized)
                        Log.Write("DefaultDataProvider error", error);
                    // Without a connector the products book is reported as current.
                    return false;
                }
                string method = String.Format("{0}:{1}", 
                    connectorName, needUpdateProductsMethodName);
                // Only the version is sent; the products data itself is fetched later by
                // RefreshProductsFile.
                object[] args = new object[] { GetSessionId(), productsBookVersion };
                object result = ConnectivityManager.InvokeMethod(method, args);
                if (result == null)
                    throw new KnownException(String.Format("Вызов {0} возвращает null.", method));
                if (result is bool)
                    return (bool)result;
                else
                    throw new KnownException(String.Format("Вызов {0} возвращает объект типа {1} вместо bool.",
                        method, result.GetType()));
            }
            //------------------------------------------------------
            public UserCollection GetUsers()
            {
                string connectorName = "";
                try
                {
                    connectorName = GetConnectorName();
                }
                catch (Exception error)
                {
                    if (Log.IsInitialized)
                        Log.Write("DefaultDataProvider error", error);
                    // Returns null rather than an empty collection when no connector can be
                    // resolved, so callers must check for null.
                    return null;
                }

                string method = String.Format("{0}:{1}",
                    connectorName, getUsersMethodName);

                // The local users collection is sent along with the request. It is serialized
                // while holding its reader lock so writers cannot change it during serialization.
                string users = "";
                try
                {
                    // Lock.Timeout bounds the wait for the reader lock.
                    Authorization.Users.Locker.AcquireReaderLock(Lock.Timeout);
                    users = Serializer.Serialize(Authorization.Users);
                    // The lock is released only after Serialize returns normally.
                    Authorization.Users.Locker.ReleaseReaderLock();
                }
                catch (ApplicationException error)
                {
                    // A ReaderWriterLock acquire timeout surfaces as ApplicationException. The
                    // timeout is logged and the users are serialized without the lock, so the
                    // request still goes out.
                    Log.Write("DefaulDataProvider.GetUsers: AcquireReaderLock timeout", error);
                    users = Serializer.Serialize(Authorization.Users);
                }
                catch (Exception)
                {
                    Authorization.Users.Locker.ReleaseReaderLock();
                    throw;
                }

                // Arguments are the session id, then the serialized local users.
                object[] args = new object[] { GetSessionId(), users };
                object result = ConnectivityManager.InvokeMethod(method, args);
                if (result == null)
                    throw new KnownException(String.Format("Вызов {0} возвращает null.", method));
                // The reply must be a string; anything else is rejected before deserialization.
                if (!(result is string))
                    throw new KnownException(String.Format("Вызов {0} возвращает объект типа {1} вместо string.",
                        method, result.GetType()));

                // Replies are read with ConnectivitySerializer, while outgoing data was written
                // with Serializer. The as-cast turns a reply of another type into null, which
                // leads to the KnownException below.
                UserCollection resultUserCollection = ConnectivitySerializer
                    .Deserialize(result as string) as UserCollection;
                if (resultUserCollection == null)
                    throw new KnownException(String.Format("Вызов {0} возвращает строку, которая при десериализации не загружается в объект типа UserCollection.", method));

                // Returns the connector's collection. Nothing here writes it into
                // Authorization.Users.
                return resultUserCollection;
            }
            //------------------------------------------------------
            public WarehouseCollection GetWarehouses()
            {
                // Same shape as GetUsers: null without a connector, exceptions for bad replies.
                string connectorName = "";
                try
                {
                    connectorName = GetConnectorName();
                }
                catch (Exception error)
                {
                    if (Log.IsInitialized)
                        Log.Write("DefaultDataProvider error", error);
                    return null;
                }

                string method = String.Format("{0}:{1}",
                    connectorName, getWarehousesMethodName);
 
                // Same locking pattern as GetUsers, over Environment.Instance.Warehouses. A
                // reader-lock timeout is logged and serialization proceeds without the lock.
                string warehouses = "";
                try
                {
                    Environment.Instance.Warehouses.Locker.AcquireReaderLock(Lock.Timeout);
                    warehouses = Serializer.Serialize(Environment.Instance.Warehouses);
                    Environment.Instance.Warehouses.Locker.ReleaseReaderLock();
                }
                catch (ApplicationException error)
                {
                    Log.Write("DefaultDataProvider.GetWarehouses: AcquireReaderLock timeout", error);
                    warehouses = Serializer.Serialize(Environment.Instance.Warehouses);
                }
                catch (Exception)
                {
                    Environment.Instance.Warehouses.Locker.ReleaseReaderLock();
                    throw;
                }

                // Arguments are the session id, then the serialized local warehouses.
                object[] args = new object[] { GetSessionId(), warehouses };
                object result = ConnectivityManager.InvokeMethod(method, args);
                if (result == null)
                    throw new KnownException(String.Format("Вызов {0} возвращает null.", method));
                if (!(result is string))
                    throw new KnownException(String.Format("Вызов {0} возвращает объект типа {1} вместо string.",
                        method, result.GetType()));

                // The reply must deserialize to WarehouseCollection through
                // ConnectivitySerializer, otherwise KnownException is thrown.
                WarehouseCollection resultWarehouses = ConnectivitySerializer
                    .Deserialize(result as string) as WarehouseCollection;
                if (resultWarehouses == null)
                    throw new KnownException(String.Format("Вызов {0} возвращает строку, которая при десериализации не загружается в объект типа WarehouseCollection.", method));

                return resultWarehouses;
            }
            //------------------------------------------------------
            public ClassificatorsBookObject GetClassificators()
            {
                string connectorName = "";
                try
                {
                    connectorName = GetConnectorName();
                }
                catch (Exception error)
                {
                    if (Log.IsInitialized)
                        Log.Write("DefaultDataProvider error", error);
                    // Null without a connector, as in the other Get methods.
                    return null;
                }

                string method = String.Format("{0}:{1}",
                    connectorName, getClassificatorsMethodName);

                string classificators = "";
                try
                {
                    ClassificatorsBook.Classificators.Locker.AcquireReaderLock(Lock.Timeout);
                    // The type ClassificatorsBook itself is passed to Serializer rather than an
                    // instance. The lock held is the one on ClassificatorsBook.Classificators.
                    classificators = Serializer.Serialize(typeof(ClassificatorsBook));
                    ClassificatorsBook.Classificators.Locker.ReleaseReaderLock();
                }
                catch (ApplicationException error)
                {
                    // On a lock timeout the book type is serialized again without the lock after
                    // logging.
                    Log.Write("DefaultDataProvider.GetClassificators: AcquireReaderLock timeout", error);
                    classificators = Serializer.Serialize(typeof(ClassificatorsBook));
                }
                catch (Exception)
                {
                    ClassificatorsBook.Classificators.Locker.ReleaseReaderLock();
                    throw;
                }

                object[] args = new object[] { GetSessionId(), classificators };
                object result = ConnectivityManager.InvokeMethod(method, args);
                if (result == null)
                    throw new KnownException(String.Format("Вызов {0} возвращает null.", method));
                if (!(result is string))
                    throw new KnownException(String.Format("Вызов {0} возвращает объект типа {1} вместо string.",
                        method, result.GetType()));

                // The expected reply type is ClassificatorsBookObject, which differs from what was
                // sent. Any other result of deserialization throws.
                ClassificatorsBookObject resultClassificators = ConnectivitySerializer
                    .Deserialize(result as string) as ClassificatorsBookObject;
                if (resultClassificators == null)
                    throw new KnownException(String.Format("Вызов {0} возвращает строку, которая при десериализации не загружается в объект типа ClassificatorsBookObject.", method));

                return resultClassificators;
            }
            //------------------------------------------------------
            public PalletsBookObject GetPallets()
            {
                string connectorName = "";
                try
                {
                    connectorName = GetConnectorName();
                }
                catch (Exception error)
                {
                    if (Log.IsInitialized)
                        Log.Write("DefaultDataProvider error", error);
                    return null;
                }

                string method = String.Format("{0}:{1}",
                    connectorName, getPalletsMethodName);

                string pallets = "";
                try
                {
                    PalletsBook.Pallets.Locker.AcquireReaderLock(Lock.Timeout);
                    // As with classificators, the PalletsBook type itself goes to Serializer while
                    // PalletsBook.Pallets' reader lock is held.
                    pallets = Serializer.Serialize(typeof(PalletsBook));
                    PalletsBook.Pallets.Locker.ReleaseReaderLock();
                }
                catch (ApplicationException error)
                {
                    // On a lock timeout serialization proceeds without the lock after logging.
                    Log.Write("DefaultDataProvider.GetPallets: AcquireReaderLock timeout", error);
                    pallets = Serializer.Serialize(typeof(PalletsBook));
                }
                catch (Exception)
                {
                    PalletsBook.Pallets.Locker.ReleaseReaderLock();
                    throw;
                }

                object[] args = new object[] { GetSessionId(), pallets };
                object result = ConnectivityManager.InvokeMethod(method, args);
                if (result == null)
                    throw new KnownException(String.Format("Вызов {0} возвращает null.", method));
                if (!(result is string))
                    throw new KnownException(String.Format("Вызов {0} возвращает объект типа {1} вместо string.",
                        method, result.GetType()));

                // The reply must deserialize to PalletsBookObject through ConnectivitySerializer.
                PalletsBookObject resultCollection = ConnectivitySerializer
                    .Deserialize(result as string) as PalletsBookObject;
                if (resultCollection == null)
                    throw new KnownException(String.Format("Вызов {0} возвращает строку, которая при десериализации не загружается в объект типа PalletsBookObject.", method));

                return resultCollection;
            }
            //------------------------------------------------------
            public ProductsUpdate GetProductsUpdate(EntityVersionCollection clientVersions)
            {
                // Does not contact a connector. clientVersions is not read, and a freshly
                // constructed ProductsUpdate is returned.
                ProductsUpdate localChanges = new ProductsUpdate();
                return localChanges;
            }
            //------------------------------------------------------
            public void RefreshProductsFile(string version)
            {
                string connectorName = "";
                try
                {
                    connectorName = GetConnectorName();
                }
                catch(Exception error)
                {
                    if (Log.IsInitialized)
                        Log.Write("DefaultDataProvider error", error);
                    // Returns silently when no connector is available, leaving the products book
                    // as it was.
                    return;
                }


                // Uses getProductsMethodName. The reply carries products data that is applied to
                // the local book rather than returned.
                string method = String.Format("{0}:{1}", 
                    connectorName, getProductsMethodName);
                // Sends the session id and the caller's version string.
                object[] args = new object[] { GetSessionId(), version };
                object result = ConnectivityManager.InvokeMethod(method, args);
                // A null reply throws. A reply that is not a string throws at the end of the
                // method.
                if (result == null)
                    throw new KnownException(String.Format("Вызов {0} возвращает null.", method));

                if (result is string)
                {
                    // The reply is read with Serializer here, not ConnectivitySerializer, and may
                    // yield either of the two shapes handled below.
                    object deserialized = Serializer.Deserialize(result as string);
                    if (deserialized == null)
                        throw new KnownException(String.Format("Вызов {0} возвращает строку, которая при десериализации загружается в null.", method));

                    // Compared by reference with the Type object. A reply that deserializes to
                    // typeof(ProductsBook) itself takes this branch: nothing is merged and the
                    // book is only persisted.
                    if (deserialized == typeof(ProductsBook))
                    {
                        ProductsBook.PersistWithoutVersionUpdate();
                    }
                    else if (deserialized is ProductsUpdate)
                    {
                        // An incremental update. Modified products replace or add entries, and
                        // removed ids delete them.
                        ProductsUpdate update = deserialized as ProductsUpdate;
                        // Replacement is remove-then-add by Id. For example, a modified product
                        // with Id "42" drops the existing "42" entry and appends the new object,
                        // and an Id not yet present is simply added.
                        foreach (Product modified in update.ModifiedProducts)
                        {
                            Product oldProduct = ProductsBook.Products.FindById(modified.Id);
                            if (oldProduct != null)
                                ProductsBook.Products.Remove(oldProduct);
                            ProductsBook.Products.Add(modified);
                        }
                        // Removals run after modifications, so an id listed in both ends up
                        // removed.
                        foreach (string deletedId in update.RemovedProductIds)
                        {
                            // Ids that are not in the book are skipped. Applying the same update
                            // twice therefore leaves the same set of products.
                            Product oldProduct = ProductsBook.Products.FindById(deletedId);
                            if (oldProduct != null)
                                ProductsBook.Products.Remove(oldProduct);
                        }

                        // A version carried by the update is adopted as is. An empty one makes the
                        // book compute a new version through UpdateVersion.
                        if (string.IsNullOrEmpty(update.Version))
                            ProductsBook.UpdateVersion();
                        else
                            ProductsBook.Version = update.Version;

                        // Persisted only after the version has been settled, in the same call that
                        // applied the changes.
                        ProductsBook.PersistWithoutVersionUpdate();
                    }
                else
                    throw new KnownException(String.Format("Вызов {0} возвращает строку, которая при десериализации  дает объект типа {1}, а не ProductsBook или ProductsUpdate.", method, deserialized.GetType()));
                }
                else
                    throw new KnownException(String.Format("Вызов {0} возвращает объект типа {1} вместо string.", method, result.GetType()));
            }
            //------------------------------------------------------
            public NeedExchangeState NeedExchangeDocuments(DeviceInfo deviceInfo,bool onlyPersonalDocuments)
            {
                string connectorName = "";
                try
                {
                    connectorName = GetConnectorName();
                }
                catch (Exception error)
                {
                    if (Log.IsInitialized)
                        Log.Write("DefaultDataProvider error", error);
                    // Without a connector the answer is NoNeed.
                    return NeedExchangeState.NoNeed;
                }

                string method = String.Format("{0}:{1}", 
                    connectorName, needExchangeDocumentsMethodName);
                // DeviceInfo is sent serialized, followed by the onlyPersonalDocuments flag as a
                // raw bool.
                string strDeviceInfo = Serializer.Serialize(deviceInfo);
                object[] args = new object[] { GetSessionId(), strDeviceInfo, onlyPersonalDocuments };
                object result = ConnectivityManager.InvokeMethod(method, args);
                if (result == null)
                    throw new KnownException(String.Format("Вызов {0} возвращает null.", method));
                // Mapping: true becomes PartialExchange and false becomes FullExchange. NoNeed
                // never comes from a reply, only from a connector lookup failure.
                if (result is bool)
                    return (bool)result ? NeedExchangeState.PartialExchange : NeedExchangeState.FullExchange;
                else
                    throw new KnownException(String.Format("Вызов {0} возвращает объект типа {1} вместо bool.", method, result.GetType()));
            }

            /// <summary>
            /// Asks the connector, through getServerDocumentsCountMethodName, for a document count
            /// for the given type and device. Returns 0 when no connector is available.
            /// </summary>
            public int GetDistributedDocumentsCount(string docTypeName, DeviceInfo deviceInfo)
            {
                string connectorName = "";
                try
                {
                    connectorName = GetConnectorName();
                }
                catch (Exception error)
                {
                    if (Log.IsInitialized)
                        Log.Write("DefaultDataProvider error", error);
                    return 0;
                }

                string method = String.Format("{0}:{1}",
                    connectorName, getServerDocumentsCountMethodName);
                string strDeviceInfo = Serializer.Serialize(deviceInfo);
                // Argument order is session id, document type name, then serialized device info.
                object[] args = new object[] { GetSessionId(), docTypeName, strDeviceInfo };
                object result = ConnectivityManager.InvokeMethod(method, args);
                if (result == null)
                    throw new KnownException(String.Format("Вызов {0} возвращает null.", method));
                // Only a boxed int passes. A long or a numeric string reply throws.
                if (result is int)
                {
                    return (int)result;
                }
                else
                    throw new KnownException(String.Format("Вызов {0} возвращает объект типа {1} вместо int.", method, result.GetType()));
            }

            //------------------------------------------------------
            public DocumentCollection GetDocumentsForProcessing(DeviceInfo deviceInfo, bool onlyPersonal)
            {
                string connectorName = "";
                try
                {
                    connectorName = GetConnectorName();
                }
                catch (Exception error)
                {
                    if (Log.IsInitialized)
                        Log.Write("DefaultDataProvider error", error);
                    // Null without a connector.
                    return null;
                }

                string method = String.Format("{0}:{1}",
                    connectorName, getDocumentsForProcessingMethodName);

                string strDeviceInfo = Serializer.Serialize(deviceInfo);
                // Arguments are session id, serialized device info, and the onlyPersonal flag as a
                // raw bool.
                object[] args = new object[] { GetSessionId(), strDeviceInfo, onlyPersonal };
                object result = ConnectivityManager.InvokeMethod(method, args);
                // Here a null reply means no documents rather than an error, so null is returned
                // instead of throwing.
                if (result == null)
                    return null;
                if (result is string)
                {
                    // An empty string is also read as no documents.
                    if ((result as string) == "")
                        return null;
                    // Deserialized with Serializer. A non-empty string that yields another type
                    // throws.
                    DocumentCollection collection = Serializer.Deserialize(result as string) as DocumentCollection;
                    if (collection == null)
                        throw new KnownException(String.Format("Вызов {0} возвращает строку, которая при десериализации не загружается в объект типа DocumentCollection.", method));
                    return collection;
                }
                else
                    throw new KnownException(String.Format("Вызов {0} возвращает объект типа {1} вместо string.", method, result.GetType()));
            }
            //------------------------------------------------------
            public string[] SubmitDocuments(string[] ids)
            {
                // The ids are wrapped in a StringCollection so they travel as one serialized
                // string argument.
                StringCollection collection = new StringCollection(ids);

                string connectorName = "";
                try
                {
                    connectorName = GetConnectorName();
                }
                catch (Exception error)
                {
                    if (Log.IsInitialized)
                        Log.Write("DefaultDataProvider error", error);
                    // No connector yields an empty array, the same result as a null reply below.
                    return new string[0];
                }

                string method = String.Format("{0}:{1}",
                    connectorName, confirmDocumentsCheckInMethodName);
                // Arguments are the session id, then the serialized id collection.
                string strCollection = Serializer.Serialize(collection);
                object[] args = new object[] { GetSessionId(), strCollection };
                object result = ConnectivityManager.InvokeMethod(method, args);
                // A null reply is treated as an empty result, not an error.
                if (result == null)
                    return new string[0];

                // Two reply shapes are accepted. A string[] (exact type match) is returned
                // directly; otherwise a string must deserialize to StringCollection, which is
                // converted to an array. For example, a reply serializing ids "a" and "b" returns
                // {"a","b"}.
                if (result.GetType() == typeof(string[]))
                    return result as string[];

                if (result is string)
                {
                    StringCollection resultCollection = Serializer.Deserialize(result as string) as StringCollection;
                    if (resultCollection == null)
                        throw new KnownException(String.Format("Вызов {0} возвращает строку, которая при десериализации не загружается в объект типа StringCollection.", method));
                    return resultCollection.ToArray();
                }
                else
                    throw new KnownException(String.Format("Вызов {0} возвращает объект типа {1} вместо string.",
                        method, result.GetType()));
            }
            //------------------------------------------------------
            public string[] CheckRemovingDocumentsFromTerminal(string[] documentIds)
            {
                // Same request and reply handling as SubmitDocuments, through
                // checkRemovingDocumentsFromTerminalMethodName.
                StringCollection collection = new StringCollection(documentIds);

                string connectorName = "";
                try
                {
                    connectorName = GetConnectorName();
                }
                catch (Exception error)
                {
                    if (Log.IsInitialized)
                        Log.Write("DefaultDataProvider error", error);
                    // Empty array when no connector is available.
                    return new string[0];
                }

                string method = String.Format("{0}:{1}",
                    connectorName, checkRemovingDocumentsFromTerminalMethodName);
                string strCollection = Serializer.Serialize(collection);
                object[] args = new object[] { GetSessionId(), strCollection };
                object result = ConnectivityManager.InvokeMethod(method, args);
                if (result == null)
                    return new string[0];

                // A string[] reply is passed through unchanged. A string reply must deserialize to
                // StringCollection.
                if (result.GetType() == typeof(string[]))
                    return result as string[];

                if (result is string)
                {
                    StringCollection resultCollection = Serializer.Deserialize(result as string) as StringCollection;
                    if (resultCollection == null)
                        throw new KnownException(String.Format("Вызов {0} возвращает строку, которая при десериализации не загружается в объект типа StringCollection.", method));
                    return resultCollection.ToArray();
                }
                else
                    throw new KnownException(String.Format("Вызов {0} возвращает объект типа {1} вместо string.",
                        method, result.GetType()));
            }
            //------------------------------------------------------
            public string[] SetDocuments(DocumentCollection documents)
            {
                string connectorName = "";
                try
                {
                    connectorName = GetConnectorName();
                }
                catch (Exception error)
                {
                    if (Log.IsInitialized)
                        Log.Write("DefaultDataProvider error", error);
                    // Empty array when no connector is available.
                    return new string[0];
                }

                string method = String.Format("{0}:{1}",
                    connectorName, setDocumentsMethodName);
                // The whole DocumentCollection is serialized into one string argument placed after
                // the session id.
                string strCollection = Serializer.Serialize(documents);
                object[] args = new object[] { GetSessionId(), strCollection };
                object result = ConnectivityManager.InvokeMethod(method, args);
                if (result == null)
                    return new string[0];

                // The reply follows the same two accepted shapes as SubmitDocuments: string[] or a
                // serialized StringCollection.
                if (result.GetType() == typeof(string[]))
                    return result as string[];

                if (result is string)
                {
                    StringCollection resultCollection = Serializer.Deserialize(result as string) as StringCollection;
                    if (resultCollection == null)
                        throw new KnownException(String.Format("Вызов {0} возвращает строку, которая при десериализации не загружается в объект типа StringCollection.", method));
                    return resultCollection.ToArray();
                }
                else
                    throw new KnownException(String.Format("Вызов {0} возвращает объект типа {1} вместо string.",
                        method, result.GetType()));
            }
            //------------------------------------------------------
            public void ReleaseDocuments(string[] documentIds)
            {
                // The ids are wrapped so they can be serialized as one string for the connector.
                StringCollection collection = new StringCollection(documentIds);

                string connectorName = "";
                try
                {
                    connectorName = GetConnectorName();
                }
                catch (Exception error)
                {
                    if (Log.IsInitialized)
                        Log.Write("DefaultDataProvider error", error);
                    // Returns without any call when no connector is available.
                    return;
                }

                // The invoked name is built from releaseDocumentsMethodName.
                string method = String.Format("{0}:{1}", 
                    connectorName, releaseDocumentsMethodName);
                string strCollection = Serializer.Serialize(collection);
                object[] args = new object[] { GetSessionId(), strCollection };
                // The reply is discarded. Only an exception from InvokeMethod reaches the caller.
                ConnectivityManager.InvokeMethod(method, args);
            }
            //------------------------------------------------------
            public Document GetDocumentByBarcode(string barcode, string docTypeName, DeviceInfo deviceInfo)
            {

                string connectorName = "";
                try
                {
                    connectorName = GetConnectorName();
                }
                catch (Exception error)
                {
                    if (Log.IsInitialized)
                        Log.Write("DefaultDataProvider error", error);
                    // Null without a connector.
                    return null;
                }

                string method = String.Format("{0}:{1}",
                    connectorName, getDocumentByBarcodeMethodName);

                string strDeviceInfo = Serializer.Serialize(deviceInfo);
                // The argument order differs from GetDistributedDocumentsCount: session id,
                // serialized device info, barcode, then document type name.
                object[] args = new object[] { GetSessionId(), strDeviceInfo, barcode, docTypeName };
                object result = ConnectivityManager.InvokeMethod(method, args);
                // A null reply, like an empty string below, means no document and returns null.
                if (result == null)
                    return null;
                if (result is string)
                {
                    if ((result as string) == "")
                        return null;
                    // Deserialized with Serializer. A non-empty string that yields another type
                    // throws.
                    Document document = Serializer.Deserialize(result as string) as Document;
                    if (document == null)
                        throw new KnownException(String.Format("Вызов {0} возвращает строку, которая при десериализации не загружается в объект типа Document.", method));
                    return document;
                }
                else
                    throw new KnownException(String.Format("Вызов {0} возвращает объект типа {1} вместо string.", method, result.GetType()));
            }

            #endregion
        }
    }
}
