// Stand-in for the UHFAPP SDK of Dorvator's serial, USB and network UHF readers (UHFAPIInterop): only the members that
// 035's DorvatorUHFAPIWrapper calls. No reader is attached to these machines, so the stand-in plays one on any port
// or address, working on the tags a test places in UHFAPIInterop.Field: after Inventory, each uhfGetReceived gives
// the next tag of the field (one every 20 ms, as a reader reports them) until StopGet, in EPC+TID mode (SetEPCTIDMode's
// mode 1) with its TID bank; ReadData and WriteData select a tag by the data at a bit address of a bank and read or
// change words of a bank. Banks are numbered as in EPC Gen2.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace UHFAPP
{
    public class UHFAPIInterop
    {
        /// <summary>A tag in the stand-in reader's field: its four memory banks and the antenna that sees it.</summary>
        public class FieldTag
        {
            public readonly byte[][] Banks = new byte[4][];
            public int Antenna = 1;

            public FieldTag(string epcHex, string tidHex, string userHex = "")
            {
                byte[] epc = Bytes(epcHex);
                int pc = (epc.Length / 2) << 11;
                Banks[0] = new byte[8];
                Banks[1] = new byte[] { 0, 0, (byte)(pc >> 8), (byte)pc }.Concat(epc).ToArray();
                Banks[2] = Bytes(tidHex);
                Banks[3] = Bytes(userHex);
            }

            internal byte[] Pc { get { return Banks[1].Skip(2).Take(2).ToArray(); } }

            internal byte[] Epc { get { return Banks[1].Skip(4).Take((Pc[0] >> 3) * 2).ToArray(); } }

            internal bool Matches(byte bank, int bitAddress, byte[] data)
            {
                byte[] memory = Banks[bank];
                return bitAddress / 8 + data.Length <= memory.Length && memory.Skip(bitAddress / 8).Take(data.Length).SequenceEqual(data);
            }
        }

        /// <summary>The tags the reader sees; a test places them here.</summary>
        public static readonly List<FieldTag> Field = new List<FieldTag>();

        /// <summary>The device id the reader reports.</summary>
        public static int DeviceId = 4711;

        private static readonly UHFAPIInterop _instance = new UHFAPIInterop();
        private bool _connected, _inventory;
        private int _next;
        private ushort _antennas = 0x0001;
        private byte _power = 30, _epcTidMode;
        private byte[] _gen2 = new byte[14];

        public static UHFAPIInterop getInstance()
        {
            return _instance;
        }

        public bool UsbConnect()
        {
            return _connected = true;
        }

        public void UsbDisconnect()
        {
            _connected = _inventory = false;
        }

        public bool ComConnect(int port)
        {
            return _connected = port > 0;
        }

        public bool ComDisconnect()
        {
            _connected = _inventory = false;
            return true;
        }

        public bool TcpConnect(string address, uint port)
        {
            return _connected = !string.IsNullOrEmpty(address);
        }

        public void TcpDisconnect()
        {
            _connected = _inventory = false;
        }

        public int GetUHFGetDeviceID()
        {
            return _connected ? DeviceId : 0;
        }

        public bool GetANT(byte[] buf)
        {
            BitConverter.GetBytes(_antennas).CopyTo(buf, 0);
            return _connected;
        }

        public bool SetANT(byte saveflag, byte[] buf)
        {
            _antennas = BitConverter.ToUInt16(buf, 0);
            return _connected;
        }

        public bool GetGen2(ref byte target, ref byte action, ref byte t, ref byte q, ref byte startQ, ref byte minQ, ref byte maxQ,
            ref byte d, ref byte coding, ref byte p, ref byte sel, ref byte session, ref byte g, ref byte lf)
        {
            byte[] v = _gen2;
            target = v[0]; action = v[1]; t = v[2]; q = v[3]; startQ = v[4]; minQ = v[5]; maxQ = v[6];
            d = v[7]; coding = v[8]; p = v[9]; sel = v[10]; session = v[11]; g = v[12]; lf = v[13];
            return _connected;
        }

        public bool SetGen2(byte target, byte action, byte t, byte q, byte startQ, byte minQ, byte maxQ,
            byte d, byte coding, byte p, byte sel, byte session, byte g, byte lf)
        {
            _gen2 = new[] { target, action, t, q, startQ, minQ, maxQ, d, coding, p, sel, session, g, lf };
            return _connected;
        }

        public bool GetPower(ref byte power)
        {
            power = _power;
            return _connected;
        }

        public bool SetPower(byte antenna, byte power)
        {
            _power = power;
            return _connected;
        }

        public bool SetEPCTIDMode(byte saveflag, byte mode)
        {
            _epcTidMode = mode;
            return _connected;
        }

        public bool SetBuzzer(byte mode)
        {
            return _connected;
        }

        public bool Inventory()
        {
            return _inventory = _connected;
        }

        public bool StopGet()
        {
            _inventory = false;
            return _connected;
        }

        private FieldTag[] InField()
        {
            lock (Field)
                return Field.Where(t => (_antennas & (1 << (t.Antenna - 1))) != 0).ToArray();
        }

        /// <summary>The next tag an inventory sees: its EPC, TID (in EPC+TID mode) and PC in hex, RSSI and antenna.</summary>
        public bool uhfGetReceived(ref string epc, ref string tid, ref string rssi, ref string antennaId, ref string pc)
        {
            Thread.Sleep(20);
            FieldTag[] tags = InField();
            if (!_inventory || tags.Length == 0)
                return false;
            FieldTag tag = tags[_next++ % tags.Length];
            epc = Text(tag.Epc);
            if (_epcTidMode == 1)
                tid = Text(tag.Banks[2]);
            pc = Text(tag.Pc);
            rssi = "55";
            antennaId = tag.Antenna.ToString();
            return true;
        }

        public string ReadData(byte[] accessPassword, byte filterBank, int filterBitAddress, int filterBitLength, byte[] filterData,
            byte bank, int wordPointer, int wordCount)
        {
            FieldTag tag = InField().FirstOrDefault(t => t.Matches(filterBank, filterBitAddress, filterData));
            if (tag == null || (wordPointer + wordCount) * 2 > tag.Banks[bank].Length)
                return string.Empty;
            return Text(tag.Banks[bank].Skip(wordPointer * 2).Take(wordCount * 2));
        }

        public bool WriteData(byte[] accessPassword, byte filterBank, int filterBitAddress, int filterBitLength, byte[] filterData,
            byte bank, int wordPointer, byte wordCount, byte[] data)
        {
            FieldTag tag = InField().FirstOrDefault(t => t.Matches(filterBank, filterBitAddress, filterData));
            if (tag == null)
                return false;
            byte[] memory = tag.Banks[bank];
            int length = Math.Min(wordCount * 2, data.Length);
            if (wordPointer * 2 + length > memory.Length)
                Array.Resize(ref memory, wordPointer * 2 + length);
            Array.Copy(data, 0, memory, wordPointer * 2, length);
            tag.Banks[bank] = memory;
            return true;
        }

        private static byte[] Bytes(string hex)
        {
            hex = hex ?? "";
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
        }

        private static string Text(IEnumerable<byte> bytes)
        {
            return string.Concat(bytes.Select(b => b.ToString("X2")));
        }
    }
}
