/*
 * Holds one bank's contents. The hex text is kept as given, converted to bytes and passed through
 * BitStream.RotateBytes. A bit range is recorded starting at the given offset.
 */
using System;
using System.Text;

namespace MelleVia
{
    /// <summary>
    /// BinaryData
    /// </summary>
    public class RfidBankData
    {
        public RfidBankData(RfidBankId bankId, string hex, int offset)
        {
            BankId = bankId;
            if (hex != null)
            {
                OriginalHex = hex;
                Data = BitStream.RotateBytes(HexString.GetBytes(hex));
                // The range length is 8 bits per decoded byte, so it follows Data rather than the
                // hex length.
                MemoryRange = new MemoryBankBitRange(offset, (Data.Length * 8));
            }
            else
            {
                // Without hex, Data and OriginalHex stay null and the range is empty.
                MemoryRange = new MemoryBankBitRange(offset, 0);
            }
        }

        public RfidBankData(RfidBankId bankId, string hex) : this (bankId, hex, 0){}

        public RfidBankData(RfidBankId bankId) : this(bankId, null){}

        /// <summary>
        /// Memory bank
        /// </summary>
        public RfidBankId BankId { get; private set; }

        /// <summary>
        /// Memory bank bit range
        /// </summary>
        public MemoryBankBitRange MemoryRange { get; private set; }

        /// <summary>
        /// Original hexadecimal string
        /// </summary>
        public string OriginalHex { get; private set; }

        /// <summary>
        /// Binary data
        /// </summary>
        public byte[] Data { get; private set; }
    } // class RfidBankData
}
