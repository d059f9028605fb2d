// Stand-in for the Dorvator (Chainway) device SDK's UHF RFID API as bound for Xamarin (Com.Rscja.Deviceapi: the UART UHF
// module and the A8's outputs; the vendor's Java library, not in the repo): the members 014's Dorvator UART reader calls.
// The module plays a reader over the tags a test places in RFIDWithUHFUART.Field: between StartInventoryTag and
// StopInventory each round (every 100 ms) puts the field's tags in the buffer that ReadTagFromBuffer empties; WriteData
// writes the EPC of the tags whose bank matches the filter. Frequency, mode and power are kept
// as set; a lock succeeds on the tags the filter finds.
using System.Collections.Generic;
using System.Linq;
using Com.Rscja.Deviceapi.Entity;

namespace Com.Rscja.Deviceapi.Entity
{
    public class UHFTAGInfo : Java.Lang.Object
    {
        public string EPC { get; set; }
        public string Tid { get; set; }
        public string Pc { get; set; }
        public string Rssi { get; set; } = "60";
    }
}

namespace Com.Rscja.Deviceapi
{
    public class RFIDWithUHFUART : Java.Lang.Object
    {
        /// <summary>The tags in the module's field (a test places them).</summary>
        public static readonly List<UHFTAGInfo> Field = new List<UHFTAGInfo>();

        public static RFIDWithUHFUART Instance { get; } = new RFIDWithUHFUART();

        readonly Queue<UHFTAGInfo> buffer = new Queue<UHFTAGInfo>();
        bool open, inventory;
        System.DateTime lastRound;

        public int Power { get; private set; } = 30;

        public bool Init() => open = true;
        public bool Free() { open = inventory = false; return true; }
        public bool SetFrequencyMode(int mode) => open;
        public bool SetEPCAndTIDMode() => open;
        public bool SetEPCMode() => open;
        public bool SetPower(int power) { Power = power; return open; }

        public bool StartInventoryTag(int flag, int initQ, int cycle)
        {
            lock (buffer) { buffer.Clear(); lastRound = System.DateTime.MinValue; }
            return inventory = open;
        }

        public bool StopInventory()
        {
            inventory = false;
            return open;
        }

        public UHFTAGInfo ReadTagFromBuffer()
        {
            lock (buffer)
            {
                if (buffer.Count == 0 && inventory && (System.DateTime.Now - lastRound).TotalMilliseconds >= 100)
                {
                    lastRound = System.DateTime.Now;
                    lock (Field) foreach (var tag in Field) buffer.Enqueue(tag);
                }
                return buffer.Count > 0 ? buffer.Dequeue() : null;
            }
        }

        /// <summary>A single read of a bank: the EPC or TID of the first tag in the field.</summary>
        public string ReadData(string accessPwd, int bank, int ptr, int cnt)
        {
            lock (Field)
            {
                var tag = Field.FirstOrDefault();
                return tag == null ? null : bank == 2 ? tag.Tid : tag.EPC;
            }
        }

        /// <summary>Writes the EPC (bank 1, from word 2) of the tags whose filter bank (1 EPC from bit 32, 2 TID) starts
        /// with the filter data.</summary>
        public bool WriteData(string accessPwd, int filterBank, int filterPtr, int filterCnt, string filterData, int bank, int ptr, int cnt, string data)
        {
            if (!open || bank != 1 || ptr < 2) return false;
            lock (Field)
            {
                var tags = Field.Where(t => ((filterBank == 2 ? t.Tid : t.EPC) ?? "").StartsWith(filterData ?? "", System.StringComparison.OrdinalIgnoreCase)).ToList();
                foreach (var tag in tags)
                {
                    var epc = tag.EPC.PadRight((ptr - 2) * 4, '0');
                    tag.EPC = epc.Substring(0, (ptr - 2) * 4) + data + (epc.Length > (ptr - 2) * 4 + data.Length ? epc.Substring((ptr - 2) * 4 + data.Length) : "");
                }
                return tags.Count > 0;
            }
        }

        /// <summary>The stand-in's own lock code: the regions and the mode, each a hex byte.</summary>
        public string GenerateLockCode(IList<Java.Lang.Integer> lockRegion, int lockMode) =>
            string.Concat(lockRegion.Select(r => r.IntValue().ToString("X2"))) + lockMode.ToString("X2");

        /// <summary>Locks the regions of a code GenerateLockCode made on the tags the filter finds.</summary>
        public bool LockMem(string accessPwd, int filterBank, int filterPtr, int filterCnt, string filterData, string lockCode)
        {
            lock (Field)
                return open && lockCode != null && lockCode.Length >= 4 && Field.Any(t => ((filterBank == 2 ? t.Tid : t.EPC) ?? "").StartsWith(filterData ?? "", System.StringComparison.OrdinalIgnoreCase));
        }
    }

    public class RFIDWithUHFA8 : Java.Lang.Object
    {
        public static RFIDWithUHFA8 Instance { get; } = new RFIDWithUHFA8();

        // The A8's outputs 3 and 4: nothing is wired to them here.
        public void Output3On() { }
        public void Output3Off() { }
        public void Output4On() { }
        public void Output4Off() { }
    }
}
