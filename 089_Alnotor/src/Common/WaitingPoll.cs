/*
 * Waits for a condition by calling it again and again with a sleep in between, until it returns
 * true or a given time span has passed.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace Alnotor.Common
{
    /// <summary>
    /// Ожидание условия с периодическим опросом, без блокировки по WaitOne()
    /// </summary>
    public class WaitingPoll
    {
        public static readonly TimeSpan DEFAULT_POLL_INTERVAL = new TimeSpan(0, 0, 0, 0, 100);

        public WaitingPoll(Func<bool> conditionReady)
            : this(DEFAULT_POLL_INTERVAL, conditionReady)
        {
        }

        public WaitingPoll(TimeSpan pollInterval, Func<bool> conditionReady)
        {
            // Intervals at or below 100 ms are raised to 100 ms, so 20 ms becomes 100 ms while 250
            // ms is kept.
            PollInterval = pollInterval <= DEFAULT_POLL_INTERVAL ? DEFAULT_POLL_INTERVAL : pollInterval;
            ConditionReady = conditionReady;
        }

        public TimeSpan PollInterval { get; private set; }
        public Func<bool> ConditionReady { get; private set; }

        public bool IsTimeout(TimeSpan span)
        {
            Stopwatch time = new Stopwatch();
            time.Start();

            // A span of 100 ms or less evaluates the condition once and returns without
            // waiting.
            if (span <= DEFAULT_POLL_INTERVAL) return !ConditionReady.Invoke();

            // Example: with a one-second span and a 100 ms interval the condition is called about
            // ten times, and the last sleep can run past the span before the loop ends with true.
            while (time.Elapsed < span)
            {
                if (ConditionReady.Invoke())
                    return false;
                Thread.Sleep(PollInterval);
            }

            time.Stop();
            return true;
        }
    }
}
