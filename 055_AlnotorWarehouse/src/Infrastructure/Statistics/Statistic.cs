using System;
using System.Collections.Generic;
using Alnotor.Infrastructure.Statistics.Event;
using Alnotor.Infrastructure.Statistics.Storage;

namespace Alnotor.Infrastructure.Statistics
{
    /// <summary>
    /// Writes the statistics events to the journal (the program's log, as Journal entries): each counter of an event
    /// with its total for the day, kept per category, name and day during the run.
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
                    string key = data.Category + " " + data.Name + " " + data.Date.ToString("yyyy-MM-dd");
                    long old;
                    counters.TryGetValue(key, out old);
                    long total = data.Replace ? data.Value : old + data.Value;
                    counters[key] = total;
                    Log.Write(string.Format("STAT: {0} = {1}", key, total), Log.LogType.Journal);
                }
            }
        }

    }
}
