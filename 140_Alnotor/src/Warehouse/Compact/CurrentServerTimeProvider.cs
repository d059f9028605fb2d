/*
 * Keeps a server-time snapshot and works out the current server time from it with the monotonic
 * Stopwatch, so later changes to the device clock do not shift the result. Until
 * SetSynchronizedSnapshot is called, the snapshot is the local clock. TryBeginSynchronization is a
 * one-shot gate that lets only the first caller after construction or Reset start a sync, and
 * Reset opens it again and drops the synchronized state. One lock guards all fields, so the
 * snapshot and its timestamp are read and written together.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace Alnotor.Warehouse.Compact
{
    internal sealed class CurrentServerTimeProvider
    {
        private readonly Lock _syncRoot = new Lock();
        private DateTime _snapshot = DateTime.Now;
        private long _snapshotTimestamp = Stopwatch.GetTimestamp();
        private bool _synchronizationAttempted;
        private bool _synchronizedSuccessfully;

        /// <summary>
        /// Дата и время от сервера
        /// </summary>
        public DateTime CurrentTime
        {
            get
            {
                using (_syncRoot.EnterScope())
                {
                    long elapsedTicks = Stopwatch.GetTimestamp() - _snapshotTimestamp;
                    if (elapsedTicks <= 0)
                        return _snapshot;

                    // Stopwatch ticks are turned into seconds through Frequency: 25,000,000 ticks
                    // at 10,000,000 per second adds 2.5 s. The sum is clamped to DateTime.MaxValue
                    // instead of overflowing.
                    TimeSpan elapsedTime = TimeSpan.FromSeconds((double)elapsedTicks / Stopwatch.Frequency);
                    return (DateTime.MaxValue - _snapshot < elapsedTime) ? DateTime.MaxValue : _snapshot + elapsedTime;
                }
            }
        }
        
         public bool IsSynchronized
        {
            get
            {
                using (_syncRoot.EnterScope())
                {
                    return _synchronizedSuccessfully;
                }
            }
        }

        public void Reset()
        {
            using (_syncRoot.EnterScope())
            {
                _snapshot = DateTime.Now;
                _snapshotTimestamp = Stopwatch.GetTimestamp();
                _synchronizationAttempted = false;
                _synchronizedSuccessfully = false;
            }
        }

        public bool TryBeginSynchronization()
        {
            using (_syncRoot.EnterScope())
            {
                if (_synchronizationAttempted)
                    return false;

                _synchronizationAttempted = true;
                return true;
            }
        }

        public void SetSynchronizedSnapshot(DateTime value)
        {
            using (_syncRoot.EnterScope())
            {
                _snapshot = value;
                _snapshotTimestamp = Stopwatch.GetTimestamp();
                _synchronizationAttempted = true;
                _synchronizedSuccessfully = true;
            }
        }
    }
}
