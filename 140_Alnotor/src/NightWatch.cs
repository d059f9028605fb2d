using System.Collections.Generic;
using System.Threading;

namespace Alnotor
{
    /// <summary>
    /// Holds a reference to each worker thread the client starts (the exchange, device and form threads) while it
    /// runs. Written from its callers.
    /// </summary>
    public static class NightWatch
    {
        private static readonly List<Thread> threads = new List<Thread>();

        public static void AddThreadRef(Thread thread)
        {
            lock (threads)
            {
                threads.RemoveAll(t => t.ThreadState == ThreadState.Stopped);
                threads.Add(thread);
            }
        }
    }
}
