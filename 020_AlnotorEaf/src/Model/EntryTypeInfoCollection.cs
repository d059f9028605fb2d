/*
 * Holds entry type descriptions keyed by TypeName and supplies null as the result for a type name
 * it does not hold.
 */
using System.Collections.ObjectModel;
using Alnotor;

namespace Alnotor.Eaf.Model
{
    public class EntryTypeInfoCollection : Alnotor.Collections.KeyedCollection<string, EntryTypeInfo>
    {
        public EntryTypeInfoCollection()
        {
        }

        protected override string GetKeyForItem(EntryTypeInfo item)
        {
            return item.TypeName;
        }

        protected override EntryTypeInfo GetNotFoundItem(string key)
        {
            return null;
        }
    }
}
