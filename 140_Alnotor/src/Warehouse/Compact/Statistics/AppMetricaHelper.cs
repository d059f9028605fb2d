using System;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse.Compact.Statistics
{
    public static class AppMetricaHelper
    {
        /// <summary>
        /// Stays null until SetReporter runs, so events reported earlier are dropped, not queued.
        /// </summary>
        private static Action<string, string>? _reportEvent;

        /// <summary>
        /// Replaces any earlier reporter, so the last call wins.
        /// </summary>
        public static void SetReporter(Action<string, string> reportEvent)
        {
            _reportEvent = reportEvent;
        }

        public static void ReportEvent(string eventName, string value)
        {
            // A null or empty event name is also dropped without calling the reporter.
            if (string.IsNullOrEmpty(eventName) || _reportEvent == null)
            {
                return;
            }

            try
            {
                // A null value reaches the reporter as an empty string.
                _reportEvent(eventName, value ?? string.Empty);
            }
            catch
            {
                //метрику отправляем, если она выполнена, не больше
            }
        }
    }
}
