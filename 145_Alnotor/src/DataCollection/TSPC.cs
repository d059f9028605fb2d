/*
 * Holds items in a list of chunks of at most 500 each and guards access with one ReaderWriterLock:
 * lookups take the reader lock and changes take the writer lock, and the methods release it in
 * finally only once it was acquired. Chunks are never rebalanced, because Remove can leave a chunk
 * short or empty, so positional code walks the actual chunk sizes instead of dividing by the chunk
 * limit. Enumeration keeps the reader lock for the life of the enumerator. The object-typed IList
 * members cast their argument to T and forward to the typed members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace Alnotor.DataCollection
{
    /// <summary>
    /// Partially reusable C#3.0 implementation for an thread-safe partitioned List based on an List&lt;T&gt;
    /// </summary>
    public partial class TSPC<T> : IList<T>, IList
    {
        #region Поля и свойства

        /// <summary>Таймаут, по истечении которого при необходимости блокировки сбрасываются</summary>
        private int _nTimeout = int.MinValue;

        /// <summary>Таймаут, по истечении которого при необходимости блокировки сбрасываются</summary>
        public int Timeout
        {
            // int.MinValue means this instance has no timeout of its own, and the shared
            // ThreadSafeLock.Timeout is used instead; the result is passed to the lock calls as
            // milliseconds.
            get { return (_nTimeout == int.MinValue) ? ThreadSafeLock.Timeout : _nTimeout; }
        }

        /// <summary>Используемый объект гибких блокировок</summary>
        public ReaderWriterLock Locker
        {
            // Exposes the same lock the members use, so a caller can hold it across several calls;
            // ReaderWriterLock lets a thread take the reader lock again while it already holds it.
            get { return _rwLock; }
        }

        /// <summary>Объект гибких блокировок для потокобезопасной работы</summary>
        private ReaderWriterLock _rwLock = new ReaderWriterLock();

        /// <summary>Пределы максимального размера "куска" списка данных</summary>
        private int _nMaxCapacity = 500;

        /// <summary>Вложенные списки данных</summary>
        private List<List<T>> _list = new List<List<T>>();

        #endregion

        #region IList<T> members

        /// <summary>
        /// Chunks are searched in order and the search stops at the first match, so a duplicate
        /// item reports its earliest position, using the default equality of List&lt;T&gt;.IndexOf.
        /// For example, with chunks of 500 and 3 items and the item in slot 2 of the second chunk,
        /// the result is 502.
        /// </summary>
        public int IndexOf(T item)
        {
            // Set only after the acquire succeeds, so a timeout never reaches finally with a
            // release of a lock this thread did not take.
            bool lockAcquired = false; // Индицируем возможность освобождения блокировки
            try
            {
                _rwLock.AcquireReaderLock(Timeout);
                lockAcquired = true;

                int outerIndex = 0;
                int result = -1;
                foreach (List<T> subList in _list)
                {
                    int innerIndex = subList.IndexOf(item);
                    if (innerIndex != -1)
                    {
                        // Flat index of the first match: the sizes of the chunks before it plus
                        // its slot, as the indexer walks them.
                        result = outerIndex + innerIndex;
                        break;
                    }
                    outerIndex += subList.Count;
                }
                return result;
            }
            catch (ApplicationException ex)
            {
                // AcquireReaderLock reports a timeout as ApplicationException; it is logged and
                // rethrown unchanged, and lockAcquired is still false, so nothing is released.
                Log.LockTimeout(GetType() + ".IndexOf: AcquireReaderLock timeout", ex);
                throw;
            }
            finally
            {
                if (lockAcquired) _rwLock.ReleaseReaderLock();
            }
        }

        public T this[int index]
        {
            get
            {
                bool lockAcquired = false; // Индицируем возможность освобождения блокировки
                try
                {
                    _rwLock.AcquireReaderLock(Timeout);
                    lockAcquired = true;

                    // Walks the chunks by their actual sizes, since a Remove can leave a chunk short.
                    int outerIndex = 0; // Находим внешний блок списка
                    int innerIndex = index; // Получаем внутренний индекс
                    // Example with chunk sizes 500, 498 and 3 and index 999: subtracting 500
                    // leaves 499 in chunk 1, subtracting 498 leaves 1 in chunk 2, so _list[2][1]
                    // is read. Empty chunks are skipped. An index at or past Count runs outerIndex
                    // up to _list.Count, and the next line throws ArgumentOutOfRangeException. A
                    // negative index stops at chunk 0, and the inner list throws the same
                    // exception.
                    while (outerIndex < _list.Count && innerIndex >= _list[outerIndex].Count)
                        innerIndex -= _list[outerIndex++].Count;
                    return _list[outerIndex][innerIndex];
                }
                catch (ApplicationException ex)
                {
                    Log.LockTimeout(GetType() + ".this[index]: AcquireReaderLock timeout", ex);
                    throw;
                }
                finally
                {
                    if (lockAcquired) _rwLock.ReleaseReaderLock();
                }
            }
            set
            {
                bool lockAcquired = false; // Индицируем возможность освобождения блокировки
                try
                {
                    // The writer lock keeps readers out between the walk and the write. The walk
                    // matches the getter's, so a given index names the same element in both.
                    _rwLock.AcquireWriterLock(Timeout);
                    lockAcquired = true;

                    int outerIndex = 0; // Находим внешний блок списка
                    int innerIndex = index; // Получаем внутренний индекс
                    while (outerIndex < _list.Count && innerIndex >= _list[outerIndex].Count)
                        innerIndex -= _list[outerIndex++].Count;
                    _list[outerIndex][innerIndex] = value;
                }
                catch (ApplicationException ex)
                {
                    Log.LockTimeout(GetType() + ".this[index]: AcquireWriterLock timeout", ex);
                    throw;
                }
                finally
                {
                    if (lockAcquired) _rwLock.ReleaseWriterLock();
                }
            }
        }

        public void Add(T item)
        {
            bool lockAcquired = false; // Индицируем возможность освобождения блокировки
            try
            {
                _rwLock.AcquireWriterLock(Timeout);
                lockAcquired = true;

                // New items go only to the last chunk, if it has room, so they always land at the
                // end of the list.
                foreach (List<T> subList in _list)
                {
                    // When the last chunk holds 500 items this test fails and a new chunk is made
                    // below. On an empty list the loop body never runs, so _list[_list.Count - 1]
                    // is never read at index -1.
                    if (subList != _list[_list.Count - 1] || subList.Count >= _nMaxCapacity) continue;

                    // На этом подсписке найдется место
                    subList.Add(item);
                    return;
                }

                // Все подсписки заполнены (или вообще список пуст)
                List<T> list = new List<T>(_nMaxCapacity);
                list.Add(item);
                // Appending the new chunk makes it the last one, which is the chunk the next Add
                // checks for room.
                _list.Add(list);
            }
            catch (ApplicationException ex)
            {
                Log.LockTimeout(GetType() + ".Add: AcquireWriterLock timeout", ex);
                throw;
            }
            finally
            {
                if (lockAcquired) _rwLock.ReleaseWriterLock();
            }
        }

        public void Clear()
        {
            bool lockAcquired = false; // Индицируем возможность освобождения блокировки
            try
            {
                _rwLock.AcquireWriterLock(Timeout);
                lockAcquired = true;

                // After this Count is 0, and the next Add starts a fresh chunk.
                foreach (List<T> subList in _list)
                    subList.Clear();
                _list.Clear();
            }
            catch (ApplicationException ex)
            {
                Log.LockTimeout(GetType() + ".Clear: AcquireWriterLock timeout", ex);
                throw;
            }
            finally
            {
                if (lockAcquired) _rwLock.ReleaseWriterLock();
            }
        }

        public bool Contains(T item)
        {
            bool lockAcquired = false; // Индицируем возможность освобождения блокировки
            try
            {
                _rwLock.AcquireReaderLock(Timeout);
                lockAcquired = true;

                // Stops at the first chunk that holds an equal item, using the default equality of
                // List<T>.Contains.
                foreach (List<T> subList in _list)
                {
                    if (!subList.Contains(item)) continue;

                    // На этом подсписке нашелся элемент
                    return true;
                }
                return false;
            }
            catch (ApplicationException ex)
            {
                Log.LockTimeout(GetType() + ".Contains: AcquireReaderLock timeout", ex);
                throw;
            }
            finally
            {
                if (lockAcquired) _rwLock.ReleaseReaderLock();
            }
        }

        public int Count
        {
            get
            {
                bool lockAcquired = false; // Индицируем возможность освобождения блокировки
                try
                {
                    _rwLock.AcquireReaderLock(Timeout);
                    lockAcquired = true;

                    // The count is summed chunk by chunk on every read, because short chunks left
                    // by Remove mean it cannot be computed from the chunk limit.
                    int count = 0;
                    foreach (List<T> subList in _list)
                        count += subList.Count;
                    return count;
                }
                catch (ApplicationException ex)
                {
                    Log.LockTimeout(GetType() + ".Count: AcquireReaderLock timeout", ex);
                    throw;
                }
                finally
                {
                    if (lockAcquired) _rwLock.ReleaseReaderLock();
                }
            }
        }

        /// <summary>
        /// Получение информации о доступности только для чтения
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(T item)
        {
            bool lockAcquired = false; // Индицируем возможность освобождения блокировки
            try
            {
                _rwLock.AcquireWriterLock(Timeout);
                lockAcquired = true;

                // Only the first equal item is removed, from the first chunk that has one. The
                // chunk is not refilled from its neighbours, so it may end up short or empty; the
                // indexer and IndexOf allow for this by walking the actual sizes.
                foreach (List<T> subList in _list)
                {
                    if (!subList.Remove(item)) continue;
                    
                    // Удаляем из этого подсписка
                    return true;
                }
                return false;
            }
            catch (ApplicationException ex)
            {
                Log.LockTimeout(GetType() + ".Clear: AcquireWriterLock timeout", ex);
                throw;
            }
            finally
            {
                if (lockAcquired) _rwLock.ReleaseWriterLock();
            }
        }

        #endregion

        #region IEnumerable<T> members

        /// <summary>
        /// Получение перечислителя по элементам списка
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            // The reader lock stays held after return and is released by SafeEnumerator.Dispose,
            // so the enumerator must be disposed (foreach does this), or writers on other threads
            // wait until their timeout. The items are read through this indexer and Count, which
            // take the reader lock again on the same thread. A timeout here is not logged.
            _rwLock.AcquireReaderLock(Timeout);
            return new SafeEnumerator<T>(new PartialEnumerator<T>(this), _rwLock);
        }

        #endregion

        #region IEnumerable members

        /// <summary>
        /// Получение перечислителя по элементам списка
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Same lock handoff as the generic version, but it returns the untyped wrapper.
            _rwLock.AcquireReaderLock(Timeout);
            return new SafeEnumerator(new PartialEnumerator<T>(this), _rwLock);
        }

        #endregion
        
        #region IList members

        public int Add(object value)
        {
            // Add releases its writer lock before Count takes the reader lock, so the returned
            // position is the new item's only if no other thread changed the list in between. A
            // value of another type throws InvalidCastException at the cast.
            this.Add((T)value);
            return Count - 1;
        }

        public bool Contains(object value)
        {
            return Contains((T)value);
        }

        public int IndexOf(object value)
        {
            return IndexOf((T)value);
        }

        public void Insert(int index, object value)
        {
            this.Insert(index, (T)value);
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        public void Remove(object value)
        {
            this.Remove((T)value);
        }

        object IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                // A value that is not a T throws InvalidCastException before any lock is taken.
                this[index] = (T)value;
            }
        }
        #endregion

        #region ICollection members

        public void CopyTo(Array array, int index)
        {
            // The cast succeeds only when the array is a T[]; the copy itself is done by the T[]
            // overload.
            this.CopyTo((T[])array, index);
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return null; }
        }
        #endregion
    }
}
