using System.Threading;

namespace Alnotor.Diagnostics
{
    /// <summary>
    /// Debounces a callback: the action runs once no Add call has arrived during a whole timer
    /// interval, then the checker goes idle until the next Add.
    /// </summary>
    internal class ThreadTimeChecker
    {

        #region constructor


        internal ThreadTimeChecker(MethodInvoker action, int interval)
        {
            this.action = action;
            this.interval = interval;
            CreateTimer();
        }

        #endregion


        #region methods

        private void CreateTimer()
        {
            lock (lockObject)
            {
                if (timer == null)
                {
                    callsCount = 0;
                    // Due time and period are both the interval, so the timer keeps ticking until
                    // a quiet tick disposes it.
                    timer = new Timer(new TimerCallback(Timer_Tick), null, interval, interval);
                }
                else
                {
                    callsCount++;
                }
            }
        }

        private void Timer_Tick(object state)
        {
            // A tick that sees calls since the last tick only resets the count and waits one more
            // interval; e.g. with 2000 ms, steady calls every second keep postponing the action.
            if (callsCount > 0)
            {
                callsCount = 0;
                return;
            }
            lock (lockObject)
            {
                if (timer != null)
                {
                    timer.Dispose();
                    timer = null;
                }
                // Runs under the lock, so a concurrent CreateTimer waits until the action has
                // finished.
                action();
            }
        }

        /// <summary>
        /// Restarts the timer after it went idle; otherwise records one more call to postpone the
        /// pending action.
        /// </summary>
        internal void Add()
        {
            if (timer == null)
            {
                CreateTimer();
                return;
            }
            callsCount++;
        }

        #endregion

        #region vars

        private int callsCount = 0;
        private object lockObject = new object();
        private Timer timer = null;

        private MethodInvoker action = null;
        private int interval = 1000;

        #endregion


        #region properties

        internal bool IsIdle
        {
            get
            {
                return timer == null;
            }
        }

        #endregion

    }
}
