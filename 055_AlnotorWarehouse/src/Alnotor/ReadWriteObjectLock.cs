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
        /// With useTimeout, waits ThreadSafeLock.Timeout milliseconds at most and throws
        /// TimeoutException then; without it, waits as long as readers hold the lock.
        /// </summary>
        public void AcquireWriteEx(bool useTimeout)
        {
            if (!useTimeout)
            {
                _lock.EnterWriteLock();
                return;
            }
            if (!_lock.TryEnterWriteLock(ThreadSafeLock.Timeout))
                throw new TimeoutException("ReadWriteObjectLock: AcquireWriteEx timeout");
        }

        public void ReleaseWrite()
        {
            _lock.ExitWriteLock();
        }
    }
}
