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

        public void ReleaseWrite()
        {
            _lock.ExitWriteLock();
        }
    }
}
