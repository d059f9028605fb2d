/*
 * Records per-call timings and writes them as aggregated rows into a SQLite statistics table. Add
 * buffers one entry per call under lockList; a batch is cut off when it holds at least 1000
 * entries and more than five minutes have passed, or when Flush or Dispose is called. AddToSummary
 * then runs outside lockList, so callers are not held up by the inserts. It writes one overall row
 * for the batch and one row per method name. The constructor either reuses the last matching file
 * in the directory or builds a new timestamped file name.
 */
using Alnotor.Warehouse.SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Diagnostics;

namespace Alnotor.StatisticConnectors
{
    public class StatisticComConnection:IDisposable
    {
        SQLiteTableStat table;
        List<StatComConnection> list = new List<StatComConnection>();
        object lockList = new object();
        object lockListSummary = new object();
        Stopwatch stopwatch;
        const int fiveMinutes = 300000;
        /// <summary>
        /// Files are sorted by full name, ignoring case, and the last one is reused. With a shared
        /// prefix, the yyyyMMddHHmmssff stamp makes that order follow creation time. When nothing
        /// matches, only a path is built here.
        /// </summary>
        private static string GetCurrentSqLiteFile(string dirName, string pref)
        {
            DirectoryInfo dir = new DirectoryInfo(dirName);
            var files = dir.GetFiles(pref + "*.sqlite").OrderBy(f => f.FullName, StringComparer.CurrentCultureIgnoreCase).ToArray();
            FileInfo lastFile = files.LastOrDefault();            
            if (lastFile != null)
                return lastFile.FullName;            
            return Path.Combine(dirName, pref + DateTime.Now.ToString("yyyyMMddHHmmssff") + ".sqlite");            
        }
        public StatisticComConnection(string dirName, string prefFileName = "StatCon")
        {
            string fileName = GetCurrentSqLiteFile(dirName, prefFileName);
            SQLiteFile file = SQLiteStatFile.GetStatFile(fileName, SQLiteFile.OpenType.Read | SQLiteFile.OpenType.Write);
            table = new SQLiteTableStat(file);
        }
        /// <summary>
        /// Converts Stopwatch ticks to milliseconds rounded to three decimals. For example, with a
        /// Frequency of 10,000,000, 25,000 ticks give 2.5 ms.
        /// </summary>
        private decimal GetMillisecondTime(long tics)
        {
            long freq = Stopwatch.Frequency;
            return Math.Round((decimal)((double)tics / freq * 1000), 3);
        }
        /// <summary>
        /// Callers only pass a non-empty batch, which Max and Min here rely on. A total of zero
        /// ticks is raised to 1 so that the percentages below never divide by zero.
        /// </summary>
        private void AddToSummary(StatComConnection[] temp, long period, DateTime tempBeginCount)
        {
            long SumTimeCall = temp.Sum(t => t.TimeCall);
            if(SumTimeCall == 0)                
                SumTimeCall =1;
            // Groups the batch by method name and sums each group's ticks. PercentTimeCall is that
            // group's share of the batch total; for example, 300 of 1200 ticks gives 25.00. The
            // query is lazy and runs only in the foreach below, inside the lock.
            IEnumerable<SummaryStatComConnection> summaries = temp
                .GroupBy(line => line.MethodName)
                .Select(gr => new { gr, countCalls = gr.Count() })
                .Select(e => new { gr = e.gr, countCalls = e.countCalls, CountError = e.gr.Where(l => l.isError).Count() })
                .Select(e => new { gr = e.gr, countCalls = e.countCalls, CountError = e.CountError, grTimeCall = e.gr.Sum(t => t.TimeCall) })
                .Select(e=> new SummaryStatComConnection
                {
                    Period = period,
                    TimeCall = GetMillisecondTime( e.grTimeCall),
                    MethodName = e.gr.Key,
                    MaxTimeCall =GetMillisecondTime(e.gr.Max(l=>l.TimeCall)),
                    MinTimeCall = GetMillisecondTime(e.gr.Min(l => l.TimeCall)),
                    ErrorCount =e.CountError,
                    CountCall = e.countCalls,
                    BeginCount =tempBeginCount,
                    PercentTimeCall = Math.Round((decimal)((double)e.grTimeCall / SumTimeCall * 100), 2),
                });
            // lockListSummary keeps batches handed over by different threads from interleaving
            // their rows.
            lock (lockListSummary)
            {
                // The overall row is built from the whole batch and is written before the
                // per-method rows.
                SummaryStatComConnection summary = new SummaryStatComConnection(period, GetMillisecondTime(SumTimeCall), String.Empty, (long)temp.Length, GetMillisecondTime(temp.Max(l => l.TimeCall)), temp.Where(l => l.isError).Count(), tempBeginCount,100,
                                                                GetMillisecondTime(temp.Min(l => l.TimeCall)));
                table.AddStat(summary);                
                foreach (SummaryStatComConnection item in summaries)
                {
                    table.AddStat(item);
                }            
            }
        }
        /// <summary>
        /// Wall-clock start of the batch currently being collected; it is stored in each row as
        /// BeginCount.
        /// </summary>
        DateTime beginCount { get; set; }
        /// <summary>
        /// Optional, because Add starts the stopwatch itself on the first call if Start was not
        /// called.
        /// </summary>
        public void Start()
        {            
            stopwatch = Stopwatch.StartNew();
            beginCount = DateTime.Now;            
        }
        /// <summary>
        /// Stores sw.ElapsedTicks, so the caller must pass the stopwatch that timed the call; the
        /// value is in ticks, not milliseconds. Both conditions must hold. For example, 1000 calls
        /// in two minutes keep the batch growing until five minutes have passed.
        /// </summary>
        public void Add(Stopwatch sw, string methodName, bool isError)
        {
            StatComConnection[] temp = null;
            DateTime tempBeginCount = new DateTime();
            long tempPeriod = 0;
            lock (lockList)
            {
                if(stopwatch == null)
                {
                    stopwatch = Stopwatch.StartNew();
                    beginCount = DateTime.Now;
                }
                list.Add(new StatComConnection(sw.ElapsedTicks,methodName,isError));
                if (list.Count >= 1000 && (DateTime.Now - beginCount).TotalMilliseconds > fiveMinutes)
                {
                    tempBeginCount = beginCount;
                    // Period is the elapsed batch time in milliseconds. The stopwatch and
                    // beginCount then restart for the next batch while the lock is still held.
                    stopwatch.Stop();
                    temp = list.ToArray();
                    list.Clear();
                    tempPeriod = stopwatch.ElapsedMilliseconds;
                    stopwatch.Stop();
                    stopwatch.Reset();
                    stopwatch.Start();
                    beginCount = DateTime.Now;                    
                }
            }
            // Aggregation and inserts happen after the lock is released, using the copied array.
            if(temp!=null)
            {                
                AddToSummary(temp, tempPeriod, tempBeginCount);                                
            }
        }
        /// <summary>
        /// Writes whatever is buffered, even below 1000 entries. A non-empty list implies that Add
        /// has already created the stopwatch.
        /// </summary>
        public void Flush()
        {
            DateTime tempBeginCount = new DateTime();
            StatComConnection[] temp = null;
            long tempPeriod = 0;
            lock (lockList)
            {
                if (list.Count > 0)
                {
                    tempBeginCount = beginCount;
                    stopwatch.Stop();                    
                    temp = list.ToArray();
                    list.Clear();
                    tempPeriod = stopwatch.ElapsedMilliseconds;
                    stopwatch.Stop();
                    stopwatch.Reset();
                    stopwatch.Start();
                }
            }
            if (temp != null)
            {
                AddToSummary(temp, tempPeriod, tempBeginCount);                                            
            }
        }
        #region IDisposable Support
        private bool disposedValue = false; // Для определения избыточных вызовов

