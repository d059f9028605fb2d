/*
 * Collector that enqueues one fixed Info package announcing that the Android client closed,
 * addressed to its sender ids. Start does nothing, and Stop triggers that collection, so the
 * package is queued only at shutdown.
 */
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact.Statistics.Shutdown
{
    public class ShutdownStatistics : StatisticsCollector
    {
        public ShutdownStatistics(string[] sendersIds) : base(sendersIds)
        {
        }

        public override void Start()
        {
        }

        public override void Collect()
        {
            StatisticsManager.EnqueuePackage(new StatisticsPackage(
                "Android client closed",
                "Info",
                "Android client closed",
                new Dictionary<string, object>(),
                SendersIds
            ));
        }

        public override void Stop()
        {
            Collect();
        }
    }
}
