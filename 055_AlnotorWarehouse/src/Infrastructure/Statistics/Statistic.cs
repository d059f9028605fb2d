using System;
using System.Collections.Generic;
using Alnotor.Infrastructure.Statistics.Event;
using Alnotor.Infrastructure.Statistics.Storage;

namespace Alnotor.Infrastructure.Statistics
{
    /// <summary>
    /// Keeps the counters of the statistics events sent during the run, per category, name and day.
    /// </summary>
    public class Statistic
    {
        private static readonly Statistic instance = new Statistic();
        private readonly Dictionary<string, long> counters = new Dictionary<string, long>();

        public static Statistic Instance
        {
            get { return instance; }
        }

        public void SendEvent(IEvent ev)
        {
            if (ev == null)
                return;
            lock (counters)
            {
                foreach (IData data in ev.GetData())
                {
                    string key = data.Category + "|" + data.Name + "|" + data.Date.ToString("yyyy-MM-dd");
                    long old;
                    counters.TryGetValue(key, out old);
                    counters[key] = data.Replace ? data.Value : old + data.Value;
                }
            }
        }

    }
}
