// Stand-in for the Octane SDK's reader settings, features and status (see ImpinjReader.cs): four antennas and four
// GPOs; the tag filter decides which tags an inventory reports.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Impinj.OctaneSdk
{
    public enum ReaderMode { AutoSetDenseReader, MaxThroughput, DenseReaderM4, DenseReaderM8 }
    public enum SearchMode { ReaderSelected, SingleTarget, DualTarget, TagFocus }
    public enum ReportMode { Individual, BatchAfterStop, WaitForQuery }
    public enum TagFilterMode { None, OnlyFilter1, OnlyFilter2, Filter1AndFilter2, Filter1OrFilter2 }
    public enum TagFilterOp { Match, NotMatch }

    public class Settings
    {
        public ReaderMode ReaderMode { get; set; }
        public SearchMode SearchMode { get; set; }
        public ushort Session { get; set; }
        public ReportConfig Report { get; } = new ReportConfig();
        public FilterSettings Filters { get; } = new FilterSettings();
        public KeepaliveConfig Keepalives { get; } = new KeepaliveConfig();
        public AntennaConfigGroup Antennas { get; } = new AntennaConfigGroup();
        public List<GpoConfig> Gpos { get; } = Enumerable.Range(1, 4).Select(i => new GpoConfig { PortNumber = (ushort)i }).ToList();
    }

    public class ReportConfig
    {
        public ReportMode Mode { get; set; }
        public bool IncludeAntennaPortNumber { get; set; }
        public bool IncludeSeenCount { get; set; }
        public bool IncludeLastSeenTime { get; set; }
        public bool IncludeFirstSeenTime { get; set; }
        public bool IncludeCrc { get; set; }
        public bool IncludePcBits { get; set; }
        public bool IncludePeakRssi { get; set; }
    }

    public class KeepaliveConfig
    {
        public bool Enabled { get; set; }
        public uint PeriodInMs { get; set; }
        public bool EnableLinkMonitorMode { get; set; }
        public ushort LinkDownThreshold { get; set; }
    }

    public class TagFilter
    {
        public TagFilterOp FilterOp { get; set; }
        public MemoryBank MemoryBank { get; set; }
        public string TagMask { get; set; }
        public ushort BitPointer { get; set; }
        public int BitCount { get; set; }

        internal bool Passes(FieldTag tag)
        {
            return tag.Matches(MemoryBank, BitPointer, TagMask) == (FilterOp == TagFilterOp.Match);
        }
    }

    public class FilterSettings
    {
        public TagFilterMode Mode { get; set; }
        public TagFilter TagFilter1 { get; } = new TagFilter();
        public TagFilter TagFilter2 { get; } = new TagFilter();

        internal bool Passes(FieldTag tag)
        {
            switch (Mode)
            {
                case TagFilterMode.OnlyFilter1: return TagFilter1.Passes(tag);
                case TagFilterMode.OnlyFilter2: return TagFilter2.Passes(tag);
                case TagFilterMode.Filter1AndFilter2: return TagFilter1.Passes(tag) && TagFilter2.Passes(tag);
                case TagFilterMode.Filter1OrFilter2: return TagFilter1.Passes(tag) || TagFilter2.Passes(tag);
                default: return true;
            }
        }
    }

    public class AntennaConfig
    {
        public ushort PortNumber { get; set; }
        public bool IsEnabled { get; set; } = true;
        public bool MaxTxPower { get; set; } = true;
        public double TxPowerInDbm { get; set; }
    }

    public class AntennaConfigGroup : IEnumerable<AntennaConfig>
    {
        private readonly List<AntennaConfig> _antennas = Enumerable.Range(1, 4).Select(i => new AntennaConfig { PortNumber = (ushort)i }).ToList();

        public AntennaConfig GetAntenna(ushort portNumber)
        {
            return _antennas.FirstOrDefault(a => a.PortNumber == portNumber) ?? new AntennaConfig { PortNumber = portNumber, IsEnabled = false };
        }

        public IEnumerator<AntennaConfig> GetEnumerator()
        {
            return _antennas.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class GpoConfig
    {
        public ushort PortNumber { get; set; }
    }

    public class TxPowerTableEntry
    {
        public ushort Index { get; set; }
        public double Dbm { get; set; }
    }

    public class FeatureSet
    {
        public string ModelName { get; set; }
        public string SerialNumber { get; set; }
        public List<TxPowerTableEntry> TxPowers { get; set; }
    }

    public class AntennaStatus
    {
        public ushort PortNumber { get; set; }
        public bool IsConnected { get; set; }
    }

    public class AntennaStatusGroup
    {
        public AntennaStatus GetAntenna(ushort portNumber)
        {
            return new AntennaStatus { PortNumber = portNumber, IsConnected = portNumber >= 1 && portNumber <= 4 };
        }
    }

    public class Status
    {
        public AntennaStatusGroup Antennas { get; } = new AntennaStatusGroup();
    }
}
