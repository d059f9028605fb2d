/*
 * Two strategies back a host collection's query operations: one works on the host in memory, and
 * the other forwards each call to a remote collection. The proxy packs arguments into InvokeArgs
 * and sends them, with the host's GuidCollection, to the data storage service. Queries sent
 * remotely are cloned, their where expression is rebuilt from the local scope, and their From part
 * is cleared.
 */
using System;
using System.Collections;

using Alnotor.DataCollection;
using Alnotor.Parsing;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Реализация хоста коллекции.
    /// Этот класс не используется напрямую. Для каждой реализации коллекции реализуется свой вариант этого класса - потомок.
    /// </summary>
    internal abstract class CollectionBaseImpl : IQueryable
    {
        /// <summary>
        /// Set by each subclass constructor. Its GuidCollection identifies the remote counterpart
        /// in InvokeRemote.
        /// </summary>
        protected CollectionBase _hostCollection;

        protected CollectionBaseImpl()
        {

        }

        #region IQueryable Members

        public abstract void AddRange(System.Collections.IEnumerable ie);
        public abstract object SelectLine(ILocalScope localScope, DocumentQuery dq);
        public abstract System.Collections.ICollection SelectLines(ILocalScope localScope, DocumentQuery dq);
        public abstract int DeleteLines(ILocalScope localScope, DocumentQuery dq);
        public abstract void TopBottom(object obj, bool top);
        #endregion

        #region Helper methods

        /// <summary>
        /// Forwards the method name and named arguments to the data storage service for the
        /// collection with the host's GUID.
        /// </summary>
        protected object InvokeRemote(string methodName, InvokeArgs args)
        {
            return MainApp.DataStorageService.CollectionInvokeRemote(_hostCollection.GuidCollection, methodName, args);
        }

        #endregion
    }

    /// <summary>
    /// Локальная реализация - работает непосредственно с коллекцией-хостом.
    /// </summary>
    internal class CollectionBaseLocalImpl : CollectionBaseImpl
    {
        public CollectionBaseLocalImpl(CollectionBase hostCollection)
        {
            _hostCollection = hostCollection;
        }

        #region IQueryable Members

        /// <summary>
        /// Добавляет элементы перечисления в конец коллекции.
        /// </summary>
        /// <param name="ie">Элементы для добавления.</param>
        public override void AddRange(System.Collections.IEnumerable ie)
        {
            foreach (object obj in ie)
            {
                // Inserting at the current Count appends items in enumeration order. Count is read
                // again for each item.
                _hostCollection.Insert(_hostCollection.Count, obj);
            }
        }

        public override object SelectLine(ILocalScope localScope, DocumentQuery dq)
        {
            // The query runs directly against the host collection, which is cast to IList for
            // single-line selection.
            return dq.SelectLine((System.Collections.IList)_hostCollection, localScope, false);
        }

        public override System.Collections.ICollection SelectLines(ILocalScope localScope, DocumentQuery dq)
        {
            return dq.SelectLines(_hostCollection, localScope, false);
        }

        public override int DeleteLines(ILocalScope localScope, DocumentQuery dq)
        {
            return dq.DeleteLines(_hostCollection, localScope, false);
        }

        public override void TopBottom(object obj, bool top)
        {
            _hostCollection.TopBottomLine(obj, top);
        }

        #endregion
    }

    /// <summary>
    /// Серверная реализация - используется для передачи данных с клиента вызовами сервера.
    /// </summary>
    internal class CollectionBaseProxyImpl : CollectionBaseImpl
    {
        public CollectionBaseProxyImpl(CollectionBase hostCollection)
        {
            _hostCollection = hostCollection;
        }

        #region IQueryable Members

        public override void AddRange(System.Collections.IEnumerable ie)
        {
            CollectionBase cb = ie as CollectionBase;
            InvokeArgs ia = new InvokeArgs();
            // A remote proxy collection is sent by its GUID alone, a server-hosted item collection
            // by its Uid, and anything else is serialized to a string. In every case the value
            // goes under the "collection" key.
            if (cb != null && cb.IsRemoteProxyCollection)
            {
                ia["collection"] = cb.GuidCollection; // Если это Guid удаленной коллекции, то только он и передается
            }
            else if (ie is ServerHostedDocumentItemCollection)
            {
                ia["collection"] = (ie as ServerHostedDocumentItemCollection).Uid;
            }
            else
            {
                ia["collection"] = DataExchanging.SaveObjectToString(ie);
            }
            InvokeRemote("AddRange", ia);
        }

        public override object SelectLine(ILocalScope localScope, DocumentQuery dq)
        {
            DocumentQuery dqNew = CreateRemoteQuery(localScope, dq);
            // The remote side queries its own collection, so no source is named.
            dqNew.From = "";
            InvokeArgs ia = new InvokeArgs();
            // The local scope was already applied while building the remote query, so no scope is
            // sent.
            ia["localScope"] = null;
            ia["query"] = dqNew;
            return InvokeRemote("SelectLine", ia);
        }

        public override System.Collections.ICollection SelectLines(ILocalScope localScope, DocumentQuery dq)
        {
            DocumentQuery dqNew = CreateRemoteQuery(localScope, dq);
            dqNew.From = "";
            InvokeArgs ia = new InvokeArgs();
            ia["localScope"] = null;
            ia["query"] = dqNew;
            // Null if the remote call does not return a collection.
            return InvokeRemote("SelectLines", ia) as ICollection;
        }

        public override int DeleteLines(ILocalScope localScope, DocumentQuery dq)
        {
            // Deletion is not forwarded; the call only logs a warning and reports zero deleted
            // lines.
            Log.Write("Удаление в серверной таблице запросом с клиента не поддерживается.", Log.LogType.Warning);
            return 0;
        }

        public override void TopBottom(object obj, bool top)
        {
            InvokeArgs ia = new InvokeArgs();
            // The object and the top flag are sent under the "object" and "top" keys.
            ia["object"] = obj;
            ia["top"] = top;
            InvokeRemote("TopBottom", ia);
        }

        private DocumentQuery CreateRemoteQuery(ILocalScope localScope, DocumentQuery localQuery)
        {
            // The clone leaves the caller's query unchanged while its where expression is rebound
            // for the remote call.
            DocumentQuery dqn = localQuery.Clone();
            dqn.SetRemoteWhereExpression(localScope, localQuery.WhereExpression);
            return dqn;
        }

        #endregion
    }
}
