// Stand-in for the Symbol.RFID3 API of the Windows CE EMDK (the RFID3 reader of Motorola MC319Z handhelds, reached at
// localhost:5084), another generation than the FX readers' SDK of stubs/Symbol.RFID3 (here Events, TagAccess, PreFilters and
// Antennas are namespaces). Only the members 144's SymbolRfidReader calls. The reader plays the device: the tags a test
// places in RFIDReader.Field (FieldTag, with its banks, shared with the FX stand-in) that the prefilters select, as EPC
// Gen2's Select does, are what an inventory, or a sequence's reads, find while they run (a read gives the bank's bytes);
// a sequence's writes change the banks of those tags (the access filter 144 passes is null: every selected tag), and
// the last access result counts them; stopping a sequence reports the access stop. Connect fails with
// RFID_HANDLER_CONNECTION_FAILED while RFIDReader.Running is false (the reader service stopped).
using System;
using System.Collections.Generic;
using System.Linq;
using Symbol.RFID3.Events;
using Symbol.RFID3.TagAccess;
using Symbol.RFID3.TagAccess.Sequence;

namespace Symbol.RFID3
{
    public enum MEMORY_BANK { MEMORY_BANK_RESERVED, MEMORY_BANK_EPC, MEMORY_BANK_TID, MEMORY_BANK_USER }
    public enum ACCESS_OPERATION_CODE { ACCESS_OPERATION_READ, ACCESS_OPERATION_WRITE, ACCESS_OPERATION_LOCK, ACCESS_OPERATION_NONE = 255 }
    public enum ACCESS_OPERATION_STATUS { ACCESS_SUCCESS, ACCESS_TAG_NON_SPECIFIC_ERROR }
    public enum LOCK_PRIVILEGE { NONE, READ_WRITE, WRITE, PERMA_LOCK, PERMA_UNLOCK }
    public enum TARGET { TARGET_SL, TARGET_S0, TARGET_S1, TARGET_S2, TARGET_S3, TARGET_ALL }
    public enum FILTER_ACTION { FILTER_ACTION_DEFAULT, FILTER_ACTION_STATE_AWARE, FILTER_ACTION_STATE_UNAWARE }
    public enum TRUNCATE_ACTION { TRUNCATE_DISABLE, TRUNCATE_ENABLE }
    public enum STATE_UNAWARE_ACTION { SELECT_NOT_UNSELECT, SELECT }
    public enum SESSION { SESSION_S0, SESSION_S1, SESSION_S2, SESSION_S3 }
    public enum INVENTORY_STATE { INVENTORY_STATE_A, INVENTORY_STATE_B }
    public enum SL_FLAG { SL_FLAG_ASSERTED, SL_FLAG_DEASSERTED, SL_ALL }
    public enum RFIDResults { RFID_API_SUCCESS, RFID_HANDLER_CONNECTION_FAILED, RFID_BATCHMODE_NOT_ENABLED, RFID_OPERATION_IN_PROGRESS }

    public class OperationFailureException : Exception
    {
        public OperationFailureException(RFIDResults result) : base(result.ToString()) { Result = result; }

        public RFIDResults Result { get; private set; }
    }

    public class RFIDReader : IDisposable
    {
        /// <summary>The tags in the reader's field, and whether the reader service runs.</summary>
        public static readonly List<FieldTag> Field = new List<FieldTag>();
        public static bool Running = true;

        public RFIDReader(string host, uint port, uint timeout)
        {
            Events = new ReaderEvents();
            Actions = new Actions(this);
            Config = new ReaderConfig();
            ReaderCapabilities = new ReaderCapabilities();
        }

        public ReaderEvents Events { get; private set; }
        public Actions Actions { get; private set; }
        public ReaderConfig Config { get; private set; }
        public ReaderCapabilities ReaderCapabilities { get; private set; }
        public bool IsConnected { get; private set; }

        public void Connect()
        {
            if (!Running)
                throw new OperationFailureException(RFIDResults.RFID_HANDLER_CONNECTION_FAILED);
            IsConnected = true;
        }

        public void Disconnect() { IsConnected = false; }

        public void Dispose() { IsConnected = false; }
    }

