// Stand-in for the ReaderAPI.UHF SDK of Dorvator's URA4/URA8 network readers (UHFURA4Network over the UHFURA4 API,
// its entities, enums and the inventory event): only the members 035's DorvatorReaderAPIWrapper, GpioController and
// DorvatorRfidInteropReader call. No reader is attached to these machines, so the stand-in plays one at any address,
// working on the tags a test places in UHFURA4.Field: between StartInventory and StopInventory it raises
// InventoryTagEvent for each tag on an enabled antenna every 100 ms; ReadData and WriteData select a tag by the data at
// a bit address of a bank and read or change words of a bank. Banks are numbered as in EPC Gen2.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ReaderAPI.UHF.Entity;
using ReaderAPI.UHF.Enums;
using ReaderAPI.UHF.ReaderEventArgs;

namespace ReaderAPI.UHF.Abstracts
{
    public abstract class UHFURA4
    {
        /// <summary>A tag in the stand-in reader's field: its four memory banks and the antenna that sees it.</summary>
        public class FieldTag
        {
            public readonly byte[][] Banks = new byte[4][];
            public AntennaEnum Antenna = AntennaEnum.Antenna1;

            public FieldTag(string epcHex, string tidHex, string userHex = "")
            {
                byte[] epc = Hex.Bytes(epcHex);
                int pc = (epc.Length / 2) << 11;
                Banks[0] = new byte[8];
                Banks[1] = new byte[] { 0, 0, (byte)(pc >> 8), (byte)pc }.Concat(epc).ToArray();
                Banks[2] = Hex.Bytes(tidHex);
                Banks[3] = Hex.Bytes(userHex);
            }

            internal byte[] Pc { get { return Banks[1].Skip(2).Take(2).ToArray(); } }

            internal byte[] Epc { get { return Banks[1].Skip(4).Take((Pc[0] >> 3) * 2).ToArray(); } }

            internal bool Matches(FilterEntity filter)
            {
                byte[] data = Hex.Bytes(filter.Data);
                byte[] memory = Banks[filter.Bank];
                return filter.StartAddress / 8 + data.Length <= memory.Length &&
                       memory.Skip(filter.StartAddress / 8).Take(data.Length).SequenceEqual(data);
            }
        }

        /// <summary>The tags the reader sees; a test places them here.</summary>
        public static readonly List<FieldTag> Field = new List<FieldTag>();

        private readonly Dictionary<AntennaEnum, bool> _antennas = Enumerable.Range(1, 8).ToDictionary(i => (AntennaEnum)i, i => i == 1);
        private readonly Dictionary<AntennaEnum, int> _power = Enumerable.Range(1, 8).ToDictionary(i => (AntennaEnum)i, i => 30);
        private Gen2Entity _gen2 = new Gen2Entity();
        private bool _tidMode;
        private Timer _inventory;

        public event Action<object, InventoryTagEventArgs> InventoryTagEvent;

        protected bool Connected { get; set; }

        public List<AntennaState> GetANT()
        {
            return Connected ? _antennas.Select(a => new AntennaState(a.Key, a.Value)).ToList() : null;
        }

        public bool SetANT(List<AntennaState> antennas)
        {
            foreach (AntennaState state in antennas.Where(s => _antennas.ContainsKey(s.AntennaEnum)))
                _antennas[state.AntennaEnum] = state.Enable;
            return Connected;
        }

        public Gen2Entity GetGen2()
        {
            return Connected ? _gen2 : null;
        }

        public bool SetGen2(Gen2Entity gen2)
        {
            _gen2 = gen2;
            return Connected;
        }

        public List<AntennaPowerEntity> GetAntennaPower()
        {
            return Connected ? _power.Select(p => new AntennaPowerEntity { Antenna = p.Key, Power = p.Value }).ToList() : null;
        }

        public bool SetAntennaPower(AntennaEnum antenna, int power)
        {
            _power[antenna] = power;
            return Connected;
        }

        public bool SetEPCMode()
        {
            _tidMode = false;
            return Connected;
        }

        public bool SetEPCAndTIDMode()
        {
            _tidMode = true;
            return Connected;
        }

        public bool SetBeep(bool on)
        {
            return Connected;
        }

        public bool StartInventory()
        {
            if (!Connected)
                return false;
            if (_inventory == null)
                _inventory = new Timer(delegate { if (_inventory != null) Round(); }, null, 100, 100);
            return true;
        }

        public bool StopInventory()
        {
            Timer inventory = _inventory;
            _inventory = null;
            if (inventory != null)
                inventory.Dispose();
            return Connected;
        }

        private FieldTag[] InField()
        {
            lock (Field)
                return Field.Where(t => _antennas.ContainsKey(t.Antenna) && _antennas[t.Antenna]).ToArray();
        }

        private void Round()
        {
            foreach (FieldTag tag in InField())
                InventoryTagEvent?.Invoke(this, new InventoryTagEventArgs
                {
                    TagInfo = new UHFTAGInfo
                    {
                        Epc = Hex.Text(tag.Epc),
                        Pc = Hex.Text(tag.Pc),
                        Tid = _tidMode ? Hex.Text(tag.Banks[2]) : null,
                        Rssi = "-55.5",
                        Ant = ((int)tag.Antenna).ToString(),
                    },
                });
        }

