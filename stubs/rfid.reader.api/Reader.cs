// Stand-in for rfid.reader.api, the managed API of the UHF reader module built into the Windows CE handheld that 074's
// RalsanoRfidReader drives (over COM3): only the members that driver calls. No reader module is attached to these
// machines: the stand-in plays one over the EPC ids (hex) a test places in Reader.Field. Open accepts any port;
// Inventory (and InventoryEx) reports, from the module's thread after a round's time, each tag of the field as an
// EVENT_INVENTORY event (its PC word, EPC and a two-byte RSSI, as the driver reads them), then the end of the command
// as STATE_CHANGED "COMMAND_END = 0"; InventoryNRead reports each tag so and then the words asked of its bank (the EPC
// itself for the EPC bank, zero words for the others); the settings are kept as set; writes and locks are refused (-1:
// no tag memory to write here).
using System;
using System.Collections.Generic;

namespace rfid.reader.api
{
    public enum TagType { C0, C1G2 }

    public enum MemoryType : uint { RESERVED = 0, EPC = 1, TID = 2, USER = 3 }

    public enum ReaderEvents { STATE_CHANGED, EVENT_INVENTORY, EVENT_INVENTORY_N_READ, EVENT_WRITE_MEMORY_EX }

    public class ReaderEventArgs : EventArgs
    {
        public ReaderEvents Type { get; internal set; }
        public byte[] pBuffer { get; internal set; }
        public string Debug { get; internal set; }
    }

    public class SelectCriterion
    {
        public uint bank;
        public uint offset;
        public uint count;
        public uint action;
        public uint target;
        public byte[] mask = new byte[32];
    }

    public class SelectCriteria
    {
        public uint countCriteria;
        public SelectCriterion[] pCriteria;
    }

    public class Reader
    {
        /// <summary>The EPC ids (hex) of the tags in the reader's field.</summary>
        public static readonly List<string> Field = new List<string>();

        readonly Dictionary<string, string> settings = new Dictionary<string, string> { { "p", "p90" } };
        bool open;

        /// <summary>How long an inventory round takes, in milliseconds.</summary>
        const int RoundTime = 200;

        public event EventHandler<ReaderEventArgs> Event;

        public void Create()
        {
        }

        public void Destroy()
        {
        }

        public int Open(string port, int baudRate)
        {
            open = true;
            return 0;
        }

        public void Close()
        {
            open = false;
        }

        public void SetTagType(TagType type)
        {
        }

        public string GetSetting(string name)
        {
            string value;
            return settings.TryGetValue(name, out value) ? value : "";
        }

        public void SetSetting(string name, string value)
        {
            settings[name] = name + value;
        }

        public int StopOperation(int mode)
        {
            return open ? 0 : -1;
        }

        public int Inventory(SelectCriteria criteria)
        {
            return Run(null, 0);
        }

        public int InventoryEx(SelectCriteria criteria, int a, int b, ref string response)
        {
            return Run(null, 0);
        }

        public int InventoryNRead(Enum bank, int offsetInWords, int lengthInWords, SelectCriteria criteria)
        {
            return Run(Convert.ToInt32(bank), lengthInWords);
        }

        public int WriteMemoryEx(int bank, int offsetInWords, string hexData, string accessPassword, SelectCriteria criteria, int a, int b)
        {
            return -1;
        }

        public int LockMemoryEx(int a, int b, int level, int c, int mask, string accessPassword, SelectCriteria criteria, int d, int e)
        {
            return -1;
        }

        public string Responses(string code)
        {
            return code;
        }

        int Run(int? bank, int lengthInWords)
        {
            if (!open)
                return -1;
            string[] tags;
            lock (Field)
                tags = Field.ToArray();
            // The round runs on the module's own thread, as its events come, and takes its time.
            new System.Threading.Thread(delegate ()
            {
                System.Threading.Thread.Sleep(RoundTime);
                foreach (string epc in tags)
                {
                    Raise(ReaderEvents.EVENT_INVENTORY, Bytes((epc.Length / 4 << 11).ToString("X4") + epc + "C4FF"), null);
                    if (bank != null)
                        Raise(ReaderEvents.EVENT_INVENTORY_N_READ, bank == (int)MemoryType.EPC ? Bytes(epc) : new byte[2 * lengthInWords], null);
                }
                Raise(ReaderEvents.STATE_CHANGED, null, "COMMAND_END = 0");
            }) { IsBackground = true }.Start();
            return 0;
        }

        void Raise(ReaderEvents type, byte[] buffer, string debug)
        {
            EventHandler<ReaderEventArgs> handler = Event;
            if (handler != null)
                handler(this, new ReaderEventArgs { Type = type, pBuffer = buffer, Debug = debug });
        }

        static byte[] Bytes(string hex)
        {
            var bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
            return bytes;
        }
    }
}
