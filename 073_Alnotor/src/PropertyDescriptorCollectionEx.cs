// Written from its callers (073's designers' FilterProperties); in no part.
using System.Collections.Generic;
using System.ComponentModel;

namespace Alnotor
{
    /// <summary>
    /// Property descriptors that a designer may remove, replace and add.
    /// </summary>
    public class PropertyDescriptorCollectionEx : List<PropertyDescriptor>
    {
        public PropertyDescriptor this[string name]
        {
            get { return Find(name, false); }
        }

        public PropertyDescriptor Find(string name, bool ignoreCase)
        {
            return Find(p => string.Compare(p.Name, name, ignoreCase) == 0);
        }
    }
}