    public class ReaderEvents
    {
        public event StatusNotifyHandler StatusNotify;
        public bool AttachTagDataWithReadEvent { get; set; }
        public bool NotifyReaderDisconnectEvent { get; set; }
        public bool NotifyHandheldTriggerEvent { get; set; }
        public bool NotifyAccessStopEvent { get; set; }

        internal void Raise(STATUS_EVENT_TYPE type)
        {
            StatusNotifyHandler handler = StatusNotify;
            if (handler != null)
                handler(this, new StatusEventArgs(new StatusEventData(type)));
        }
    }

    public class ReaderCapabilities
    {
        /// <summary>The power table: 10.0 to 30.0 dBm in steps of 0.1 (hundredths of dBm).</summary>
        public int[] TransmitPowerLevelValues { get; private set; }

        public ReaderCapabilities()
        {
            TransmitPowerLevelValues = new int[201];
            for (int i = 0; i < TransmitPowerLevelValues.Length; i++)
                TransmitPowerLevelValues[i] = 1000 + 10 * i;
        }
    }

    public class ReaderConfig
    {
        public Antennas.AntennaList Antennas { get; private set; } = new Antennas.AntennaList();
    }

    public class Actions
    {
        readonly RFIDReader reader;
        readonly List<TagData> buffer = new List<TagData>();
        internal ACCESS_OPERATION_CODE? running;

        internal Actions(RFIDReader reader)
        {
            this.reader = reader;
            Inventory = new InventoryActions(this);
            TagAccess = new TagAccessActions(this);
            PreFilters = new PreFilters.PreFilterList();
        }

        public InventoryActions Inventory { get; private set; }
        public TagAccessActions TagAccess { get; private set; }
        public PreFilters.PreFilterList PreFilters { get; private set; }

        public void PurgeTags() { lock (buffer) buffer.Clear(); }

        /// <summary>The tags seen since the last purge (while an operation runs, the field's tags once more), at most max.</summary>
        public TagData[] GetReadTags(int max)
        {
            if (running != null)
                Gather();
            lock (buffer)
                return buffer.GetRange(0, Math.Min(max, buffer.Count)).ToArray();
        }

        internal void Start(ACCESS_OPERATION_CODE code)
        {
            if (running != null)
                throw new OperationFailureException(RFIDResults.RFID_OPERATION_IN_PROGRESS);
            running = code;
            Gather();
        }

        void Gather()
        {
            DateTime now = DateTime.UtcNow;
            lock (RFIDReader.Field)
                lock (buffer)
                    foreach (FieldTag tag in PreFilters.Select(RFIDReader.Field))
                    {
                        if (running == ACCESS_OPERATION_CODE.ACCESS_OPERATION_NONE)
                            buffer.Add(new TagData(tag, ACCESS_OPERATION_CODE.ACCESS_OPERATION_NONE, MEMORY_BANK.MEMORY_BANK_EPC, "", now));
                        foreach (Operation op in TagAccess.OperationSequence.operations)
                            if (op.AccessOperationCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ)
                            {
                                ReadAccessParams read = op.ReadAccessParams;
                                byte[] bank = tag.Banks[(int)read.MemoryBank];
                                int offset = Math.Min((int)read.ByteOffset, bank.Length);
                                int count = read.ByteCount > 0 ? Math.Min((int)read.ByteCount, bank.Length - offset) : bank.Length - offset;
                                buffer.Add(new TagData(tag, ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ, read.MemoryBank, Hex.Text(bank.Skip(offset).Take(count)), now));
                            }
                    }
        }

        /// <summary>Runs the sequence's writes on the field's selected tags; returns how many tags were written.</summary>
        internal uint Write()
        {
            uint written = 0;
            lock (RFIDReader.Field)
                foreach (FieldTag tag in PreFilters.Select(RFIDReader.Field))
                {
                    bool any = false;
                    foreach (Operation op in TagAccess.OperationSequence.operations)
                        if (op.AccessOperationCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE)
                        {
                            WriteAccessParams write = op.WriteAccessParams;
                            tag.Write((int)write.MemoryBank, write.ByteOffset, write.WriteData, write.WriteDataLength);
                            any = true;
                        }
                    if (any)
                        written++;
                }
            return written;
        }

        internal void Stop()
        {
            if (running == null)
                throw new OperationFailureException(RFIDResults.RFID_BATCHMODE_NOT_ENABLED);
            running = null;
        }

