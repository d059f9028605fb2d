/*
 * Bounded, lock-guarded queue: AddFirstSafe pushes at the front and, once the count exceeds the
 * maximum, drops the element at the back, while RemoveLastSafe pops from the back, so items leave
 * oldest first. With maxSize 2, adding A, B and C leaves C and B, and A is dropped.
 */
using System.Collections.Generic;
using System.Linq;

namespace Alnotor.Warehouse.Compact.Utils
{
    public class CacheList<T>
    {
        private readonly LinkedList<T> _collection = new LinkedList<T>();
        private readonly object _lock = new object();
        private readonly int _maxSize;

        public CacheList(int maxSize)
        {
            _maxSize = maxSize;
        }

        public void AddFirstSafe(T value)
        {
            lock (_lock)
            {
                _collection.AddFirst(value);
                if (_collection.Count <= _maxSize)
                    return;
                _collection.RemoveLast();
            }
        }

        public T RemoveLastSafe()
        {
            lock (_lock)
            {
                // Callers check IsEmpty first, since Last is null on an empty list.
                var value = _collection.Last.Value;
                _collection.RemoveLast();
                return value;
            }
        }

        public bool IsEmpty => _collection.Count == 0;

        public void Clear()
        {
            lock (_lock)
            {
                _collection.Clear();
            }
        }
    }
}
