/*
 * Data holders: TagData keeps one tag's ID, antenna, PC, RSSI and four BankData slots; BankData
 * pairs raw bytes with a bit offset.
 */
using System.Net.Sockets;

namespace MelleVia.LLRP
{
    public class TagData
    {
        public string TagID { get; set; }
        public int AntennaID { get; set; }
        public ushort PC { get; set; }
        public int Rssi { get; set; }

        //MemoryBank Data 
        public BankData Reserved;
        public BankData EpcUii;
        public BankData Tid;
        public BankData User;
    }

    public class BankData
    {
        public byte[] Data { get; set; }
        /// <summary>
        /// Defaults to zero unless a caller sets it.
        /// </summary>
        public int OffsetInBits = 0;
    }
}
