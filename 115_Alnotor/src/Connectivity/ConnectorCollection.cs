/*
 * Keeps an ordered list of connectors where each element must be an IConnectivityBase and no two
 * may be the same object or share an Id. The overridden OnValidate and OnInsert hooks do the type
 * and duplicate checks, and replacing an element by index is refused. FindById scans in list
 * order, and CollectionBaseEnumeratorT gives typed enumeration by position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ConnectorCollection : Alnotor.Warehouse.CollectionBase, IEnumerable<IConnectivityBase>
    {
        public ConnectorCollection() { }
        public ConnectorCollection(ICollection collection)
        {
            if (collection == null) throw new ArgumentNullException("collection");
            // Every element is validated before any is added, so an element of the wrong type
            // stops the constructor while the collection is still empty.
            foreach (Object o in collection) OnValidate(o);
            this.InnerList.AddRange(collection);
        }

        protected override void OnValidate(Object element)
        {
            CheckCollectionItemType(element, typeof(IConnectivityBase));
            base.OnValidate(element);
        }

        protected override void OnInsert(int index, Object value)
        {
            // The same object twice is rejected first; then a distinct connector whose Id equals
            // an existing one, e.g. a second one with Id "A", also throws.
            if (this.List.Contains(value))
                throw new ArgumentException(this.GetType().ToString() + MultiLang.TR.Translate("AZA0rg-4", " cannot contain dublicates."));

            IConnectivityBase connetor = value as IConnectivityBase;
            if (FindById(connetor.Id) != null)
                throw new ArgumentException("ConnectorCollection already contains element with Id = " + connetor.Id.ToString() + ".");

            base.OnInsert(index, value);
        }

        /// <summary>
        /// Replacing an element through the list indexer always throws; to change an entry, Remove
        /// it and Add the new one.
        /// </summary>
        protected override void OnSet(int index, Object oldValue, Object newValue) { throw new NotSupportedException(); }

        public int Add(IConnectivityBase connetor) { return (List.Add(connetor)); }
        public int IndexOf(IConnectivityBase connetor) { return (List.IndexOf(connetor)); }
        public bool Contains(IConnectivityBase connetor) { return (List.Contains(connetor)); }
        public void Remove(IConnectivityBase connetor) { List.Remove(connetor); }

        public IConnectivityBase this[int index] { get { return (IConnectivityBase)(this.List[index]); } }

        /// <summary>
        /// Returns the first connector whose Id equals id by ordinal string comparison, or null
        /// when none matches or the collection is empty.
        /// </summary>
        public IConnectivityBase FindById(string id)
        {
            if (Count == 0) return null;

            foreach (IConnectivityBase c in this)
                if (c.Id == id)
                    return c;

            return null;
        }

        IEnumerator<IConnectivityBase> IEnumerable<IConnectivityBase>.GetEnumerator()
        {
            return new CollectionBaseEnumeratorT<IConnectivityBase>(this);
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    internal class CollectionBaseEnumeratorT<T> : IEnumerator<T>, IDisposable where T : class
    {
        private Alnotor.Warehouse.CollectionBase _collection;
        private int _nIndex;

        public CollectionBaseEnumeratorT(Alnotor.Warehouse.CollectionBase collection)
        {
            _collection = collection;
            _nIndex = -1;
        }

        public object Current
        {
            get { return _collection[_nIndex]; }
        }

        T IEnumerator<T>.Current
        {
            // Items not of type T come back as null instead of throwing.
            get { return _collection[_nIndex] as T; }
        }

        public void Dispose()
        {
            Reset();
        }

        public bool MoveNext()
        {
            _nIndex++;
            if (_nIndex < _collection.Count) return true;
            return false;
        }

        public void Reset()
        {
            _nIndex = -1;
        }
    }
}
