using System.Threading;

namespace Alnotor.Warehouse.SQLite
{
    /// <summary>
    /// Holds information about atomic operations in SQLite_X. This class is the base of atomic operations system
    /// </summary>
    internal class TableLockInfo
    {
        private int _writeCounter;

        /// <summary>
        /// Return the thread id with the atomic write operation currently processed else -1
        /// </summary>
        public int WriteLockThreadId { get { return _writeLockThreadId;} }

        /// <summary>
        /// Return the counter for the write lock operation for thr Current Thread
        /// </summary>
        public int WriteLockCounter { get { return _writeCounter; } }

        /// <summary>
        /// Return how many times the connection lock occured
        /// </summary>
        public int GetConnectionLockCount { get; set;  }

        // -1 means write lock is free. Otherwise it's a manager thread id that is processing a long (atomic) operation
        private int _writeLockThreadId = -1;

        /// <summary>
        /// Acquire a lock for this atomic object. This is a single-thread operation. Being thread safe is not our need.
        /// </summary>
        /// <param name="wasAlready">Was it a double lock?</param>
        /// <returns>True if acquired successfully</returns>
        public bool AcquireWrite(out bool wasAlready)
        {
            wasAlready = false;
            // simplest scenario, no lock currently
            if (WriteLockThreadId == -1)
            {
                // The counter goes from 0 to 1 and the current thread becomes the owner.
                _writeCounter++;
                _writeLockThreadId = Thread.CurrentThread.ManagedThreadId;
                return true;
            }
            // another simple scenario, re-lock by the current thread
            if (WriteLockThreadId == Thread.CurrentThread.ManagedThreadId)
            {
                // Re-entry by the owning thread only raises the counter; two acquires need two
                // releases before the lock is free again.
                _writeCounter ++;
                wasAlready = true;
                return true;
            }
            
            // Another thread holds the lock; nothing is changed and the caller must handle the
            // failure itself, as there is no waiting.
            return false;
        }

        /// <summary>
        /// Release the write lock and release the resources
        /// </summary>
        public void ReleaseWrite()
        {
            // Release checks no thread, so any thread calling it lowers the count. Extra calls at
            // 0 do not go negative.
            if (_writeCounter > 0)
                _writeCounter--;
            // The owner is cleared only once the count drops to 0, e.g. after 2 acquires and 2
            // releases.
            if (_writeCounter == 0)
                _writeLockThreadId = -1;
        }

    }
}
