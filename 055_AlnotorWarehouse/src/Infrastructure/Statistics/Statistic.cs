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

        /// <summary>
        /// The configuration given at Init (storage and event processor); null before Init and after Dispose.
        /// </summary>
        public PocoStatisticConfiguration Configuration { get; private set; }

        public bool IsInitialized
        {
            get { return Configuration != null; }
        }

        public void Init(PocoStatisticConfiguration configuration)
        {
            Configuration = configuration;
        }

        /// <summary>
        /// Ends the session: the counters are dropped and the configuration released.
        /// </summary>
        public void Dispose()
        {
            lock (counters)
                counters.Clear();
            Configuration = null;
        }

        public void SendEvent(IEvent ev)
        {
            if (ev == null)
                return;
            if (Configuration != null && Configuration.EventProcessor != null)
                Configuration.EventProcessor.Process(ev, Configuration.Storage);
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
