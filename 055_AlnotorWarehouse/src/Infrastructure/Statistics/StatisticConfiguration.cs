using System;
using System.Collections.Generic;
using System.Linq;
using Alnotor.Infrastructure.Statistics.Event;
using Alnotor.Infrastructure.Statistics.Processor;
using Alnotor.Infrastructure.Statistics.Storage;
using Alnotor.Infrastructure.Statistics.Storage.DB;
using Alnotor.Infrastructure.Statistics.Storage.SQLite;

// The statistics session of the desktop wizard (153's WizardStatistics), written from its caller: a configuration
// with a storage and an event processor; each event's rows go into the storage's file as they are sent.
namespace Alnotor.Infrastructure.Statistics
{
    public enum TargetStatisticType
    {
        All
    }

    public class PocoStatisticConfiguration
    {
        /// <summary>
        /// The desktop wizard collects all its statistics (TargetStatisticType.All), so the target selects nothing.
        /// </summary>
        public PocoStatisticConfiguration(TargetStatisticType target)
        {
        }

        public IStatisticStorage Storage { get; set; }
        public IEventProcessor EventProcessor { get; set; }
        public bool AutoStart { get; set; }
    }
}

namespace Alnotor.Infrastructure.Statistics.Processor
{
    public interface IEventProcessor
    {
        void Process(IEvent ev, IStatisticStorage storage);
    }

    /// <summary>
    /// Stores each event the moment it is sent.
    /// </summary>
    public class ImmediatelyEventProcessor : IEventProcessor
    {
        public void Process(IEvent ev, IStatisticStorage storage)
        {
            if (storage != null)
                storage.Store(ev);
        }
    }
}

namespace Alnotor.Infrastructure.Statistics.Storage
{
    public interface IStatisticStorage
    {
        void Store(IEvent ev);
    }

    /// <summary>
    /// The field a row is keyed by (its name and value).
    /// </summary>
    public class IDField
    {
        public IDField(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public object Value { get; private set; }
    }

    /// <summary>
    /// One row of a statistics table: its key field and named values. As IData it counts one per table and key.
    /// </summary>
    public class DictionaryData : IData
    {
        public DictionaryData(string tableName, bool replace = false)
        {
            TableName = tableName;
            Replace = replace;
            Date = DateTime.Now;
        }

        public string TableName { get; private set; }
        public IDField Id { get; set; }
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public void Add(string name, object value)
        {
            Values[name] = value;
        }

        public string Category { get { return TableName; } }
        public string Name { get { return Id == null ? "" : Convert.ToString(Id.Value); } }
        public DateTime Date { get; private set; }
        public long Value { get { return 1; } }
        public bool Replace { get; private set; }
    }
}

namespace Alnotor.Infrastructure.Statistics.Storage.SQLite
{
    /// <summary>
    /// The statistics file that the session's rows are written to and that is uploaded; its rows are plain text
    /// lines, so the password protects nothing.
    /// </summary>
    public class SQLiteFile
    {
        public SQLiteFile(string path, string password)
        {
            Path = path;
        }

        public string Path { get; private set; }
    }
}

namespace Alnotor.Infrastructure.Statistics.Storage.DB
{
    /// <summary>
    /// Appends each event's rows to the statistics file, one line a row: table, key and values.
    /// </summary>
    public class DBStatisticStorage : IStatisticStorage
    {
        private readonly SQLiteFile file;

        public DBStatisticStorage(SQLiteFile file)
        {
            this.file = file;
        }

        public void Store(IEvent ev)
        {
            var lines = ev.GetData().OfType<DictionaryData>().Select(d => string.Join("\t",
                new[] { d.TableName, d.Id == null ? "" : d.Id.Name + "=" + d.Name }.Concat(d.Values.Select(v => v.Key + "=" + Convert.ToString(v.Value)))));
            lock (file)
                System.IO.File.AppendAllLines(file.Path, lines);
        }
    }
}

namespace Alnotor.Infrastructure.Statistics.Event
{
    /// <summary>
    /// An event made of the rows it is given.
    /// </summary>
    public class SimpleEvent : IEvent
    {
        private readonly IData[] data;

        public SimpleEvent(params IData[] data)
        {
            this.data = data;
        }

        public IEnumerable<IData> GetData()
        {
            return data;
        }

        public bool Important { get { return false; } }
    }

    /// <summary>
    /// The event that describes this computer (name, system, processor count).
    /// </summary>
    public static class ComputerInfoEvent
    {
        public static void SendOnlyComputerInfo()
        {
            var data = new DictionaryData("ComputerInfo", true) { Id = new IDField("MachineId", WinMachineHardwareId.WinPrefixValue()) };
            data.Add("OS", Environment.OSVersion.ToString());
            data.Add("ProcessorCount", Environment.ProcessorCount);
            data.Add("Is64Bit", Environment.Is64BitOperatingSystem);
            Statistic.Instance.SendEvent(new SimpleEvent(data));
        }
    }
}
