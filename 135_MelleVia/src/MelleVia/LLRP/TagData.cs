/*
 * Plain containers for one tag's report: id, antenna, PC, RSSI and one BankData per memory bank,
 * each null unless assigned.
 */
namespace MelleVia.LLRP
{
    public class TagData
    {
        public string TagID { get; set; }
        public int AntennaID { get; set; }
        public ushort PC { get; set; }
        public int Rssi { get; set; }

        public BankData Reserved;
        public BankData EpcUii;
        public BankData Tid;
        public BankData User;
    }

    /// <summary>
    /// Raw bytes paired with a bit offset.
    /// </summary>
    public class BankData
    {
        public int OffsetInBits;
        public byte[] Data { get; set; }
    }
}
