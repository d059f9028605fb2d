/*
 * Collection of entity type infos keyed by TypeName. Its string indexer returns null for an
 * unknown name instead of throwing.
 */
using System;
using System.Linq;

using System.Collections.ObjectModel;

namespace Alnotor.Eaf.Model
{
    public class EntityTypeInfoCollection : KeyedCollection<string, EntityTypeInfo>
    {
        public EntityTypeInfoCollection()
        { }

        protected override string GetKeyForItem(EntityTypeInfo item)
        {
            return item.TypeName;
        }

        public EntityTypeInfo this[string typeName]
        {
            get 
            {
                if (this.Contains(typeName))
                    return base[typeName];
                return null;
            }
        }
    }
}