        internal void AccessStopped()
        {
            if (reader.Events.NotifyAccessStopEvent)
                reader.Events.Raise(STATUS_EVENT_TYPE.ACCESS_STOP_EVENT);
        }
    }

    public class InventoryActions
    {
        readonly Actions actions;

        internal InventoryActions(Actions actions) { this.actions = actions; }

        public void Perform() { actions.Start(ACCESS_OPERATION_CODE.ACCESS_OPERATION_NONE); }

        public void Stop() { actions.Stop(); }
    }

    public class TagAccessActions
    {
        readonly Actions actions;
        uint written;

        internal TagAccessActions(Actions actions)
        {
            this.actions = actions;
            OperationSequence = new SequenceActions(this);
        }

        public SequenceActions OperationSequence { get; private set; }

        public void GetLastAccessResult(ref uint successCount, ref uint failureCount)
        {
            successCount = written;
            failureCount = 0;
        }

        public class SequenceActions
        {
            readonly TagAccessActions access;
            internal readonly List<Operation> operations = new List<Operation>();

            internal SequenceActions(TagAccessActions access) { this.access = access; }

            public int Length { get { return operations.Count; } }

            public void Add(Operation op) { operations.Add(op); }

            public void DeleteAll() { operations.Clear(); }

            public void PerformSequence(object accessFilter, object triggerInfo, object antennaInfo)
            {
                access.actions.Start(ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ);
                access.written = access.actions.Write();
            }

            public void StopSequence()
            {
                access.actions.Stop();
                access.actions.AccessStopped();
            }
        }
    }

    public class TagData
    {
        internal TagData(FieldTag tag, ACCESS_OPERATION_CODE code, MEMORY_BANK bank, string data, DateTime seen)
        {
            TagID = Hex.Text(tag.Epc);
            OpCode = code;
            MemoryBank = bank;
            MemoryBankData = data;
            SeenTime = new SeenTime(seen);
            AntennaID = 1;
            PC = tag.Pc;
            PeakRSSI = -60;
            TagSeenCount = 1;
        }

        public string TagID { get; private set; }
        public ACCESS_OPERATION_STATUS OpStatus { get; private set; }
        public ACCESS_OPERATION_CODE OpCode { get; private set; }
        public MEMORY_BANK MemoryBank { get; private set; }
        public string MemoryBankData { get; private set; }
        public SeenTime SeenTime { get; private set; }
        public ushort AntennaID { get; private set; }
        public ushort PC { get; private set; }
        public short PeakRSSI { get; private set; }
        public uint TagSeenCount { get; private set; }
    }

    public class SeenTime
    {
        internal SeenTime(DateTime seen) { UTCTime = new UTCTimestamp { FirstSeenTimeStamp = seen, LastSeenTimeStamp = seen }; }

        public UTCTimestamp UTCTime { get; private set; }
    }

    public class UTCTimestamp
    {
        public DateTime FirstSeenTimeStamp { get; internal set; }
        public DateTime LastSeenTimeStamp { get; internal set; }
    }
}

namespace Symbol.RFID3.Events
{
    public enum STATUS_EVENT_TYPE { ACCESS_STOP_EVENT, CHANNEL_AVAILABLE_EVENT, OPERATION_END_SUMMARY_EVENT, DISCONNECTION_EVENT }

    public delegate void StatusNotifyHandler(object sender, StatusEventArgs e);

    public class StatusEventData
    {
        internal StatusEventData(STATUS_EVENT_TYPE type) { StatusEventType = type; }

        public STATUS_EVENT_TYPE StatusEventType { get; private set; }
    }

    public class StatusEventArgs : EventArgs
    {
        internal StatusEventArgs(StatusEventData data) { StatusEventData = data; }

        public StatusEventData StatusEventData { get; private set; }
    }

    public class ReadEventArgs : EventArgs
    {
    }
}

namespace Symbol.RFID3.TagAccess
{
    public class ReadAccessParams
    {
        public MEMORY_BANK MemoryBank { get; set; }
        public uint ByteOffset { get; set; }
        public uint ByteCount { get; set; }
        public uint AccessPassword { get; set; }
    }

    public class WriteAccessParams
    {
        public MEMORY_BANK MemoryBank { get; set; }
        public uint ByteOffset { get; set; }
        public byte[] WriteData { get; set; }
        public uint WriteDataLength { get; set; }
        public uint AccessPassword { get; set; }
    }