        public string ReadData(string accessPassword, FilterEntity filter, MemoryEntity memory)
        {
            FieldTag tag = InField().FirstOrDefault(t => t.Matches(filter));
            byte[] bank = tag == null ? null : tag.Banks[memory.Bank];
            if (bank == null || (memory.Pointer + memory.Count) * 2 > bank.Length)
                return null;
            return Hex.Text(bank.Skip(memory.Pointer * 2).Take(memory.Count * 2));
        }

        public bool WriteData(string accessPassword, FilterEntity filter, MemoryEntity memory)
        {
            FieldTag tag = InField().FirstOrDefault(t => t.Matches(filter));
            if (tag == null)
                return false;
            byte[] data = Hex.Bytes(memory.Data).Take(memory.Count * 2).ToArray();
            byte[] bank = tag.Banks[memory.Bank];
            if (memory.Pointer * 2 + data.Length > bank.Length)
                Array.Resize(ref bank, memory.Pointer * 2 + data.Length);
            Array.Copy(data, 0, bank, memory.Pointer * 2, data.Length);
            tag.Banks[memory.Bank] = bank;
            return true;
        }

        public bool OutputOnAndOff(List<GPOEntity> outputs)
        {
            return Connected;
        }

        public bool Output1OnAndOff(bool on) { return Connected; }
        public bool Output2OnAndOff(bool on) { return Connected; }
        public bool Output3OnAndOff(bool on) { return Connected; }
        public bool Output4OnAndOff(bool on) { return Connected; }
        public bool OutputWgData0OnAndOff(bool on) { return Connected; }
        public bool OutputWgData1OnAndOff(bool on) { return Connected; }
    }

    internal static class Hex
    {
        public static byte[] Bytes(string hex)
        {
            hex = (hex ?? "").Replace(" ", "");
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
        }

        public static string Text(IEnumerable<byte> bytes)
        {
            return string.Concat(bytes.Select(b => b.ToString("X2")));
        }
    }
}

namespace ReaderAPI.UHF
{
    /// <summary>A URA4/URA8 reader on the network.</summary>
    public class UHFURA4Network : Abstracts.UHFURA4
    {
        public bool Connect(string address, int port)
        {
            return Connected = !string.IsNullOrEmpty(address);
        }

        public void DisConnect()
        {
            StopInventory();
            Connected = false;
        }
    }
}

namespace ReaderAPI.UHF.Enums
{
    public enum AntennaEnum
    {
        Antenna1 = 1, Antenna2, Antenna3, Antenna4, Antenna5, Antenna6, Antenna7, Antenna8,
        Antenna9, Antenna10, Antenna11, Antenna12, Antenna13, Antenna14, Antenna15, Antenna16,
    }
}

namespace ReaderAPI.UHF.ReaderEventArgs
{
    public class InventoryTagEventArgs : EventArgs
    {
        public UHFTAGInfo TagInfo { get; set; }
    }
}

namespace ReaderAPI.UHF.Entity
{
    public class UHFTAGInfo
    {
        public string Epc { get; set; }
        public string Pc { get; set; }
        public string Tid { get; set; }
        public string Rssi { get; set; }
        public string Ant { get; set; }
    }

    public class AntennaState
    {
        public AntennaState(AntennaEnum antenna, bool enable)
        {
            AntennaEnum = antenna;
            Enable = enable;
        }

        public AntennaEnum AntennaEnum { get; }
        public bool Enable { get; }
    }

    public class AntennaPowerEntity
    {
        public AntennaEnum Antenna { get; set; }
        public int Power { get; set; }
    }

    public class Gen2Entity
    {
        public int SelectTarget { get; set; }
        public int SelectAction { get; set; }
        public int SelectTruncate { get; set; }
        public int Q { get; set; }
        public int StartQ { get; set; }
        public int MinQ { get; set; }
        public int MaxQ { get; set; }
        public int QueryDR { get; set; }
        public int QueryM { get; set; }
        public int QueryTRext { get; set; }
        public int QuerySel { get; set; }
        public int QuerySession { get; set; }
        public int QueryTarget { get; set; }
        public int LinkFrequency { get; set; }
    }

    /// <summary>Selects the tags whose bank holds this hex data at a bit address.</summary>
    public class FilterEntity
    {
        public FilterEntity(int bank, int startAddress, int length, string data)
        {
            Bank = bank;
            StartAddress = startAddress;
            Length = length;
            Data = data;
        }

        public int Bank { get; }
        public int StartAddress { get; }
        public int Length { get; }
        public string Data { get; }
    }

    /// <summary>Words of a bank: where they start, how many, and the hex data to write.</summary>
    public class MemoryEntity
    {
        public MemoryEntity(int bank, int pointer, int count, string data = null)
        {
            Bank = bank;
            Pointer = pointer;
            Count = count;
            Data = data;
        }

        public int Bank { get; }
        public int Pointer { get; }
        public int Count { get; }
        public string Data { get; }
    }

    public class GPOEntity
    {
        public GPOEntity(string gpoName, int gpoState)
        {
            GpoName = gpoName;
            GpoState = gpoState;
        }

        public string GpoName { get; set; }
        public int GpoState { get; set; }
    }
}
