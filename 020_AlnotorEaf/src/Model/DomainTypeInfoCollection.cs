/*
 * Holds type descriptions keyed by TypeName and returns null for an unknown name instead of
 * throwing.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Alnotor.Eaf.Model
{
    public class DomainTypeInfoCollection : KeyedCollection<string, DomainTypeInfo>
    {
        public DomainTypeInfoCollection()
        {
        }

        protected override string GetKeyForItem(DomainTypeInfo item)
        {
            return item.TypeName;
        }

        public DomainTypeInfo this[string typeName]
        {
            get
            {
                // Contains checks the key, so a matching type name gives the stored item.
                if (this.Contains(typeName))
                    return base[typeName];
                else
                    return null;
            }
        }
    }
}
