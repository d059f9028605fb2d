using System;
using System.Diagnostics;
using System.Threading;

namespace Alnotor.Core.Helpers
{
    public static class LoopHelper
    {
        /// <summary>
        /// Calls attempt every period milliseconds until it returns true or timeout milliseconds have passed (at
        /// least once), then hands the last result to completed.
        /// </summary>
        public static void Do(int timeout, int period, Func<bool> attempt, Action<bool> completed)
        {
            var watch = Stopwatch.StartNew();
            bool ok = attempt();
            while (!ok && watch.ElapsedMilliseconds < timeout)
            {
                Thread.Sleep(period);
                ok = attempt();
            }
            completed(ok);
        }
    }
}
