/*
 * Memoizes parse results per (input position, grammar item) pair, keeping the same entries in two
 * lists sorted by position and then by the grammar item's hash code. The indexer setter and Remove
 * update both lists together. Lookups and plain enumeration read the generic list. EnumerateFrom
 * binary-searches the non-generic list so it can walk entries by index from a given position
 * onward.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Alnotor.Parsing
{
    public class ParsingSessionCache : IEnumerable<ParsingSessionCache.CacheEntry>
    {
        /// <summary>
        /// Sorted lists locate keys through CompareTo, not Equals, so grammar items here are told
        /// apart by hash code.
        /// </summary>
        SortedList<ContextedPosition, CacheEntry> cache = new SortedList<ContextedPosition, CacheEntry>();
        SortedList cache2 = new SortedList();

        public class ContextedPosition : IComparable
        {
            public int position;
            public GrammarItem grammarItem;

            public override int GetHashCode()
            {
                return position.GetHashCode() ^ grammarItem.GetHashCode();
            }

            public override bool Equals(object obj)
            {
                ContextedPosition o2 = obj as ContextedPosition;
                if (o2 == null) return base.Equals(obj);
                return this.position == o2.position && (object)this.grammarItem == (object)o2.grammarItem;
            }

            public int CompareTo(object obj)
            {
                ContextedPosition o2 = obj as ContextedPosition;
                if (o2 != null)
                {
                    int p = position.CompareTo(o2.position);
                    if (p != 0) return p;
                    // Within one position, entries are ordered by the grammar item's hash code.
                    return grammarItem.GetHashCode().CompareTo(o2.grammarItem.GetHashCode());
                }
                // Any object that is not a ContextedPosition sorts before this one.
                return -1;
            }
        }

        public bool Contains(int position, GrammarItem grammarItem)
        {
            ContextedPosition x = new ContextedPosition() { position = position, grammarItem = grammarItem };
            return cache.ContainsKey(x);
        }

        public bool TryGetValue(int position, GrammarItem grammarItem, out CacheEntry entry)
        {
            ContextedPosition x = new ContextedPosition() { position = position, grammarItem = grammarItem };
            return cache.TryGetValue(x, out entry);
        }

        public CodeItem this[int position, GrammarItem grammarItem]
        {
            get
            {
                return cache[new ContextedPosition() { position = position, grammarItem = grammarItem }].codeItem;
            }
            set
            {
                ContextedPosition x = new ContextedPosition() { position = position, grammarItem = grammarItem };
                // The same entry object goes into both lists, so changes to its fields are visible
                // through either list.
                var item = new CacheEntry() { codeItem = value, cp = x };
                cache[x] = item;
                cache2[x] = item;
            }
        }

        public bool Remove(int position, GrammarItem grammarItem)
        {
            ContextedPosition x = new ContextedPosition() { position = position, grammarItem = grammarItem };
            cache2.Remove(x);
            return cache.Remove(x);
        }

        public class CacheEntry
        {
            public ContextedPosition cp;
            public CodeItem codeItem;
            /// <summary>
            /// Nothing in this class reads or writes this field.
            /// </summary>
            public int reccurence;
        }

        public IEnumerator<CacheEntry> GetEnumerator()
        {
            return cache.Values.GetEnumerator();
        }

        /// <summary>
        /// Yields entries whose position is at least the given one, in sorted order. Example:
        /// positions [1,3,3,7] with position 3 yield the entries at indexes 1 to 3.
        /// </summary>
        public IEnumerable<CacheEntry> EnumerateFrom(int position)
        {
            int m, n;

            m = 0;
            n = cache2.Count;
            //lower bound of item, for which position direct condition fails. Iterating in log(n) comparisons
            while (m < n - 1)
            {
                // Tracing [1,3,3,7] for position 3: k=2 sets n=2, then k=1 sets n=1, and the loop
                // ends with m=0.
                int k = (n + m) / 2;
                CacheEntry ck = cache2.GetByIndex(k) as CacheEntry;
                if (ck.cp.position >= position)
                    n = k;
                else
                    m = k;
            }
            int latest = 0;
            // On an empty cache m stays 0, this block is skipped, and nothing is yielded.
            if (m < cache2.Count)
            {
                CacheEntry ck = cache2.GetByIndex(m) as CacheEntry;
                // The search leaves m one slot too low when the entry at m falls before the
                // position. In the trace, the entry at index 0 has position 1, so m becomes 1.
                if (ck.cp.position < position) m = m + 1;
                latest = m;
            }
            // The bound uses the generic list's count while indexing the other list. This only
            // works because the indexer setter and Remove keep both lists the same size.
            while (latest < cache.Count)
            {
                CacheEntry ck = cache2.GetByIndex(latest) as CacheEntry;
                yield return ck;
                latest++;
            }

        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
