using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace Alnotor.DataCollection
{
    /// <summary>
    /// Implementation for the thread-safe splittable collection
    /// </summary>
    public partial class ThreadSafePartialCollection<T> : PartialCollection<T>, IList
    {
        /// <summary>Таймаут, по истечении которого при необходимости блокировки сбрасываются</summary>
        public int Timeout
        {
            get { return ThreadSafeLock.Timeout; }
        }

        /// <summary>Используемый объект гибких блокировок</summary>
        public ReaderWriterLock Locker
        {
            get { return _rwLock; }
        }

        /// <summary>Объект гибких блокировок для потокобезопасной работы</summary>
        private ReaderWriterLock _rwLock = new ReaderWriterLock();

        /// <summary>
        /// Конструктор без параметров
        /// </summary>
        public ThreadSafePartialCollection()
        {
        }

        /// <summary>
        /// Создание списка с указанным максимальным количеством элементов в одном подсписке
        /// </summary>
        /// <param name="nMaxCapacity"></param>
        public ThreadSafePartialCollection(int nMaxCapacity)
            : base(nMaxCapacity)
        {
        }

        /// <summary>
        /// Конструктор с копированием элементов из другой коллекции
        /// </summary>
        /// <param name="collection">Коллекция-источник</param>
        public ThreadSafePartialCollection(ICollection<T> collection)
        {
            // Runs on the default chunk capacity, because this constructor does not chain to
            // base(nMaxCapacity).
            this.AddRange(collection);
        }

        #region Loops

        /// <summary>
        /// Получение перечислителя по элементам списка
        /// </summary>
        public new IEnumerator GetEnumerator()
        {
            // The reader lock taken here is not released on success; the returned SafeEnumerator
            // frees it on Dispose, so callers must dispose it.
            try
            {
                _rwLock.AcquireReaderLock(Timeout);

                return new SafeEnumerator(base.GetEnumerator(), _rwLock);
            }
            catch (ApplicationException ex)
            {
                Log.LockTimeout(GetType() + ".GetEnumerator: AcquireReaderLock timeout", ex);
                throw;
            }
        }

        #endregion

        #region Add/Remove/Clear

        int System.Collections.IList.Add(object obj)
        {
            _rwLock.AcquireWriterLock(Timeout);
            try
            {
                this.Add((T)obj);
                return base.Count - 1;
            }
            finally
            {
                _rwLock.ReleaseWriterLock();
            }
        }

        void System.Collections.IList.Insert(int index, object obj)
        {
            this.Insert(index, (T)obj);
        }

        void System.Collections.IList.Remove(object obj)
        {
            this.Remove((T)obj);
        }

        void System.Collections.IList.RemoveAt(int index)
        {
            RemoveAt(index);
        }

        bool System.Collections.IList.Contains(object obj)
        {
            return this.Contains((T)obj);
        }

        void System.Collections.IList.Clear()
        {
            this.Clear();
        }

        #endregion

        /// <summary>
        /// Добавление элемента в список с блокировкой списка, если таковая возможна
        /// </summary>
        /// <param name="obj"></param>
        public void Add(T obj)
        {
            int nIndex;
            bool lockAcquired = false; // Индицируем возможность освобождения блокировки
            try
            {
                _rwLock.AcquireWriterLock(Timeout);
                lockAcquired = true;

                // Validation runs under the writer lock, so a throwing OnValidate still releases
                // the lock in finally and leaves the list unchanged.
                OnValidate(obj);   // Проверяем объект на допустимость его добавления в список

                // Index is read before the add so that OnInsert gets the position the item is
                // about to take; on an empty list it is 0.
                nIndex = Count; // Так как лист не синхронизируется, это нужно вычислять до добавления элемента
                OnInsert(nIndex, obj);
                base.Add(obj);  // Срабатывает только в случае включенйо блокировки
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

        /// <summary>
        /// Объединяет все элементы другого перечисления в конец данного списка
        /// </summary>
        /// <param name="collection">Другое перечисление</param>
        public void AddRange(IEnumerable<T> collection)
        {
            bool lockAcquired = false;
            try
            {
                _rwLock.AcquireWriterLock(Timeout);
                lockAcquired = true;

                // Срабатывает только в случае включенйо блокировки
                using (IEnumerator<T> e = collection.GetEnumerator())
                    while (e.MoveNext())
                    {
                        // Items go straight to base.Add, so OnValidate and OnInsert are not called
                        // for a range.
                        T obj = e.Current;

                        base.Add(obj);
                    }
            }
            catch (ApplicationException ex)
            {
                Log.LockTimeout(GetType() + ".AddRange: AcquireWriterLock timeout", ex);
                throw;
            }
            finally
            {
                if (lockAcquired) _rwLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Вставка элемента в список в указанную позицию
        /// </summary>
        /// <param name="index"></param>
        /// <param name="obj"></param>
        public void Insert(int index, T obj)
        {
            bool lockAcquired = false; // Индицируем возможность освобождения блокировки
            try
            {
                _rwLock.AcquireWriterLock(Timeout);
                lockAcquired = true;

                OnValidate(obj); // Проверяем объект на допустимость его добавления в список

                OnInsert(index, obj);
                base.Insert(index, obj);  // Срабатывает только в случае включенйо блокировки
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

        #region ListBase.Count

        /// <summary>
        /// Возвращает количество элементов в списке
        /// </summary>
        public new int Count
        {
            get
            {
                bool lockAcquired = false; // Индицируем возможность освобождения блокировки
                try
                {
                    _rwLock.AcquireReaderLock(Timeout);
                    lockAcquired = true;
                    return base.Count;
                }
                catch (ApplicationException ex)
                {
                    // Same reader-lock timeout rule as the other members: log, then rethrow.
                    Log.LockTimeout(GetType() + ".IndexOf: AcquireReaderLock timeout", ex);
                    throw;
                }
                finally
                {
                    if (lockAcquired) _rwLock.ReleaseReaderLock();
                }
            }
        }

        #endregion

        #region ListBase.IndexOf

        /// <summary>
        /// Возвращает индекс указанного элемента Object
        /// </summary>
        /// <param name="obj">Элемент объект</param>
        /// <returns>Индекс указанного элемента</returns>
        public new int IndexOf(T obj)
        {
            int nResult;
            bool lockAcquired = false; // Индицируем возможность освобождения блокировки
            try
            {
                _rwLock.AcquireReaderLock(Timeout);
                lockAcquired = true;
                nResult = base.IndexOf(obj);
            }
            catch (ApplicationException ex)
            {
                Log.LockTimeout(GetType() + ".IndexOf: AcquireReaderLock timeout", ex);
                throw;
            }
            finally
            {
                if (lockAcquired) _rwLock.ReleaseReaderLock();
            }
            return nResult;
        }

        #endregion

        #region ListBase.Contains

        /// <summary>
        /// Указывает, содержится ли указанный элемент Object в списке
        /// </summary>
        /// <param name="obj">Элемент объект</param>
        /// <returns>Признак нахождения указанного элемента</returns>
        public new bool Contains(T obj)
        {
            bool nResult;
            bool lockAcquired = false; // Индицируем возможность освобождения блокировки
            try
            {
                _rwLock.AcquireReaderLock(Timeout);
                lockAcquired = true;
                nResult = base.Contains(obj);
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

            return nResult;
        }

        #endregion

        #region Remove

        /// <summary>
        /// Удаление элемента списка с блокировкой списка, если таковая возможна
        /// </summary>
        /// <param name="obj"></param>
        public new bool Remove(T obj)
        {
            int nIndex;
            bool bResult = false;
            bool lockAcquired = false; // Индицируем возможность освобождения блокировки
            try
            {
                _rwLock.AcquireWriterLock(Timeout);
                lockAcquired = true;

                // Определяем индекс удаляемого элемента
                nIndex = base.IndexOf(obj);
                if (nIndex >= 0)
                {
                    OnRemove(nIndex, obj);
                    bResult = base.Remove(obj);    // Срабатывает только в случае включенйо блокировки
                }
            }
            catch (ApplicationException ex)
            {
                Log.LockTimeout(GetType() + ".Remove: AcquireWriterLock timeout", ex);
                throw;
            }
            finally
            {
                if (lockAcquired) _rwLock.ReleaseWriterLock();
            }
            // The completion hook runs after the lock is released, so a handler can use the list
            // without deadlocking; it runs only when an item was removed.
            if (bResult) OnRemoveComplete(nIndex, obj);

            return bResult;
        }

        #endregion

        #region ListBase.RemoveAt

        /// <summary>
        /// Удаление элемента по индексу с блокировкой списка, если таковая возможна
        /// </summary>
        /// <param name="index"></param>
        public new void RemoveAt(int index)
        {
            T removedObj;
            bool lockAcquired = false; // Индицируем возможность освобождения блокировки
            try
            {
                _rwLock.AcquireWriterLock(Timeout);
                lockAcquired = true;

                // Reads through the locked indexer while the writer lock is held; ReaderWriterLock
                // lets the writer thread also take a reader lock.
                removedObj = this[index];
                OnRemove(index, removedObj);
                base.RemoveAt(index); // Срабатывает только в случае включенйо блокировки
            }
            catch (ApplicationException ex)
            {
                Log.LockTimeout(GetType() + ".Remove: AcquireWriterLock timeout", ex);
                throw;
            }
            finally
            {
                if (lockAcquired) _rwLock.ReleaseWriterLock();
            }
            // Runs outside the lock, after the item is gone; if the removal threw, this line is
            // not reached.
            this.OnRemoveComplete(index, removedObj);
        }

        #endregion

        #region ListBase.Clear

        /// <summary>
        /// Очистка списка с блокировкой списка, если таковая возможна
        /// </summary>
        public new void Clear()
        {
            bool lockAcquired = false; // Индицируем возможность освобождения блокировки
            try
            {
                _rwLock.AcquireWriterLock(Timeout);
                lockAcquired = true;

                base.Clear(); // Срабатывает только в случае включенйо блокировки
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
            // Runs after the writer lock is released, like the other completion hooks.
            this.OnClearComplete();
        }
        #endregion

        #region ListBase indexer
        /// <summary>
        /// Индексатор для списка
        /// </summary>
        /// <param name="index">Индекс элемента списка</param>
        /// <returns>Значение по индексу</returns>
        public new T this[int index]
        {
            get
            {
                bool lockAcquired = false; // Индицируем возможность освобождения блокировки
                try
                {
                    _rwLock.AcquireReaderLock(Timeout);
                    lockAcquired = true;

                    // Only a getter is redeclared here, so an indexer assignment goes to the
                    // unlocked base setter.
                    return base[index];
                }
                catch (ApplicationException ex)
                {
                    Log.LockTimeout(GetType() + "[index]: AcquireReaderLock timeout", ex);
                    throw;
                }
                finally
                {
                    if (lockAcquired) _rwLock.ReleaseReaderLock();
                }
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Событие, вызываемое непосредственно перед добавлением элемента в коллекцию
        /// </summary>
        /// <param name="obj"></param>
        protected virtual void OnValidate(T obj)
        {
        }

        /// <summary>
        /// Событие, вызываемое непосредственно перед добавлением элемента в коллекцию
        /// </summary>
        /// <param name="index"></param>
        /// <param name="obj"></param>
        protected virtual void OnInsert(int index, T obj)
        {
        }

        /// <summary>
        /// Событие, вызываемое непосредственно перед удалением элемента в коллекцию
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        protected virtual void OnRemove(int index, T value)
        {
        }

        /// <summary>
        /// Событие, вызываемое непосредственно после удалением элемента из коллекции
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        protected virtual void OnRemoveComplete(int index, T value)
        {
        }

        /// <summary>
        /// Событие, вызываемое непосредственно после очистки коллекции
        /// </summary>
        protected virtual void OnClearComplete()
        {
        }
        #endregion
    }
}
