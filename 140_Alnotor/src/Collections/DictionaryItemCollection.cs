/*
 * A list of DictionaryItem objects built on Alnotor.Warehouse.CollectionBase. Its hooks refuse
 * nulls, other element types and repeated entries, and refuse replacement through OnSet. The typed
 * members pass straight through to List or InnerList.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Alnotor.Warehouse;

namespace Alnotor.Collections
{
    public class DictionaryItemCollection : Alnotor.Warehouse.CollectionBase
    {
        public DictionaryItemCollection() { }

        protected override void OnValidate(object element)
        {
            // Subclasses of DictionaryItem pass. The message names this collection's runtime type
            // and the rejected element, or <null>.
            if (element == null || !typeof(DictionaryItem).IsAssignableFrom(element.GetType()))
                throw new ArgumentException(this.GetType().ToString() + " cannot contain '" + (element == null ? "<null>" : element.ToString()) + "'. It can only contain objects of " + typeof(DictionaryItem).FullName + " type");
            base.OnValidate(element);
        }

        protected override void OnInsert(int index, object value)
        {
            // Duplicates are judged by List.Contains. DictionaryItem defines no Equals of its own,
            // so two separate items with equal keys are distinct under default equality.
            if (this.List.Contains(value))
                throw new ArgumentException(this.GetType().ToString() + " cannot contain dublicates.");
            base.OnInsert(index, value);
        }

        protected override void OnSet(int index, object oldValue, object newValue)
        {
            // Any replacement routed through this hook fails with NotSupportedException.
            throw new NotSupportedException();
        }

        public int Add(DictionaryItem dictionaryEntry)
        {
            return List.Add(dictionaryEntry);
        }

        public int IndexOf(DictionaryItem dictionaryEntry)
        {
            return List.IndexOf(dictionaryEntry);
        }

        public bool Contains(DictionaryItem dictionaryEntry)
        {
            return List.Contains(dictionaryEntry);
        }

        public void Remove(DictionaryItem dictionaryEntry)
        {
            List.Remove(dictionaryEntry);
        }

        public DictionaryItem this[int index]
        {
            get { return List[index] as DictionaryItem; }
            set { InnerList[index] = value; }
        }

    }
}
