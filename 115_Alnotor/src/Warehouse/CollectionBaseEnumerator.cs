/*
 * Enumerates a CollectionBase by position, reading each element through the collection's own
 * indexer and Count rather than its inner list. For remote proxy collections this means elements
 * come from the data cache and removed positions are skipped.
 */
using System;
using System.Collections.Generic;
using System.Resources;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Минимальная реализация IEnumerator
    /// </summary>
    public class CollectionBaseEnumerator : System.Collections.IEnumerator
    {
        /// <summary>
        /// Starts at -1 so that the first MoveNext lands on 0; reading Current before that call
        /// fails the indexer's range check.
        /// </summary>
        private int _nIndex;
        private CollectionBase _collection;

        public CollectionBaseEnumerator(CollectionBase collection)
        {
            _collection = collection;
            _nIndex = -1;
        }

        public object Current
        {
            get
            {
                return _collection[_nIndex];
            }
        }

        public bool MoveNext()
        {
            _nIndex++;
            // Count is read again on every step, so the bound tracks additions or removals made
            // during the walk.
            if (_nIndex < _collection.Count)
                return true;
            else
                return false;
        }

        public void Reset()
        {
            _nIndex = -1;
        }
    }

}
