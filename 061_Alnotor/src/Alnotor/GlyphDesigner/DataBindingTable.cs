/*
 * Maps object ids to DataBinding entries through DictionaryBase, one binding per id, and offers
 * lookups across all entries by binding name. Add throws on a duplicate id, while the indexer
 * setter replaces the existing entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Alnotor.GlyphDesigner
{
    public class DataBindingTable : DictionaryBase
    {
        public DataBindingTable()
        {
        }

        public void Add(string objectId, DataBinding dataBinding)
        {
            Dictionary.Add(objectId, dataBinding);
        }

        public void Remove(string objectId)
        {
            Dictionary.Remove(objectId);
        }

        public void Remove(DataBinding dataBinding)
        {
            Remove(dataBinding.ObjectId);
        }

        public bool Contains(string objectId)
        {
            return Dictionary.Contains(objectId);
        }

        public DataBinding this[string objectId]
        {
            get
            {
                return this.Dictionary[objectId] as DataBinding;
            }
            set
            {
                this.Dictionary[objectId] = value;
            }
        }

        /// <summary>
        /// Matches a name exactly or as a dotted prefix: for "Order", bindings named "Order" and
        /// "Order.Total" match but "OrderTotal" does not. Results follow the dictionary's
        /// enumeration order. An entry with a null BindingName throws here.
        /// </summary>
        public DataBinding[] GetDataBindingByName(string bindingName)
        {
            string bindingPath = bindingName + ".";
            var bindings = new ArrayList();
            foreach (DictionaryEntry entry in Dictionary)
            {
                DataBinding binding = entry.Value as DataBinding;
                if (binding.BindingName == bindingName || binding.BindingName.StartsWith(bindingPath))
                {
                    bindings.Add(binding);
                }
            }
            var resultArray = bindings.ToArray( typeof(DataBinding) ) as DataBinding[] ;
            return resultArray;
        }

        /// <summary>
        /// Returns each distinct binding name once, even when several ids share it.
        /// </summary>
        public string[] GetKeys()
        {
            var set = new HashSet<string>();
            foreach (DictionaryEntry entry in Dictionary)
            {
                DataBinding binding = entry.Value as DataBinding;
                set.Add(binding.BindingName);
            }
            return System.Linq.Enumerable.ToArray(set);
        }
    }
}
