/*
 * Keeps lists on the server under freshly generated GUID strings, so a caller can hand out an
 * empty instance of a matching type that carries only the key and later fetch the real list, its
 * context or its online request state by that key. Two static dictionaries hold plain nodes and
 * online nodes, each guarded by locking on the dictionary itself. Each lookup by key refreshes the
 * node's access time. A thread started by the static constructor sweeps both dictionaries every 30
 * seconds and drops nodes idle for 5 minutes, until Dispose signals it to stop.
 */
namespace Alnotor.Warehouse
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Alnotor.Collections;
    using System.Threading;

    /// <summary>
    /// Server-side help for collection transfer between server and client
    /// </summary>
    [DataCollection.EntityType(DataCollection.EntityTypeCode.None)]
    public class ServerCollectionCollector : ArrayList
    {
        Guid _guidCollection;

        public Guid GuidCollection
        {
            get 
            {
                return this._guidCollection;
            }
            set 
            {
                this._guidCollection = value;
            }
        }

        /// <summary>
        /// 300000 ms; a node is dropped on the first sweep that finds it idle this long, so with
        /// 30-second sweeps a key can live up to about 5.5 minutes after its last use.
        /// </summary>
        const int GARBAGE_TTL = 5 * 60 *1000;
        const int GARBAGE_PERIOD = 30 * 1000; 

        // store
        static Dictionary<string, ServerCollectionNode> _dictCollections = 
           new Dictionary<string, ServerCollectionNode>();

        // store online
        static Dictionary<string, OnlineCollectionNode> _onlineCollections = 
           new Dictionary<string, OnlineCollectionNode>();

        /// <summary>
        /// Set only by Dispose; the sweep thread's wait returns true on the signal and its loop
        /// ends.
        /// </summary>
        static AutoResetEvent _eventStop = new AutoResetEvent(false);
        /// <summary>
        /// Runs once, on first use of the type, so the sweep thread exists before any node is
        /// stored; the thread is not marked as background, so it keeps running until Dispose is
        /// called.
        /// </summary>
        static ServerCollectionCollector()
        {
            Thread thread = new Thread(CollectionGarbageThread);
            thread.Name = "Server Collection garbage";
            thread.Start();
        }

        /// <summary>
        /// No instances are created; all state and entry points are static.
        /// </summary>
        private ServerCollectionCollector() { }

        public static IList AddCollection<T>(ThreadSafeCollection<T> collection)
        {
            return ServerCollectionCollector.AddCollection<T>(collection, null);
        }

        /// <summary>
        /// Overwrites the collection's own GuidCollection with the new key, so an earlier
        /// registration of the same collection stays only until it expires. The returned proxy is a
        /// new empty instance of the collection's runtime type, so that type needs a public
        /// parameterless constructor or Activator throws.
        /// </summary>
        public static IList AddCollection<T>(ThreadSafeCollection<T> collection, object context)
        {
            collection.GuidCollection = Guid.NewGuid().ToString();

            ServerCollectionNode  node = new ServerCollectionNode(collection.GuidCollection, collection);
            node.Context = context;
            lock (_dictCollections)
            {
                _dictCollections[collection.GuidCollection] = node;
            }

            ThreadSafeCollection<T> proxy = 
                   (ThreadSafeCollection<T>)Activator.CreateInstance(collection.GetType());

            proxy.GuidCollection = node.CollectionGuid;

            return proxy;
        }

        /// <summary>
        /// The stored list and the returned proxy differ here: the passed proxy serves only for its
        /// runtime type, and no context is stored.
        /// </summary>
        public static IList AddCollection<T>(IList collection, ThreadSafeCollection<T> proxy)
        {
            string collectionGuid = Guid.NewGuid().ToString();
            ServerCollectionNode node = new ServerCollectionNode(collectionGuid, collection);
            lock (_dictCollections)
            {
                _dictCollections[collectionGuid] = node;
            }

            ThreadSafeCollection<T> wrappedProxy = 
                   (ThreadSafeCollection<T>)Activator.CreateInstance(proxy.GetType());

            wrappedProxy.GuidCollection = collectionGuid;

            return wrappedProxy;
        }

        /// <summary>
        /// The key reaches the caller only if the collection's type implements IGuidCollection;
        /// otherwise the returned empty list carries no key and the stored node can't be fetched
        /// through it.
        /// </summary>
        public static IList AddCollection(IList collection, object context)
        {
            string collectionGuid = Guid.NewGuid().ToString();
            ServerCollectionNode node = new ServerCollectionNode(collectionGuid, collection);
            node.Context = context;
            lock (_dictCollections)
            {
                _dictCollections[collectionGuid] = node;
            }
            IList wrappedProxy = (IList)Activator.CreateInstance(collection.GetType());
            IGuidCollection proxyGuidControlable = wrappedProxy as IGuidCollection;
            if (proxyGuidControlable != null)
            {
                proxyGuidControlable.GuidCollection = collectionGuid;
            }
            return wrappedProxy;
        }

        /// <summary>
        /// Stores only the info; the collection supplies just the type of the returned proxy.
        /// </summary>
        public static IList AddOnlineCollection<T>(ServerCollectionInfo info, ThreadSafeCollection<T> collection)
        {
            string collectionGuid = Guid.NewGuid().ToString();
            
            OnlineCollectionNode node = new OnlineCollectionNode(collectionGuid, info);
            lock (_onlineCollections)
            {
                _onlineCollections[collectionGuid] = node;
            }
            ThreadSafeCollection<T> wrappedProxy = (ThreadSafeCollection<T>)Activator.CreateInstance(collection.GetType());
            wrappedProxy.GuidCollection = collectionGuid;
            return wrappedProxy;
        }

        public static IList GetCollection(string guidCollection)
        {
            object context;
            return ServerCollectionCollector.GetCollection(guidCollection, out context);
        }

        /// <summary>
        /// Returns null, with context null, for an unknown or already swept key.
        /// </summary>
        public static IList GetCollection(string guidCollection, out object context)
        {
            ServerCollectionNode node = null;
            context = null;
            lock (_dictCollections)
            {
                if (!_dictCollections.TryGetValue(guidCollection, out node))
                {
                    return null;
                }
                node.UpdateAccess();
                context = node.Context;
                return node.List;
            }
        }

        public static ServerCollectionInfo GetOnlineCollection(string guidCollection)
        {
            OnlineCollectionNode node = null;
            lock (_onlineCollections)
            {
                if (!_onlineCollections.TryGetValue(guidCollection, out node))
                {
                    return null;
                }
                node.UpdateAccess();
                return node.CollectionInfo;
            }
        }

        public static ServerCollectionRequest GetOnlineCollectionRequst(string guidCollection)
        {
            OnlineCollectionNode node = null;
            lock (_onlineCollections)
            {
                if (!_onlineCollections.TryGetValue(guidCollection, out node))
                {
                    return null;
                }
                node.UpdateAccess();
                return node.Requst;
            }
        }

        /// <summary>
        /// An unknown or swept key is silently ignored.
        /// </summary>
        public static void SetOnlineCollectionRequst(string guidCollection, ServerCollectionRequest request)
        {
            OnlineCollectionNode node = null;
            lock (_onlineCollections)
            {
                if (!_onlineCollections.TryGetValue(guidCollection, out node))
                {
                    return;
                }
                node.UpdateAccess();
                node.Requst = request;
            }
        }

        private static void CollectionGarbageThread()
        {
            // WaitOne returns false on the 30-second timeout, which runs one sweep, and true once
            // Dispose sets the event.
            while (!_eventStop.WaitOne(GARBAGE_PERIOD, false))
            {
                // Keys are gathered first and removed afterwards, because removing from a
                // Dictionary while enumerating its Keys throws InvalidOperationException.
                List<string> delete = new List<string>();
                lock (_dictCollections)
                {
                    // Example: a node last accessed at t=0 gives 290000 ms at a sweep at t=290 s
                    // and stays, and 320000 ms at t=320 s, which is at least 300000, so it is
                    // removed.
                    DateTime now = DateTime.Now;
                    foreach (string key in _dictCollections.Keys)
                    {
                        ServerCollectionNode node = null;
                        if (_dictCollections.TryGetValue(key, out node))
                        {
                            if ((now - node.LastAccess).TotalMilliseconds >= GARBAGE_TTL)
                            {
                                delete.Add(key);
                            }
                        }
                    }

                    foreach (string key in delete)
                    {
                        _dictCollections.Remove(key);
                    }
                }

                // The online dictionary is swept under its own lock after the first lock is
                // released, so the two locks are never held together.
                List<string> deleteOnline = new List<string>();
                lock (_onlineCollections)
                {
                    DateTime now = DateTime.Now;
                    foreach (KeyValuePair<string, OnlineCollectionNode> pair in _onlineCollections)
                    {
                        if ((now - pair.Value.LastAccess).TotalMilliseconds >= GARBAGE_TTL)
                        {
                            deleteOnline.Add(pair.Key);
                        }
                    }

                    foreach (string key in deleteOnline)
                    {
                        _onlineCollections.Remove(key);
                    }
                }
            }

        }

        /// <summary>
        /// Only stops the sweep thread; stored nodes are not cleared, and because the event is
        /// auto-reset the signal is consumed by the thread's wait.
        /// </summary>
        public static void Dispose()
        {
            _eventStop.Set();
        }


    }
}
