using System;
using System.Collections.Generic;

using Alnotor.Parsing;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection;
using System.Collections;

namespace Alnotor.Warehouse
{
  /// <summary>
  /// Client proxy for a row collection held on the server. Rows are fetched in pages of up to 100
  /// and cached by index; row uid to index lookups are cached too. Both caches are dropped when the
  /// action flow changes, after a successful remove or removeat, or after an insert.
  /// </summary>
  public class ServerHostedTableRowCollection : 
    Expandable, IList, IMethodCaller, IXmlSelfSerializable, Alnotor.Warehouse.Compact.IServerQueryObject, Alnotor.Warehouse.Compact.IQueryable
  {
    #region Members & privates snippet

    //member variables
    private Document document;

    public string Uid
    {
      get
      {
        // A null uid means the server-side selection has not been created yet. Initialize creates
        // it on first use. The getter can still return null if the server call fails.
        if (uid == null)
          Initialize();
        return uid;
      }
    }

    public string TableName
    {
      get { return tableName; }
    }

    /// <summary>
    /// Member names resolved on the client.
    /// </summary>
    static List<string> localFields = new List<string>(new string[] { "Count" });
    /// <summary>
    /// Index and IndexOf are answered locally in TryLocalInvoke and are never sent to the server.
    /// </summary>
    static List<string> localInvokes = new List<string>(new string[] { "Index", "IndexOf" });

    private Alnotor.Warehouse.Compact.DocumentQuery query;

    private string uid;
    private string tableName;

    private bool returnFromSHOperation;

    /// <summary>
    /// Defaults to true only for the XML constructor path. The other constructors reset it to false
    /// so the selection is created lazily.
    /// </summary>
    private bool initializedOnServer = true;
    private Guid curFlowGuid = Guid.Empty;
    
    private Dictionary<int, ServerHostedRow> cache = new Dictionary<int, ServerHostedRow>();
    private Dictionary<string, int> indexCache = new Dictionary<string, int>();
    /// <summary>
    /// -1 means the count has not been fetched yet.
    /// </summary>
    private int count = -1;


    #region SHRows indexers functionality

    public ServerHostedTableRowCollection(string tableName, Document baseDocument)
    {
      if (baseDocument == null)
        throw new ArgumentException(LR.Get("This field cannot be empty."), "baseDocument");

      this.document = baseDocument;
      this.tableName = tableName;

      // The server selection is created lazily by Initialize on first access. Construction alone
      // makes no round trip.
      initializedOnServer = false;
    }

    public ServerHostedTableRowCollection(Alnotor.Warehouse.Compact.DocumentQuery query, Document baseDocument)
    {
      if (baseDocument == null)
        throw new ArgumentException(LR.Get("This field cannot be empty."), "baseDocument");

      this.document = baseDocument;
      this.tableName = query.From;

      initializedOnServer = false;
      
      this.query = query;
    }

    public ServerHostedTableRowCollection(Alnotor.Warehouse.Compact.DocumentQuery query, Document baseDocument,
      string uid, int count)
    {
      if (baseDocument == null)
        throw new ArgumentException(LR.Get("This field cannot be empty."), "baseDocument");

      this.document = baseDocument;
      this.tableName = query.From;

      // Set false and then true again below. The net effect is that a collection built from a
      // known uid and count needs no Initialize round trip.
      initializedOnServer = false;
 
      this.query = query;

      this.uid = uid;
      this.count = count;

      this.initializedOnServer = true;
    }


    /// <summary>
    /// Creates the server selection for query, or for the whole table when query is null, and
    /// adopts the uid and count it returns. Returns false when the server returns null. In that
    /// case the state is unchanged, so the next call retries.
    /// </summary>
    private bool Initialize()
    {
      if (initializedOnServer)
        return true;

      Alnotor.Warehouse.Compact.DocumentQuery dq = query;
      if (dq == null)
      {
        dq = new Alnotor.Warehouse.Compact.DocumentQuery();
        dq.From = tableName;
      }

      ServerHostedTableRowCollection sor = Alnotor.Warehouse.Compact.DataExchanging.SHSelectTableLines(document, dq);

      if (sor != null)
      {
        uid = sor.uid;
        count = sor.count;
        initializedOnServer = true;
        return true;
      }

      return false;
    }

    #endregion

    /// <summary>
    /// Transfers document between ServerHostedTableRowsCollection instances.
    /// </summary>
    internal void InternalSetDocument(Document document)
    {
      this.document = document;
    }

    /// <summary>
    /// A change of ActionsApplication.FlowGuid marks every cached row as stale. The first access
    /// after the change clears both caches.
    /// </summary>
    private void CheckFlowChanging()
    {
      if (Alnotor.Warehouse.Compact.ActionsApplication.FlowGuid != curFlowGuid)
      {
        ResetCache();
        curFlowGuid = Alnotor.Warehouse.Compact.ActionsApplication.FlowGuid;
      }
    }

    /// <summary>
    /// Deletes all instances of ServerHostedRow from cache.
    /// Requesting element by index will result in server requesting new SHRow instance
    /// and caching it, because all SHRows in cache are considered old.
    /// </summary>
    private void ResetCache()
    {
      lock (cache)
      {
        cache.Clear();
      }
      // indexCache is cleared outside the lock. The indexer also writes it under the cache lock,
      // so these two can overlap.
      indexCache.Clear();
    }

    #endregion

    #region IList Members

    /// <summary>
    /// Operation is not supported.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>Nothing, throws an exception.</returns>
    public int Add(object value)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Operation is not supported.
    /// </summary>
    public void Clear()
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Determines whether the System.Collections.IList contains a specific value.
    /// </summary>
    /// <param name="value">The object to locate in the System.Collections.IList.</param>
    /// <returns>true if the System.ServerHostedTableRowCollection sees the value in cache
    /// or server can find the element by UID. 
    /// Otherwise, false.</returns>
    public bool Contains(object value)
    {
      if (!(value is ServerHostedRow))
        return false;

      if (!Initialize())
        return false;

      //quick check
      if (cache.ContainsValue((ServerHostedRow)value))
        return true;

      return IndexOf(value) != -1;
    }

    /// <summary>
    /// Determines the index of a specific item in the System.Collections.IList.
    /// </summary>
    /// <param name="value">The object to locate in the System.Collections.IList.</param>
    /// <returns>If the System.ServerHostedTableRowCollection has the index of the value in cache, 
    /// returns the cached index.
    /// Otherwise invokes inner server method to find the line index by UID.
    /// If the value is not found, returns -1;</returns>
    public int IndexOf(object value)
    {
      if (!(value is ServerHostedRow))
        return -1;

      if (!Initialize())
        return -1;

      ServerHostedRow shRow = value as ServerHostedRow;
      
      // Rows without a uid cannot be located on the server, so they report -1.
      if (string.IsNullOrEmpty(shRow.Uid))
        return -1;

      CheckFlowChanging();

      if (indexCache.ContainsKey(shRow.Uid))
        return indexCache[(value as ServerHostedRow).Uid];

      int retVal = Alnotor.Warehouse.Compact.DataExchanging.SHGetLineIndexFromSelection(this.Uid, shRow);

      // Only hits are cached. A -1 result is asked of the server again next time.
      if (retVal >= 0)
        indexCache[shRow.Uid] = retVal;

      return retVal;

    }

    /// <summary>
    /// Same as IndexOf but returns index with position from 1.
    /// </summary>
    /// <param name="value">item to find</param>
    /// <returns>index with position from 1</returns>
    public int Index(object value)
    {
      // Not found (-1) becomes 0 here.
      return (IndexOf(value) + 1);
    }

    /// <summary>
    /// Inserts an item to the System.Collections.IList at the specified index.
    /// Operation is not supported.
    /// </summary>
    /// <param name="index">index of cache place</param>
    /// <param name="value">value of element</param>
    public void Insert(int index, object value)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Gets a value indicating whether the System.Collections.IList has a fixed size.
    /// Always returns false.
    /// </summary>
    public bool IsFixedSize
    {
      get { return false; }
    }

    /// <summary>
    /// Gets a value indicating whether the System.Collections.IList is read-only.
    /// Always returns false.
    /// </summary>
    public bool IsReadOnly
    {
      get { return false; }
    }

    /// <summary>
    /// Removes the first occurrence of a specific object from the System.Collections.IList.
    /// Operation is not supported.
    /// </summary>
    /// <param name="value">The object to remove from the System.Collections.IList.</param>
    public void Remove(object value)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Removes the System.Collections.IList item at the specified index.
    /// Operation is not supported.
    /// </summary>
    /// <param name="index">The zero-based index of the item to remove.</param>
    public void RemoveAt(int index)
    {
      throw new NotSupportedException();
    }


    /// <summary>
    /// Gets or sets the element at the specified index.
    /// </summary>
    /// <param name="index">The zero-based index of the element to get or set.</param>
    /// <returns>The element at the specified index.</returns>
    public object this[int index]
    {
      get
      {
        if (!Initialize())
          return null;

        // Runs before the cache lookup so that rows from an earlier flow are never returned.
        CheckFlowChanging();

        lock (cache)
        {
          if (cache.ContainsKey(index))
            return cache[index];
        }

        // Fetches a window that starts 5 rows before the requested index, so stepping slightly
        // backwards stays in cache. For example, index 3 loads rows 0 to 99, and index 250 loads
        // rows 245 to 344.
        int startIndex = index - 5;
        if (startIndex < 0)
          startIndex = 0;

        // The server call runs outside the lock. Two threads missing the same index may both
        // fetch, and the later fetch overwrites the same slots.
        IList srl = Alnotor.Warehouse.Compact.DataExchanging.SHGetLinesFromSelection(this.Uid, startIndex, 100);

        lock (cache)
        {
          if (srl == null)
            return null;

          for (int i = 0; i < srl.Count; i++)
          {
            ServerHostedRow shRow = srl[i] as ServerHostedRow;
            cache[i + startIndex] = shRow;
            indexCache[shRow.Uid] = i + startIndex;
          }
          // An index past the end of the selection is not returned by the server, so it yields
          // null rather than throwing.
          if (!cache.ContainsKey(index))
            return null;

          return cache[index];
        }
      }
      // Writes are silently ignored.
      set
      {
        //not supported
      }
    }
    #endregion

    #region ICollection Members

    /// <summary>
    /// Copies the elements of the System.Collections.ICollection to an System.Array,
    /// starting at a particular System.Array index.
    /// Allocates memory and reset cache, use it only if necessary.
    /// </summary>
    /// <param name="array">The one-dimensional System.Array that is the destination of the elements
    /// copied from System.Collections.ICollection. The System.Array must have
    /// zero-based indexing.</param>
    /// <param name="index">The zero-based index in array at which copying begins.</param>
    public void CopyTo(Array array, int index)
    {
      if (array == null)
        throw new ArgumentNullException("array", "ServerHostedTableRowCollection.CopyTo");
      // Throws only for a bad start index. If the collection has more rows than fit after index,
      // Array.SetValue throws once the end is passed.
      if (index < 0 || index >= array.Length)
        throw new IndexOutOfRangeException("ServerHostedTableRowCollection.CopyTo");

      foreach (object shrow in this)
      {
        array.SetValue(shrow, index);
        index++;
      }
    }

    private string GetKeyName(string fieldName)
    {
      return GetTableName() + "_" + fieldName;
    }

    private string GetIdCount()
    {
      return GetTableName() + "_Count";
    }

    /// <summary>
    /// The uid once the selection exists, otherwise the table name. It is used as the key prefix in
    /// ServerHostedValueCache.
    /// </summary>
    private string GetTableName()
    {
      if (uid == null)
        return TableName;
      return uid;
    }

    /// <summary>
    /// Gets the number of elements contained in the System.Collections.ICollection.
    /// </summary>
    public int Count
    {
      get
      {
        string keyName = GetIdCount();
        // Served from the shared value cache only after the server selection exists. Before that,
        // the table-name key could be shared by several collections over the same table.
        if (uid != null && ServerHostedValueCache.Contains(ServerObjectType.TableRowCollection, keyName))
          return (int)ServerHostedValueCache.Get(ServerObjectType.TableRowCollection, keyName);

        // A collection built on a query must create its selection first. A failed attempt reports
        // 0 rows.
        if (query != null && !Initialize())
          return 0;

        count = (int)GetField("Count");

        // The key is recomputed here because GetField may have caused Initialize to set uid. In
        // that case the value is stored under the uid key.
        ServerHostedValueCache.Set(ServerObjectType.TableRowCollection, GetIdCount(), count);

        return count;
      }
    }

    /// <summary>
    /// Always returns true. You should not use this property.
    /// </summary>
    public bool IsSynchronized
    {
      get { return true; }
    }

    /// <summary>
    /// Always returns null. You should not use this property.
    /// </summary>
    public object SyncRoot
    {
      get { return null; }
    }

    /// <summary>
    /// Class, which emulates behavior of .NET Framework Enumerator class.
    /// </summary>
    public class SHTableRowsEnumerator : IEnumerator
    {
      /// <summary>
      /// Base collection.
      /// </summary>
      private ServerHostedTableRowCollection collection;

      /// <summary>
      /// Current index position.
      /// </summary>
      private int index = -1;

      /// <summary>
      /// Initializes an instance of ServerHostedTableRowsEnumerator class.
      /// </summary>
      /// <param name="coll">the base collection</param>
      public SHTableRowsEnumerator(ServerHostedTableRowCollection coll)
      {
        if (coll == null)
          throw new ArgumentNullException("collection", "");
        
        collection = coll;
      }

      #region IEnumerator Members

      /// <summary>
      /// Gets the current element in the collection.
      /// </summary>
      public object Current
      {
        get { return collection[index]; }
      }

      /// <summary>
      /// Advances the enumerator to the next element of the collection.
      /// </summary>
      /// <returns>true if the enumerator was successfully advanced to the next element;
      /// false if the enumerator has passed the end of the collection.</returns>
      public bool MoveNext()
      {
        index++;
        // Reads Count on every step, so rows added or removed during enumeration change where the
        // enumeration ends.
        if (index >= collection.Count)
          return false;
        return true;
      }

      /// <summary>
      /// Sets the enumerator to its initial position, which is before the first element in the collection.
      /// </summary>
      public void Reset()
      {
        index = -1;
      }

      #endregion
    }

    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// Allocates memory, use it only if necessary.
    /// </summary>
    /// <returns>A System.Collections.IEnumerator that can be used to iterate through the collection</returns>
    public System.Collections.IEnumerator GetEnumerator()
    {
      // Returns an empty enumerator when the server selection cannot be created.
      if (!Initialize())
        return new object[0].GetEnumerator();
      return new SHTableRowsEnumerator(this);
    }

    /// <summary>
    /// Compared against lower-cased method names.
    /// </summary>
    static readonly string[] NEED_RESET_CACHE_MEMBERS = new string[] { "remove", "removeat", "insert" };
    static readonly string[] DECREASE_COUNT_MEMBER_NAMES = new string[] { "remove", "removeat" };
    static readonly string[] INCREASE_COUNT_MEMBER_NAMES = new string[] { "add", "insert" };

    public object Invoke(string name, object[] args)
    {
      // синхронизируем состояние (если надо), параллельная работа без синхронизации не поддерживается
      if (query != null)
      {
        Boolean result = this.Initialize();
        if (!result)
          return null; 
      }

      object results = null;
      
      // Local members bypass the server entirely, so they do not touch the caches or the count.
      if (TryLocalInvoke(name, args, out results))
        return results;

      // A collection without a query is addressed on the server by table name. A query-based
      // collection is addressed by its selection uid.
      string keyName = query == null ? tableName : this.Uid;
      object result_ = Alnotor.Warehouse.Compact.DataExchanging.SHInvokeMethod(
        ServerObjectType.TableRowCollection, keyName, name, args);

      // Rows shift after a successful removal or an insert, so cached index positions become wrong.
      if (NeetResetCacheAfterInvoke(name, result_))
        this.ResetCache();

      // The local count field is adjusted, and a count already held in ServerHostedValueCache,
      // which the Count property reads, is updated to match.
      UpdateCountAfterInvoke(name, result_);
      if (count >= 0 && ServerHostedValueCache.Contains(ServerObjectType.TableRowCollection, GetIdCount()))
        ServerHostedValueCache.Set(ServerObjectType.TableRowCollection, GetIdCount(), count);

      return result_;
    }

    private bool TryLocalInvoke(string name, object[] args, out object result)
    {
      result = null;
      switch (name.ToLowerInvariant())
      {
        case "index":
          // args[0] must be present. An empty args array throws IndexOutOfRangeException.
          result = Index(args[0]);
          return true;
        case "indexof":
          result = IndexOf(args[0]);
          return true;
        default:
          return false;
      }
    }

    private bool NeetResetCacheAfterInvoke(string methodName, object invokeResult)
    {
      string lowerCaseMethodName = methodName.ToLowerInvariant();
      return (IfInvokeResultIsTrue(invokeResult) || lowerCaseMethodName == "insert") && Array.IndexOf(NEED_RESET_CACHE_MEMBERS, lowerCaseMethodName) >= 0;
    }

    private bool IfInvokeResultIsTrue(object invokeResult)
    {
      if (invokeResult == null)
        return false;
      return invokeResult is bool && (bool)invokeResult;
    }

    private void UpdateCountAfterInvoke(string memberName, object invokeResult)
    {
      string invokedMehod = memberName.ToLowerInvariant();
      // A decrease requires a true result from the server. An increase for add or insert happens
      // whatever the server returned.
      if (IfInvokeResultIsTrue(invokeResult) && Array.IndexOf(DECREASE_COUNT_MEMBER_NAMES, invokedMehod) >= 0)
        count--;
      else if (Array.IndexOf(INCREASE_COUNT_MEMBER_NAMES, invokedMehod) >= 0)
        count++;
    }

    #endregion

    #region IXmlSelfSerializable Members

    /// <summary>
    /// Deserialization path: the uid and count come from the XML, so the selection already exists
    /// on the server. The row count is seeded into the shared value cache.
    /// </summary>
    public ServerHostedTableRowCollection(XmlSerializationSchema schema, XmlSerializationFormatter formater)
    {
      this.uid = formater.ReadAttribute(schema, "uid", true);
      this.count = Convertion.ToInt32(formater.ReadAttribute(schema, "count", false));

      initializedOnServer = true;
      tableName = formater.ReadAttribute(schema, "tableName", false);

      // Takes the document from the active session. If that document is not a
      // ServerHostedDocument, document is null.
      document = Alnotor.Warehouse.Compact.ActionSession.ActiveSession.Document as ServerHostedDocument;

      ServerHostedValueCache.Set(ServerObjectType.TableRowCollection, GetIdCount(), count);
    }

    public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
    {
      Initialize();
      // Marks this instance as one passed through a server operation. SelectLines then queries by
      // uid instead of by table name.
      returnFromSHOperation = true;
      formater.WriteAttribute(schema, "tableName", tableName, false);
      formater.WriteAttribute(schema, "uid", uid, false);
      formater.WriteAttribute(schema, "count", count, false);
    }

    #endregion

    #region IServerQueryObject Members

    public void FillQuery(Alnotor.Warehouse.Compact.DocumentQuery dq, Alnotor.Warehouse.Compact.DocumentQuery olddq)
    {
      this.Initialize();
      dq.From = tableName;
    }

    #endregion

    #region IQueryable Members

    public System.Collections.ICollection SelectLines(Alnotor.Parsing.ILocalScope localScope, 
      Alnotor.Warehouse.Compact.DocumentQuery selquery )
    {
      localScope.SetVariableValue("Item", new Alnotor.Warehouse.ServerMathItem());
      Alnotor.Warehouse.Compact.DocumentQuery dq = new Alnotor.Warehouse.Compact.DocumentQuery();
      // Picks the source to query against. It is the table name for a plain, never-serialized
      // table, the selection uid once the selection exists on the server, and the query's own
      // source otherwise.
      if (query == null && returnFromSHOperation == false)
        dq.From = TableName;
      else if (initializedOnServer)
        dq.From = uid;
      else
        dq.From = query.From;

      string whereExpression = selquery.WhereExpression;

      //Initialized on server guaranties that all operations
      //are performed just on server
      if (!initializedOnServer && query != null)
      {
        if (String.IsNullOrEmpty(whereExpression))
        {
          whereExpression = query.WhereExpression;
        }
        else if (!String.IsNullOrEmpty(query.WhereExpression))
          whereExpression = String.Format("({0})&&({1})", query.WhereExpression, whereExpression);
      }

      if (!String.IsNullOrEmpty(whereExpression))
        dq.SetRemoteWhereExpression(localScope, whereExpression);

      dq.SortBy = selquery.SortBy;

      // The base query's sort order is used only when the caller gives none.
      if (query != null && !initializedOnServer && dq.SortBy.Count == 0)
        dq.SortBy = query.SortBy;


      dq.GroupBy = selquery.GroupBy;

      dq.Fields = selquery.Fields;

      return new ServerHostedTableRowCollection(dq, document);
    }

    public object SelectLine(Alnotor.Parsing.ILocalScope localScope, Alnotor.Warehouse.Compact.DocumentQuery query)
    {

      if (!Initialize())
        return null;

      localScope.SetVariableValue("Item", new Alnotor.Warehouse.ServerMathItem());
      Alnotor.Warehouse.Compact.DocumentQuery dq = new Alnotor.Warehouse.Compact.DocumentQuery();
      dq.From = (this.query == null && returnFromSHOperation == false) ? TableName : uid;

      if (!String.IsNullOrEmpty(query.WhereExpression))
      {
        Alnotor.Warehouse.ServerHybridMath hm = new Alnotor.Warehouse.ServerHybridMath();
        // With a custom alias, the expression refers to the row by that alias, so the alias
        // variable is bound. Otherwise it is bound as "Item".
        if (query.UseTableAliasForItem && String.Compare(query.TableAlias, "Item", true) != 0)
        {
          Alnotor.Warehouse.ServerMathItem item = new Alnotor.Warehouse.ServerMathItem(query.TableAlias, false);
          localScope.SetVariableValue(query.TableAlias, item);
        }
        else
          localScope.SetVariableValue("Item", new Alnotor.Warehouse.ServerMathItem());
        object resultObj = CompiledExpression.Compile(query.WhereExpression).Evaluate(localScope, CompiledExpression.DefaultGlobalScope, hm);
        
        // A ServerMathItem result means the expression was turned into server-side form, and its
        // text is sent. Any other result sends the original expression unchanged.
        if (resultObj is Alnotor.Warehouse.ServerMathItem)
          dq.WhereExpression = resultObj.ToString();
        else
          dq.WhereExpression = query.WhereExpression;
      }

      dq.SortBy = query.SortBy;

      dq.GroupBy = query.GroupBy;

      dq.Fields = query.Fields;
      dq.TableAlias = query.TableAlias;
      dq.UseTableAliasForItem = query.UseTableAliasForItem;

      // Uses the scope's "Document" variable rather than the collection's document field.
      Document doc = localScope.GetVariableValue("Document") as Document;

      return Alnotor.Warehouse.Compact.DataExchanging.SHSelectLine(doc, dq);
    }

    /// <summary>
    /// Always returns 0 and deletes nothing.
    /// </summary>
    public int DeleteLines(Alnotor.Parsing.ILocalScope localScope,  Alnotor.Warehouse.Compact.DocumentQuery dq)
    {
      Log.Write("Удаление в серверной таблице запросом с клиента не поддерживается.", Log.LogType.Warning);
      return 0;
    }
    #endregion

  }
}
