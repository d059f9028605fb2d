/*
 * Holds type extensions keyed by TypeName; the indexer returns null for an unknown name instead of
 * throwing KeyNotFoundException.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Alnotor.Eaf.Model
{
    public class DomainTypeInfoExtensionCollection : KeyedCollection<string, DomainTypeInfoExtension>
    {
        public DomainTypeInfoExtensionCollection()
        {
        }

        protected override string GetKeyForItem(DomainTypeInfoExtension item)
        {
            return item.TypeName;
        }

        public DomainTypeInfoExtension this[string typeName]
        {
            get
            {
                if (this.Contains(typeName))
                    return base[typeName];
                else
                    return null;
            }
        }
    }
}
