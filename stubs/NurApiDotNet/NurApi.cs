// Stand-in for Nordic ID's NurApiDotNet SDK (NurApi, its tag storage, inventory stream and singulated tag access):
// only the members 040's NordicRfidReader and 138's NordicIDRfidReader call. No reader is attached to these machines, so the stand-in plays one
// that is present on USB (and answers any socket address) and works on the tags a test places in NurApi.Field: the
// inventory stream reports them every round, ReadSingulatedTag and WriteSingulatedTag read and change their banks.
// Banks are numbered as in EPC Gen2 (0 reserved, 1 EPC, 2 TID, 3 user); select addresses are in bits, read and
// write addresses in words. A reader in another process (the data server's) starts with the tags listed in
// NurApi.Field.txt in its program's folder, when there is one: one tag a line, its EPC and TID in hex.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace NurApiDotNet
{
    public class NurApiException : Exception
    {
        public int error;

        public NurApiException(int error, string message) : base(message)
        {
            this.error = error;
        }
    }

    public class NurApi : IDisposable
    {
        /// <summary>A tag in the stand-in reader's field: its four memory banks and the antenna that sees it.</summary>
        public class FieldTag
        {
            public readonly byte[][] Banks = new byte[4][];
            public int Antenna;

            public FieldTag(string epcHex, string tidHex, string userHex = "", int antenna = 0)
            {
                byte[] epc = Hex(epcHex);
                int pc = (epc.Length / 2) << 11;
                Banks[0] = new byte[8];
                Banks[1] = new byte[] { 0, 0, (byte)(pc >> 8), (byte)pc }.Concat(epc).ToArray();
                Banks[2] = Hex(tidHex);
                Banks[3] = Hex(userHex);
                Antenna = antenna;
            }

            public ushort Pc { get { return (ushort)((Banks[1][2] << 8) | Banks[1][3]); } }

            public byte[] Epc { get { return Banks[1].Skip(4).Take((Pc >> 11) * 2).ToArray(); } }

            internal bool Matches(byte bank, uint bitAddress, byte[] mask)
            {
                int offset = (int)bitAddress / 8;
                return mask == null || (offset + mask.Length <= Banks[bank].Length &&
                                        Banks[bank].Skip(offset).Take(mask.Length).SequenceEqual(mask));
            }
        }

        public class Tag
        {
            public ushort pc;
            public byte[] epc;
            public byte[] irData;
            public int antennaId;
            public sbyte rssi;

            public string GetEpcString()
            {
                return BitConverter.ToString(epc).Replace("-", "");
            }

            /// <summary>The data the inventory read (InventoryRead) as hex, empty without.</summary>
            public string GetDataString()
            {
                return irData == null ? "" : BitConverter.ToString(irData).Replace("-", "");
            }
        }

        public class ReaderInfo
        {
            public string name, serial, fccId, hwVersion;
            public int swVerMajor, swVerMinor;

            public string GetVersionString()
            {
                return swVerMajor + "." + swVerMinor;
            }
        }

        public class DeviceCaps
        {
            public int maxAnt;
        }

        public class InventoryResponse
        {
            public int numTagsFound;
        }

        public class InventoryStreamData
        {
            public int tagsAdded;
            public bool stopped;
        }

        public class InventoryStreamEventArgs : EventArgs
        {
            public InventoryStreamData data;
        }

        public class LogEventArgs : EventArgs
        {
            public string message;
        }

        public class NurEventArgs : EventArgs
        {
        }

        public class PrgEventArgs : EventArgs
        {
        }

        /// <summary>The reader's tag storage (138's NordicIDRfidReader names its type).</summary>
        public class TagStorage : List<Tag>
        {
            public TagStorage(IEnumerable<Tag> tags) : base(tags)
            {
            }
        }

        /// <summary>The tags the reader sees; a test places them here.</summary>
        public static readonly List<FieldTag> Field = FieldOfFile(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NurApi.Field.txt"));

        private static List<FieldTag> FieldOfFile(string file)
        {
            return !System.IO.File.Exists(file) ? new List<FieldTag>() : System.IO.File.ReadAllLines(file)
                .Select(line => line.Split(' ')).Where(tag => tag.Length == 2).Select(tag => new FieldTag(tag[0], tag[1])).ToList();
        }

        /// <summary>The module's name and serial number.</summary>
        public static string ModuleName = "NUR-05WL2", ModuleSerial = "NUR0500001";

        private const int MaxAntennas = 4;
        private bool _connected;
        private readonly List<Tag> _storage = new List<Tag>();
        private Timer _stream;
        private bool _readIr;
        private uint _irBank, _irAddress, _irWords;

        public event EventHandler<InventoryStreamEventArgs> InventoryStreamEvent;
        public event EventHandler<LogEventArgs> LogEvent;
        public event EventHandler<NurEventArgs> ConnectedEvent;
        public event EventHandler<NurEventArgs> DisconnectedEvent;
        public event EventHandler<PrgEventArgs> PrgEvent;

        public uint CommTimeout { get; set; } = 3000;
        public int AntennaMask { get; set; } = 1;
        public int AntennaMaskEx { get; set; }
        public int SelectedAntenna { get; set; }
        public int TxLevel { get; set; }
        public int[] AntennaPower { get; set; } = Enumerable.Repeat(255, MaxAntennas).ToArray();
        public int[] AntennaPowerEx { get; set; } = Enumerable.Repeat(255, 32).ToArray();
        public int InventorySession { get; set; }

        public bool InventoryReadCtl
        {
            get { return _readIr; }
            set { _readIr = value; }
        }

        public List<int> EnabledAntennas
        {
            get { return Enumerable.Range(0, MaxAntennas).Where(i => (AntennaMask & (1 << i)) != 0).ToList(); }
        }

        public void SetLogLevel(int level)
        {
        }

        public void Beep(int frequency, int time, int duty)
        {
        }

        public void SetUsbAutoConnect(bool on)
        {
            _connected = on;
            if (on && LogEvent != null)
                LogEvent(this, new LogEventArgs { message = "USB connected" });
        }

        /// <summary>Connects the terminal's built-in reader (138) and raises ConnectedEvent.</summary>
        public void ConnectIntegratedReader()
        {
            _connected = true;
            if (ConnectedEvent != null)
                ConnectedEvent(this, new NurEventArgs());
        }

        public void ConnectSocket(string address, int port)
        {
            _connected = true;
        }

        public void Disconnect()
        {
            StopInventoryStream();
            _connected = false;
        }

        public bool IsConnected()
        {
            return _connected;
        }

        public ReaderInfo GetReaderInfo()
        {
            CheckConnected();
            return new ReaderInfo { name = ModuleName, serial = ModuleSerial, fccId = "", hwVersion = "1", swVerMajor = 5, swVerMinor = 0 };
        }

        public DeviceCaps GetDeviceCaps()
        {
            return new DeviceCaps { maxAnt = MaxAntennas };
        }

        private void CheckConnected()
        {
            if (!_connected)
                throw new NurApiException(2, "Not connected");
        }

        private IEnumerable<FieldTag> InField()
        {
            lock (Field)
                return Field.Where(t => (AntennaMask & (1 << t.Antenna)) != 0).ToArray();
        }

        private FieldTag Singulate(byte sBank, uint sAddress, byte[] sMask)
        {
            CheckConnected();
            FieldTag tag = InField().FirstOrDefault(t => t.Matches(sBank, sAddress, sMask));
            if (tag == null)
                throw new NurApiException(32, "No tag found");
            return tag;
        }

        public byte[] ReadSingulatedTag(uint password, bool secured, byte sBank, uint sAddress, byte[] sMask,
                                        byte rBank, uint rAddress, int byteCount)
        {
            byte[] bank = Singulate(sBank, sAddress, sMask).Banks[rBank];
            int start = (int)rAddress * 2;
            if (start + byteCount > bank.Length && byteCount != 255)
                throw new NurApiException(10, "Memory overrun");
            return bank.Skip(start).Take(byteCount).ToArray();
        }

        public void WriteSingulatedTag(uint password, bool secured, byte sBank, uint sAddress, byte[] sMask,
                                       byte wBank, uint wAddress, byte[] data)
        {
            FieldTag tag = Singulate(sBank, sAddress, sMask);
            byte[] bank = tag.Banks[wBank];
            int start = (int)wAddress * 2;
            if (start + data.Length > bank.Length)
                Array.Resize(ref bank, start + data.Length);
            Array.Copy(data, 0, bank, start, data.Length);
            tag.Banks[wBank] = bank;
        }

        /// <summary>The form with the select mask's bit length and a part (offset, byte count) of the data to write.</summary>
        public void WriteSingulatedTag(uint password, bool secured, byte sBank, uint sAddress, int sMaskBitLength, byte[] sMask,
                                       byte wBank, uint wAddress, byte[] data, int dataOffset, int byteCount)
        {
            WriteSingulatedTag(password, secured, sBank, sAddress, sMask, wBank, wAddress, data.Skip(dataOffset).Take(byteCount).ToArray());
        }

        public void SetLock(uint password, byte sBank, uint sAddress, byte[] sMask, uint memoryMask, uint action)
        {
            Singulate(sBank, sAddress, sMask);
        }

        public void InventoryRead(bool on, uint type, uint bank, uint address, uint words)
        {
            _readIr = on;
            _irBank = bank;
            _irAddress = address;
            _irWords = words;
        }

        private List<Tag> Round()
        {
            return InField().Select(t => new Tag
            {
                pc = t.Pc,
                epc = t.Epc,
                antennaId = t.Antenna,
                rssi = -50,
                irData = _readIr ? t.Banks[_irBank].Skip((int)_irAddress * 2).Take((int)_irWords * 2).ToArray() : null,
            }).ToList();
        }

        public InventoryResponse Inventory(int rounds, int q, int session)
        {
            CheckConnected();
            List<Tag> tags = Round();
            lock (_storage)
                _storage.AddRange(tags);
            return new InventoryResponse { numTagsFound = tags.Count };
        }

        public List<Tag> FetchTags(bool includeMeta)
        {
            return GetTagStorage();
        }

        public TagStorage GetTagStorage()
        {
            lock (_storage)
                return new TagStorage(_storage);
        }

        public void ClearTags()
        {
            lock (_storage)
                _storage.Clear();
        }

        public void ClearIdBuffer()
        {
            ClearTags();
        }

        /// <summary>Starts inventory rounds every 100 ms; each adds the tags it saw to the storage and raises InventoryStreamEvent.</summary>
        public void StartInventoryStream()
        {
            CheckConnected();
            if (_stream == null)
                _stream = new Timer(delegate
                {
                    if (_stream == null)
                        return;
                    int added = Inventory(0, 0, InventorySession).numTagsFound;
                    var handler = InventoryStreamEvent;
                    if (handler != null)
                        handler(this, new InventoryStreamEventArgs { data = new InventoryStreamData { tagsAdded = added } });
                }, null, 100, 100);
        }

        /// <summary>The form with the rounds, Q and session of each inventory.</summary>
        public void StartInventoryStream(int rounds, int q, int session)
        {
            InventorySession = session;
            StartInventoryStream();
        }

        public void StopInventoryStream()
        {
            Timer stream = _stream;
            _stream = null;
            if (stream != null)
                stream.Dispose();
        }

        public bool IsInventoryStreamRunning()
        {
            return _stream != null;
        }

        public void Dispose()
        {
            StopInventoryStream();
        }

        private static byte[] Hex(string hex)
        {
            return Enumerable.Range(0, (hex ?? "").Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
        }
    }
}
