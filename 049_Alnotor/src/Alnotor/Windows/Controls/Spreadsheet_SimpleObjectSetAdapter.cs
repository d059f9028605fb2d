/*
 * An abstract spreadsheet data adapter that presents a list of domain objects as rows, where the
 * row index is the list index. The list is filled from OrderBy(SelectAllEntities()) by Refresh,
 * which Initialize calls once on the first RebuildContent or SetDataAt. Row lookup, deletion,
 * auto-creation and the create, delete and undo hooks all edit that list and then signal
 * OnChanged. The type also exposes the rows as a collection: enumeration, Contains and Count work,
 * while every mutating or synchronization member throws NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Alnotor.Windows.Controls
{
    public abstract class Spreadsheet_SimpleObjectSetAdapter<TDomainObject> : Spreadsheet_DataAdapterBase<TDomainObject>, ICollection<TDomainObject>, IEnumerable<TDomainObject>, ICollection, IEnumerable
    {
        /// <summary>
        /// Holds the rows in display order. It stays null until Refresh, OnObjectCreated or the
        /// ObjectsList setter assigns it.
        /// </summary>
        private List<TDomainObject> objectsList;
        /// <summary>
        /// Set to true by the first Initialize. GetRow and AddToView throw before that.
        /// </summary>
        private bool initialized = false;
        /// <summary>
        /// When true, writing into a row past the end creates a new object through CreateNew.
        /// </summary>
        private bool autoCreateNew = false;

        public abstract TDomainObject CreateNew();

        public Spreadsheet_SimpleObjectSetAdapter(bool autoCreateNew, bool manualSelect)
            : base()
        {
            this.autoCreateNew = autoCreateNew;
        }
        
        /// <summary>
        /// Only the first call loads the data; to reload afterwards, Refresh must be called
        /// directly.
        /// </summary>
        private void Initialize(Spreadsheet spreadsheet)
        {
            if (!initialized)
            {                
                Refresh(spreadsheet);
                initialized = true;
            }
        }

        public Spreadsheet_SimpleObjectSetAdapter(bool autoCreateNew)
            : this(autoCreateNew, false)
        { }

        public Spreadsheet_SimpleObjectSetAdapter()
            : this(false, false)
        { }

        protected virtual void OnObjectCreated(TDomainObject domainObj)
        {
            // Loads the list on demand so the new object is added after the existing entities; it
            // is appended at the end, not placed in sorted order.
            if (objectsList==null) objectsList = OrderBy(SelectAllEntities()).ToList();
            objectsList.Add(domainObj);
            OnChanged();
        }

        protected virtual void OnUndoObjectCreated(TDomainObject domainObj)
        {
            ObjectsList.Remove(domainObj);
            OnChanged();
        }

        protected virtual void OnObjectDeleted(TDomainObject domainObj)
        {
            ObjectsList.Remove(domainObj);
            OnChanged();
        }

        protected virtual void OnUndoObjectDeleted(TDomainObject domainObj)
        {
            ObjectsList.Add(domainObj);
            OnChanged();
        }

        public override void Refresh(Spreadsheet spreadsheet)
        {
            // Replaces the whole list, so row indices can shift. It does not set initialized.
            objectsList = OrderBy(SelectAllEntities()).ToList();            

            base.Refresh(spreadsheet);
        }

        private void domainObj_Changed(object sender, EventArgs e)
        {            
            // Clears the cached cells of the sender's current row.
            ClearCache(objectsList.IndexOf((TDomainObject)sender));
            OnChanged();
        }

        protected virtual IEnumerable<TDomainObject> SelectAllEntities()
        {
            // Default source with no rows; subclasses override it to supply entities.
            return new List<TDomainObject>();
        }

        void entryList_Changed(object sender, EventArgs e)
        {
            OnChanged();
        }

        protected List<TDomainObject> ObjectsList
        {
            get { return objectsList; }
            set
            {
                objectsList = value;
            }
        }

        public override int RowsCount
        {
            get
            {
                // Zero before the list is loaded.
                if (objectsList == null) return 0;
                return objectsList.Count;
            }
        }

        public void AddToView(TDomainObject obj)
        {
            // Appends at the end without reordering.
            if(!initialized)throw new Exception("DataAdapter isnot initialized");
            objectsList.Add(obj);
            OnChanged();
        }

        /// <summary>
        /// The row and column indices are not used: the new object always goes to the end. For
        /// example, with 3 rows an edit at row 3 creates the object at index 3.
        /// </summary>
        protected virtual TDomainObject AutoCreateNew(Spreadsheet spreadsheet, int rowIndex, int columnIndex)
        {
            var entity = CreateNew();
            objectsList.Add(entity);
            OnChanged();
            return entity;
        }

        public override TDomainObject GetRow(int rowIndex)
        {
            if (!initialized) throw new Exception("DataAdapter is not initialized");
            // Rows past the end, such as the blank row after the data, give
            // default(TDomainObject). A negative index reaches the list indexer.
            if (rowIndex >= objectsList.Count) return default(TDomainObject);
            return objectsList[rowIndex];
        }

        public int GetRowIndex(TDomainObject obj)
        {
            return objectsList.IndexOf(obj);
        }


        public override void RebuildContent(Spreadsheet spreadsheet)
        {
            Initialize(spreadsheet);
            // An empty list gives -1.
            spreadsheet.SetValue(Spreadsheet.LastDataSourceRowIndexPropertyKey, objectsList.Count - 1);
            spreadsheet.SetValue(Spreadsheet.LastDataSourceColumnIndexPropertyKey, spreadsheet.ColumnDefinitions.Count-1);
            base.RebuildContent(spreadsheet);
        }   

        public override void SetDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex, object value)
        {
            Initialize(spreadsheet);
            if (rowIndex >= objectsList.Count)
            {
                // Without auto-creation, a value written past the last row is discarded.
                if (!autoCreateNew) return;
                AutoCreateNew(spreadsheet, rowIndex, columnIndex);
            }
            
            base.SetDataAt(spreadsheet, rowIndex, columnIndex, value);

        }

        /// <summary>
        /// Raises RowDeleted with the removed object instead of calling OnChanged.
        /// </summary>
        protected override void DeleteRow(int index)
        {
            var obj = objectsList[index];
            objectsList.RemoveAt(index);
            OnRowDeleted(obj);
        }

        public event EventHandler<ObjectChangedEventArgs> RowDeleted;

        protected void OnRowDeleted(TDomainObject obj)
        {
            if (RowDeleted != null) RowDeleted(this, new ObjectChangedEventArgs(obj, ""));
        }

        /// <summary>
        /// Rows change only through the adapter's own methods, so ICollection mutation is refused.
        /// </summary>
        void ICollection<TDomainObject>.Add(TDomainObject item)
        {
            throw new NotSupportedException();
        }

        void ICollection<TDomainObject>.Clear()
        {
            throw new NotSupportedException();
        }

        bool ICollection<TDomainObject>.Contains(TDomainObject item)
        {
            return objectsList.Contains(item);
        }

        void ICollection<TDomainObject>.CopyTo(TDomainObject[] array, int arrayIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Same as RowsCount, so it is 0 before the data is loaded.
        /// </summary>
        int ICollection<TDomainObject>.Count
        {
            get { return RowsCount; }
        }

        bool ICollection<TDomainObject>.IsReadOnly
        {
            get { throw new NotSupportedException(); }
        }

        bool ICollection<TDomainObject>.Remove(TDomainObject item)
        {
            throw new NotSupportedException();
        }

        IEnumerator<TDomainObject> IEnumerable<TDomainObject>.GetEnumerator()
        {
            return objectsList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return objectsList.GetEnumerator();
        }

        void ICollection.CopyTo(Array array, int index)
        {
            throw new NotSupportedException();
        }

        int ICollection.Count
        {
            get { return RowsCount; }
        }

        bool ICollection.IsSynchronized
        {
            get { throw new NotSupportedException(); }
        }

        object ICollection.SyncRoot
        {
            get { throw new NotSupportedException(); }
        }
    }
}
