using System;
using System.Threading;

namespace Alnotor
{
    /// <summary>
    /// A lock many readers or one writer hold at a time; each Acquire is paired with its Release on
    /// the same thread. A thread may take the same lock again while it holds it.
    /// </summary>
    public class ReadWriteObjectLock
    {
        private readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        public void AcquireRead()
        {
            _lock.EnterReadLock();
        }

        public void ReleaseRead()
        {
            _lock.ExitReadLock();
        }

        public void AcquireWrite()
        {
            _lock.EnterWriteLock();
        }

        /// <summary>
        /// Takes the write lock, waiting for the readers inside to leave; with noWait it only takes it when it is
        /// free at once, and says whether it did.
        /// </summary>
        public bool AcquireWriteEx(bool noWait)
        {
            if (noWait)
                return _lock.TryEnterWriteLock(0);
            _lock.EnterWriteLock();
            return true;
        }

        public void ReleaseWrite()
        {
            _lock.ExitWriteLock();
        }
    }
}
