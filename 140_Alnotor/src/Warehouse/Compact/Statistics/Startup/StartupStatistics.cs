/*
 * Collector that enqueues one fixed Info package announcing that the Android client launched,
 * addressed to its sender ids. Start triggers that collection immediately, and Stop does nothing,
 * so the package is queued only at startup.
 */
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact.Statistics.Startup
{
    public class StartupStatistics : StatisticsCollector
    {
        public StartupStatistics(string[] sendersIds) : base(sendersIds)
        {
        }

        public override void Start()
        {
            Collect();
        }

        public override void Collect()
        {
            StatisticsManager.EnqueuePackage(new StatisticsPackage(
                "Android client launched",
                "Info",
                "Android client launched",
                new Dictionary<string, object>(),
                SendersIds
            ));
        }

        public override void Stop()
        {
        }
    }
}
