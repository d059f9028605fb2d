/*
 * Runs the current exchanger's in-document exchange on a thread-pool timer through one shared
 * instance. Start and Stop are reference-counted under one lock: the first Start creates the timer
 * and the matching last Stop disposes it. Each tick stops the timer, runs the exchange, logs any
 * exception and then restarts the timer, so runs never overlap.
 */
using System;
using System.Threading;

namespace Alnotor.Warehouse.Compact.Exchanging
{
    public class InDocumentExchangeHelper
    {
        static InDocumentExchangeHelper _instance;
        public static InDocumentExchangeHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new InDocumentExchangeHelper();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Milliseconds, used as both the first delay and the repeat period; ResumeTimer reads it
        /// again, so a new value applies from the next tick.
        /// </summary>
        private int _timeout = 10 * 1000;

        object _syncObj = new object();

        /// <summary>
        /// Number of Start calls not yet matched by Stop; the timer exists only while this is above
        /// zero.
        /// </summary>
        int _startCounter = 0;
        Timer _timer;

        private InDocumentExchangeHelper()
        {
        }

        public int Timeout
        {
            get
            {
                return _timeout;
            }
            set
            {
                _timeout = value;
            }
        }

        public void Start()
        {
            lock (_syncObj)
            {
                _startCounter++;
                // Example: two Starts then one Stop leave the count at 1 and the timer running.
                if (_startCounter > 1)
                {
                    //таймер уже запущен;
                    return;
                }

                _timer = new Timer(OnTimer, null, Timeout, Timeout);
            }
        }


        public void Stop()
        {
            lock (_syncObj)
            {
                // Extra Stop calls are ignored, so the count never goes below zero.
                if (_startCounter <= 0) return;

                _startCounter--;
                if (_startCounter > 0)
                {
                    return;
                }

                if (_timer != null)
                {
                    // Both values are -1, which is Timeout.Infinite, so the timer is disabled
                    // before it is disposed.
                    _timer.Change(-1, -1);
                    _timer.Dispose();
                    _timer = null;
                }
            }
        }


        private void SuspendTimer()
        {
            lock (_syncObj)
            {
                if (_timer != null)
                {
                    _timer.Change(-1, -1);
                }
            }
        }

        private void ResumeTimer()
        {
            lock (_syncObj)
            {
                if (_timer != null)
                {
                    _timer.Change(Timeout, Timeout);
                }
            }
        }

        private void OnTimer(object state)
        {
            try
            {
                // Pausing first keeps a long exchange from overlapping the next tick. If Stop
                // disposed the timer meanwhile, ResumeTimer finds it null and does nothing.
                SuspendTimer();
                if (AdvDataExchanger.CurrentExchanger != null)
                {
                    AdvDataExchanger.CurrentExchanger.ExchangeInDocumentProcess();
                }
            }
            catch (Exception ex)
            {
                Log.Write("In document exchange", ex);
            }
            finally
            {
                ResumeTimer();
            }
        }
    }
}
