/*
 * Represents a domain object whose identity is a composed key built from its constructor
 * arguments, with its primary-key properties filled from the same arguments in the order they
 * appear in TypeInfo.Properties. Creating or re-keying fails with ArgumentException when the
 * global cache already holds another object under that key. When the object is built or changes,
 * each Guid-typed primary-key property is used to find a cached object, which is told through
 * AcceptAssociationChanged, so both ends see the link.
 */
using System;
using System.Data.Linq.Mapping;
using System.Reflection;

namespace Alnotor.Eaf
{
    using Alnotor.Data.SqlPersistence;
    using Model;

    public abstract class DomainAssociationObject : DomainObject
    {
        protected DomainAssociationObject(params object[] keys)
            : base(keys)
        {
            int counter = 0;
            foreach (var property in TypeInfo.Properties)
                if (property.IsPrimaryKey)
                {
                    // Having more primary-key properties than keys raises ArgumentException, while
                    // keys beyond the primary-key count are ignored.
                    if (counter >= keys.Length)
                        throw new ArgumentException();
                    SetPersistentRawValue(property.PropertyName, keys[counter++]);
                }

            NotifyChanged();
        }

        object key;

        protected override void OnCreateNew(object[] constructorParams)
        {
            // Built from the constructor arguments, matching the ComposedKey(anchor Uid, other
            // end) shape that DomainAssociationSet.Add looks up.
            key = new ComposedKey(constructorParams);
            if (ServerData.GetFromGlobalCache(key) != null)
                throw new ArgumentException(string.Concat("The association ", key.ToString(), " already exists."), "keys");
        }

        public override object Key
        {
            get { return key; }
        }

        internal override void AssignKey_Internal(object key)
        {
            this.key = key;
            // Only a different object cached under the key is a conflict; finding this same
            // instance there is allowed.
            if (ServerData.GetFromGlobalCache(this.key) != null && ServerData.GetFromGlobalCache(this.key) != this)
                throw new ArgumentException("The association " + this.key.ToString() + " already exists.", "keys");
        }

        protected override void OnChanged()
        {
            base.OnChanged();
            NotifyChanged();
        }

        private void NotifyChanged()
        {
            foreach (var property in TypeInfo.Properties)
                if (property.IsPrimaryKey)
                    if (property.PropertyType == typeof(Guid))
                    {
                        var domainObject = ServerData.GetFromGlobalCache(GetGuidValue(property.PropertyName));
                        if (domainObject != null)
                            domainObject.AcceptAssociationChanged(this);
                    }
        }

        internal void Resurrect()
        {
            DomainObject_Memento memento = new DomainObject_Memento();
            // Reuses the current data and clears the delete mark, so a deleted association comes
            // back with its key values unchanged.
            memento.data = data;
            memento.deleteMark = false;
            base.Resurrect(memento);
        }
    }
}
