using System;

namespace Alnotor.Infrastructure.Statistics.Storage
{
    /// <summary>
    /// A counter aggregated per day under its category and name.
    /// </summary>
    public class DictionaryAggregateData : IData
    {
        public string Category { get; private set; }
        public string Name { get; private set; }
        public DateTime Date { get; private set; }
        public long Value { get; private set; }
        public bool Replace { get; private set; }

        public static DictionaryAggregateData CreatePerDayCounter(string category, string name, DateTime date, bool replace, long value)
        {
            return new DictionaryAggregateData { Category = category, Name = name, Date = date.Date, Replace = replace, Value = value };
        }
    }
}
