/*
 * Keeps the ordered entries of one entity in a lazily filled cache, read from the database or
 * copied from the parent entity's list when the entity has a parent. Entries report their own
 * creation, change and deletion through the internal On* callbacks, and the list updates the
 * cache, renumbers Index to 0..n-1 and raises its events. Callers create entries with Add() and
 * remove them with Delete, Remove, RemoveAt or Clear; inserting, adding an existing object or
 * assigning by index throws NotSupportedException. Refresh drops the cache so the next read loads
 * again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Alnotor.Linq2Db;

namespace Alnotor.Eaf
{
    /// <summary>
    /// A untyped class of entry list.
    /// </summary>
    public abstract class EntryList : IEnumerable
    {
        /// <summary>
        /// Entries call these callbacks with the untyped base type, so they need not know the
        /// list's generic arguments.
        /// </summary>
        public abstract int Count { get; }
        internal abstract void OnEntryCreating(EntryObject entry);
        internal abstract void OnEntryChanged(EntryObject entry, string propertyName);
        internal abstract void OnEntryDeleting(EntryObject entry);

        public abstract void Refresh();

        protected internal EntryList() { }
        /// <summary>
        /// Enumerating through the untyped base goes through the IList view, which the typed
        /// subclass implements.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() { return ((IList)this).GetEnumerator(); }
    }
    /// <summary>
    /// A typed class of entry list.
    /// </summary>
    /// <typeparam name="TEntity"></typeparam>
    /// <typeparam name="TEntry"></typeparam>
    public class EntryList<TEntity, TEntry> : EntryList, IList<TEntry>, IList
        where TEntity : EntityObject
        where TEntry : EntryObject<TEntity>
    {
        /// <summary>
        /// The entity whose entries this list holds; it is compared with each entry's Entity to
        /// reject entries of other lists.
        /// </summary>
        TEntity entity;
        /// <summary>
        /// Name of the entry column that refers to the owning entity, taken from the entry's model
        /// type info.
        /// </summary>
        string referencingMember;

        /// <summary>
        /// Cached entries in Index order; null means not loaded yet, and every read fills it
        /// through Select().
        /// </summary>
        List<TEntry> persistedData = null;

        /// <summary>
        /// Set only when an entry is deleted, so HasChanged reports a removal even after the entry
        /// has left the cache.
        /// </summary>
        bool hasChaged;
        internal EntryList(TEntity entity)
        {
            this.entity = entity;

            // The model description of TEntry must be an EntryTypeInfo, otherwise this cast
            // throws.
            var entryTypeInfo = (Eaf.Model.EntryTypeInfo)ServerData.GetTypeInfo(typeof(TEntry));
            this.referencingMember = entryTypeInfo.ReferencedPropertyName;
        }

        public TEntity Entity { get { return entity; } }

        /// <summary>
        /// Loads once and then returns the same list object, so changes made to it by the callbacks
        /// below stay visible to later reads.
        /// </summary>
        private IList<TEntry> Select()
        {
            // A root entity queries the database by the referencing column and sorts by Index; an
            // entity with a parent instead reuses the parent's list.
            if (persistedData == null)
                if (entity.parentObject == null)
                    persistedData = DomainAssociationSet.Select<TEntry>(entity, referencingMember)
                        .Cast<TEntry>().OrderBy(entry => entry.Index).ToList();
                else
                {
                    TEntity parentEntity = entity.parentObject as TEntity;
                    // Loads the parent's entry list first, then Edit binds a copy of each parent
                    // entry to this entity, so copies keep the parent's order.
                    IList<TEntry> parentEntries = parentEntity.GetEntryList<TEntity, TEntry>().Select();

                    persistedData = new List<TEntry>(parentEntries.Count);
                    foreach (TEntry parentEntry in parentEntries)
                        persistedData.Add(parentEntry.Edit(entity) as TEntry);

                }

            return persistedData;
        }

        public override void Refresh()
        {
            // Only clears the cache; nothing is read until the next access.
            this.persistedData = null;
            this.OnChanged();
        }
        public TEntry Add()
        {
            // The entry type needs a constructor, public or not, that takes the owning entity.
            System.Reflection.ConstructorInfo ctor = typeof(TEntry).GetConstructor(
                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance,
                null, new Type[] { typeof(TEntity) }, null);

            if (ctor == null)
                throw new MissingMemberException("{" + typeof(TEntry).FullName + "} entry type should implement public or private constructor " +
                    typeof(TEntry).Name + "(Guid " + this.referencingMember + ") in order to Add entries.");

            // Add itself neither stores the new entry in the cache nor raises events.
            TEntry entry = ctor.Invoke(new object[] { entity }) as TEntry;

            return entry;
        }

        public bool RollbackAdd(TEntry item)
        {
            // Entries of another entity are left untouched and reported as false.
            if (item.Entity != entity) return false;

            this.persistedData.Remove(item);
            // Unlike a deletion, this does not set hasChaged, so a rolled back new entry does not
            // count as a change.
            item.Rollback();

            // Renumbers so Index again runs 0..n-1; for example, rolling back the entry at 1 of
            // 0,1,2 leaves two entries with 0 and 1.
            int i = 0;
            foreach (var x in Select())
            {
                EntryObject obj = (EntryObject)x;
                obj.Index = i++;
            }

            if (this.EntryRemoved != null)
                this.EntryRemoved(this, new DomainObjectEventArgs(item));

            this.OnChanged();

            return true;
        }

        public bool HasChanged()
        {
           // Loading the entries here may query the database if the cache is empty.
           if (hasChaged) return true;

           foreach (var e in Select())
                if (e.HaveUncommittedChanges()) return true;
            return false;
        }


        protected virtual void OnChanged()
        {
            if (this.Changed != null)
                this.Changed(this, EventArgs.Empty);
        }

        #region IList
        public event DomainObjectEventHandler EntryAdded;
        public event DomainObjectEventHandler EntryRemoved;
        public event DomainObjectChangedEventHandler EntryChanged;
        public event EventHandler Changed;

        internal override void OnEntryCreating(EntryObject entry)
        {
            // Loads through Select, so renumbering below follows Index order.
            if (persistedData == null)
                Select();

            // The new entry goes to the end, so the renumbering gives it Index count-1, e.g. 3
            // when three entries already exist.
            persistedData.Add(entry as TEntry);

            // фиксим баг с настройкой индекса
            int i = 0;
            foreach (var x in Select())
            {
                EntryObject obj = (EntryObject)x;
                obj.Index = i++;
            }

            if (this.EntryAdded != null)
                this.EntryAdded(this, new DomainObjectEventArgs(entry));

            this.OnChanged();
        }

        internal override void OnEntryChanged(EntryObject entry, string propertyName)
        {
            if (this.EntryChanged != null)
                this.EntryChanged(entry, new DomainObjectChangedEventArgs(entry, propertyName));
        }

        internal override void OnEntryDeleting(EntryObject entry)
        {
            if (persistedData == null)
                Select();

            // Dropping the entry from the cache happens before renumbering, so the entries that
            // remain close the gap: 0,1,2 with 1 deleted become 0,1.
            persistedData.Remove(entry as TEntry);
            hasChaged = true;

            // фиксим баг с настройкой индекса
            int i = 0;
            foreach (var x in Select())
            {
                EntryObject obj = (EntryObject)x;
                obj.Index = i++;
            }

            if (this.EntryRemoved != null)
                this.EntryRemoved(this, new DomainObjectEventArgs(entry));

            this.OnChanged();
        }

        int IList<TEntry>.IndexOf(TEntry item)
        {
            // An entry of another entity is reported as not found without loading the list.
            if (item.Entity != entity)
                return -1;

            return Select().IndexOf(item);
        }

        void IList<TEntry>.Insert(int index, TEntry item){ throw new NotSupportedException(); }

        public void RemoveAt(int index)
        {
            IList<TEntry> collection = Select();
            TEntry entry = collection[index];
            // Removal happens through the entry itself, which reports back through
            // OnEntryDeleting.
            entry.Delete();
        }

        public TEntry this[int index]
        {
            get { return Select()[index]; }
        }

        TEntry IList<TEntry>.this[int index]
        {
            get { return this[index]; }
            set { throw new NotSupportedException(); }
        }

        void ICollection<TEntry>.Add(TEntry item) { throw new NotSupportedException(); }

        public void Clear()
        {
            // List all elements to delete them
            var collection = Select();
            // Deletes from a copy, so any change Delete makes to the cached list cannot disturb
            // the loop; the cached list itself is emptied afterwards.
            List<TEntry> entries = new List<TEntry>(collection);

            // Delete each entry
            foreach (TEntry entry in entries)
                entry.Delete();

            collection.Clear();
        }

        public bool Contains(TEntry item)
        {
            return Select().Contains(item);
        }

        public void CopyTo(TEntry[] array, int arrayIndex)
        {
            Select().CopyTo(array, arrayIndex);
        }

        public override int Count { get { return Select().Count(); } }

        public bool IsReadOnly { get { return false; } }

        /// <summary>
        /// Only an entry of this entity that is present in the loaded list is deleted; otherwise
        /// the result is false.
        /// </summary>
        public bool Remove(TEntry item)
        {
            // Если запись из другого списка - пропустить
            if (item.Entity != entity)
                return false;

            // Удаление из коллекции производится тогда, когда физико-логически элемент находится в этой коллекции
            IList<TEntry> collection = Select();
            if (collection.Contains(item))
            {
                item.Delete();
                return true;
            }
            else
                return false;
        }

        public IEnumerator<TEntry> GetEnumerator()
        {
            return Select().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Select().GetEnumerator();
        }
        #endregion


        #region IList Members

        /// <summary>
        /// Copying to an untyped array is not supported; the typed CopyTo is.
        /// </summary>
        void System.Collections.ICollection.CopyTo(Array array, int index)
        {
            throw new NotSupportedException();
        }

        int System.Collections.ICollection.Count
        {
            get { return this.Count; }
        }

        bool System.Collections.ICollection.IsSynchronized
        {
            get { return false; }
        }

        object System.Collections.ICollection.SyncRoot
        {
            // The list itself serves as the lock object; IsSynchronized reports false.
            get { return this; }
        }

        int System.Collections.IList.Add(object value) { throw new NotSupportedException(); }
        void System.Collections.IList.Clear() { this.Clear(); }
        bool System.Collections.IList.Contains(object value) { return this.Contains(value as TEntry); }

        /// <summary>
        /// Unlike the typed IndexOf, this has no owner check; a value that is not a TEntry becomes
        /// null and is searched for as such.
        /// </summary>
        public int IndexOf(object value) { return Select().IndexOf(value as TEntry); }

        void System.Collections.IList.Insert(int index, object value) { throw new NotSupportedException(); }

        bool IList.IsFixedSize
        {
            get { return false; }
        }

        bool IList.IsReadOnly
        {
            get { return false; }
        }

        void System.Collections.IList.Remove(object value) { this.Remove(value as TEntry); }
        void System.Collections.IList.RemoveAt(int index) { this.RemoveAt(index); }

        object System.Collections.IList.this[int index]
        {
            get { return this[index]; }
            set { throw new NotSupportedException(); }
        }

        #endregion

    }
}
