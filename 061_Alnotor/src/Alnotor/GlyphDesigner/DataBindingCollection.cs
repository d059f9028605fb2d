/*
 * A list of DataBinding items built on CollectionBase, with typed add, remove, contains and index
 * members; the indexer returns null for an entry that is not a DataBinding.
 */
using System;
using System.Collections.Generic;

namespace Alnotor.GlyphDesigner
{
    public class DataBindingCollection : System.Collections.CollectionBase
    {
        public DataBindingCollection()
        {
        }

        public int Add(DataBinding dataBinding)
        {
            // Returns the index at which the item was stored.
            return List.Add(dataBinding);
        }

        public void Remove(DataBinding dataBinding)
        {
            List.Remove(dataBinding);
        }

        public bool Contains(DataBinding dataBinding)
        {
            return List.Contains(dataBinding);
        }

        public DataBinding this[int index]
        {
            get
            {
                return List[index] as DataBinding;
            }
            set 
            {
                List[index] = value;
            }
        }
    }
}
