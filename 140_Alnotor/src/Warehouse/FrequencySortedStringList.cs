/*
 * A small copy-on-write list of string-keyed values, matched ignoring case, that reorders itself
 * so the most frequently hit keys are scanned first. Writers replace the whole array with
 * compare-and-swap, so readers walk a stable snapshot without locks. Every lookup counts toward a
 * shared access counter; the first re-sort happens at 100000 lookups and then every 1000000 after
 * that.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Alnotor.Warehouse
{
    internal sealed class FrequencySortedStringList<T>
    {
        private const int FIRST_SORT_ACCESS_COUNT = 100000;
        private const int SORT_ACCESS_COUNT_INTERVAL = 1000000;

        private Entry[] entries = Array.Empty<Entry>();
        private int _accessCount;
        private int _nextSortAccessCount = FIRST_SORT_ACCESS_COUNT;

        internal int Count => entries.Length;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal bool AddIfAbsent(string key, T value, out T existing)
        {
            var entry = new Entry(key, value);
            Entry[] oldEntries;
            Entry[] newEntries;
            do
            {
                oldEntries = Volatile.Read(ref entries);
                // The duplicate check runs again on each retry against the latest snapshot. If two
                // adds race for the same key, only one entry is kept and the other caller gets the
                // winner's value.
                for (int i = 0; i < oldEntries.Length; i++)
                {
                    if (EqualsKey(oldEntries[i].Key, key, StringComparison.OrdinalIgnoreCase))
                    {
                        existing = oldEntries[i].Value;
                        return false;
                    }
                }

                // Copying into an array one element longer leaves the old snapshot untouched for
                // concurrent readers. If another writer swapped in an array first, the loop
                // retries.
                newEntries = new Entry[oldEntries.Length + 1];
                Array.Copy(oldEntries, newEntries, oldEntries.Length);
                newEntries[oldEntries.Length] = entry;
            }
            while (Interlocked.CompareExchange(ref entries, newEntries, oldEntries) != oldEntries);

            existing = default;
            return true;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal void Clear()
        {
            Volatile.Write(ref entries, Array.Empty<Entry>());
            Volatile.Write(ref _accessCount, 0);
            Volatile.Write(ref _nextSortAccessCount, FIRST_SORT_ACCESS_COUNT);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal bool TryGetValue(string key, out T value)
        {
            int accessCount = IncrementAccessCount();
            var currentEntries = Volatile.Read(ref entries);
            foreach (var entry in currentEntries)
            {
                if (EqualsKey(entry.Key, key, StringComparison.OrdinalIgnoreCase))
                {
                    // HitCount lives on the shared Entry object, so the count carries over when a
                    // sort copies the array.
                    Interlocked.Increment(ref entry.HitCount);
                    value = entry.Value;
                    SortIfNeeded(accessCount);
                    return true;
                }
            }

            value = default;
            SortIfNeeded(accessCount);
            return false;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private int IncrementAccessCount()
        {
            int accessCount = Interlocked.Increment(ref _accessCount);
            // When the counter overflows to zero or below, counting restarts at 1 and the next
            // sort moves back to 100000.
            if (accessCount <= 0)
            {
                Volatile.Write(ref _accessCount, 1);
                Volatile.Write(ref _nextSortAccessCount, FIRST_SORT_ACCESS_COUNT);
                return 1;
            }

            return accessCount;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private void SortIfNeeded(int currentAccessCount)
        {
            int nextSortAccessCount = Volatile.Read(ref _nextSortAccessCount);
            if (currentAccessCount < nextSortAccessCount)
                return;

            // Sorting works on a clone, and the clone is installed only if no add replaced the
            // array in the meantime. If an add did, the sorted copy is discarded, and the
            // threshold still moves forward.
            var oldEntries = Volatile.Read(ref entries);
            var sortedEntries = (Entry[])oldEntries.Clone();
            Array.Sort(sortedEntries, CompareByHitCount);
            Interlocked.CompareExchange(ref entries, sortedEntries, oldEntries);

            // Example: a sort at access 100000 sets the next sort at 1100000. If the sum
            // overflows, the threshold is pinned at int.MaxValue.
            int clampedNextSortAccessCount = unchecked(currentAccessCount + SORT_ACCESS_COUNT_INTERVAL);
            if (clampedNextSortAccessCount <= currentAccessCount)
                clampedNextSortAccessCount = int.MaxValue;

            // Only a thread that still sees the old threshold moves it, so callers crossing the
            // same threshold together advance it only once.
            Interlocked.CompareExchange(ref _nextSortAccessCount, clampedNextSortAccessCount, nextSortAccessCount);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static int CompareByHitCount(Entry left, Entry right)
        {
            // Compares right to left so the sort is descending by hit count.
            return right.HitCount.CompareTo(left.HitCount);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static bool EqualsKey(string a, string b, StringComparison comparison)
        {
            // Reference equality also makes two null keys equal.
            if (ReferenceEquals(a, b))
                return true;

            if (a == null || b == null)
                return false;

            return a.Equals(b, comparison);
        }

        private class Entry
        {
            internal readonly string Key;
            internal readonly T Value;
            internal int HitCount;

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            internal Entry(string key, T value)
            {
                Key = key;
                Value = value;
            }
        }
    }
}
