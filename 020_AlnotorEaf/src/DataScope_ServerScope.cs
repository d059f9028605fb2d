using System.Collections.Generic;
using System.Linq;

namespace Alnotor.Eaf {
    /// <summary>
    /// Holds the inserts and deletes of the server scope; constructed with no parent and no owner,
    /// so it is the root scope.
    /// </summary>
    internal class DataScope_ServerScope : DataScope {
        internal readonly DomainObjectCollection inserts = new DomainObjectCollection();
        internal readonly DomainObjectCollection deletes = new DomainObjectCollection();

        public DataScope_ServerScope()
            : base(null, null) {
        }

        /// <summary>
        /// Returns the number of inserted objects in service scope.
        /// </summary>
        internal int GetInsertsCount() {
            return inserts.Count;
        }

        /// <summary>
        /// Returns all inserted objects from service scope. Do not modify or keep the returned collection.
        /// </summary>
        internal IEnumerable<DomainObject> GetInserts() {
            return inserts;
        }

        /// <summary>
        /// Returns all inserted objects from service scope. Do not modify or keep the returned collection.
        /// </summary>
        internal IEnumerable<TDomainObject> GetInserts<TDomainObject>()
            where TDomainObject : DomainObject {
            return inserts[typeof(TDomainObject)].Values.Cast<TDomainObject>();
        }

        /// <summary>
        /// Returns the number of removed (deleted) objects in service scope.
        /// </summary>
        internal int GetDeletesCount() {
            return deletes.Count;
        }

        /// <summary>
        /// Returns all removed (deleted) objects from service scope. Do not modify or keep the returned collection.
        /// </summary>
        internal DomainObjectCollection GetDeletes() {
            return deletes;
        }

        internal IDictionary<object, DomainObject> GetDeletes<TDomainObject>() {
            return deletes[typeof(TDomainObject)];
        }

        /// <summary>
        /// Returns all commited and updated objects from service scope. Do not modify or keep the returned collection.
        /// </summary>
        internal IEnumerable<TDomainObject> GetChanges<TDomainObject>()
            where TDomainObject : DomainObject {
            // Returns an empty array rather than building a list when the type has no tracked
            // objects.
            if (ServerData.ServerScope.objects[typeof(TDomainObject)].Count == 0)
                return new TDomainObject[] { };
            else {
                List<TDomainObject> result = new List<TDomainObject>();
                foreach (DomainObject item in ServerData.ServerScope.objects[typeof(TDomainObject)].Values) {
                    TDomainObject obj = (TDomainObject)item;
                    // New objects are excluded here because they are reported by GetInserts, so no
                    // object appears in both lists.
                    if (obj.IsNewObject == false && obj.HaveUncommittedChanges())
                        result.Add(obj);
                }
                return result;
            }
        }

        /// <summary>
        /// Removed objects are held only weakly, so the list never keeps an object alive; dead
        /// entries are skipped on lookup.
        /// </summary>
        List<System.WeakReference> purgatory = new List<System.WeakReference>();
        int purgatoryCalls = 0;
        public DomainObject GetFromPurgatory(object key) {
            foreach (System.WeakReference wr in purgatory) {
                if (!wr.IsAlive) { continue; }
                var displ = wr.Target as DomainObject;
                if (displ != null && object.Equals(displ.Key, key))
                    return displ;
            }
            // The call counter may wrap; after more than 1000 lookups that miss, the list is
            // compacted and the counter resets.
            unchecked {
                if (purgatoryCalls++ > 1000) MaintainPurgatory();
            }
            return null;
        }

        private void MaintainPurgatory() {
            // Keeps only live objects that are still forbidden or deleted; objects that were
            // restored drop out of the list.
            var newPurgatory = new List<System.WeakReference>(purgatory.Count / 2);
            foreach (System.WeakReference wr in purgatory) {
                if (!wr.IsAlive) continue;
                var displ = wr.Target as DomainObject;
                if (displ != null && (displ.IsForbidden || displ.IsDeleted)) {
                    newPurgatory.Add(wr);
                }
            }
            purgatory = newPurgatory;
            purgatoryCalls = 0;
        }

        protected override void OnRemoveObject(DomainObject domainObj) {
            // Recorded before the base removal so a later key lookup can still find the removed
            // object.
            purgatory.Add(new System.WeakReference(domainObj, false));
            base.OnRemoveObject(domainObj);
        }
    }
}
