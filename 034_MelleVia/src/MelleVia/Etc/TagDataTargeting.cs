/*
 * Describes what to write to an RFID tag and how to select the target tag first. Each object is
 * built by a static factory, keeps its values as hex text and does not change after that.
 * TagDataForWriting holds the memory bank, a word offset and an access password. TargetTagFilter
 * holds the bank, a bit offset, the compare data and an optional mask. Both turn the hex text into
 * bytes on every read of Data or Mask, so malformed hex shows up only then.
 */
using System.Linq;

namespace MelleVia.Etc
{
    /// <summary>
    /// Данные для записи в метку
    /// </summary>
    public class TagDataForWriting
    {
        /// <summary>
        /// Word addresses inside a Gen2 memory bank, where one word is 16 bits. In the EPC bank,
        /// word 0 holds the CRC, word 1 holds the PC bits and the tag ID starts at word 2.
        /// </summary>
        private const ushort WordPointers_AccessPassword = 0x02;
        private const ushort WordPointers_Crc = 0x00;
        private const ushort WordPointers_TagId = 0x02;
        private const ushort WordPointers_KillPassword = 0x00;
        private const ushort WordPointers_PcBits = 0x01;

        private uint _wordOffset;
        private uint _accessPassword;
        private RfidBankId _bankType = RfidBankId.None;
        private string _dataInHex = string.Empty;

        /// <summary>
        /// Private, so instances come only from the factories below; the values are not checked
        /// here.
        /// </summary>
        private TagDataForWriting(string dataInHex, RfidBankId bankType, uint wordOffset, uint accessPassword = 0)
        {
            _dataInHex = dataInHex;
            _bankType = bankType;
            _wordOffset = wordOffset;
            _accessPassword = accessPassword;
        }

        /// <summary>
        /// Starts writing at word 2, so the PC word in front of the tag ID is left unchanged.
        /// </summary>
        public static TagDataForWriting CreateForTagId(string tagId, uint accessPassword = 0)
        {
            return new TagDataForWriting(tagId, RfidBankId.EPC, WordPointers_TagId, accessPassword);
        }

        /// <summary>
        /// Joins the two hex strings and writes them from word 1. If pc is 4 hex digits (one word),
        /// the tag ID lands at word 2, as it does in CreateForTagId.
        /// </summary>
        public static TagDataForWriting CreateForPCAndTagId(string pc, string tagId, uint accessPassword = 0)
        {
            return new TagDataForWriting(pc + tagId, RfidBankId.EPC, WordPointers_PcBits, accessPassword);
        }

        /// <summary>
        /// Same as the two-argument overload, but PC and tag ID come already joined.
        /// </summary>
        public static TagDataForWriting CreateForPCAndTagId(string pcAndTagId, uint accessPassword = 0)
        {
            return new TagDataForWriting(pcAndTagId, RfidBankId.EPC, WordPointers_PcBits, accessPassword);
        }

        /// <summary>
        /// Targets the USER bank; with no offset given, writing starts at word 0.
        /// </summary>
        public static TagDataForWriting CreateForUserBank(string data, uint wordOffset = 0, uint accessPassword = 0)
        {
            return new TagDataForWriting(data, RfidBankId.USER, wordOffset, accessPassword);
        }

        /// <summary>
        /// Any bank and offset are taken as given, with no link to the word pointers above.
        /// </summary>
        public static TagDataForWriting CreateFree(string dataInHex, RfidBankId bankType, uint wordOffset, uint accessPassword = 0)
        {
            return new TagDataForWriting(dataInHex, bankType, wordOffset, accessPassword);
        }

        public uint WordOffset
        {
            get
            {
                return _wordOffset;
            }
        }

        public RfidBankId BankType
        {
            get
            {
                return _bankType;
            }
        }

        public string DataInHex
        {
            get
            {
                return _dataInHex;
            }
        }

