/*
 * Lets a StringCollection be edited as a non-generic IList whose items are ProxyItem wrappers,
 * each holding the owner and a copy of one string. When the collection is empty, Count reports 1
 * and the indexer returns a proxy for an empty string, so an editor still has a row; setting that
 * proxy's Item adds the value to the owner. Edits and removals through a proxy find their target
 * by string value, not by index, so with duplicates the first match is the one affected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Alnotor.Warehouse.Design
{
    public class StringCollectionEditHelper : IList
    {
        StringCollection owner;


        public StringCollection Owner
        {
            get { return owner; }
        }

        public StringCollectionEditHelper(StringCollection owner)
        {
            this.owner = owner;
        }

        #region IList Members

        object System.Collections.IList.this[int index]
        {
            get
            {
                // The empty-collection placeholder pairs with Count reporting 1 below.
                if (owner.Count == 0)
                {
                    return new ProxyItem(owner, "");
                }

                return new ProxyItem(owner, owner[index]);
            }
            set { }
        }

        bool System.Collections.IList.IsReadOnly
        {
            get { return ((System.Collections.IList)owner).IsReadOnly; }
        }

        bool System.Collections.IList.IsFixedSize
        {
            get { return ((System.Collections.IList)owner).IsReadOnly; }
        }

        #endregion

        #region ICollection Members

        int System.Collections.ICollection.Count
        {
            get
            {
                // An empty owner reports 1 for the placeholder row; three strings report 3.
                if (owner.Count == 0)
                {
                    return 1;
                }

                return owner.Count;
            }
        }

        object System.Collections.ICollection.SyncRoot
        {
            get { return ((System.Collections.IList)owner).SyncRoot; }
        }

        bool System.Collections.ICollection.IsSynchronized
        {
            get { return ((System.Collections.IList)owner).IsSynchronized; }
        }

        #endregion
        #region Add methods


        int System.Collections.IList.Add(object value)
        {
            // Strings are passed on to the owner; any other value throws.
            var str = value as string;
            if (str != null)
                return owner.Add(str);

            throw new NotImplementedException();
        }

        public int Add(string value)
        {
            return owner.Add(value);
        }

        #endregion 
        #region Remove methods

        public void Remove(ProxyItem value)
        {
            value.Remove();
        }


        #endregion

        #region IEnumerable Members

        bool System.Collections.IList.Contains(object value)
        {
            throw new NotImplementedException();
        }

        void System.Collections.IList.Clear()
        {
            throw new NotImplementedException();
        }

        int System.Collections.IList.IndexOf(object value)
        {
            throw new NotImplementedException();
        }

        void System.Collections.IList.Insert(int index, object value)
        {
            throw new NotImplementedException();
        }

        void System.Collections.IList.Remove(object value)
        {
            var item = value as ProxyItem;
            if (item != null)
                item.Remove();
        }

        void System.Collections.IList.RemoveAt(int index)
        {
            // Unlike the proxy removals, this goes by index straight to the owner.
            owner.RemoveAt(index);
        }

        #endregion
        #region ICollection Members

        void System.Collections.ICollection.CopyTo(Array array, int index)
        {
            throw new NotImplementedException();
        }

        #endregion
        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Items class

        public class ProxyItem
        {
            StringCollection owner;
            string item;

            public ProxyItem(StringCollection owner, string item)
            {
                this.owner = owner;
                this.item = item;
            }

            public string Item
            {
                get { return item; }
                set
                {
                    // On the placeholder the new value is added: setting "abc" adds it, then
                    // IndexOf finds no "" and the proxy keeps its empty string.
                    if (owner.Count == 0)
                    {
                        owner.Add(value);
                    }

                    int i = owner.IndexOf(item);
                    if (i > -1)
                    {
                        this.item = value;
                        // item now names the field just set to value, so the new string is
                        // written: for ["a","b"], setting the "b" proxy to "c" finds index 1 and
                        // stores "c" there; if the old string is gone, nothing changes.
                        owner[i] = item;
                    }
                }
            }

            public void Remove()
            {
                // Removes the first string equal to the proxy's value; the owner is left unchanged
                // if none matches.
                owner.Remove(item);
            }
        }

        #endregion
    }

}
