/*
 * Grants shared (read) and exclusive (write) locks on a resource uid, tracked per accessor string
 * in a static map guarded by intLock. ReadLockUid and WriteLockUid loop. Under intLock they
 * inspect the uid's list of LockInfo entries and either record the grant and return a Lock, or
 * pick a blocking entry. In that case they wait outside the monitor on the entry's event for at
 * most its remaining lifetime, then retry. Disposing the returned Lock calls the matching unlock
 * method, which decrements the accessor's count; once both counts are zero it signals waiters and
 * drops the entry. Acquirers ignore entries whose LockTime has passed, so an unreleased lock stops
 * blocking after its lifetime.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Alnotor.Warehouse
{
    public class SHLocker
    {
        /// <summary>
        /// This is the single monitor for currentLocks and for every LockInfo change made through
        /// the static methods; the waits themselves happen outside it.
        /// </summary>
        private static Object intLock = new Object();

        /// <summary>
        /// Maps a resource uid to the entries of accessors that took it. A list is created on the
        /// first request for a uid and stays in the map even after it empties.
        /// </summary>
        private static Dictionary<string, List<LockInfo>> currentLocks = new Dictionary<string, List<LockInfo>>();

        /// <summary>
        /// Holds the state of one accessor on one uid. Read and write counts are separate, so one
        /// accessor can hold both kinds at once, and a deadline marks when acquirers start to
        /// ignore the entry.
        /// </summary>
        private class LockInfo
        {
            private static double unlockMs = 5000;
            private Int32 readingCnt = 0;
            private Int32 writingCnt = 0;

            private ManualResetEvent evnt = null;

            public LockInfo(string access_uid, bool writing)
            {
                AccessUid = access_uid;
                if (writing)
                    Interlocked.Increment(ref writingCnt);
                else
                    Interlocked.Increment(ref readingCnt);
                // An entry created at time t blocks other accessors only until t + 5000 ms, unless
                // read re-entries and releases push the deadline out.
                LockTime = DateTime.Now.AddMilliseconds(unlockMs);
            }

            public string AccessUid { get; set; }

            /// <summary>
            /// Derived from the counts, so an entry reports Writing and Reading together once a
            /// writer also takes a read lock.
            /// </summary>
            public bool Writing { get { return writingCnt > 0; } }
            public bool Reading { get { return readingCnt > 0; } }

            public DateTime LockTime { get; private set; }

            /// <summary>
            /// Created lazily by the first waiter and shared by every later waiter on this entry.
            /// It is never reset, so once CloseLock sets it, any later wait on it returns at once.
            /// </summary>
            public ManualResetEvent GetWaitEvent()
            {
                if (evnt == null)
                    evnt = new ManualResetEvent(false);

                return evnt;
            }

            /// <summary>
            /// Returns true only when both counts are zero, and only then wakes the waiters so they
            /// retry before their timeout. After two reads and one release, the read count is still
            /// 1 and this returns false.
            /// </summary>
            public bool CloseLock()
            {
                if (readingCnt > 0 || writingCnt > 0)
                    return false;

                if (evnt != null)
                {
                    evnt.Set();
                }

                return true;
            }

            public void IncreaseReading()
            {
                Interlocked.Increment(ref readingCnt);
                // Each read re-entry moves the deadline 300 ms later.
                LockTime = LockTime.AddMilliseconds(300);
            }

            public void DecreaseReading()
            {
                Interlocked.Decrement(ref readingCnt);
                // Each read release moves the deadline 500 ms later. The write methods below never
                // move it.
                LockTime = LockTime.AddMilliseconds(500);
            }
            public void IncreaseWriting()
            {
                Interlocked.Increment(ref writingCnt);
            }

            public void DecreaseWriting()
            {
                Interlocked.Decrement(ref writingCnt);
            }
        }
        /// <summary>
        /// Handle that remembers the uid, the accessor and the kind of lock, so a single Dispose,
        /// for example at the end of a using block, releases exactly what was taken.
        /// </summary>
        public class Lock : IDisposable
        {
            private string uid = "";
            private string accUid = "";
            private bool writing;

            public Lock(string uid, string accUid, bool writing)
            {
                this.uid = uid;
                this.accUid = accUid;
                this.writing = writing;
            }

            public void Dispose()
            {
                if (writing)
                    WriteUnlockUid(uid, accUid);
                else
                    ReadUnlockUid(uid, accUid);
            }
        }
        /// <summary>
        /// The accessor string joins the device and user ids with an underscore, so device "A" and
        /// user "B" give "A_B". The unlock overloads build it the same way, which is how they find
        /// the entry.
        /// </summary>
        public static Lock ReadLockUid(string uid, DeviceInfo di)
        {
            return ReadLockUid(uid, di.DeviceId + "_" + di.UserId);
        }
        /// <summary>
        /// Blocks until a shared lock is granted; it has no timeout and only retries. A read is
        /// held back only while another accessor has a live write entry. The same accessor
        /// re-enters its own entry, even one that holds a write lock.
        /// </summary>
        public static Lock ReadLockUid(string uid, string accessUid)
        {
            while (true)
            {
                ManualResetEvent evnt = null;
                int sleepTime = 1;
                lock (intLock)
                {
                    ClearLocks();
                    List<LockInfo> lst = null;

                    if (!currentLocks.ContainsKey(uid))
                    {
                        lst = new List<LockInfo>();
                        currentLocks[uid] = lst;
                    }
                    else
                    {
                        lst = currentLocks[uid];
                    }

                    // With no entries for the uid, the read is granted immediately.
                    if (lst.Count == 0)
                    {
                        LockInfo li = new LockInfo(accessUid, false);
                        lst.Add(li);
                    }
                    else
                    {
                        LockInfo wrt = null;
                        LockInfo cur = null;

                        foreach (LockInfo li in lst)
                        {
                            // Expired entries are passed over as if absent, both as blockers and
                            // as the caller's own entry.
                            if (li.LockTime < DateTime.Now)
                                continue;
                            if (li.AccessUid == accessUid)
                            {
                                cur = li;
                                break;
                            }
                            else
                            {
                                if (li.Writing && DateTime.Now < li.LockTime)
                                    wrt = li;
                            }
                        }

                        // No live writer from another accessor was seen, so the read is granted by
                        // counting it on the caller's own entry or by adding a new entry.
                        if (wrt == null)
                        {
                            if (cur != null)
                            {
                                cur.IncreaseReading();
                            }
                            else
                            {
                                LockInfo li = new LockInfo(accessUid, false);
                                lst.Add(li);
                            }
                        }
                        else
                        {
                            // Waits at most the blocker's remaining lifetime plus 1 ms, and never
                            // less than 3 ms. With 40.7 ms left the cast gives 40, so the wait is
                            // 41 ms; with 1 ms left it gives 2, which is raised to 3. The event
                            // can wake the caller sooner.
                            sleepTime = (int)(wrt.LockTime - DateTime.Now).TotalMilliseconds + 1;
                            if (sleepTime < 3)
                                sleepTime = 3;
                            evnt = wrt.GetWaitEvent();
                        }
                    }
                }
                // The wait runs after intLock is released so the holder can unlock. A null event
                // means the grant was already recorded, and the loop ends.
                if (evnt != null)
                {
                    evnt.WaitOne(sleepTime);
                }
                else
                {
                    break;
                }
            }

            return new Lock(uid, accessUid, false);
        }

        public static void ReadUnlockUid(string uid, DeviceInfo di)
        {
            ReadUnlockUid(uid, di.DeviceId + "_" + di.UserId);
        }
        public static void ReadUnlockUid(string uid, string accessUid)
        {
            // Checked after taking intLock, so this lookup runs against the map guarded.
            lock (intLock)
            {
                // An unknown uid does nothing, and so does an accessor that has no entry in the
                // list.
                if (!currentLocks.ContainsKey(uid))
                    return;
                List<LockInfo> lst = currentLocks[uid];
                foreach (LockInfo li in lst)
                {
                    if (li.AccessUid == accessUid)
                    {
                        li.DecreaseReading();
                        // The entry is removed only when both its counts are zero. Leaving the
                        // loop right after Remove means the changed list is not enumerated
                        // further.
                        if (li.CloseLock())
                        {
                            lst.Remove(li);
                        }
                        break;
                    }
                }
            }
        }

        public static Lock WriteLockUid(string uid, DeviceInfo di)
        {
            return WriteLockUid(uid, di.DeviceId + "_" + di.UserId);
        }
        /// <summary>
        /// Uses the same retry loop as ReadLockUid. The caller's own live entry is reused rather
        /// than treated as a blocker, so an accessor that holds a read lock can also take the write
        /// lock.
        /// </summary>
        public static Lock WriteLockUid(string uid, string accessUid)
        {
            while (true)
            {
                ManualResetEvent evnt = null;
                int sleepTime = 1;
                lock (intLock)
                {
                    ClearLocks();
                    List<LockInfo> lst = null;

                    if (!currentLocks.ContainsKey(uid))
                    {
                        lst = new List<LockInfo>();
                        currentLocks[uid] = lst;
                    }
                    else
                    {
                        lst = currentLocks[uid];
                    }

                    if (lst.Count == 0)
                    {
                        LockInfo li = new LockInfo(accessUid, true);
                        lst.Add(li);
                    }
                    else
                    {
                        LockInfo wrt = null;
                        LockInfo cur = null;
                        foreach (LockInfo li in lst)
                        {
                            if (li.LockTime < DateTime.Now)
                                continue;
                            if (li.AccessUid == accessUid)
                            {
                                cur = li;
                                continue;
                            }
                            else
                            {
                                // Unlike the read path, a reader counts as a blocker too. The
                                // variable holds the last such entry seen in the list.
                                wrt = li;
                            }
                        }
                        // The write is granted only when no other accessor has a live entry.
                        if (wrt == null)
                        {
                            if (cur != null)
                            {
                                cur.IncreaseWriting();
                            }
                            else
                            {
                                LockInfo li = new LockInfo(accessUid, true);
                                lst.Add(li);
                            }
                        }
                        else
                        {
                            // Uses the same bound as the read path, taken from that entry's
                            // deadline. After waking, the whole scan runs again.
                            sleepTime = (int)(wrt.LockTime - DateTime.Now).TotalMilliseconds + 1;
                            if (sleepTime < 3)
                                sleepTime = 3;
                            evnt = wrt.GetWaitEvent();
                        }
                    }
                }
                if (evnt != null)
                {
                    evnt.WaitOne(sleepTime);
                }
                else
                {
                    break;
                }
            }

            return new Lock(uid, accessUid, true);
        }

        public static void WriteUnlockUid(string uid, DeviceInfo di)
        {
            WriteUnlockUid(uid, di.DeviceId + "_" + di.UserId);
        }
        /// <summary>
        /// Mirrors ReadUnlockUid on the write count. The entry stays while reads by the same
        /// accessor remain.
        /// </summary>
        public static void WriteUnlockUid(string uid, string accessUid)
        {
            lock (intLock)
            {
                if (!currentLocks.ContainsKey(uid))
                    return;
                List<LockInfo> lst = currentLocks[uid];
                foreach (LockInfo li in lst)
                {
                    if (li.AccessUid == accessUid)
                    {
                        li.DecreaseWriting();
                        if (li.CloseLock())
                        {
                            lst.Remove(li);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs at the start of every acquisition pass under intLock. Its body is empty, so stale
        /// entries stay in the lists and are only skipped by the LockTime checks.
        /// </summary>
        private static void ClearLocks()
        {
        }
    }
}
