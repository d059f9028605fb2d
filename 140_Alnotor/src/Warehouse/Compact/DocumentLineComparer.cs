/*
 * Orders objects by several sort entries at once, each with its own comparer from
 * DocumentQuery.GetComparer, in the order given.
 */
using System;
using System.Collections;

namespace Alnotor.Warehouse.Compact
{
    public class DocumentLineComparer : IComparer
    {
        private readonly IComparer[] _comparers;

        public DocumentLineComparer(Type type, StringCollection sortBy)
        {
            _comparers = new IComparer[sortBy.Count];
            for(int i = 0; i < _comparers.Length; i++)
            {
                _comparers[i] = DocumentQuery.GetComparer(type, sortBy[i]);
            }
        }

        public int Compare(object x, object y)
        {
            for(int i = 0; i < _comparers.Length; i++)
            {
                // The first non-zero result decides; ties fall through to the next entry, and
                // all-equal gives 0.
                int result = _comparers[i].Compare(x, y);
                if (result != 0)
                {
                    return result;
                }
            }
            return 0;
        }
    }
}
