// Stand-in for Impinj's Octane SDK (ImpinjReader and its settings, op sequences, reports and events): only the
// members 071's ImpinjRfidReader and ImpinjReaderWrapper call. No reader is attached to these machines, so the stand-in
// plays a Speedway reader at any address and works on the tags a test places in ImpinjReader.Field: between Start and
// Stop it reports, every 100 ms, each tag on an enabled antenna that the settings' tag filter lets through
// (TagsReported), then runs the op sequences whose target the tag matches and reports their results (TagOpComplete):
// reads give the bank words, writes change them. Banks are numbered as in EPC Gen2; bit pointers count from the start
// of the bank. A reader in another process (the data server's) starts with the tags listed in Impinj.Field.txt in its
// program's folder, when there is one: one tag a line, its EPC and TID in hex.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Impinj.OctaneSdk
{
    public class ImpinjReader
    {
        public delegate void AntennaEventHandler(ImpinjReader reader, AntennaEvent e);
        public delegate void ConnectAsyncCompleteHandler(ImpinjReader reader, ConnectAsyncResult result, string errorMessage);
        public delegate void ConnectionLostHandler(ImpinjReader reader);
        public delegate void DiagnosticsReportedHandler(ImpinjReader reader, DiagnosticReport report);
        public delegate void GpiChangedHandler(ImpinjReader reader, GpiEvent e);
        public delegate void KeepaliveHandler(ImpinjReader reader);
        public delegate void ReaderStartedEventHandler(ImpinjReader reader, ReaderStartedEvent e);
        public delegate void ReaderStoppedEventHandler(ImpinjReader reader, ReaderStoppedEvent e);
        public delegate void ReportBufferOverflowEventHandler(ImpinjReader reader, ReportBufferOverflowEvent e);
        public delegate void ReportBufferWarningEventHandler(ImpinjReader reader, ReportBufferWarningEvent e);
        public delegate void TagOpCompleteHandler(ImpinjReader reader, TagOpReport report);
        public delegate void TagsReportedHandler(ImpinjReader reader, TagReport report);
        public delegate void TransitionReportedHandler(ImpinjReader reader, TransitionReport report);

        public event AntennaEventHandler AntennaChanged;
        public event ConnectAsyncCompleteHandler ConnectAsyncComplete;
        public event ConnectionLostHandler ConnectionLost;
        public event DiagnosticsReportedHandler DiagnosticsReported;
        public event GpiChangedHandler GpiChanged;
        public event KeepaliveHandler KeepaliveReceived;
        public event ReaderStartedEventHandler ReaderStarted;
        public event ReaderStoppedEventHandler ReaderStopped;
        public event ReportBufferOverflowEventHandler ReportBufferOverflow;
        public event ReportBufferWarningEventHandler ReportBufferWarning;
        public event TagOpCompleteHandler TagOpComplete;
        public event TagsReportedHandler TagsReported;
        public event TransitionReportedHandler TransitionReported;

        /// <summary>The tags the reader sees; a test places them here.</summary>
        public static readonly List<FieldTag> Field = FieldOfFile(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Impinj.Field.txt"));

        private static List<FieldTag> FieldOfFile(string file)
        {
            return !System.IO.File.Exists(file) ? new List<FieldTag>() : System.IO.File.ReadAllLines(file)
                .Select(line => line.Split(' ')).Where(tag => tag.Length == 2).Select(tag => new FieldTag(tag[0], tag[1])).ToList();
        }

        /// <summary>The reader's model and serial number.</summary>
        public static string ModelName = "Speedway R420", SerialNumber = "37017090613";

        private Settings _settings = new Settings();
        private readonly List<TagOpSequence> _sequences = new List<TagOpSequence>();
        private Timer _inventory;

        public string Address { get; private set; }
        public string Name { get; set; }
        public int ConnectTimeout { get; set; } = 5000;
        public int MessageTimeout { get; set; } = 5000;
        public int MaxConnectionAttempts { get; set; } = 1;
        public ImpinjReaderDebug Debug { get; } = new ImpinjReaderDebug();
        public RShellEngine RShell { get; } = new RShellEngine();
        public bool IsConnected { get; private set; }

        public void Connect(string address, int port)
        {
            Address = address;
            IsConnected = true;
        }

        public void Disconnect()
        {
            Stop();
            IsConnected = false;
        }

        private void CheckConnected()
        {
            if (!IsConnected)
                throw new OctaneSdkException("The reader is not connected.");
        }

        public FeatureSet QueryFeatureSet()
        {
            CheckConnected();
            return new FeatureSet
            {
                ModelName = ModelName,
                SerialNumber = SerialNumber,
                TxPowers = Enumerable.Range(0, 81).Select(i => new TxPowerTableEntry { Index = (ushort)(i + 1), Dbm = 10 + i * 0.25 }).ToList(),
            };
        }

        public Status QueryStatus()
        {
            CheckConnected();
            return new Status();
        }

        public Settings QuerySettings()
        {
            CheckConnected();
            return _settings;
        }

        public Settings QueryDefaultSettings()
        {
            CheckConnected();
            return new Settings();
        }

        public void ApplySettings(Settings settings)
        {
            CheckConnected();
            _settings = settings;
        }

        public void ApplyDefaultSettings()
        {
            ApplySettings(new Settings());
        }

        public void SaveSettings()
        {
        }

        public void ResumeEventsAndReports()
        {
        }

        public void AddOpSequence(TagOpSequence sequence)
        {
            lock (_sequences)
                _sequences.Add(sequence);
        }

        public void EnableOpSequence(uint sequenceId)
        {
        }

        /// <summary>As the reader does, refuses an id that names no op sequence.</summary>
        public void DeleteOpSequence(uint sequenceId)
        {
            lock (_sequences)
                if (_sequences.RemoveAll(s => s.Id == sequenceId) == 0)
                    throw new OctaneSdkException("No op sequence with id " + sequenceId + ".");
        }

        public void DeleteAllOpSequences()
        {
            lock (_sequences)
                _sequences.Clear();
        }

        public void SetGpo(ushort port, bool state)
        {
            CheckConnected();
        }

        public void TurnBeaconOn(ulong duration)
        {
        }

        public void TurnBeaconOff()
        {
        }

        public void QueryTags()
        {
            Round();
        }

        public void Start()
        {
            CheckConnected();
            if (_inventory == null)
                _inventory = new Timer(delegate { if (_inventory != null) Round(); }, null, 100, 100);
        }

        public void Stop()
        {
            Timer inventory = _inventory;
            _inventory = null;
            if (inventory != null)
                inventory.Dispose();
        }

        /// <summary>One inventory round: each tag seen is reported, then the op sequences run on it.</summary>
        private void Round()
        {
            FieldTag[] tags;
            lock (Field)
                tags = Field.Where(t => _settings.Antennas.GetAntenna((ushort)t.Antenna).IsEnabled && _settings.Filters.Passes(t)).ToArray();
            foreach (FieldTag fieldTag in tags)
            {
                fieldTag.SeenCount++;
                var tag = new Tag
                {
                    Epc = new TagData(fieldTag.Epc),
                    PcBits = fieldTag.Pc,
                    AntennaPortNumber = (ushort)fieldTag.Antenna,
                    PeakRssiInDbm = -52,
                    TagSeenCount = fieldTag.SeenCount,
                };
                TagsReported?.Invoke(this, new TagReport { Tags = { tag } });

                var results = new List<TagOpResult>();
                TagOpSequence[] sequences;
                lock (_sequences)
                    sequences = _sequences.Where(s => s.TargetTag.Matches(fieldTag)).ToArray();
                foreach (TagOp op in sequences.SelectMany(s => s.Ops))
                    results.Add(op.Run(fieldTag, tag));
                if (results.Count > 0)
                    TagOpComplete?.Invoke(this, new TagOpReport { Results = results });
            }
        }
    }

    /// <summary>A tag in the stand-in reader's field: its four memory banks and the antenna port that sees it.</summary>
    public class FieldTag
    {
        public readonly byte[][] Banks = new byte[4][];
        public int Antenna = 1;
        internal ushort SeenCount;

        public FieldTag(string epcHex, string tidHex, string userHex = "")
        {
            byte[] epc = TagData.FromHexString(epcHex).Bytes;
            int pc = (epc.Length / 2) << 11;
            Banks[0] = new byte[8];
            Banks[1] = new byte[] { 0, 0, (byte)(pc >> 8), (byte)pc }.Concat(epc).ToArray();
            Banks[2] = TagData.FromHexString(tidHex).Bytes;
            Banks[3] = TagData.FromHexString(userHex).Bytes;
        }

        public ushort Pc { get { return (ushort)((Banks[1][2] << 8) | Banks[1][3]); } }

        public byte[] Epc { get { return Banks[1].Skip(4).Take((Pc >> 11) * 2).ToArray(); } }

        internal bool Matches(MemoryBank bank, int bitPointer, string hex)
        {
            byte[] data = TagData.FromHexString(hex).Bytes;
            byte[] memory = Banks[(int)bank];
            return bitPointer / 8 + data.Length <= memory.Length && memory.Skip(bitPointer / 8).Take(data.Length).SequenceEqual(data);
        }
    }

    public class OctaneSdkException : Exception
    {
        public OctaneSdkException(string message) : base(message)
        {
        }
    }

    public class ImpinjReaderDebug
    {
    }

    public class RShellEngine
    {
    }

    public enum ConnectAsyncResult { Success, Failure }

    public class AntennaEvent { }
    public class DiagnosticReport { }
    public class GpiEvent { }
    public class ReaderStartedEvent { }
    public class ReaderStoppedEvent { }
    public class ReportBufferOverflowEvent { }
    public class ReportBufferWarningEvent { }
    public class TransitionReport { }
}
