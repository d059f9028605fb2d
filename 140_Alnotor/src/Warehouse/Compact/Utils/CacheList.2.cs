/*
 * Double-ended list with an optional size limit. Values are kept in the private cache list, not
 * the inherited LinkedList storage. Adding at either end while at capacity first drops one value
 * from the opposite end, so the list keeps the most recent max values; a max of 0 means no limit.
 * The Safe variants run the same operations under a private lock. Only calls made through those
 * variants are serialized with each other; the plain methods, IsEmpty and the indexer take no
 * lock.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Alnotor;
using System.Linq;

namespace Alnotor.Warehouse.Compact.Utils
{
    internal class CacheList<T> : LinkedList<T>
    {
        /// <summary>
        /// 0 means unbounded; the constructor rejects negative values.
        /// </summary>
        private readonly int max = 0;

        private readonly LinkedList<T> cache = new LinkedList<T>();
        private readonly object lockobj = new object();

        public CacheList(int max)
        {
            if (max < 0)
            {
                throw new ArgumentOutOfRangeException("max", max, "Max size must be equal or more than 0!");
            }
            this.max = max;
        }

        public CacheList() : this(0)
        {
        }
        
        public bool IsEmpty => cache.Count == 0;
        
        /// <summary>
        /// Walks from the head, so access costs O(index); index 2 follows First.Next.Next.
        /// </summary>
        public T this[int index]
        {
            get
            {
                if (index < 0 || index >= cache.Count)
                {
                    throw new IndexOutOfRangeException();
                }

                LinkedListNode<T> first = cache.First;
                for (int i = 1; i <= index; i++)
                {
                    first = first.Next;
                    if (first == null)
                    {
                        throw new Exception("CacheList: Node is null");
                    }
                }
                return first.Value;
            }
        }

        public T RemoveFirst()
        {
            if (IsEmpty)
            {
                // An empty list returns default(T), which looks the same as a stored default
                // value.
                return default(T);
            }
            var value = cache.First.Value;
            cache.RemoveFirst();
            return value;
        }

        public T RemoveFirstSafe()
        {
            return SafeActionVal(RemoveFirst);
        }

        public T RemoveLast()
        {
            if (IsEmpty)
            {
                return default(T);
            }
            var value = cache.Last.Value;
            cache.RemoveLast();
            return value;
        }

        public T RemoveLastSafe()
        {
            return SafeActionVal(RemoveLast);
        }

        public void AddFirst(T value)
        {
            // At capacity the oldest tail item is dropped before adding, so AddFirst at max evicts
            // the last item.
            if (max > 0 && cache.Count >= max)
            {
                cache.RemoveLast();
            }
            cache.AddFirst(value);
        }

        public void AddFirstSafe(T value)
        {
            SafeAction(() => { AddFirst(value); } );
        }

        public void AddLast(T value)
        {
            // Example with max 3: AddLast 1, 2, 3, 4 leaves 2, 3, 4, because the first value is
            // dropped to make room.
            if (max > 0 && cache.Count >= max)
            {
                cache.RemoveFirst();
            }
            cache.AddLast(value);
        }

        public void AddLastSafe(T value)
        {
            SafeAction(() => { AddLast(value); });
        }

        /// <summary>
        /// Every Safe variant locks the same lockobj, so they run one at a time across threads.
        /// </summary>
        private void SafeAction(System.Action act)
        {
            lock (lockobj)
            {
                act.Invoke();
            }        
        }

        private T SafeActionVal(Func<T> func)
        {
            lock (lockobj)
            {
                return func.Invoke();
            }
        }
    }
}
