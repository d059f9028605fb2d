/*
 * Lists every object of one domain type, read fresh from ServerData on each enumeration, with one
 * extra empty entry placed first. The typed enumerator puts null in that slot, and the non-generic
 * one puts DBNull.Value there. When the parent collection passed in raises CollectionChanged, this
 * list raises a Reset so that bound views enumerate it again.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Alnotor.Eaf;
using System.Collections;

namespace Alnotor.Windows.Controls
{
    public partial class DomainObjectsListWithNull<TDomainObject> : IEnumerable<TDomainObject>, INotifyCollectionChanged
        where TDomainObject : DomainObject
    {
        public DomainObjectsListWithNull(INotifyCollectionChanged parentSource)
        {
            this.parentSource = parentSource;
            // A null parent is allowed, but then no change notifications are ever raised.
            if (this.parentSource != null)
                this.parentSource.CollectionChanged += new NotifyCollectionChangedEventHandler(parentSource_CollectionChanged);
        }

        INotifyCollectionChanged parentSource = null;

        /// <summary>
        /// The parent's event details are dropped, because the list itself is rebuilt on every
        /// enumeration.
        /// </summary>
        private void parentSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (CollectionChanged != null)
                CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public IEnumerator<TDomainObject> GetEnumerator()
        {
            // The typed items: the empty first entry is null here.
            List<TDomainObject> items = ServerData.ObjectSet<TDomainObject>().ToList();
            items.Insert(0, null);
            return items.GetEnumerator();
        }

        /// <summary>
        /// Callers that enumerate through the non-generic interface get DBNull.Value as the first
        /// item instead of null.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            List<object> items = ServerData.ObjectSet<TDomainObject>().ToList().Cast<object>().ToList();
            items.Insert(0, System.DBNull.Value );
            return items.GetEnumerator();
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;
    }
}