    /// <summary>The privileges by lock field: kill and access passwords, EPC, TID and user memory.</summary>
    public class LockAccessParams
    {
        public LOCK_PRIVILEGE[] LockPrivilege { get; private set; } = new LOCK_PRIVILEGE[5];
        public int EPCMemory { get { return 2; } }
        public int TIDMemory { get { return 3; } }
        public int UserMemory { get { return 4; } }
    }
}

namespace Symbol.RFID3.TagAccess.Sequence
{
    public class Operation
    {
        public ACCESS_OPERATION_CODE AccessOperationCode { get; set; }
        public ReadAccessParams ReadAccessParams { get; private set; } = new ReadAccessParams();
        public WriteAccessParams WriteAccessParams { get; private set; } = new WriteAccessParams();
        public LockAccessParams LockAccessParams { get; private set; } = new LockAccessParams();
    }
}

namespace Symbol.RFID3.PreFilters
{
    public class PreFilterList
    {
        readonly List<PreFilter> filters = new List<PreFilter>();

        public int Length { get { return filters.Count; } }

        public void Add(PreFilter filter) { filters.Add(filter); }

        public void DeleteAll() { filters.Clear(); }

        /// <summary>
        /// The tags the filters select, in turn, as EPC Gen2's Select sets the SL flag: a SELECT_NOT_UNSELECT filter selects
        /// the tags it matches and unselects the others, a SELECT filter selects the ones it matches; no filter, every tag.
        /// </summary>
        internal List<FieldTag> Select(List<FieldTag> field)
        {
            var selected = new HashSet<FieldTag>(filters.Count == 0 ? field : Enumerable.Empty<FieldTag>());
            foreach (PreFilter filter in filters)
                foreach (FieldTag tag in field)
                    if (tag.Matches(filter.MemoryBank, filter.BitOffset, filter.TagPattern, filter.TagPatternBitCount))
                        selected.Add(tag);
                    else if (filter.StateUnawareAction.Action == STATE_UNAWARE_ACTION.SELECT_NOT_UNSELECT)
                        selected.Remove(tag);
            return field.FindAll(selected.Contains);
        }
    }

    public class PreFilter
    {
        public MEMORY_BANK MemoryBank { get; set; }
        public uint BitOffset { get; set; }
        public byte[] TagPattern { get; set; }
        public uint TagPatternBitCount { get; set; }
        public FILTER_ACTION FilterAction { get; set; }
        public TRUNCATE_ACTION TruncateAction { get; set; }
        public StateUnawareActionParams StateUnawareAction { get; private set; } = new StateUnawareActionParams();
    }

    public class StateUnawareActionParams
    {
        public STATE_UNAWARE_ACTION Action { get; set; }
    }
}

namespace Symbol.RFID3.Antennas
{
    /// <summary>The reader's one antenna (port 1).</summary>
    public class AntennaList
    {
        readonly AntennaProperties antenna = new AntennaProperties();

        public ushort[] AvailableAntennas { get { return new ushort[] { 1 }; } }

        public AntennaProperties this[ushort port] { get { return antenna; } }
    }

    public class AntennaProperties
    {
        AntennaConfig config = new AntennaConfig { TransmitPowerIndex = 200 };
        SingulationControl singulation = new SingulationControl();

        public AntennaConfig GetConfig() { return new AntennaConfig { TransmitPowerIndex = config.TransmitPowerIndex }; }

        public void SetConfig(AntennaConfig value) { config = value; }

        public SingulationControl GetSingulationControl() { return singulation; }

        public void SetSingulationControl(SingulationControl value) { singulation = value; }
    }

    public class AntennaConfig
    {
        public ushort TransmitPowerIndex { get; set; }
    }

    public class SingulationControl
    {
        public SESSION Session { get; set; }
        public ushort TagPopulation { get; set; }
        public ushort TagTransitTime { get; set; }
        public SingulationAction Action { get; private set; } = new SingulationAction();
    }

    public class SingulationAction
    {
        public bool PerformStateAwareSingulationAction { get; set; }
        public INVENTORY_STATE InventoryState { get; set; }
        public SL_FLAG SLFlag { get; set; }
    }
}
