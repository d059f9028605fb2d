/*
 * Keeps a process-wide registry of domain models and uses it to move domain objects between memory
 * and a SQL Server database. RegisterModel upgrades the schema, builds a DataContext from the
 * model's mapping and fills lookups keyed by CLR type, type GUID and full type name; every other
 * member reads those lookups, so a model must be registered before its types can be resolved,
 * loaded or saved. The internal On... hooks keep the shared server scope's object, insert and
 * delete collections in step with object lifetime and raise subscriber events. Request methods
 * look in that cache first and fall back to database queries. CommitChangesIntoDatabase writes one
 * object back with a hand-built parameterized INSERT, DELETE or UPDATE inside its own transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Reflection;
using Alnotor.Eaf.Model;
using System.Runtime.Serialization;

namespace Alnotor.Eaf
{
    /// <summary>
    /// Main class for interacting with database
    /// </summary>
    public static class ServerData
    {
        #region Fields

        /// <summary>
        /// Gives internal code the single shared scope whose objects, inserts and deletes
        /// collections the event hooks and cache lookups below read and change.
        /// </summary>
        internal static DataScope_ServerScope ServerScope
        {
            get
            {
                return serverScope;
            }
        }

        /// <summary>
        /// Created once with the class and never replaced, so every caller sees the same tracked
        /// objects.
        /// </summary>
        static DataScope_ServerScope serverScope = new DataScope_ServerScope();

        // domain model info
        static List<ServerData_Slot> slots = new List<ServerData_Slot>();
        /// <summary>
        /// Maps each mapped row type to the DataContext of the model that registered it; all types
        /// of one model share one context, and ObjectSet and CommitChangesIntoDatabase fail for
        /// types missing here.
        /// </summary>
        static Dictionary<Type, DataContext> dataContextLookup = new Dictionary<Type, DataContext>();
        /// <summary>
        /// Same mapping metadata keyed by CLR type; GetTableInfo reads it and commit takes the
        /// table name from it.
        /// </summary>
        static Dictionary<Type, MetaTable> metaTableLookup = new Dictionary<Type, MetaTable>();
        /// <summary>
        /// Keyed by the type's GUID, which RegisterModel checks against DomainTypeInfo.Guid, so a
        /// domain type GUID from the model finds the mapped table and type.
        /// </summary>
        static Dictionary<Guid, MetaTable> metaTableLookup2 = new Dictionary<Guid, MetaTable>();
        /// <summary>
        /// Keyed by full type name and holding entity types and also the entry types nested under
        /// them, so one name lookup finds either kind.
        /// </summary>
        static Dictionary<string, DomainTypeInfo> typeInfoLookup = new Dictionary<string, DomainTypeInfo>();
        /// <summary>
        /// Resolves a full type name to the mapped CLR type; only types with a table in a
        /// registered mapping are present.
        /// </summary>
        static Dictionary<string, Type> typeLookup = new Dictionary<string, Type>();

        /// <summary>
        /// Counter behind GetTimestamp; it starts at zero, so the first timestamp handed out is 1.
        /// </summary>
        static ulong timestamp = 0;
        
        // locking for changing database control
        static int databaseModeDepth = 0;
        /// <summary>
        /// Guards the nesting depth of database data mode; the depth counts holders that are
        /// entered and not yet disposed.
        /// </summary>
        static object databaseModeDepthLock = new object();

        // events
        static ServerData_DomainObjectEvent onObjectCreated = new ServerData_DomainObjectEvent();
        /// <summary>
        /// Each event object keeps handlers subscribed through the matching Subscribe... method and
        /// is invoked by the hook of the same name.
        /// </summary>
        static ServerData_DomainObjectEvent onUndoObjectCreated = new ServerData_DomainObjectEvent();
        static ServerData_DomainObjectEvent onObjectDeleted = new ServerData_DomainObjectEvent();
        static ServerData_DomainObjectEvent onUndoObjectDeleted = new ServerData_DomainObjectEvent();

        /// <summary>
        /// Quotes table and column names while commit builds SQL text.
        /// </summary>
        static MSSQL2005DialectFormatter sqlDialect = new MSSQL2005DialectFormatter();

        #endregion

        #region Init

        /// <summary>
        /// Register new model containing domain types and functions processing it
        /// </summary>
        /// <param name="model">model info</param>
        /// <param name="connectionString">connection string</param>
        public static void RegisterModel(DomainModelInfo model, string connectionString)
        {
            // The schema is upgraded before the DataContext is built, so the mapped tables exist
            // when the context is first used. Each lookup uses Dictionary.Add, so registering a
            // type that is already present throws ArgumentException; the slot has already been
            // added to slots when that happens.
            if (model == null) throw new ArgumentNullException("model");
            ServerData_Slot slot = new ServerData_Slot();
            slot.Model = model;
            UpgradeDatabase(model, connectionString);
            // The mapping comes from the model's DBML via XmlMappingSource, so the mapped tables
            // and row types are the ones that DBML describes.
            slot.DataContext = new DataContext(connectionString, XmlMappingSource.FromXml(model.GetDbml()));
            slots.Add(slot);

            #region lookups
            // Every mapped table feeds four lookups under its row type, its GUID and its full
            // name.
            foreach (MetaTable m in slot.DataContext.Mapping.GetTables())
            {
                metaTableLookup.Add(m.RowType.Type, m);
                metaTableLookup2.Add(m.RowType.Type.GUID, m);
                dataContextLookup.Add(m.RowType.Type, slot.DataContext);
                typeLookup.Add(m.RowType.Type.FullName, m.RowType.Type);
            }

            // Entity types are registered under their names together with each nested entry type.
            // An entry type must name a referenced property that exists among its own properties;
            // otherwise registration stops with ArgumentException.
            foreach (DomainTypeInfo d in model.DomainTypes)
            {
                typeInfoLookup.Add(d.TypeName, d);
                if (d is EntityTypeInfo)
                {
                    foreach (EntryTypeInfo e in (d as EntityTypeInfo).EntryTypes)
                    {
                        if (e.ReferencedPropertyName == null || e.ReferencedPropertyName.Length == 0) throw new ArgumentException(string.Format("ReferencedPropertyName cannot be empty or null in {{{0}}} entry type.", e.TypeName), "model");
                        if (e.Properties[e.ReferencedPropertyName] == null) throw new ArgumentException(string.Format("ReferencedPropertyName points to not existed property '{0}' in {{{1}}} entry type.", e.ReferencedPropertyName, e.TypeName), "model");
                        typeInfoLookup.Add(e.TypeName, e);
                    }
                }
            }

            // fill propertyInfluenceLookup
            foreach (MetaTable m in slot.DataContext.Mapping.GetTables())
            {
                // The Dictionary indexer throws KeyNotFoundException when a mapped row type has no
                // domain type info of the same full name, so the mapping and the model must list
                // the same types.
                DomainTypeInfo type = typeInfoLookup[m.RowType.Type.FullName];
                // The CLR type's GUID, from its Guid attribute, must equal the model's Guid,
                // because GUID-keyed lookups rely on the two being the same value.
                if (type.Guid != m.RowType.Type.GUID) throw new ArgumentException(string.Format("{0} type should have [System.Runtime.InteropServices.Guid(\"{1}\")] attribute.", m.RowType.Type.FullName, type.Guid), "model");

                // Builds the reverse of the DependsOn declarations: if Total carries
                // DependsOn("Price") and DependsOn("Quantity"), the lookup ends up with Price →
                // [Total] and Quantity → [Total], so a change to a source property can be traced
                // to the properties that derive from it.
                foreach (PropertyInfo p in m.RowType.Type.GetProperties())
                    foreach (DependsOnAttribute dpa in p.GetCustomAttributes(typeof(DependsOnAttribute), true))
                    {
                        if (!type.propertyInfluenceLookup.TryGetValue(dpa.PropertyName, out List<string> propertyDependenceList))
                        {
                            propertyDependenceList = new List<string>();
                            type.propertyInfluenceLookup.Add(dpa.PropertyName, propertyDependenceList);
                        }
                        propertyDependenceList.Add(p.Name);
                    }
            }

            // force register custom types
            foreach (MetaTable m in slot.DataContext.Mapping.GetTables())
            {
                // Creates an instance of each mapped type without running its instance
                // constructors and throws it away; only the side effects of touching the type are
                // wanted here.
                FormatterServices.GetUninitializedObject(m.RowType.Type);
            }
            #endregion
        }

        /// <summary>
        /// Register domain model extension
        /// </summary>
        /// <param name="extension">model extension</param>
        public static void RegisterModelExtension(DomainModelInfoExtension extension)
        {
            // For each extension, builds a one-type model that copies the registered type's kind,
            // name, table and GUID and holds only the new properties. The database upgrade is then
            // generated from that small model and run on the connection string of the context that
            // owns the type.
            if (extension == null) throw new ArgumentNullException("extension");

            foreach (DomainTypeInfoExtension typeExtension in extension.DomainTypeExtensions)
            {
                var dt = new DomainModelInfo();
                var type = ServerData.GetTypeInfo(typeExtension.TypeName);
                if (type == null) throw new ArgumentException(string.Format("Cannot register '{0}' type extension because no such type had been registered.", typeExtension.TypeName), "extension");
                DomainTypeInfo t;
                // Only entity, entry and association infos can be extended; any other kind throws
                // InvalidOperationException.
                if (type is EntityTypeInfo) t = new EntityTypeInfo();
                else if (type is EntryTypeInfo) t = new EntryTypeInfo();
                else if (type is AssociationTypeInfo) t = new AssociationTypeInfo();
                else throw new InvalidOperationException();
                
                t.TypeName = type.TypeName;
                t.TableName = type.TableName;
                t.Guid = type.Guid;

                foreach (DomainPropertyInfo pi in typeExtension.Properties)
                {
                    t.Properties.Add(pi);
                }

                dt.DomainTypes.Add(t);

                // The context is found through the type GUID; a GUID with no mapped table yields
                // null and throws here.
                var con = ServerData.GetDataContext(type.Guid);
                if (con == null) throw new InvalidOperationException();
                UpgradeDatabase(dt, con.Connection.ConnectionString);

                // The properties join ExtensionProperties only after the upgrade call returns.
                // Commit then falls back to this list when a stored key is not a base property,
                // and uses its primary key properties in DELETE.
                foreach (DomainPropertyInfo pi in typeExtension.Properties)
                {
                    type.ExtensionProperties.Add(pi);
                }
            }
        }

        /// <summary>
        /// The initial catalog is recorded in model.DatabaseName before any script is built and
        /// then cleared from the connection string, so the connection reaches the server even when
        /// that database does not exist yet.
        /// </summary>
        static void UpgradeDatabase(DomainModelInfo model, string connectionString)
        {
            // calc database name
            System.Data.SqlClient.SqlConnectionStringBuilder csb = new System.Data.SqlClient.SqlConnectionStringBuilder(connectionString);
            model.DatabaseName = csb.InitialCatalog;
            csb.InitialCatalog = "";
            System.Data.SqlClient.SqlConnection cn = new System.Data.SqlClient.SqlConnection(csb.ConnectionString);
            var cm = cn.CreateCommand();
            try
            {
                cn.Open();

                cm.CommandType = System.Data.CommandType.Text;
                // CommandTimeout is in seconds, so each script may run for up to 1000 seconds.
                cm.CommandTimeout = 1000;

                // create database
                cm.CommandText = model.GetDatabaseCreateSQLScript();
                // Errors from the create script are swallowed, so a database that already exists
                // does not stop the upgrade steps below.
                try
                {
                    cm.ExecuteNonQuery();
                }
                catch { }

                // upgrade database
                string[] sql = model.GetDatabaseUpgradeSQLScript().Split(new string[] { "GO;" }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < sql.Length; i++)
                {
                    string s = sql[i];
                    try
                    {
                        cm.CommandText = s;
                        cm.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine();
                        Console.WriteLine("SQL ERROR '{0}' ON:", ex.Message);
                        Console.WriteLine(s);
                        Console.WriteLine();
                    }
                }
            }
            finally
            {
                // Runs even when Open throws, so the connection is closed on every path.
                cn.Close();
            }
        }

        /// <summary>
        /// Create database and apply all needed schemas
        /// </summary>
        public static void CreateDatabase()
        {
        }

        /// <summary>
        /// Goes from GUID to mapped type through metaTableLookup2, then to the type's context; an
        /// unknown GUID gives null.
        /// </summary>
        private static DataContext GetDataContext(Guid typeGUID)
        {
            if (metaTableLookup2.TryGetValue(typeGUID, out MetaTable m)) return GetDataContext(m.RowType.Type);
            else return null;
        }

        private static DataContext GetDataContext(Type domainType)
        {
            if (dataContextLookup.TryGetValue(domainType, out DataContext r)) return r;
            else return null;
        }

        /// <summary>
        /// Return domain type info
        /// </summary>
        /// <param name="domainObj">domain object</param>
        /// <returns>domain type info</returns>
        public static DomainTypeInfo GetTypeInfo(DomainObject domainObj)
        {
            // Uses the runtime type, so a subclass is looked up under its own full name, not its
            // base's.
            return GetTypeInfo(domainObj.GetType());
        }

        /// <summary>
        /// Return domain type info
        /// </summary>
        /// <param name="domainType">domain type</param>
        /// <returns>domain type info</returns>
        public static DomainTypeInfo GetTypeInfo(Type domainType)
        {
            return GetTypeInfo(domainType.FullName);
        }

        /// <summary>
        /// Return domain type info
        /// </summary>
        /// <param name="typeName">domain type name</param>
        /// <returns>domain type info</returns>
        public static DomainTypeInfo GetTypeInfo(string typeName)
        {
            // An unknown name yields null instead of an exception; a null name still throws
            // ArgumentNullException from the dictionary.
            if (typeInfoLookup.TryGetValue(typeName, out DomainTypeInfo r)) return r;
            else return null;
        }

        /// <summary>
        /// Return domain type by type name
        /// </summary>
        /// <param name="typeName">domain type name</param>
        /// <returns>domain type</returns>
        public static Type GetType(string typeName)
        {
            // Returns null for names that no registered mapping contains.
            if (typeLookup.TryGetValue(typeName, out Type r)) return r;
            else return null;
        }


        /// <summary>
        /// Return LINQ table info
        /// </summary>
        /// <param name="domainObj">domain object</param>
        /// <returns>table info</returns>
        public static MetaTable GetTableInfo(DomainObject domainObj)
        {
            return GetTableInfo(domainObj.GetType());
        }

        /// <summary>
        /// Return LINQ table info
        /// </summary>
        /// <param name="domainType">domain type</param>
        /// <returns>table info</returns>
        public static MetaTable GetTableInfo(Type domainType)
        {
            // Matches the exact type only, so a type that is not itself mapped gets null even if
            // its base is mapped.
            if (metaTableLookup.TryGetValue(domainType, out MetaTable r)) return r;
            else return null;
        }

        /// <summary>
        /// Searches object in global cache
        /// </summary>
        /// <param name="uid">object GUID</param>
        /// <returns>object or null</returns>
        public static DomainObjectWithUid GetFromGlobalCache(Guid uid)
        {
            // Guid.Empty is treated as "no object" and never reaches the cache.
            if (uid.Equals(Guid.Empty)) return null;
            return GetFromGlobalCache((object)uid) as DomainObjectWithUid;
        }

        public static DomainObject GetFromGlobalCache(object key)
        {
            // An entry key is reduced to its uid so that entries and objects share one key space
            // in the cache. Live objects are searched first, then pending deletes, so an object
            // deleted but not yet committed can still be found.
            if (key is EntryTypeInfo.Key) key = ((EntryTypeInfo.Key)key).uid;
            DomainObject r = serverScope.objects[key];
            if (r != null) return r;
            return serverScope.deletes[key];
        }

        /// <summary>
        /// Generates increasing timestamp
        /// </summary>
        /// <returns>timestamp</returns>
        public static ulong GetTimestamp()
        {
            // Pre-increment: each call returns one more than the previous call, starting from 1.
            return ++timestamp;
        }
        #endregion

        #region Database mode

        /// <summary>
        /// Context for changing database mode
        /// </summary>
        class DatabaseDataModeHolder : IDisposable
        {
            public void Dispose()
            {
                LeaveDatabaseDataMode();
            }
        }

        /// <summary>
        /// Increments the depth under the lock and hands back a holder. Nested calls stack: two
        /// enters give depth 2, disposing one leaves depth 1 and the mode still active, disposing
        /// the other returns to 0.
        /// </summary>
        internal static IDisposable EnterDatabaseDataMode()
        {
            lock (databaseModeDepthLock)
            {
                databaseModeDepth++;
                return new DatabaseDataModeHolder();
            }
        }

        static void LeaveDatabaseDataMode()
        {
            lock (databaseModeDepthLock)
            {
                // The guard keeps the depth from going below zero when holders are disposed more
                // times than the mode was entered.
                if (databaseModeDepth > 0) databaseModeDepth--;
            }
        }

        internal static bool IsInDatabaseDataMode()
        {
            // Reads the depth without taking the lock; any depth above zero counts as being in the
            // mode.
            return databaseModeDepth > 0;
        }

        #endregion

        #region DomainObject events

        /// <summary>
        /// Subscribe an event handler to DomainObject event
        /// </summary>
        /// <typeparam name="TDomainObject">Domain Object type</typeparam>
        /// <param name="handler">event handler</param>
        public static void SubscribeOnObjectCreated<TDomainObject>(Action<TDomainObject> handler) where TDomainObject : DomainObject
        {
            // The handler is typed to TDomainObject; which objects reach it depends on
            // ServerData_DomainObjectEvent.
            onObjectCreated.Subscribe(handler);
        }

        internal static void OnObjectCreated(DomainObject domainObj)
        {
            // Only top-level objects, those with no parentObject, are tracked; objects nested in a
            // parent are ignored by this and the other hooks.
            if (domainObj.parentObject == null)
            {
                serverScope.AddObject(domainObj);
                // The Contains check keeps each object in inserts once; removing it from deletes
                // lets a previously deleted object be created again as a pending insert.
                if (!serverScope.inserts.Contains(domainObj)) serverScope.inserts.Add(domainObj);
                serverScope.deletes.Remove(domainObj);

                onObjectCreated.Invoke(domainObj);
            }
        }


        /// <summary>
        /// Subscribe an event handler to DomainObject event
        /// </summary>
        /// <typeparam name="TDomainObject">Domain Object type</typeparam>
        /// <param name="handler">event handler</param>
        public static void SubscribeOnUndoObjectCreated<TDomainObject>(Action<TDomainObject> handler) where TDomainObject : DomainObject
        {
            onUndoObjectCreated.Subscribe(handler);
        }

        internal static void OnUndoObjectCreated(DomainObject domainObj)
        {
            // Drops the object from the cache. Handlers run only when it was actually pending
            // insertion, so undoing an object that was never queued raises nothing.
            if (domainObj.parentObject == null)
            {
                serverScope.objects.Remove(domainObj);
                if (serverScope.inserts.Remove(domainObj)) onUndoObjectCreated.Invoke(domainObj);
            }
        }

        internal static void OnObjectLoaded(DomainObject domainObj)
        {
            // Loaded objects join the cache but not inserts, because they already exist in the
            // database.
            if (domainObj.parentObject == null) serverScope.AddObject(domainObj);
        }


        /// <summary>
        /// Subscribe an event handler to DomainObject event
        /// </summary>
        /// <typeparam name="TDomainObject">Domain Object type</typeparam>
        /// <param name="handler">event handler</param>
        public static void SubscribeOnObjectDeleted<TDomainObject>(Action<TDomainObject> handler) where TDomainObject : DomainObject
        {
            onObjectDeleted.Subscribe(handler);
        }

        internal static void OnObjectDeleted(DomainObject domainObj)
        {
            // A pending insert is always dropped. An object never saved stops there with no event.
            // A saved object not yet in deletes moves from the cache into deletes and raises the
            // event once; a second delete call finds it in deletes and raises nothing.
            if (domainObj.parentObject == null)
            {
                serverScope.inserts.Remove(domainObj);
                if (domainObj.ExistInDatabase && !serverScope.deletes.Contains(domainObj))
                {
                    serverScope.deletes.Add(domainObj);
                    serverScope.RemoveObject(domainObj);
                    onObjectDeleted.Invoke(domainObj);
                }
            }
        }


        /// <summary>
        /// Subscribe an event handler to DomainObject event
        /// </summary>
        /// <typeparam name="TDomainObject">Domain Object type</typeparam>
        /// <param name="handler">event handler</param>
        public static void SubscribeOnUndoObjectDeleted<TDomainObject>(Action<TDomainObject> handler) where TDomainObject : DomainObject
        {
            onUndoObjectDeleted.Subscribe(handler);
        }

        internal static void OnUndoObjectDeleted(DomainObject domainObj)
        {
            // The object is restored to the cache if it was pending deletion or was never in the
            // database; the unsaved case also puts it back into inserts. Handlers run even when
            // neither condition holds.
            if (domainObj.parentObject == null)
            {
                if (serverScope.deletes.Remove(domainObj) || !domainObj.ExistInDatabase)
                {
                    serverScope.AddObject(domainObj);
                    if (!domainObj.ExistInDatabase) serverScope.inserts.Add(domainObj);
                }
                onUndoObjectDeleted.Invoke(domainObj);
            }
        }

        #endregion

        #region Scope

        /// <summary>
        /// Walks up the logical Parent chain from the element and returns the first scope in
        /// DataScope.ActiveScopes, treating a null lookup result as no scope. A null element or a
        /// chain with no registered scope returns null.
        /// </summary>
        public static DataScope GetScope(System.Windows.FrameworkElement element)
        {
            for (; element != null; element = element.Parent as System.Windows.FrameworkElement)
            {
                DataScope scope = DataScope.ActiveScopes[element];
                if (scope != null) return scope;
            }
            return null;
        }

        #endregion

        #region DataContext wrappers and simplifiers

        /// <summary>
        /// Get object set for domain type
        /// </summary>
        /// <typeparam name="TDomainObject">domain type</typeparam>
        /// <returns>object set</returns>
        public static DomainObjectSet<TDomainObject> ObjectSet<TDomainObject>() where TDomainObject : DomainObject
        {
            // Each call wraps the context shared by the type's model in a new set; an unregistered
            // type throws ArgumentException instead of returning null.
            if (dataContextLookup.TryGetValue(typeof(TDomainObject), out DataContext context))
                return new DomainObjectSet<TDomainObject>(context);
            else
                throw new ArgumentException("{" + typeof(TDomainObject).FullName + "} type is not listed in the registered domain models.", "TDomainObject");
        }

        /// <summary>
        /// Conditionaly get object set for domain type
        /// </summary>
        /// <typeparam name="TDomainObject">domain type</typeparam>
        /// <returns>object set or null</returns>
        public static IEnumerable<TDomainObject> ConditionalGetObjectSet<TDomainObject>() where TDomainObject : DomainObject
        {
            // Checks registration first, so an unregistered type yields null rather than the
            // exception ObjectSet would throw.
            if (GetTypeInfo(typeof(TDomainObject)) == null) return null;
            else return ObjectSet<TDomainObject>();
        }
        #endregion

        #region Object request

        public static DomainObjectWithUid RequestDomainObject(Guid domainTypeGuid, Guid uid)
        {
            // An unknown type GUID yields null before the uid is looked at.
            if (!metaTableLookup2.TryGetValue(domainTypeGuid, out MetaTable m)) return null;
            return RequestDomainObject(m.RowType.Type, uid);
        }

        public static DomainObjectWithUid RequestDomainObject(Type domainType, Guid uid)
        {
            if (uid.Equals(Guid.Empty)) return null;

            // The global cache is tried first; only a miss leads to a database request.
            DomainObjectWithUid r = GetFromGlobalCache(uid);
            if (r != null) return r;

            if (typeof(EntityObject).IsAssignableFrom(domainType))
            {
                // The generic request method is found by name and its single Guid parameter,
                // closed over the runtime type and invoked as a static method; exceptions thrown
                // inside it arrive wrapped in TargetInvocationException.
                var method = typeof(ServerData).GetMethod("RequestEntityObject", new[] { typeof(Guid) });
                var generic = method.MakeGenericMethod(domainType);
                return generic.Invoke(null, new object[] { uid }) as EntityObject;
            }
            else if (typeof(EntryObject).IsAssignableFrom(domainType))
            {
                var method = typeof(ServerData).GetMethod("RequestEntryObject", new[] { typeof(Guid) });
                var generic = method.MakeGenericMethod(domainType);
                return generic.Invoke(null, new object[] { uid }) as EntryObject;
            }
            else
            {
                // Any type that derives from neither entity nor entry object is rejected.
                throw new ArgumentException("Type should be descended from " + typeof(EntityObject).FullName + " or " + typeof(EntryObject).FullName, "domainType");
            }
        }

        /// <summary>
        /// Request entity from global cache or database
        /// </summary>
        /// <typeparam name="TEntityType"></typeparam>
        /// <param name="uid"></param>
        /// <returns></returns>
        public static TEntityType RequestEntityObject<TEntityType>(Guid uid) where TEntityType : EntityObject
        {
            if (uid.Equals(Guid.Empty)) return null;

            // The cast throws InvalidCastException if the cached object with this uid is of an
            // unrelated type.
            TEntityType r = (TEntityType)GetFromGlobalCache(uid);
            if (r != null) return r;

            DomainTypeInfo typeInfo = ServerData.GetTypeInfo(typeof(TEntityType));
            // The type must be registered; the message is the type parameter name.
            if (typeInfo == null) throw new ArgumentException("TEntityType");
            DataContext con = ServerData.GetDataContext(typeof(TEntityType));

            // if table is not big, load it all, it faster than load one-by-one
            if (!typeInfo.TableIsHuge && !(typeInfo is EntryTypeInfo))
            {
                // For tables not marked huge, the whole table is read with ToList. The result is
                // taken from the global cache, not from lst, so null comes back both when the
                // table is empty and when the uid is not among the loaded rows.
                var curObjectSet = ObjectSet<TEntityType>().Cast<TEntityType>();
                var lst = curObjectSet.Select(item => item).ToList();

                // if result list is null or empty, then item does not exist in database
                if (lst == null || lst.Count == 0) return null;

                return (TEntityType)GetFromGlobalCache(uid);
            }
            else
            {
                // request object by condition
                var curObjectSet = ObjectSet<TEntityType>().Cast<TEntityType>();
                // A single-row query by Uid; FirstOrDefault gives null when no row matches.
                var itm = curObjectSet.Where(item => item.Uid == uid).FirstOrDefault();

                // if result list is empty, then item does not exist in database
                return itm;
            }
        }


        /// <summary>
        /// Request entry from global cache or database
        /// </summary>
        /// <typeparam name="TEntryType"></typeparam>
        /// <param name="uid"></param>
        /// <returns></returns>
        public static TEntryType RequestEntryObject<TEntryType>(Guid uid) where TEntryType : EntryObject
        {
            if (uid.Equals(Guid.Empty)) return null;

            // The cast throws InvalidCastException if the cached object with this uid is of an
            // unrelated type.
            TEntryType r = (TEntryType)GetFromGlobalCache(uid);
            if (r != null) return r;

            DomainTypeInfo typeInfo = ServerData.GetTypeInfo(typeof(TEntryType));
            if (typeInfo == null) throw new ArgumentException("TEntryType");
            DataContext con = ServerData.GetDataContext(typeof(TEntryType));

            // if table is not big, load it all, it faster than load one-by-one
            if (!typeInfo.TableIsHuge && !(typeInfo is EntryTypeInfo))
            {
                var curObjectSet = ObjectSet<TEntryType>().Cast<TEntryType>();
                var lst = curObjectSet.Select(item => item).ToList();

                // if result list is null or empty, then item does not exist in database
                if (lst == null || lst.Count == 0) return null;

                // Reads the cache after loading, so a uid absent from the loaded rows gives null.
                return (TEntryType)GetFromGlobalCache(uid);
            }
            else
            {
                // request object by condition
                var curObjectSet = ObjectSet<TEntryType>().Cast<TEntryType>();
                // FirstOrDefault returns null when no row has this Uid.
                var itm = curObjectSet.Where(item => item.Uid == uid).FirstOrDefault();

                // if result list is empty, then item does not exist in database
                return itm;
            }
        }
        #endregion

        #region Object reload

        /// <summary>
        /// Dispatches on the object's runtime type, as RequestDomainObject does, but the targets
        /// query the database without consulting the cache.
        /// </summary>
        public static DomainObjectWithUid ReloadDomainObject(DomainObjectWithUid domainObj)
        {
            if (domainObj == null) return null;

            if (domainObj is EntityObject)
            {
                // Exceptions from the invoked generic method come back wrapped in
                // TargetInvocationException.
                var method = typeof(ServerData).GetMethod("ReloadEntityObject", new[] { typeof(Guid) });
                var generic = method.MakeGenericMethod(domainObj.GetType());
                return generic.Invoke(null, new object[] { domainObj.Uid }) as EntityObject;
            }
            else if (domainObj is EntryObject)
            {
                var method = typeof(ServerData).GetMethod("ReloadEntryObject", new[] { typeof(Guid) });
                var generic = method.MakeGenericMethod(domainObj.GetType());
                return generic.Invoke(null, new object[] { domainObj.Uid }) as EntryObject;
            }
            else
            {
                throw new ArgumentException("Object should be of " + typeof(EntityObject).FullName + " or " + typeof(EntryObject).FullName + " type.", "domainObj");
            }
        }

        /// <summary>
        /// Reload object from database, from exist database connection
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public static TEntityType ReloadEntityObject<TEntityType>(Guid uid) where TEntityType : EntityObject
        {
            if (uid.Equals(Guid.Empty)) return null;

            DomainTypeInfo typeInfo = ServerData.GetTypeInfo(typeof(TEntityType));
            // An unregistered type throws here before any query is built.
            if (typeInfo == null) throw new ArgumentException("TEntityType");

            // request object by condition
            var curObjectSet = ObjectSet<TEntityType>().Cast<TEntityType>();
            // Always goes to the database by Uid, even when the object is cached; null when no row
            // matches.
            return curObjectSet.Where(item => item.Uid == uid).FirstOrDefault();
        }


        /// <summary>
        /// Reload entry from database, from exist database connection
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public static TEntryType ReloadEntryObject<TEntryType>(Guid uid) where TEntryType : EntryObject
        {
            if (uid.Equals(Guid.Empty)) return null;

            DomainTypeInfo typeInfo = ServerData.GetTypeInfo(typeof(TEntryType));
            // An unregistered type throws here before any query is built.
            if (typeInfo == null) throw new ArgumentException("TEntryType");

            // request object by condition
            var curObjectSet = ObjectSet<TEntryType>().Cast<TEntryType>();
            // Always goes to the database by Uid, even when the object is cached; null when no row
            // matches.
            return curObjectSet.Where(item => item.Uid == uid).FirstOrDefault();
        }
        #endregion

        #region Validation & Storing changes to database
        /// <summary>
        /// Invokes immediately on local objects validation
        /// </summary>
        public static event Action<ValidationResult> ValidationFails;

        internal static void RaiseValidationFails(ValidationResult result)
        {
            // The null-conditional call makes raising with no subscribers a no-op.
            ValidationFails?.Invoke(result);
        }

        /// <summary>
        /// Invokes immediately on local objects validation
        /// </summary>
        public static event Action ValidationCompleted;

        internal static void RaiseValidationCompleted()
        {
            // The null-conditional call makes raising with no subscribers a no-op.
            ValidationCompleted?.Invoke();
        }

        /// <summary>
        /// Picks one statement per call: INSERT when the object is not in the database, DELETE when
        /// it carries a delete mark, UPDATE when it has changed values, and nothing otherwise. The
        /// statement runs in a ReadCommitted transaction on a freshly opened connection; afterwards
        /// the scope bookkeeping and the object's callback run and the transaction commits. Any
        /// exception rolls back and is rethrown, and the connection is always closed.
        /// </summary>
        internal static void CommitChangesIntoDatabase(DomainObject domainObj)
        {
            if (domainObj.IsDeleted) return;

            // Lists the contexts whose connection and transaction this call manages, so catch and
            // finally touch only those.
            List<DataContext> contexts = new List<DataContext>();
            try
            {
                // The indexer throws KeyNotFoundException for an unregistered type; contexts is
                // still empty then, so the exception is rethrown with nothing to roll back or
                // close.
                DataContext context = dataContextLookup[domainObj.GetType()];
                if (!contexts.Contains(context))
                {
                    contexts.Add(context);
                    // An already open connection is closed and reopened, so the transaction starts
                    // on a connection this call opened.
                    if (context.Connection.State == System.Data.ConnectionState.Open) context.Connection.Close();
                    context.Connection.EnshureOpen();
                    context.Transaction = context.Connection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                }

                if (!domainObj.ExistInDatabase)
                {
                    // INSERT lists every entry of persistentData. With entries Uid and Name the
                    // text is INSERT INTO <table>(<Uid>, <Name>) VALUES (@p0, @p1), with names
                    // quoted by the dialect.
                    string tableName = sqlDialect.FormatTableName(GetTableInfo(domainObj).TableName);

                    StringBuilder cm = new StringBuilder();
                    cm.Append("INSERT INTO ").Append(tableName).Append("(");

                    StringBuilder cmVal = new StringBuilder();
                    cmVal.Append("VALUES (");
                    List<object> values = new List<object>(domainObj.persistentData.Count);

                    int nameIndex = 0;
                    foreach (var kv in domainObj.persistentData)
                    {
                        DomainPropertyInfo domainProp = domainObj.TypeInfo.Properties[kv.Key];
                        // Keys that are not base properties are looked up among extension
                        // properties, so extension columns are written too.
                        if (domainProp == null) domainProp = domainObj.TypeInfo.ExtensionProperties[kv.Key];
                        object value = kv.Value;
                        // Each value is converted to the property's declared type before being
                        // passed as a parameter.
                        value = Convertion.Convert(value, domainProp.PropertyType);
                        values.Add(value);

                        cm.Append((object)sqlDialect.FormatColumnName(domainProp.ColumnName)).Append(", ");
                        cmVal.Append("@p").Append(nameIndex).Append(", ");
                        nameIndex++;
                    }
                    // Removes the trailing ", " from both lists before they are joined.
                    cm.Length -= 2;
                    cmVal.Length -= 2;
                    cm.Append(") ").Append(cmVal).Append(")");

                    // Values are passed in the same order as the @pN names, so placeholder N binds
                    // values[N].
                    context.ExecuteCommand(cm.ToString(), values.ToArray());
                }
                else if (domainObj.DeleteMark)
                {
                    // DELETE matches on every primary key property, base ones first and then
                    // extension ones, with the current values read through GetValue; a single key
                    // Uid gives DELETE FROM <table> WHERE <Uid>=@p0.
                    string tableName = sqlDialect.FormatTableName(GetTableInfo(domainObj).TableName);

                    StringBuilder cm = new StringBuilder();
                    cm.Append("DELETE FROM ").Append(tableName).Append(" WHERE ");
                    int nameIndex = 0;
                    List<object> values = new List<object>();
                    foreach (var domainProp in domainObj.TypeInfo.Properties)
                    {
                        if (domainProp.IsPrimaryKey)
                        {
                            cm.Append((object)sqlDialect.FormatColumnName(domainProp.ColumnName)).Append('=').Append("@p").Append(nameIndex).Append(" AND ");
                            object value = domainObj.GetValue(domainProp.PropertyName);
                            value = Convertion.Convert(value, domainProp.PropertyType);
                            values.Add(value);
                            nameIndex++;
                        }
                    }
                    foreach (var domainProp in domainObj.TypeInfo.ExtensionProperties)
                    {
                        if (domainProp.IsPrimaryKey)
                        {
                            cm.Append((object)sqlDialect.FormatColumnName(domainProp.ColumnName)).Append('=').Append("@p").Append(nameIndex).Append(" AND ");
                            object value = domainObj.GetValue(domainProp.PropertyName);
                            value = Convertion.Convert(value, domainProp.PropertyType);
                            values.Add(value);
                            nameIndex++;
                        }
                    }
                    // Removes the trailing " AND " left by the last key.
                    cm.Length -= " AND ".Length;

                    context.ExecuteCommand(cm.ToString(), values.ToArray());
                }
                else if (domainObj.data.Count > 0)
                {
                    // UPDATE sets only the changed values in data and skips primary keys.
                    // Numbering continues into WHERE, so changes to Name and Price with key Uid
                    // give SET <Name>=@p0, <Price>=@p1 WHERE <Uid>=@p2.
                    string tableName = sqlDialect.FormatTableName(GetTableInfo(domainObj).TableName);

                    StringBuilder cm = new StringBuilder();
                    cm.Append("UPDATE ").Append(tableName).Append(" SET ");
                    int nameIndex = 0;
                    List<object> values = new List<object>(domainObj.data.Count);
                    foreach (var kv in domainObj.data)
                    {
                        DomainPropertyInfo domainProp = domainObj.TypeInfo.Properties[kv.Key];
                        if (domainProp == null) domainProp = domainObj.TypeInfo.ExtensionProperties[kv.Key];
                        if (domainProp.IsPrimaryKey) continue;
                        object value = kv.Value;
                        value = Convertion.Convert(value, domainProp.PropertyType);
                        values.Add(value);
                        cm.Append((object)sqlDialect.FormatColumnName(domainProp.ColumnName)).Append("=").Append("@p").Append(nameIndex).Append(", ");
                        nameIndex++;
                    }
                    // When only key columns changed, nameIndex is 0 and no UPDATE runs, but the
                    // bookkeeping and commit below still do.
                    if (nameIndex > 0)
                    {
                        cm.Length -= 2;
                        cm.Append(" WHERE ");
                        // The WHERE clause here uses only the base properties' primary keys.
                        foreach (var domainProp in domainObj.TypeInfo.Properties)
                        {
                            if (domainProp.IsPrimaryKey)
                            {
                                cm.Append((object)sqlDialect.FormatColumnName(domainProp.ColumnName)).Append("=").Append("@p").Append(nameIndex).Append(" AND ");
                                object value = domainObj.GetValue(domainProp.PropertyName);
                                value = Convertion.Convert(value, domainProp.PropertyType);
                                values.Add(value);
                                nameIndex++;
                            }
                        }
                        cm.Length -= " AND ".Length;

                        context.ExecuteCommand(cm.ToString(), values.ToArray());
                    }
                }

                // Runs once per managed context, before Commit. The object leaves inserts and
                // deletes, and DeleteMark chooses between the deleted and committed callbacks; an
                // exception from a callback leads to the rollback below.
                foreach (DataContext context1 in contexts)
                {
                    serverScope.inserts.Remove(domainObj);
                    serverScope.deletes.Remove(domainObj);
                    if (domainObj.DeleteMark) domainObj.OnDeletedFromDatabase();
                    else domainObj.OnCommittedIntoDatabase();

                    context1.Transaction.Commit();
                }
            }
            catch
            {
                // Every started transaction is rolled back, then the original exception is
                // rethrown with its stack intact.
                foreach (DataContext context in contexts)
                {
                    context.Transaction.Rollback();
                }
                throw;
            }
            finally
            {
                foreach (DataContext context in contexts)
                {
                    // Runs on success and on failure, so each connection opened by this call is
                    // closed.
                    context.Connection.Close();
                }
            }
        }
        #endregion
    }
}