        /// <summary>
        /// Parsed again on each read, so an odd-length or non-hex string throws here and not when
        /// the object is created.
        /// </summary>
        public byte[] Data
        {
            get
            {
                return StringToByteArray(_dataInHex);
            }
        }

        public uint AccessPassword
        {
            get
            {
                return _accessPassword;
            }

        }

        /// <summary>
        /// Reads two hex digits at a time from each even index. For example, "3000AB" gives indices
        /// 0, 2 and 4, which become {0x30, 0x00, 0xAB}. An empty string gives an empty array, and a
        /// non-hex pair makes Convert.ToByte throw.
        /// </summary>
        private static byte[] StringToByteArray(string hex)
        {
            if (hex.Length % 2 == 1)
            {
                throw new System.Exception(SR.HexOddNumberError);
            }
            return Enumerable.Range(0, hex.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => System.Convert.ToByte(hex.Substring(x, 2), 16))
                             .ToArray();
        }
    }

    /// <summary>
    /// Данные для таргетирования метки перед операцией чтения/записи
    /// </summary>
    public class TargetTagFilter
    {
        /// <summary>
        /// These are bit offsets, not word offsets. 0x10 = 16 is word 1 × 16 bits (PC), and 0x20 =
        /// 32 is word 2 (tag ID), which matches TagDataForWriting's word pointers.
        /// </summary>
        private const uint BitOffset_CRC = 0x00;
        private const uint BitOffset_PC = 0x10;
        private const uint BitOffset_TagID = 0x20;

        private uint _bitOffset;
        private RfidBankId _bankType = RfidBankId.None;
        private string _dataInHex = string.Empty;
        private string _maskInHex = string.Empty;

        private TargetTagFilter(uint bitOffset, RfidBankId bankType, string dataInHex, string mask = "")
        {
            _bitOffset = bitOffset;
            _bankType = bankType;
            _dataInHex = dataInHex;
            _maskInHex = mask;
        }

        /// <summary>
        /// Compares the EPC bank from bit 32, where the tag ID starts, with no mask.
        /// </summary>
        public static TargetTagFilter CreateByTagId(string tagIdHex)
        {
            return new TargetTagFilter(BitOffset_TagID, RfidBankId.EPC, tagIdHex);
        }

        /// <summary>
        /// Compares the TID bank, from bit 0 unless another offset is given.
        /// </summary>
        public static TargetTagFilter CreateByTID(string tidHex, uint bitOffset = 0)
        {
            return new TargetTagFilter(bitOffset, RfidBankId.TID, tidHex);
        }

        /// <summary>
        /// The mask defaults to an empty string, so Mask then returns an empty array.
        /// </summary>
        public static TargetTagFilter CreateFree(uint bitOffset, RfidBankId bankType, string dataInHex, string mask = "")
        {
            return new TargetTagFilter(bitOffset, bankType, dataInHex, mask);
        }

        public uint BitOffset
        {
            get
            {
                return _bitOffset;
            }
        }

        public RfidBankId BankType
        {
            get
            {
                return _bankType;
            }
        }

        public string DataInHex
        {
            get
            {
                return _dataInHex;
            }
        }

        public byte[] Data
        {
            get
            {
                return StringToByteArray(_dataInHex);
            }
        }

        public string MaskInHex
        {
            get
            {
                return _maskInHex;
            }
        }

        /// <summary>
        /// Converted the same way as Data; an odd-length mask throws on read.
        /// </summary>
        public byte[] Mask
        {
            get
            {
                return StringToByteArray(_maskInHex);
            }
        }

        /// <summary>
        /// Same pairwise hex conversion as TagDataForWriting.StringToByteArray.
        /// </summary>
        private static byte[] StringToByteArray(string hex)
        {
            if (hex.Length % 2 == 1)
            {
                throw new System.Exception(SR.HexOddNumberError);
            }
            return Enumerable.Range(0, hex.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => System.Convert.ToByte(hex.Substring(x, 2), 16))
                             .ToArray();
        }
    }
}
