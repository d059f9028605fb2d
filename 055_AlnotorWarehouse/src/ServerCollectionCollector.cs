using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System;
using Alnotor.DataCollection;
using Alnotor.Collections;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Collection information for managing remote collection on the server
	/// </summary>
	public class ServerCollectionInfo : Expandable
	{
		/// <summary>
		/// Filter to query the server.
		/// </summary>
		public ServerCollectionInfo()
		{
		}

		/// <summary>
		/// The name, which for example indicates, which entities are to be received when querying
		/// </summary>
		public string Param { get; set; }

		/// <summary>
		/// Unique key name for entities in Collection, for example "Number"
		/// </summary>
		public string IdFieldName { get; set; }

		/// <summary>
		/// Sort Key value for entities in Collection, for example "Number", which should also be present in the request for reliable synchronization
		/// </summary>
		public string SortFieldName { get; set; }
	}

	/// <summary>
	/// Enables synchronization between stateless collection devices and servers
	/// </summary>
	public class ServerCollectionRequest
	{
		/// <summary>
		/// Enables synchronization between stateless collection devices and servers
		/// </summary>
		public ServerCollectionRequest()
		{
		}

		/// <summary>
		/// Information about the collection
		/// </summary>
		public ServerCollectionInfo CollectionInfo { get; set; }

		/// <summary>
		/// Start index of the collection
		/// </summary>
		public int StartIndex { get; set; }

		/// <summary>
		/// The collection size
		/// </summary>
		public int Count { get; set; }

		/// <summary>
		/// Sorting parameter of the last collection record
		/// <para>Is used to address that first record for the next request </para>
		/// </summary>
		public object LastSortedValue { get; set; }

		/// <summary>
		/// Insure the object following the collection by using the key fields
		/// <para>The position in the collection is given for all the objects of the same sorting parameter </para>
		/// <para>For example:			100, 101, 102, 103, 103, 103, 105			 </para>
		/// <para>We will request for the next portion of data un two steps:</para>
		/// <para>start: 103		count: 2		last sorted value: 100		id = 103.1</para>
		/// <para>start: 103		count: 2		last sorted value: 103		id = 103.3</para>
		/// </summary>
		public object[] LastSelectedIdsWithSortedValue { get; set; }
	}

	/// <summary>
	/// Pairs a document id with its product list held in memory.
	/// </summary>
	internal class DocumentProducts
	{
		public DocumentProducts(string documentId, ProductCollection products)
		{
			DocumentId = documentId;
			Products = products;
		}

		public string DocumentId { get; set; }
		public ProductCollection Products { get; set; }
	}

	/// <summary>
	/// Keeps a dictionary index by DocumentId beside the list so FindById does not scan; the hooks
	/// below keep both in step.
	/// </summary>
	internal class DocumentProductCollection : ThreadSafeCollection<DocumentProducts>
	{
		public DocumentProductCollection()
		{
		}

		private Dictionary<string, DocumentProducts> _docIdToProducts = new Dictionary<string, DocumentProducts>();

		public DocumentProducts FindById(string documentId)
		{
			if (Count == 0 || string.IsNullOrEmpty(documentId))
			{
				return null;
			}
			DocumentProducts documentProducts = null;
			if (_docIdToProducts.TryGetValue(documentId, out documentProducts))
			{
				return documentProducts;
			}
			return null;
		}

		#region [OnSomeEvent]
		protected override void OnInsert(int index, DocumentProducts obj)
		{
			base.OnInsert(index, obj);

			// base.OnInsert runs before this check, so a duplicate DocumentId throws after the
			// base hook has already run.
			if (_docIdToProducts.ContainsKey(obj.DocumentId))
			{
				throw new ArgumentException("DocumentProductCollection already contains element with DocumentId = '" + obj.DocumentId + "'.");
			}
			_docIdToProducts[obj.DocumentId] = obj;
		}

		protected override void OnRemoveComplete(int index, DocumentProducts value)
		{
			_docIdToProducts.Remove(value.DocumentId);
		}

		protected override void OnClearComplete()
		{
			_docIdToProducts.Clear();
		}
		#endregion
	}

	public class ServerDocumentsProductsManager
	{
		static DocumentProductCollection _serverHostedDocumentProducts;

		static Dictionary<string, object> lockObjects;

		static ServerDocumentsProductsManager()
		{
			lockObjects = new Dictionary<string, object>();
			_serverHostedDocumentProducts = new DocumentProductCollection();
			}

		/// <summary>
		/// In Auto mode a products book is made on the non-ERP side, or on the ERP side only when
		/// the global ProductsBook already holds products. Unknown modes count as true.
		/// </summary>
		public static bool CreateDocumentProductsBook
		{
			get
			{
				switch (Environment.Instance.ProductSchema.DocumentProductsSavingMode)
				{
					case DocumentProductsSavingMode.No:
						return false;
					case DocumentProductsSavingMode.YesWithSearch:
					case DocumentProductsSavingMode.Yes:
						return true;
					case DocumentProductsSavingMode.Auto:
						return !Environment.Instance.ProductSchema.ErpSide || ProductsBook.Products.Count > 0;
					default: 
						return true;
				}
			}
		}

		public static ProductCollection GetDocumentProductsBook(string docId)
		{
			if (string.IsNullOrEmpty(docId))
			{
				return null;
			}
			ProductCollection result = null;
			DocumentProducts dp = _serverHostedDocumentProducts.FindById(docId);
			if (dp != null)
			{
				return dp.Products;
			}

			// Products missing from memory are loaded from the document's folder on disk and
			// cached, so later calls skip the disk.
			string offlineDir = DocumentStorage.GetPath(docId, true);
			string productsStorageDir = System.IO.Path.Combine(offlineDir, DocumentProductsHelper.GetDocumentProductsDir(docId));
			if (System.IO.Directory.Exists(productsStorageDir))
			{
				// The FindById above runs outside the lock, so it is repeated inside the lock before
				// loading from disk.
				lock (GetDocumentLock(docId))
				{
					dp = _serverHostedDocumentProducts.FindById(docId);
					if (dp != null)
					{
						return dp.Products;
					}
					result = ProductsBook.LoadProducts(productsStorageDir);
					_serverHostedDocumentProducts.Add(new DocumentProducts(docId, result));
				}
			}
			return result;
		}

		public static void AddDocumentProductsBook(string docId, ProductCollection products)
		{
			if (string.IsNullOrEmpty(docId)) return;

			// Any existing entry is replaced, so at most one entry per document is kept.
			lock (GetDocumentLock(docId))
			{
				DocumentProducts dp = _serverHostedDocumentProducts.FindById(docId);
				if (dp != null)
				{
					_serverHostedDocumentProducts.Remove(dp);
				}
				_serverHostedDocumentProducts.Add(new DocumentProducts(docId, products));
			}
		}

		public static void RemoveDocumentProductsBook(string docId, string dirName)
		{
			if (string.IsNullOrEmpty(docId))
			{
				return;
			}
			lock (GetDocumentLock(docId))
			{
				DocumentProducts dp = _serverHostedDocumentProducts.FindById(docId);
				if (dp != null)
				{
					_serverHostedDocumentProducts.Remove(dp);
				}

				// The products folder is found under the dirName passed in, not under
				// DocumentStorage.GetPath as when loading.
				var productsDir = System.IO.Path.Combine(dirName, DocumentProductsHelper.GetDocumentProductsDir(docId));

				if (System.IO.Directory.Exists(productsDir))
				{
					System.IO.Directory.Delete(productsDir, true);
				}
				// The lock object is dropped while still held; a later caller gets a new lock
				// object for the same document.
				RemoveDocumentLock(docId);
			}
		}

		public static void PersistDocumentProducts(string docId, ProductCollection prodcuts)
		{
			if (string.IsNullOrEmpty(docId) || prodcuts == null) return;

			lock (GetDocumentLock(docId))
			{
				string offlineDir = DocumentStorage.GetPath(docId, true);
				bool forSearch = false;

				// Only YesWithSearch always builds the search data; Auto builds it when
				// ProductsBook.IsSearchAvailable() is true, and other modes never do.
				switch (Environment.Instance.ProductSchema.DocumentProductsSavingMode)
				{
					case DocumentProductsSavingMode.YesWithSearch:
						forSearch = true;
						break;
					case DocumentProductsSavingMode.Auto:
						forSearch = ProductsBook.IsSearchAvailable();
						break;
				}

				ProductsBook.PersistProducts(prodcuts, System.IO.Path.Combine(offlineDir, DocumentProductsHelper.GetDocumentProductsDir(docId)), forSearch);

			}
		}

		/// <summary>
		/// Gives one shared lock object per document id, created on first use, so work on different
		/// documents does not block.
		/// </summary>
		private static object GetDocumentLock(string documentId)
		{
			lock(lockObjects)
			{
				if(lockObjects.ContainsKey(documentId))
				{
					return(lockObjects[documentId]);
				}
				object obj = new object();
				lockObjects[documentId] = obj;
				return obj;
			}
		}

		private static void RemoveDocumentLock(string documentId)
		{
			lock(lockObjects)
			{
				if(lockObjects.ContainsKey(documentId))
				{
					lockObjects.Remove(documentId);
				}
			}
		}

		static string GetDocumentProductsDir(string docId)
		{
			return System.IO.Path.Combine(ProductsBook.GetDocumentsPath(), DocumentProductsHelper.GetDocumentProductsDir(docId));
		}

	}

	/// <summary>
	/// An online collection keeps only its description and the last paging request, not the items.
	/// </summary>
	internal class OnlineCollectionNode
	{
		string _guid;
		ServerCollectionInfo _info;
		ServerCollectionRequest _request;
		DateTime _lastAccess;

		public OnlineCollectionNode(string guid, ServerCollectionInfo info)
		{
			this._guid = guid;
			this._info = info;
			UpdateAccess();
		}

		/// <summary>
		/// Collection's identificator
		/// </summary>
		public string CollectionGuid
		{
			get { return _guid; }
		}

		/// <summary>
		/// Collection's information
		/// </summary>
		public ServerCollectionInfo CollectionInfo
		{
			get { return _info; }
		}

		/// <summary>
		/// A request to the collection
		/// </summary>
		public ServerCollectionRequest Requst
		{
			get { return _request; }
			set { _request = value; }
		}

		/// <summary>
		/// The last access time
		/// </summary>
		public DateTime LastAccess
		{
			get { return _lastAccess; }
			set { _lastAccess = value; }
		}

		/// <summary>
		/// Update access to the collection time
		/// </summary>
		public void UpdateAccess()
		{
			_lastAccess = DateTime.Now;
		}
	}

	/// <summary>
	/// A static repository for collections 
	/// </summary>
	[Alnotor.DataCollection.EntityType(Alnotor.DataCollection.EntityTypeCode.EntityArrayList)]
	public class ServerCollectionCollector : ArrayList
	{
		/// <summary>
		/// The default lifetime (in seconds) for the collection, when it is not accessed
		/// </summary>
		public const int DEFAULT_COLLECTION_LIFE_TIME_IN_SECONDS = 30 * 60; // 30 minutes

		/// <summary>
		/// Gets the default frequency of cleaning (in seconds) of saved collections
		/// </summary>
		public const int DEFAULT_GARBAGE_PERIOD_IN_SECONDS = 60; // 1 minute

		/// <summary>
		/// Gets the lifetime (seconds) of the collection
		/// </summary>
		static int _collectionLifeTimeInSeconds;

		/// <summary>
		/// Gets the frequency of cleaning (seconds) of saved collections
		/// </summary>
		static int _garbagePeriodInSeconds;

		/// <summary>
		/// Dictionary of saved collections
		/// </summary>
		static Dictionary<string, ServerCollectionNode> _dictCollections;

		static Dictionary<string, OnlineCollectionNode> _onlineCollections;

		/// <summary>
		/// Static ctor
		/// </summary>
		static ServerCollectionCollector()
		{
			_collectionLifeTimeInSeconds = DEFAULT_COLLECTION_LIFE_TIME_IN_SECONDS;
			_garbagePeriodInSeconds = DEFAULT_GARBAGE_PERIOD_IN_SECONDS;

			_dictCollections = new Dictionary<string, ServerCollectionNode>();
			// Online collections are removed by the cleanup thread once unused for the lifetime;
			// Dispose clears them all.
			_onlineCollections = new Dictionary<string, OnlineCollectionNode>();

			_eventStop = new AutoResetEvent(false);
			// The cleanup thread starts when the class is first used and is a background thread so
			// it does not keep the process alive.
			System.Threading.Thread _thread = new System.Threading.Thread(CollectionGarbageThread);
			_thread.IsBackground = true;
			_thread.Name = "Server Collection garbage";
			_thread.Start();
		}

		static AutoResetEvent _eventStop;
		System.Guid _guidCollection;
        
		public System.Guid GuidCollection
		{
			get { return _guidCollection; }
			set { _guidCollection = value; }
		}

		/// <summary>
		/// Private ctor
		/// </summary>
		private ServerCollectionCollector() { }

		/// <summary>
		/// Initialize periods of storing collections and cleaning storage
		/// </summary>
		/// <param name="collectionLifeTimeInSeconds">Lifetime (seconds) of the collection. At least 30 seconds</param>
		/// <param name="garbagePeriodInSeconds">Period (seconds) of starting cleaning procedure for the collection storage</param>
		public static void IntializePeriods(int collectionLifeTimeInSeconds, int garbagePeriodInSeconds)
		{
			// Both periods are at least 30 seconds, so a zero or negative value becomes 30. This
			// also lowers the 60-second default cleanup period when 30 is passed.
			_collectionLifeTimeInSeconds = Math.Max(30, collectionLifeTimeInSeconds);
			_garbagePeriodInSeconds = Math.Max(30, garbagePeriodInSeconds);
		}
		
		/// <summary>
		/// The lifetime (seconds) of the collection
		/// </summary>
		public static int CollectionLifeTimeSeconds
		{
			get { return _collectionLifeTimeInSeconds; }
		}

		/// <summary>
		/// Gets the frequency of cleaning (seconds) of saved collections
		/// </summary>
		public static int GarbagePeriodSeconds
		{
			get { return _garbagePeriodInSeconds; }
		}

		/// <summary>
		/// Save collection on server
		/// </summary>
		/// <typeparam name="T">Type of elements in the collection</typeparam>
		/// <param name="collection">Saving collection</param>
		/// <param name="typeForProxy">Send to the client type of collection if it is different from the type of serialization</param>
		public static IList AddCollection<T>(ThreadSafeCollection<T> collection, Type typeForProxy = null)
		{
			return AddCollection(collection, null, typeForProxy);
		}

		/// <summary>
		/// Save collection on server
		/// </summary>
		/// <typeparam name="T">The type of objects in the collection is</typeparam>
		/// <param name="collection">Saving collection</param>
		/// <param name="context">The context of the collection in a specific implementation</param>
		/// <param name="typeForProxy">Send to the client type of collection if it is different from the type of serialization</param>
		public static IList AddCollection<T>(ThreadSafeCollection<T> collection, object context, Type typeForProxy = null)
		{
			return AddCollection((IList)collection, context, typeForProxy);
		}
		
		public static IList AddCollection(IList collection, object context, Type typeForProxy = null)
		{
			if(typeForProxy == null)
			{
				typeForProxy = collection.GetType();
			}

			IGuidCollection guidCollection = collection as IGuidCollection;
			// A collection already tagged with a guid still held on the server is returned as is,
			// so it is not stored twice.
			if(guidCollection != null && !string.IsNullOrEmpty(guidCollection.GuidCollection))
			{
				lock(_dictCollections)
				{
					if(_dictCollections.ContainsKey(guidCollection.GuidCollection))
					{
						return collection;
					}
				}
			}
			
			// Each call stores a new node under a new guid even for the same collection object.
			string guid = Guid.NewGuid().ToString();
			ServerCollectionNode node = new ServerCollectionNode(guid, collection);
			node.Context = context;
			lock (_dictCollections)
			{
				_dictCollections[guid] = node;
			}

			// The client gets an empty instance of the proxy type holding only the guid and count;
			// the type needs a public parameterless constructor.
			IList result = (IList)Activator.CreateInstance(typeForProxy);
			IGuidCollection guidResult = result as IGuidCollection;
			if(guidResult != null)
			{
				guidResult.GuidCollection = guid;
			}
			if(result is IThreadSafeCollection)
			{
				(result as IThreadSafeCollection).RemoteProxyCountValue = collection.Count;
			}

			return result;
		}

		static public IList AddOnlineCollection<T>(ServerCollectionInfo info, ThreadSafeCollection<T> collection)
		{
			string guid = Guid.NewGuid().ToString();
			OnlineCollectionNode node = new OnlineCollectionNode(guid, info);
			lock (_onlineCollections)
			{
				_onlineCollections[guid] = node;
			}

			// The proxy has the same type as the source and carries only the guid and item count;
			// the source items are not stored.
			var result = (ThreadSafeCollection<T>)Activator.CreateInstance(collection.GetType());
			result.GuidCollection = guid;
			result.RemoteProxyCountValue = collection.Count;
			return result;
		}

		/// <summary>
		/// Gets the stored collection from the server
		/// </summary>
		/// <param name="guidCollection">Unique ID of the collection</param>
		/// <returns>Stored collection</returns>
		public static IList GetCollection(string guidCollection)
		{
			object context;
			return GetCollection(guidCollection, out context);
		}

		/// <summary>
		/// Gets the stored collection from the server
		/// </summary>
		/// <param name="guidCollection">Unique ID of the collection</param>
		/// <param name="context"></param>
		/// <returns>Stored collection</returns>
		public static IList GetCollection(string guidCollection, out object context)
		{
			ServerCollectionNode node = null;
			context = null;
			if (guidCollection == null) { return null; }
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

		static public ServerCollectionInfo GetOnlineCollection(string guidCollection)
		{
			if (guidCollection == null) { return null; }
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

		static public ServerCollectionRequest GetOnlineCollectionRequst(string guidCollection)
		{
			if (guidCollection == null) { return null; }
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

		static public void SetOnlineCollectionRequst(string guidCollection, ServerCollectionRequest request)
		{
			if (guidCollection == null) { return; }
			OnlineCollectionNode node = null;
			lock (_onlineCollections)
			{
				if (!_onlineCollections.TryGetValue(guidCollection, out node))
				{
					return ;
				}
				node.UpdateAccess();
				node.Requst = request;
			}
		}

		/// <summary>
		/// A function that is executed in a separate thread stream. Cleans up an out of date storage
		/// </summary>
		static void CollectionGarbageThread()
		{
			// The wait ends early only when Dispose signals the event. A period change takes
			// effect at the next wait.
			while (! _eventStop.WaitOne(GarbagePeriodSeconds * 1000, false))
			{
				List<string> delList = new List<string>();
				lock (_dictCollections)
				{
					DateTime now = DateTime.Now;
					foreach (string key in _dictCollections.Keys)
					{
						ServerCollectionNode node = null;
						if (_dictCollections.TryGetValue(key, out node))
						{
							// For example, with a 1800-second lifetime, a collection last read at
							// 10:00:00 is removed by the first pass at or after 10:30:00.
							if ((now - node.LastAccess).TotalSeconds >= CollectionLifeTimeSeconds)
							{
								delList.Add(key);
							}
						}
					}
					// Keys are removed after the loop because a Dictionary cannot be changed while
					// it is being enumerated.
					foreach (string key in delList)
					{
						_dictCollections.Remove(key);
					}
				}
				lock (_onlineCollections)
				{
					DateTime now = DateTime.Now;
					List<string> onlineDelList = new List<string>();
					foreach (KeyValuePair<string, OnlineCollectionNode> pair in _onlineCollections)
					{
						if ((now - pair.Value.LastAccess).TotalSeconds >= CollectionLifeTimeSeconds)
						{
							onlineDelList.Add(pair.Key);
						}
					}
					foreach (string key in onlineDelList)
					{
						_onlineCollections.Remove(key);
					}
				}
			}
		}

		/// <summary>
		/// Clears the cache of the storage collection
		/// </summary>
		static public void Dispose()
		{
			// Dispose only signals the cleanup thread and does not wait for it to stop.
			_eventStop.Set();
			_dictCollections.Clear();
			_onlineCollections.Clear();
		}
	}

	/// <summary>
	/// The node-collection, stored on the server
	/// </summary>
	internal class ServerCollectionNode
	{
		string _guid;
		object _context;
		IList _list;
		DateTime _lastAccess;

		public ServerCollectionNode(string guid, IList list)
		{
			this._guid = guid;
			this._list = list;
			UpdateAccess();
		}

		/// <summary>
		/// The unique ID of the collection
		/// </summary>
		public string CollectionGuid
		{
			get { return _guid; }
		}

		/// <summary>
		/// The context of the collection in a specific implementation
		/// </summary>
		public object Context
		{
			get { return _context; }
			set { _context = value; }
		}

		public IList List
		{
			get { return _list; }
		}

		/// <summary>
		/// The last access time
		/// </summary>
		public DateTime LastAccess
		{
			get { return _lastAccess; }
			set { _lastAccess = value; }
		}

		/// <summary>
		/// Update access to the collection time
		/// </summary>
		public void UpdateAccess()
		{
			_lastAccess = DateTime.Now;
		}
	}
}