        /// <summary>
        /// The flag is set first so that repeated calls do nothing. Flush runs before the table is
        /// disposed so that buffered entries are still written.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
                Flush();                
                table.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }    
    /// <summary>
    /// The StatCalls table has ten columns; BeginCount is stored as text.
    /// </summary>
    public class SQLiteTableStat : SQLiteTable
    {
        public const string TABLE_Stat = "StatCalls";
        public SQLiteTableStat(global::Alnotor.Warehouse.SQLite.SQLiteFile file)
            : base(file, TABLE_Stat,
                new SQLiteField[]
                {
                    new SQLiteField("BeginCount", typeof(string), false, false, true),
                    new SQLiteField("MethodName", typeof(string), false, false, true),
                    new SQLiteField("Period", typeof(long), false, false, true),
                    new SQLiteField("TimeCall", typeof(decimal), false, false, true),
                    new SQLiteField("CountCall", typeof(long), false, false, true),
                    new SQLiteField("PercentTimeCall", typeof(decimal), false, false, true),
                    new SQLiteField("MaxTimeCall", typeof(decimal), false, false, true),
                    new SQLiteField("MinTimeCall", typeof(decimal), false, false, true),
                    new SQLiteField("Average", typeof(decimal), false, false, true),
                    new SQLiteField("ErrorCount", typeof(long), false, false, true)
                },
                null)
        {
            
        }
        List<SQLiteFieldValue> GetStatValues(SummaryStatComConnection ss)
        {
            List<SQLiteFieldValue> values = new List<SQLiteFieldValue>();
            // The time is formatted as year-first text with hundredths of a second.
            values.Add(new SQLiteFieldValue("BeginCount", ss.BeginCount.ToString("yyyy-MM-dd HH:mm:ss.ff")));
            values.Add(new SQLiteFieldValue("MethodName", ss.MethodName));
            values.Add(new SQLiteFieldValue("Period", ss.Period));
            values.Add(new SQLiteFieldValue("TimeCall", ss.TimeCall));
            values.Add(new SQLiteFieldValue("CountCall", ss.CountCall));
            values.Add(new SQLiteFieldValue("PercentTimeCall", ss.PercentTimeCall));
            values.Add(new SQLiteFieldValue("MaxTimeCall", ss.MaxTimeCall));
            values.Add(new SQLiteFieldValue("MinTimeCall", ss.MinTimeCall));
            values.Add(new SQLiteFieldValue("Average", ss.Average));
            values.Add(new SQLiteFieldValue("ErrorCount", ss.ErrorCount));
            return values;
        }
        /// <summary>
        /// Only SQLiteException is logged and swallowed, so one failed row does not stop the
        /// remaining rows of a batch. Other exceptions propagate to the caller.
        /// </summary>
        public void AddStat(SummaryStatComConnection ss)
        {
            List<SQLiteFieldValue> values = GetStatValues(ss);
            try
            {
                Insert(values);
            }
            catch (System.Data.SQLite.SQLiteException ex)
            {
                Log.Write("Ошибка добавления статистики.", ex);
            }
        }
    }
    public class SQLiteStatFile : SQLiteFile
    {
        protected SQLiteStatFile(string fileName, OpenType openType)
            : base(fileName, openType) 
        {
            
        }
        /// <summary>
        /// Creates the file wrapper with the given open mode and returns it as the base SQLiteFile
        /// type.
        /// </summary>
        public static SQLiteFile GetStatFile(string fileName, OpenType openType)
        {
            SQLiteFile statFile = new SQLiteStatFile(fileName, openType);            
            return statFile;
        }
    }
}
