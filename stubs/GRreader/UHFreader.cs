// Stand-in for the GRreader SDK of the ISBC SLR1104 UHF reader (UHFreader and its plans and results): only the
// members 037's ISBCSLR1104RfidReader calls. No reader is attached to these machines, so the stand-in plays one:
// it "connects" over a serial port name or a network address without touching either, and works on the tags a test
// places in its field (UHFreader.Field). An inventory reports every tag in the field on an enabled antenna, with the
// bank its read plan names; a write changes the bank of each tag that the select plan matches. Banks are numbered as
// in EPC Gen2 (0 reserved, 1 EPC, 2 TID, 3 user); read and write addresses are in words, select addresses in bits.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GRreader
{
    /// <summary>A tag in the stand-in reader's field: its four memory banks.</summary>
    public class FieldTag
    {
        public readonly byte[][] Banks = new byte[4][];
        public int Antenna = 1;
        public int Rssi = -50;

        /// <summary>A tag with this EPC (hex), TID (hex) and user bank (hex, may be empty); the PC gives the EPC length.</summary>
        public FieldTag(string epcHex, string tidHex, string userHex = "")
        {
            byte[] epc = DataConvert.HexStringToByte(epcHex);
            int pc = (epc.Length / 2) << 11;
            Banks[0] = new byte[8];
            Banks[1] = new byte[] { 0, 0, (byte)(pc >> 8), (byte)pc }.Concat(epc).ToArray();
            Banks[2] = DataConvert.HexStringToByte(tidHex);
            Banks[3] = DataConvert.HexStringToByte(userHex);
        }

        public byte[] PC { get { return Banks[1].Skip(2).Take(2).ToArray(); } }

        public byte[] Epc { get { return Banks[1].Skip(4).Take((PC[0] >> 3) * 2).ToArray(); } }

        internal byte[] Read(int bank, int wordAddress, int wordCount)
        {
            byte[] data = Banks[bank];
            if ((wordAddress + wordCount) * 2 > data.Length)
                return null;
            return data.Skip(wordAddress * 2).Take(wordCount * 2).ToArray();
        }

        internal bool Matches(SelectPlan plan)
        {
            if (plan.Data == null || plan.Data.Length == 0)
                return true;
            byte[] data = Banks[plan.Bank];
            int offset = plan.BitAddress / 8;
            return offset + plan.Data.Length <= data.Length && data.Skip(offset).Take(plan.Data.Length).SequenceEqual(plan.Data);
        }
    }

    public class SerialLink
    {
        public bool IsOpen { get; internal set; }
    }

    public class NetLink
    {
        public bool Connected { get; internal set; }
    }

    public class ReaderMessage
    {
        public string ModuleSN { get; internal set; }
    }

    public class RegionInfo
    {
        public bool IsBelievable { get; internal set; }
        public int Num { get; internal set; }
    }

    public class PowerInfo
    {
        public bool IsBelievable { get; internal set; }
        public float Ant1_ReadPower, Ant1_WritePower, Ant2_ReadPower, Ant2_WritePower,
                     Ant3_ReadPower, Ant3_WritePower, Ant4_ReadPower, Ant4_WritePower;
    }

    public class Gen2Info
    {
        public byte Se;
    }

    /// <summary>One tag seen by an inventory round.</summary>
    public class TagInfo
    {
        public int Antana;
        public int RSSI;
        public string EPCstring;
        public byte[] PC;
        public byte[] Data;
        public DateTime Time;
        public int Count;
    }

    public class UHFreader
    {
        /// <summary>The tags the reader sees; a test places them here.</summary>
        public static readonly List<FieldTag> Field = new List<FieldTag>();

        /// <summary>The module serial number the reader reports.</summary>
        public static string ModuleSerialNumber = "SLR1104-000001";

        private byte[] _antennas = { 1, 2, 3, 4 };
        private float[] _power = { 30, 30, 30, 30, 30, 30, 30, 30 };
        private int _region = 1;
        private readonly Gen2Info _gen2 = new Gen2Info();
        private ReadPlan _inventoryPlan;
        private readonly Dictionary<FieldTag, int> _seen = new Dictionary<FieldTag, int>();

        /// <summary>1 over a serial port, 2 over the network, 0 not connected.</summary>
        public int Connect_Lable { get; private set; }
        public SerialLink COM { get; } = new SerialLink();
        public NetLink ClientSocket { get; } = new NetLink();
        public int StatusCode { get; private set; }

        public bool NetConnect(string ip, int port)
        {
            Connect_Lable = 2;
            ClientSocket.Connected = true;
            return true;
        }

        public void NetConnect_up(string ip, int port)
        {
            NetConnect(ip, port);
        }

        public bool ComConnect(string portName)
        {
            Connect_Lable = 1;
            COM.IsOpen = portName != null && portName.StartsWith("COM", StringComparison.OrdinalIgnoreCase);
            StatusCode = COM.IsOpen ? 0 : 1;
            return COM.IsOpen;
        }

        public bool Disconnect()
        {
            COM.IsOpen = ClientSocket.Connected = false;
            Connect_Lable = 0;
            return true;
        }

        public string StatusCodeTranslate(bool chinese, int code)
        {
            return code == 0 ? "OK" : "Error " + code;
        }

        public ReaderMessage getReaderMessage()
        {
            return new ReaderMessage { ModuleSN = ModuleSerialNumber };
        }

        public RegionInfo GetRegion()
        {
            return new RegionInfo { IsBelievable = true, Num = _region };
        }

        public bool SetRegion(int region)
        {
            _region = region;
            return true;
        }

        public byte[] GetAntenna_MultOpration()
        {
            return (byte[])_antennas.Clone();
        }

        public bool SetAntenna_MultOpration(byte[] antennas)
        {
            _antennas = antennas;
            return true;
        }

        public PowerInfo GetPower()
        {
            float[] p = _power;
            return new PowerInfo
            {
                IsBelievable = true,
                Ant1_ReadPower = p[0], Ant1_WritePower = p[1], Ant2_ReadPower = p[2], Ant2_WritePower = p[3],
                Ant3_ReadPower = p[4], Ant3_WritePower = p[5], Ant4_ReadPower = p[6], Ant4_WritePower = p[7],
            };
        }

        public bool SetPower(float[] power)
        {
            _power = power;
            return true;
        }

        public Gen2Info GetGen2()
        {
            return new Gen2Info { Se = _gen2.Se };
        }

        public bool SetGen2(Gen2Info gen2)
        {
            _gen2.Se = gen2.Se;
            return true;
        }

        private IEnumerable<FieldTag> InField()
        {
            lock (Field)
                return Field.Where(t => _antennas.Contains((byte)t.Antenna)).ToArray();
        }

        public byte[] TagRead(byte[] accessPassword, SelectPlan select, ReadPlan read, int timeout)
        {
            FieldTag tag = InField().FirstOrDefault(t => t.Matches(select));
            byte[] data = tag == null ? null : tag.Read(read.Bank, read.WordAddress, read.WordCount);
            StatusCode = data == null ? 1 : 0;
            return data ?? new byte[0];
        }

        public bool TagWrite(byte[] accessPassword, SelectPlan select, WritePlan write, int timeout)
        {
            FieldTag[] tags = InField().Where(t => t.Matches(select)).ToArray();
            foreach (FieldTag tag in tags)
            {
                byte[] bank = tag.Banks[write.Bank];
                int end = write.WordAddress * 2 + write.Data.Length;
                if (end > bank.Length)
                    Array.Resize(ref bank, end);
                Array.Copy(write.Data, 0, bank, write.WordAddress * 2, write.Data.Length);
                tag.Banks[write.Bank] = bank;
            }
            StatusCode = tags.Length == 0 ? 1 : 0;
            return tags.Length > 0;
        }

        public bool TagInventoryAndDataReadStart(byte[] accessPassword, ReadPlan read)
        {
            _inventoryPlan = read;
            _seen.Clear();
            return true;
        }

        public bool TagInventoryStop()
        {
            _inventoryPlan = null;
            return true;
        }

        /// <summary>The tags of one inventory round.</summary>
        public TagInfo[] TagInfoReceive()
        {
            ReadPlan plan = _inventoryPlan;
            if (plan == null)
                return new TagInfo[0];
            var result = new List<TagInfo>();
            foreach (FieldTag tag in InField())
            {
                int count;
                _seen.TryGetValue(tag, out count);
                _seen[tag] = ++count;
                result.Add(new TagInfo
                {
                    Antana = tag.Antenna,
                    RSSI = tag.Rssi,
                    EPCstring = BitConverter.ToString(tag.Epc).Replace("-", ""),
                    PC = tag.PC,
                    Data = tag.Read(plan.Bank, plan.WordAddress, plan.WordCount),
                    Time = DateTime.Now,
                    Count = count,
                });
            }
            return result.ToArray();
        }
    }
}
