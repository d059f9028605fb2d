/*
 * Indexes objects by the hash code of one named field, read through IExpandable.GetField, and
 * keeps a TC bucket per hash, with null values in bucket 0. Lookups take the bucket for a hash and
 * compare each item's field with Equals, so values whose hashes collide stay apart. When the field
 * changes, Update must be called with the old value. Remove recomputes the hash from the current
 * value, so after an unreported change it would search the wrong bucket.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Alnotor.Warehouse
{
    public class FieldIndexer<T, TC> where T : class, IExpandable where TC : IList
    {
        string _fieldName;
        /// <summary>
        /// Buckets are created on first use and stay in the dictionary even when emptied, until
        /// Clear.
        /// </summary>
        Dictionary<int, TC> _index = new Dictionary<int, TC>();
        public FieldIndexer(string fieldName)
        {
            _fieldName = fieldName;
        }
        public void Clear()
        {
            _index.Clear();
        }
        public void Add(T obj)
        {
            var val = obj.GetField(_fieldName);
            var hash = 0;
            if (val != null)
            {
                hash = val.GetHashCode();
            }
            TC c;
            if (!_index.TryGetValue(hash, out c))
            {
                // TC must have a public parameterless constructor, or Activator.CreateInstance
                // throws.
                c = (TC)Activator.CreateInstance(typeof(TC));
                _index.Add(hash, c);
            }
            c.Add(obj);
        }
        public void Remove(T obj)
        {
            var val = obj.GetField(_fieldName);
            var hash = 0;
            if (val != null)
            {
                hash = val.GetHashCode();
            }
            TC c;
            if (_index.TryGetValue(hash, out c))
            {
                c.Remove(obj);
            }
        }
        /// <summary>
        /// Moves obj from the old value's bucket to the new value's bucket without reading the
        /// field. oldVal must therefore be the value obj was indexed under, or obj stays in its old
        /// bucket too.
        /// </summary>
        public void Update(T obj, object oldVal, object newVal)
        {
            int oldHash = 0;
            if (oldVal != null)
                oldHash = oldVal.GetHashCode();
            int newHash = 0;
            if (newVal != null)
                newHash = newVal.GetHashCode();
            TC childTable;
            if (_index.TryGetValue(oldHash, out childTable))
            {
                childTable.Remove(obj);
            }
            if (!_index.TryGetValue(newHash, out childTable))
            {
                childTable = (TC)Activator.CreateInstance(typeof(TC));
                _index.Add(newHash, childTable);
            }
            childTable.Add(obj);
        }
        public T FindFirst(int hash, object fieldValue)
        {
            TC child;
            if (_index.TryGetValue(hash, out child) && child.Count > 0)
            {
                foreach (T item in child)
                {
                    var obj = item.GetField(_fieldName);
                    // A null field matches only a null search value; otherwise Equals decides. For
                    // example, boxed int 5 and long 5 share hash 5 but do not match.
                    if (obj == null)
                    {
                        if (fieldValue == null)
                        {
                            return item;
                        }
                    }
                    else if (obj.Equals(fieldValue))
                    {
                        return item;
                    }
                }
            }
            return default(T);
        }
        public T FindFirst(object fieldValue)
        {
            int hash = 0;
            if (fieldValue != null)
                hash = fieldValue.GetHashCode();
            T item = FindFirst(hash, fieldValue);
            // When searching for an empty string finds nothing, an item with a null field is
            // returned instead.
            if (item == null && fieldValue as string == "")
            {
                item = FindFirst(0, null);
            }
            return item;
        }
        /// <summary>
        /// Appends to res instead of replacing it, which lets Find(object) merge two lookups into
        /// one list.
        /// </summary>
        public TC Find(TC res, int hash, object fieldValue)
        {
            TC child;
            if (_index.TryGetValue(hash, out child))
            {
                foreach (T item in child)
                {
                    var obj = item.GetField(_fieldName);
                    if (obj == null)
                    {
                        if (fieldValue == null)
                        {
                            res.Add(item);
                        }
                    }
                    else if (obj.Equals(fieldValue))
                    {
                        res.Add(item);
                    }
                }
            }
            return res;
        }
        public TC Find(object fieldValue)
        {
            TC res = (TC)Activator.CreateInstance(typeof(TC));
            int hash = 0;
            if (fieldValue != null)
                hash = fieldValue.GetHashCode();
            Find(res, hash, fieldValue);
            // For an empty string, items equal to "" come first, then items with a null field. The
            // two sets cannot overlap, since the second pass adds only null fields.
            if (fieldValue as string == "")
            {
                Find(res, 0, null);
            }
            return res;
        }
    }
}
