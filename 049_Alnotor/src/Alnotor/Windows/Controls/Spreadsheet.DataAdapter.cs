/*
 * Adapts lists of domain objects to a Spreadsheet control, where each row is one object and each
 * column's name is a member path that is read and written by reflection. The static factory
 * inspects an object set's runtime type and builds the matching typed adapter. The abstract base
 * keeps a per-row cache of values it has read, resolves column paths to members to set column
 * types and read-only flags, and raises Changed and a Reset CollectionChanged after edits and
 * reloads. The object-set adapter takes its rows from an ordered list loaded through ServerData
 * and keeps that list in step with create, delete and undo notifications. It must be initialized
 * through RebuildContent or SetDataAt before GetRow, CreateNew or AddToView run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Collections.Specialized;
using System.Windows.Input;
using Alnotor.Eaf;
using System.Windows.Media;
using System.Windows;

namespace Alnotor.Windows.Controls
{
    /// <summary>
    /// Builds an adapter for an untyped object set by finding the element type from its generic
    /// base class.
    /// </summary>
    public static class Spreadsheet_ObjectSetAdapter
    {
        public static Spreadsheet_IDataAdapter Create(DomainObjectSet objectSet)
        {
            if (objectSet == null)
                throw new ArgumentNullException("objectSet");
            // The search needs the open generic definition so it can match DomainObjectSet<X> for
            // any X.
            Type parent = typeof(DomainObjectSet<>);
            Type sensorType = objectSet.GetType();
            // Walks up the base types until it reaches a closed DomainObjectSet<>. For example,
            // for a set class OrderSet : DomainObjectSet<Order>, OrderSet is not generic, so the
            // loop moves to its base, whose definition matches, and the loop stops there. The
            // set's type has to derive from DomainObjectSet<>, or the walk runs out of base types.
            while (!sensorType.IsGenericType || sensorType.GetGenericTypeDefinition() != parent)
                sensorType = sensorType.BaseType;

            Type ObjectType = sensorType.GetGenericArguments()[0];

            Type res = typeof(Spreadsheet_ObjectSetAdapter<>).MakeGenericType(ObjectType);
            // The two boolean arguments select the (autoCreateNew, manualSelect) constructor, so
            // adapters made here create objects for edits past the last row.
            return Activator.CreateInstance(res, new object[] { true, false }) as Spreadsheet_IDataAdapter;
        }
    }

    /// <summary>
    /// Common adapter logic for rows of type T. A derived class supplies the row count, row lookup
    /// and deletion, and this class handles caching, reflection over column paths and change
    /// notification.
    /// </summary>
    public abstract class Spreadsheet_DataAdapterBase<T>: Spreadsheet_IDataAdapter, INotifyCollectionChanged
    {
        ReflectionLookup<T> reflectionLookup = null;

        public Spreadsheet_DataAdapterBase()
        {
            // The cache maps a data-adapter row index to a map of column path to the value last
            // read for it.
            cachedValues = new Dictionary<int, Dictionary<string, object>>();
            DataAdapterViewCache.Add(cachedValues);
        }

        /// <summary>
        /// Dropping the cache before notifying makes listeners that re-read cells evaluate every
        /// path again.
        /// </summary>
        public virtual void Refresh(Spreadsheet spreadsheet)
        {
            ClearCache();
            OnChanged();
        }

        public virtual void ClearCache()
        {
            cachedValues.Clear();
        }

        protected void ClearCache(int rowIndex)
        {
            cachedValues.Remove(rowIndex);
        }

        /// <summary>
        /// This is the hook for ordering rows. The default keeps the source order, and the
        /// object-set adapter applies it whenever it loads its list.
        /// </summary>
        protected virtual IEnumerable<T> OrderBy(IEnumerable<T> queryable)
        {
            return queryable;
        }

        public virtual Brush GetForeground(Spreadsheet spreadsheet, int rowIndex, int columnIndex, Brush defaultColumnBrush)
        {
            return defaultColumnBrush;
        }

        /// <summary>
        /// The first selected row wins. Without one, the row of the last selected cell is used, and
        /// with neither the default of T is returned. Both indexes are spreadsheet rows and are
        /// mapped through GetRow(spreadsheet, ...).
        /// </summary>
        public T GetSelectedRow(Spreadsheet spreadsheet)
        {
            if (spreadsheet.Selection.SelectedRows.Count > 0)
                return (T)GetRow(spreadsheet, spreadsheet.Selection.SelectedRows[0]);
            else if (spreadsheet.Selection.LastSelectedCell != CellIndex.None)
                return (T)GetRow(spreadsheet, spreadsheet.Selection.LastSelectedCell.RowIndex);

            return default(T);
        }

        /// <summary>
        /// Created lazily for T on first use. Because the property is virtual, a derived class may
        /// return a different lookup.
        /// </summary>
        protected virtual ReflectionLookup ReflectionLookup
        {
            get
            {
                if (reflectionLookup == null)
                    reflectionLookup = new ReflectionLookup<T>();

                return reflectionLookup;
            }
        }

        /// <summary>
        /// Clears the member lookup first so column paths resolve again after the columns change,
        /// then refreshes the last row and column indexes before configuring each column.
        /// </summary>
        public virtual void RebuildContent(Spreadsheet spreadsheet)
        {
            ReflectionLookup.Clear();
            Update(spreadsheet);
            foreach (SpreadsheetColumnDefinition column in spreadsheet.ColumnDefinitions)
            {
                if (column.Name == null)
                    continue;

                // Column names are member paths on T. A path that does not resolve marks the
                // column read-only.
                MemberInfo pMemberInfo = ReflectionLookup.GetPathMember(column.Name);

                // Column indexes are converted to visible spreadsheet indexes before the
                // spreadsheet is configured.
                if (pMemberInfo == null)
                    spreadsheet.SetColumnReadOnly(spreadsheet.GetSpreadsheetVisibleColumnIndex(column.Index), true);
                else
                {
                    int sIndex = spreadsheet.GetSpreadsheetVisibleColumnIndex(column.Index);
                    PropertyInfo pPropInfo = pMemberInfo as PropertyInfo;

                    if (pPropInfo != null)
                    {
                        // A property gives its type to the column, and a property without a setter
                        // also makes the column read-only.
                        spreadsheet.SetColumnType(sIndex, pPropInfo.PropertyType);
                        if (!pPropInfo.CanWrite)
                            spreadsheet.SetColumnReadOnly(sIndex, true);
                    }
                    else if (pMemberInfo is MethodInfo)
                    {
                        // A method gives its return type to the column, but a method cannot be
                        // assigned, so the column is read-only. Any other member kind is read-only
                        // as well.
                        spreadsheet.SetColumnType(sIndex, (pMemberInfo as MethodInfo).ReturnType);
                        spreadsheet.SetColumnReadOnly(sIndex, true);
                    }
                    else
                        spreadsheet.SetColumnReadOnly(sIndex, true);
                }
            }
        }

        /// <summary>
        /// Stores the last row and column indexes, not counts, so an empty adapter gives a last row
        /// index of -1.
        /// </summary>
        public virtual void Update(Spreadsheet spreadsheet)
        {
            spreadsheet.SetValue(Spreadsheet.LastDataSourceRowIndexPropertyKey, RowsCount - 1);
            // Columns are counted by distinct name. For example, columns named Name, Name and
            // Price form two groups, which gives a last column index of 1.
            spreadsheet.SetValue(Spreadsheet.LastDataSourceColumnIndexPropertyKey, spreadsheet.ColumnDefinitions.GroupBy(i => i.Name).Count() - 1);
        }

        /// <summary>
        /// The row index is used directly as a data-adapter index, while the column index goes
        /// through the spreadsheet to get its path. Values are cached per row and path, so repeated
        /// reads skip reflection until the row's cache is cleared.
        /// </summary>
        public virtual object GetDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex)
        {
            if (rowIndex < 0 || rowIndex > RowsCount)
                return null;

            string propertyName = spreadsheet.GetDataAdapterColumnName(columnIndex);
            if (propertyName == null)
                return null;

            // The row's map is created before the value is known, so a row whose object is null
            // leaves an empty map and is not cached as null.
            Dictionary<string, object> cachedRow;
            if (!cachedValues.TryGetValue(rowIndex, out cachedRow))
            {
                cachedRow = new Dictionary<string, object>();
                cachedValues.Add(rowIndex, cachedRow);                    
            }

            object rowValue;
            if (cachedRow.TryGetValue(propertyName, out rowValue))
                return rowValue;

            // Shows the wait cursor only on a cache miss, where the path is evaluated against the
            // object, and puts the previous cursor back once the value is read.
            Cursor oldCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                T row = GetRow(rowIndex);
                if (row == null)
                    return null;

                // Evaluates the path on the object's runtime type, so members declared only on a
                // derived type can still be read.
                rowValue = row.GetType().GetPath(propertyName, row);
                cachedRow[propertyName] = rowValue;

                return rowValue;
            }
            finally
            {
                Mouse.OverrideCursor = oldCursor;
            }
        }

        /// <summary>
        /// Reports whether a cell can be written. Only a writable property at the end of the column
        /// path qualifies, and methods, fields and unresolved paths give false.
        /// </summary>
        public virtual bool CanSetDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex)
        {
            if (columnIndex >= spreadsheet.ColumnDefinitions.Count) 
                return false;

            if (rowIndex < 0 || rowIndex > RowsCount)
                return false;

            string propertyName = spreadsheet.GetDataAdapterColumnName(columnIndex);

            if (propertyName == null)
                return false;

            // Resolves the path on T first. If that fails, it falls back to the runtime type of
            // the row object, which may declare members T lacks.
            MemberInfo pMemberInfo = ReflectionLookup.GetPathMember(propertyName);
            if (pMemberInfo == null)
            {
                // Without a row object the fallback has nothing to inspect, so the cell is not
                // writable.
                object firstStageObj = GetRow(rowIndex);

                if (firstStageObj == null)
                    return false;

                pMemberInfo = firstStageObj.GetType().GetPathMember(propertyName);
            }

            if (pMemberInfo == null)
                return false;

            PropertyInfo pPropInfo = pMemberInfo as PropertyInfo;

            if (pPropInfo != null)
                return pPropInfo.CanWrite;

            return false;
        }

        /// <summary>
        /// Writes a value through the column's path, then notifies listeners. The row's cache is
        /// dropped before the write so the next read fetches the new value.
        /// </summary>
        public virtual void SetDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex, object value)
        {
            if (rowIndex >= RowsCount)
                return;

            string propertyName = spreadsheet.GetDataAdapterColumnName(columnIndex);
            if (propertyName == null)
                return;

            MemberInfo pMemberInfo = ReflectionLookup.GetPathMember(propertyName);

            if (pMemberInfo == null)
            {
                object firstStageObj = GetRow(rowIndex);

                if (firstStageObj == null)
                    return;

                // This branch resolves the path on the row's runtime type, matching the fallback
                // in CanSetDataAt.
                cachedValues.Remove(rowIndex);
                firstStageObj.GetType().SetPath(propertyName, firstStageObj, value);
                OnChanged();
            }
            else
            {
                cachedValues.Remove(rowIndex);
                typeof(T).SetPath(propertyName, GetRow(rowIndex), value);
                OnChanged();
            }
        }

        /// <summary>
        /// Per-row cache of read values. Entries for one row are dropped on writes to that row, and
        /// the whole cache is dropped on refresh and on changes that shift row indexes.
        /// </summary>
        protected Dictionary<int, Dictionary<string, object>> cachedValues;

        public virtual void BeforePasteRange(int[] rowIndexes, int[] columnIndexes)
        {
        }

        /// <summary>
        /// Clearing means writing null, limited to existing rows (0 to RowsCount - 1).
        /// </summary>
        public void ClearDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex)
        {
            if (rowIndex < 0 || rowIndex >= RowsCount)
                return;

            SetDataAt(spreadsheet, rowIndex, columnIndex, null);
        }

        public abstract int RowsCount
        {
            get;
        }

        /// <summary>
        /// The handler is kept in a private field so the invocation list can be walked to find the
        /// spreadsheets bound to this adapter.
        /// </summary>
        private EventHandler _changed;
        public event EventHandler Changed
        {
            add
            {
                _changed += value;
            }
            remove
            {
                _changed -= value;
            }
        }

        /// <summary>
        /// Collects the data scopes of every spreadsheet subscribed to Changed. A spreadsheet that
        /// subscribed twice contributes its scope twice, and spreadsheets without a scope are
        /// skipped.
        /// </summary>
        protected List<DataScope> GetAttachedDataScopes()
        {
            List<DataScope> result = new List<DataScope>();

            if (_changed != null)
            {
                foreach (Delegate sImpl in _changed.GetInvocationList())
                {
                    // Subscribers are recognised by the delegate's target, so only handlers that
                    // are instance methods of a Spreadsheet count.
                    if (sImpl.Target is Spreadsheet)
                    {
                        DataScope ds = ServerData.GetScope(sImpl.Target as Spreadsheet);
                        if (ds != null)
                            result.Add(ds);
                    }
                }
            }

            return result;
        }

        protected List<Spreadsheet> GetAttachedSpreadsheets()
        {
            List<Spreadsheet> result = new List<Spreadsheet>();

            if (_changed != null)
            {
                foreach (Delegate sImpl in _changed.GetInvocationList())
                {
                    if (sImpl.Target is Spreadsheet)
                        result.Add(sImpl.Target as Spreadsheet);
                }
            }

            return result;
        }

        /// <summary>
        /// Changed goes out first, then a Reset, which tells collection listeners to reload
        /// everything instead of applying an incremental change.
        /// </summary>
        protected void OnChanged()
        {
            if (_changed != null)
                _changed(this, EventArgs.Empty);
            if (CollectionChanged != null)
                CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Deletes the object at a data-adapter row by calling its parameterless public Delete
        /// method through reflection. It returns false when the row is past the end, when T has no
        /// such method, or when Delete throws.
        /// </summary>
        public virtual bool ClearRow(Spreadsheet spreadsheet, int rowIndex)
        {
            if (rowIndex >= RowsCount)
                return false;

            // An empty Type array limits the lookup to the overload without parameters.
            MethodInfo pMethodInfo = typeof(T).GetMethod("Delete", new Type[0]);
            if (pMethodInfo == null)
                return false;

            T deletingObj = GetRow(rowIndex);
            try
            {
                // On success the whole cache is cleared, because the rows after the deleted one
                // move up by one index.
                pMethodInfo.Invoke(deletingObj, null);
                DeleteRow(deletingObj);
                ClearCache();
                OnChanged();
                OnClearRowCompleted();
                return true;
            }
            catch (TargetInvocationException ex)
            {
                // Exceptions thrown by Delete reach here wrapped by reflection, so the inner
                // exception carries the message shown to the user.
                MessageBox.Show(ex.InnerException.Message, "Ошибка удаления", System.Windows.MessageBoxButton.OK);
                return false;
            }
        }

        /// <summary>
        /// This is a hook called with the deleted object. The base version does nothing.
        /// </summary>
        protected virtual void DeleteRow(object deletingObj)
        {
        }

        protected abstract void DeleteRow(int index);

        protected virtual void OnClearRowCompleted()
        {
        }

        /// <summary>
        /// Returns the row at a data-adapter index, as opposed to the spreadsheet-index overload
        /// below.
        /// </summary>
        public abstract T GetRow(int rowIndex);

        public bool Validate(Spreadsheet spreadsheet, int rowIndex, int columnIndex, object value)
        {
            return true;
        }

        /// <summary>
        /// Maps a spreadsheet row to a data-adapter row before fetching the object.
        /// </summary>
        public object GetRow(Spreadsheet spreadsheet, int rowIndex)
        {
            return GetRow(spreadsheet.GetDataAdapterRowIndex(rowIndex));
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;
    }

    public partial class Spreadsheet_ObjectSetAdapter<TDomainObject> : Spreadsheet_DataAdapterBase<TDomainObject>, ICollection<TDomainObject>, System.Collections.ICollection
        where TDomainObject: DomainObject, new()
    {
        /// <summary>
        /// Holds the rows in display order. It stays null until loaded by Refresh or by the first
        /// object-created notification.
        /// </summary>
        List<TDomainObject> objectsList;
        /// <summary>
        /// Set only by Initialize. GetRow, CreateNew and AddToView throw while it is false.
        /// </summary>
        bool initialized = false;
        bool autoCreateNew = false;

        /// <summary>
        /// Subscribes to ServerData create, delete and undo notifications for TDomainObject, so the
        /// row list follows those changes from construction on.
        /// </summary>
        public Spreadsheet_ObjectSetAdapter(bool autoCreateNew, bool manualSelect)
        {
            this.autoCreateNew = autoCreateNew;
            ServerData.SubscribeOnObjectCreated<TDomainObject>(OnObjectCreated);
            ServerData.SubscribeOnUndoObjectCreated<TDomainObject>(OnUndoObjectCreated);
            ServerData.SubscribeOnObjectDeleted<TDomainObject>(OnObjectDeleted);
            ServerData.SubscribeOnUndoObjectDeleted<TDomainObject>(OnUndoObjectDeleted);
        }

        void Initialize(Spreadsheet spreadsheet)
        {
            if (!initialized)
            {
                Refresh(spreadsheet);
                initialized = true;
            }
        }

        public Spreadsheet_ObjectSetAdapter(bool autoCreateNew)
            : this(autoCreateNew, false)
        {
        }

        public Spreadsheet_ObjectSetAdapter()
            : this(false, false)
        {
        }

        /// <summary>
        /// Newly created objects are appended and added to every attached spreadsheet's scope.
        /// Appending leaves existing indexes unchanged, so the cache stays valid.
        /// </summary>
        protected virtual void OnObjectCreated(TDomainObject domainObj)
        {
            // Loads the list if no refresh has happened yet, so the new object joins the full set
            // and does not start a list of its own.
            if (objectsList == null)
                objectsList = OrderBy(SelectAllEntities()).ToList();
            objectsList.Add(domainObj);
            foreach (DataScope ds in GetAttachedDataScopes())
                ds.AddObject(domainObj);

            OnChanged();
        }

        protected virtual void OnUndoObjectCreated(TDomainObject domainObj)
        {
            ObjectsList.Remove(domainObj);
            OnChanged();
        }

        /// <summary>
        /// The argument is a domain object, not an int, so this resolves to the DeleteRow(object)
        /// overload.
        /// </summary>
        protected virtual void OnObjectDeleted(TDomainObject domainObj)
        {
            DeleteRow(domainObj);
        }

        protected virtual void OnUndoObjectDeleted(TDomainObject domainObj)
        {
            if (ObjectsList != null)
            {
                ObjectsList.Add(domainObj);
                OnChanged();
            }
        }

        /// <summary>
        /// Reloads and reorders every object, then registers each one with the spreadsheet's data
        /// scope and listens for its changes. The base call then clears the cache and notifies.
        /// </summary>
        public override void Refresh(Spreadsheet spreadsheet)
        {
            objectsList = OrderBy(SelectAllEntities()).ToList();

            DataScope ds = ServerData.GetScope(spreadsheet);
            if (ds != null)
            {
                foreach (TDomainObject domainObj in objectsList)
                {
                    // Unsubscribing first keeps the handler attached only once when Refresh runs
                    // repeatedly on the same objects.
                    domainObj.Changed -= domainObj_Changed;
                    domainObj.Changed += domainObj_Changed;
                    ds.AddObject(domainObj);
                }
            }
            base.Refresh(spreadsheet);
        }

        /// <summary>
        /// Only the changed object's row is invalidated. An object that is not in the list gives
        /// index -1, which matches no cache entry.
        /// </summary>
        private void domainObj_Changed(object sender, EventArgs e)
        {
            ClearCache(objectsList.IndexOf((TDomainObject)sender));
            OnChanged();
        }

        /// <summary>
        /// This is the default row source, all objects of the type from ServerData. A derived class
        /// may narrow it.
        /// </summary>
        protected virtual IEnumerable<TDomainObject> SelectAllEntities()
        {
            return ServerData.ObjectSet<TDomainObject>().AsQueryable();
        }

        void entryList_Changed(object sender, EventArgs e)
        {
            OnChanged();
        }

        protected List<TDomainObject> ObjectsList
        {
            get { return objectsList; }
            set { objectsList = value; }
        }

        /// <summary>
        /// Gives 0 before the list is loaded, which makes Update report a last row index of -1.
        /// </summary>
        public override int RowsCount
        {
            get
            {
                if (objectsList == null)
                    return 0;
                return objectsList.Count;
            }
        }

        /// <summary>
        /// Creates an object at the top of the grid. Unlike AutoCreateNew, it does not add the
        /// object to a data scope.
        /// </summary>
        public TDomainObject CreateNew()
        {
            if (!initialized)
                throw new Exception("DataAdapter isnot initialized");

            TDomainObject newObj = new TDomainObject();
            // New objects go to the top of the list, so existing rows shift down by one and the
            // cache is cleared because their cached values no longer match their indexes.
            objectsList.Insert(0, newObj);
            ClearCache();
            OnChanged();
            return newObj;
        }

        /// <summary>
        /// Appends an existing object as the last row. Existing indexes do not move, so the cache
        /// is kept.
        /// </summary>
        public void AddToView(TDomainObject obj)
        {
            if (!initialized)
                throw new Exception("DataAdapter isnot initialized");

            objectsList.Add(obj);
            OnChanged();
        }

        /// <summary>
        /// Creates an object for an edit past the last row and registers it with the spreadsheet's
        /// data scope when the spreadsheet has one.
        /// </summary>
        protected virtual TDomainObject AutoCreateNew(Spreadsheet spreadsheet, int rowIndex, int columnIndex)
        {
            TDomainObject newObj = new TDomainObject();
            DataScope ds = ServerData.GetScope(spreadsheet);
            if (ds != null)
                ds.AddObject(newObj);
            OnChanged();
            return newObj;
        }

        public override TDomainObject GetRow(int rowIndex)
        {
            if (!initialized)
                throw new Exception("DataAdapter is not initialized");

            // An index at or past the end returns null, which callers treat as an empty row.
            if (rowIndex >= objectsList.Count)
                return null;
            return objectsList[rowIndex];
        }

        public int GetRowIndex(TDomainObject obj)
        {
            return objectsList.IndexOf(obj);
        }

        /// <summary>
        /// Either path reloads the list, because Initialize calls Refresh the first time.
        /// </summary>
        public override void RebuildContent(Spreadsheet spreadsheet)
        {
            if (!initialized)
                Initialize(spreadsheet);
            else
                Refresh(spreadsheet);
            // base.RebuildContent calls Update, which sets both values again and takes the column
            // index from the count of distinct names.
            spreadsheet.SetValue(Spreadsheet.LastDataSourceRowIndexPropertyKey, objectsList.Count - 1);
            spreadsheet.SetValue(Spreadsheet.LastDataSourceColumnIndexPropertyKey, spreadsheet.ColumnDefinitions.Count - 1);
            base.RebuildContent(spreadsheet);
        }

        /// <summary>
        /// Adds a rule to the base check: objects whose IsAssemblyPersisted flag is set cannot be
        /// edited.
        /// </summary>
        public override bool CanSetDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex)
        {
            if (!base.CanSetDataAt(spreadsheet, rowIndex, columnIndex))
                return false;
            TDomainObject row = GetRow(rowIndex);
            // For example, with 5 rows, row 5 passes the base range check when the path resolves
            // on the element type, and GetRow returns null, so the empty row after the data counts
            // as editable.
            if (row == null)
                return true;
            return !row.IsAssemblyPersisted;
        }

        /// <summary>
        /// Initializing first ensures the list exists before the index is compared with its length.
        /// </summary>
        public override void SetDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex, object value)
        {
            // Rows past the end are written only when autoCreateNew is set. Otherwise the edit is
            // ignored.
            Initialize(spreadsheet);
            if (rowIndex >= objectsList.Count)
            {
                if (!autoCreateNew)
                    return;
                AutoCreateNew(spreadsheet, rowIndex, columnIndex);
            }
            base.SetDataAt(spreadsheet, rowIndex, columnIndex, value);
        }

        /// <summary>
        /// Removes the row from the list and raises RowDeleted with the removed object.
        /// </summary>
        protected override void DeleteRow(int index)
        {
            TDomainObject result = objectsList[index];
            objectsList.RemoveAt(index);
            OnRowDeleted(result);
        }

        void ICollection<TDomainObject>.Add(TDomainObject item)
        {
            throw new NotImplementedException();
        }

        void ICollection<TDomainObject>.Clear()
        {
            throw new NotImplementedException();
        }

        bool ICollection<TDomainObject>.Contains(TDomainObject item)
        {
            return objectsList.Contains(item);
        }

        void ICollection<TDomainObject>.CopyTo(TDomainObject[] array, int arrayIndex)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Both Count implementations return RowsCount, so they give 0 before the list is loaded.
        /// </summary>
        int ICollection<TDomainObject>.Count
        {
            get { return RowsCount; }
        }

        bool ICollection<TDomainObject>.IsReadOnly
        {
            get { throw new NotImplementedException(); }
        }

        bool ICollection<TDomainObject>.Remove(TDomainObject item)
        {
            throw new NotImplementedException();
        }

        IEnumerator<TDomainObject> System.Collections.Generic.IEnumerable<TDomainObject>.GetEnumerator()
        {
            return objectsList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return objectsList.GetEnumerator();
        }

        void System.Collections.ICollection.CopyTo(Array array, int index)
        {
            throw new NotImplementedException();
        }

        int System.Collections.ICollection.Count
        {
            get { return RowsCount; }
        }

        bool System.Collections.ICollection.IsSynchronized
        {
            get { throw new NotImplementedException(); }
        }

        object System.Collections.ICollection.SyncRoot
        {
            get { throw new NotImplementedException(); }
        }

        public event EventHandler<DomainObjectEventArgs> RowDeleted;
        protected void OnRowDeleted(TDomainObject obj)
        {
            if (RowDeleted != null)
                RowDeleted(this, new DomainObjectEventArgs(obj));
        }
    }
}
