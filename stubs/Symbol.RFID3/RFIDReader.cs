// Stand-in for the Symbol.RFID3 SDK of Motorola (Zebra) FX readers (RFIDReader with its capabilities, events,
// configuration and actions; ReaderManagement): only the members 106's MotorolaRfidReader calls. No reader is
// attached to these machines, so the stand-in plays an FX7400 at any address, working on the tags a test places in
// RFIDReader.Field: an inventory (Inventory.Perform or an operation sequence) reports each tag on an enabled antenna
// that the prefilters let through, with one TagData per tag and per read operation, kept for GetReadTags and, when
// AttachTagDataWithReadEvent is on, raised as ReadNotify; write operations change the banks. Banks are numbered as in
// EPC Gen2; bit offsets count from the start of the bank.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Symbol.RFID3
{
    public class RFIDReader
    {
        /// <summary>The tags the reader sees; a test places them here.</summary>
        public static readonly List<FieldTag> Field = new List<FieldTag>();

        /// <summary>The reader's model name and id (its MAC address).</summary>
        public static string ModelName = "7400-X", ReaderId = "00:23:68:11:22:33";

        private bool _connected;

        public RFIDReader()
        {
            Actions = new Actions(this);
        }

        public string HostName { get; set; }
        public uint Port { get; set; }
        public uint TimeoutMilliseconds { get; set; } = 5000;
        public bool IsConnected { get { return _connected; } }
        public ReaderCapabilities ReaderCapabilities { get; } = new ReaderCapabilities();
        public Events Events { get; } = new Events();
        public Config Config { get; } = new Config();
        public Actions Actions { get; }

        public void Connect()
        {
            if (_connected)
                throw new InvalidUsageException("Already connected");
            if (string.IsNullOrEmpty(HostName))
                throw new OperationFailureException(RFIDResults.RFID_CONNECTING_TO_READER_FAILED, "No host name");
            _connected = true;
        }

        public void Disconnect()
        {
            Actions.Inventory.Stop();
            _connected = false;
        }

        internal void CheckConnected()
        {
            if (!_connected)
                throw new InvalidUsageException("Not connected");
        }
    }

    public class ReaderID
    {
        public string ID { get; internal set; }
    }

    public class ReaderCapabilities
    {
        public string ModelName { get { return RFIDReader.ModelName; } }
        public ReaderID ReaderID { get { return new ReaderID { ID = RFIDReader.ReaderId }; } }
        public int[] TransmitPowerLevelValues { get; } = Enumerable.Range(0, 201).Select(i => 1000 + i * 10).ToArray();
    }

    public class Actions
    {
        private readonly RFIDReader _reader;
        private readonly List<TagData> _readTags = new List<TagData>();
        private Timer _inventory;
        private List<TagAccess.Sequence.Operation> _operations;

        internal Actions(RFIDReader reader)
        {
            _reader = reader;
            Inventory = new InventoryActions(this);
            TagAccess = new TagAccess(this);
        }

        internal Events Events { get { return _reader.Events; } }

        public InventoryActions Inventory { get; }
        public TagAccess TagAccess { get; }
        public PreFilters PreFilters { get; } = new PreFilters();

        public bool PurgeTags()
        {
            lock (_readTags)
                _readTags.Clear();
            return true;
        }

        /// <summary>The tag data read since the last call, at most count of them; null when there is none.</summary>
        public TagData[] GetReadTags(int count)
        {
            lock (_readTags)
            {
                if (_readTags.Count == 0)
                    return null;
                TagData[] result = _readTags.Take(count).ToArray();
                _readTags.RemoveRange(0, result.Length);
                return result;
            }
        }

        internal void Start(List<TagAccess.Sequence.Operation> operations)
        {
            _reader.CheckConnected();
            _operations = operations;
            if (_inventory == null)
                _inventory = new Timer(delegate { if (_inventory != null) Round(); }, null, 100, 100);
        }

        internal void Stop()
        {
            Timer inventory = _inventory;
            _inventory = null;
            if (inventory != null)
                inventory.Dispose();
        }

        private IEnumerable<FieldTag> Singulated()
        {
            lock (RFIDReader.Field)
                return RFIDReader.Field.Where(t => _reader.Config.Antennas.IsEnabled(t.Antenna) && PreFilters.Passes(t)).ToArray();
        }

        /// <summary>One inventory round.</summary>
        private void Round()
        {
            var round = new List<TagData>();
            foreach (FieldTag tag in Singulated())
            {
                tag.SeenCount++;
                if (_operations == null || _operations.Count == 0)
                    round.Add(new TagData(tag, ACCESS_OPERATION_CODE.ACCESS_OPERATION_NONE, MEMORY_BANK.MEMORY_BANK_EPC, null));
                else
                    round.AddRange(_operations.Select(op => op.Run(tag)));
            }
            lock (_readTags)
                _readTags.AddRange(round);
            if (_reader.Events.AttachTagDataWithReadEvent)
                foreach (TagData data in round)
                    _reader.Events.RaiseRead(data);
        }

        internal ACCESS_OPERATION_STATUS Write(TagAccess.WriteAccessParams write, Func<FieldTag, bool> target)
        {
            FieldTag[] tags = Singulated().Where(target).ToArray();
            foreach (FieldTag tag in tags)
                TagAccess.Sequence.Operation.WriteInto(tag, write);
            return tags.Length > 0 ? ACCESS_OPERATION_STATUS.OPERATION_SUCCESS : ACCESS_OPERATION_STATUS.NO_RESPONSE_FROM_TAG;
        }

        internal TagData ReadOne(string tagId, TagAccess.ReadAccessParams read)
        {
            FieldTag tag = Singulated().FirstOrDefault(t => Hex.Text(t.Epc) == tagId);
            if (tag == null)
                return new TagData(null, ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ, read.MemoryBank, null) { OpStatus = ACCESS_OPERATION_STATUS.NO_RESPONSE_FROM_TAG, TagID = tagId };
            return new TagAccess.Sequence.Operation { AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ, ReadAccessParams = read }.Run(tag);
        }
    }

    public class InventoryActions
    {
        private readonly Actions _actions;

        internal InventoryActions(Actions actions)
        {
            _actions = actions;
        }

        public void Perform()
        {
            _actions.Start(null);
        }

        public void Stop()
        {
            _actions.Stop();
        }
    }

    public class TagAccess
    {
        private readonly Actions _actions;
        private uint _lastStatus, _lastOperation;

        internal TagAccess(Actions actions)
        {
            _actions = actions;
            OperationSequence = new Sequence(actions);
        }

        public Sequence OperationSequence { get; }

        public TagData ReadWait(string tagId, ReadAccessParams readAccessParams, AntennaInfo antennaInfo)
        {
            return _actions.ReadOne(tagId, readAccessParams);
        }

        public void WriteEvent(WriteAccessParams writeAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
        {
            ACCESS_OPERATION_STATUS status = _actions.Write(writeAccessParams, accessFilter == null ? (Func<FieldTag, bool>)(t => true) : accessFilter.Passes);
            _lastOperation = 1;
            _lastStatus = (uint)status;
            _actions.Events.RaiseStatus(Events.STATUS_EVENT_TYPE.ACCESS_STOP_EVENT);
        }

        public void GetLastAccessResult(ref uint successCount, ref uint failureCount)
        {
            successCount = _lastStatus == 0 ? _lastOperation : 0;
            failureCount = _lastStatus == 0 ? 0 : _lastOperation;
        }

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

        public class LockAccessParams
        {
            public int EPCMemory { get { return 1; } }
            public LOCK_PRIVILEGE[] LockPrivilege { get; } = new LOCK_PRIVILEGE[5];
            public uint AccessPassword { get; set; }
        }

        public class Sequence
        {
            private readonly Actions _actions;
            private readonly List<Operation> _operations = new List<Operation>();

            internal Sequence(Actions actions)
            {
                _actions = actions;
            }

            public int Length { get { return _operations.Count; } }

            public void Add(Operation operation)
            {
                _operations.Add(operation);
            }

            public void DeleteAll()
            {
                _operations.Clear();
            }

            public void PerformSequence()
            {
                _actions.Start(_operations.ToList());
            }

            public void PerformSequence(object triggerInfo, object antennaInfo, object reserved)
            {
                PerformSequence();
            }

            public void StopSequence()
            {
                _actions.Stop();
            }

            public class Operation
            {
                public ACCESS_OPERATION_CODE AccessOperationCode { get; set; }
                public ReadAccessParams ReadAccessParams { get; set; } = new ReadAccessParams();
                public WriteAccessParams WriteAccessParams { get; set; } = new WriteAccessParams();
                public LockAccessParams LockAccessParams { get; set; } = new LockAccessParams();

                internal TagData Run(FieldTag tag)
                {
                    switch (AccessOperationCode)
                    {
                        case ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ:
                            byte[] bank = tag.Banks[(int)ReadAccessParams.MemoryBank];
                            int count = ReadAccessParams.ByteCount == 0 ? bank.Length - (int)ReadAccessParams.ByteOffset : (int)ReadAccessParams.ByteCount;
                            bool fits = ReadAccessParams.ByteOffset + count <= bank.Length;
                            return new TagData(tag, AccessOperationCode, ReadAccessParams.MemoryBank,
                                fits ? Hex.Text(bank.Skip((int)ReadAccessParams.ByteOffset).Take(count)) : null)
                            { OpStatus = fits ? ACCESS_OPERATION_STATUS.OPERATION_SUCCESS : ACCESS_OPERATION_STATUS.MEMORY_OVERRUN };
                        case ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE:
                            WriteInto(tag, WriteAccessParams);
                            return new TagData(tag, AccessOperationCode, WriteAccessParams.MemoryBank, null);
                        default:
                            return new TagData(tag, AccessOperationCode, MEMORY_BANK.MEMORY_BANK_EPC, null);
                    }
                }

                internal static void WriteInto(FieldTag tag, WriteAccessParams write)
                {
                    tag.Write((int)write.MemoryBank, write.ByteOffset, write.WriteData, write.WriteDataLength);
                }
            }
        }
    }

    public class AntennaInfo
    {
    }

    public class SeenTime
    {
        public TimeStamps UTCTime { get; } = new TimeStamps();

        public class TimeStamps
        {
            public DateTime FirstSeenTimeStamp { get; internal set; } = DateTime.UtcNow;
            public DateTime LastSeenTimeStamp { get; internal set; } = DateTime.UtcNow;
        }
    }

    /// <summary>One tag seen, with the result of one access operation on it.</summary>
    public class TagData
    {
        internal TagData(FieldTag tag, ACCESS_OPERATION_CODE code, MEMORY_BANK bank, string data)
        {
            OpCode = code;
            MemoryBank = bank;
            MemoryBankData = data;
            if (tag != null)
            {
                TagID = Hex.Text(tag.Epc);
                PC = tag.Pc;
                AntennaID = tag.Antenna;
                TagSeenCount = tag.SeenCount;
            }
        }

        public string TagID { get; internal set; }
        public ushort PC { get; }
        public ushort AntennaID { get; }
        public short PeakRSSI { get; } = -55;
        public uint TagSeenCount { get; }
        public SeenTime SeenTime { get; } = new SeenTime();
        public ACCESS_OPERATION_CODE OpCode { get; }
        public ACCESS_OPERATION_STATUS OpStatus { get; internal set; } = ACCESS_OPERATION_STATUS.OPERATION_SUCCESS;
        public MEMORY_BANK MemoryBank { get; }
        public string MemoryBankData { get; }
    }

    public class InvalidUsageException : Exception
    {
        public InvalidUsageException(string message) : base(message)
        {
        }
    }

    public class OperationFailureException : Exception
    {
        public OperationFailureException(RFIDResults result, string statusDescription) : base(statusDescription)
        {
            Result = result;
            StatusDescription = statusDescription;
        }

        public RFIDResults Result { get; }
        public string StatusDescription { get; }
    }
}
