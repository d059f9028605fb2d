/*
 * Tracks registered threads and logs the stack trace of any live thread that has run longer than a
 * timeout, then stops tracking it. The constructor starts a pool work item that wakes every half
 * timeout. AddThread hands out ids and RemoveThread drops them. All three share _watchList and
 * lock on it. A reported thread is removed, so it is reported once.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;

namespace Alnotor.Hosting
{
    public class WorkThreadWatcher
    {
        private Dictionary<UInt32, WorkThreadInfo> _watchList = new Dictionary<UInt32, WorkThreadInfo>();
        private int _watchTimeout = 60000;
        private UInt32 _threadCounter = 0;

        public WorkThreadWatcher(int timeout = 60000)
        {
            _watchTimeout = timeout;
            // The watch loop runs on a pool thread and never returns unless an exception ends it.
            ThreadPool.QueueUserWorkItem(WatchProc);
        }

        public UInt32 AddThread(Thread thread)
        {
            lock (_watchList)
            {
                // Ids start at 0 and grow by one per call.
                UInt32 threadId = _threadCounter++;
                WorkThreadInfo info = new WorkThreadInfo()
                {
                    ThreadObject = thread,
                    StartedTime = DateTime.Now,
                    Id = threadId
                };
                _watchList.Add(threadId, info);

                CassiniLog.Instance.Write("AddThread => " + threadId);
                return threadId;
            }
        }

        public void RemoveThread(UInt32 threadId)
        {
            lock (_watchList)
            {
                // Ids that are unknown or already removed are ignored.
                if (_watchList.ContainsKey(threadId))
                {
                    CassiniLog.Instance.Write("RemoveThread => " + threadId);
                    _watchList.Remove(threadId);
                }
            }
        }

        private void WatchProc(Object state)
        {
            try
            {
                List<UInt32> removeList = new List<uint>();
                while (true)
                {
                    // With the default 60000, the check runs every 30000 ms, so an overrunning
                    // thread is reported between about 60 and 90 seconds after it was added.
                    Thread.Sleep(_watchTimeout/2);
                    lock (_watchList)
                    {
                        // Ids are collected first because removing entries while enumerating the
                        // dictionary would throw.
                        removeList.Clear();
                        foreach (var pair in _watchList.Values)
                        {
                            // Dead threads stay in the list until RemoveThread is called for them.
                            if (pair.ThreadObject.IsAlive && (DateTime.Now - pair.StartedTime).TotalMilliseconds >= _watchTimeout)
                            {
                                DebugThreadStack(pair.ThreadObject);
                                removeList.Add(pair.Id);
                            }
                        }
                        // RemoveThread takes the same lock again; C# locks are reentrant, so this
                        // does not block.
                        foreach (var id in removeList) RemoveThread(id);
                    }
                }
            }
            catch (Exception ex)
            {
                // After an exception the loop has exited, so no further checks run.
                CassiniLog.Instance.Write("WatchProc", ex);
            }
        }

        private void DebugThreadStack(Thread thread)
        {
            // Only a thread that was not already suspended is suspended here and resumed
            // afterwards, leaving an already-suspended thread as it was.
            bool suspend = thread.ThreadState == System.Threading.ThreadState.Suspended;
            if (!suspend) thread.Suspend();
            try
            {
                // This StackTrace constructor reads another thread's stack, which needs that
                // thread suspended; false omits file and line information.
                var stackTrace = new StackTrace(thread, false);
                CassiniLog.Instance.Write("Thread is working too long.\r\n" + stackTrace.ToString());
            }
            finally { if (!suspend) thread.Resume(); }
        }
    }

    public class WorkThreadInfo
    {
        private UInt32 _id;
        private Thread _threadObject;
        private DateTime _startedTime;

        public Thread ThreadObject { get { return _threadObject; } set { _threadObject = value; } }
        public DateTime StartedTime { get { return _startedTime; } set { _startedTime = value; } }
        public UInt32 Id { get { return _id; } set { _id = value; } }

    }
}
