namespace MelleVia
{
    // The hex members of IBitStream that the library calls (CustomRfidField, CustomRfidFieldConvertionExtensions,
    // KnownRfidFields) and its hex constructor, written from those calls. Hex is the library's tag hex, which
    // HexString.GetBinaryString and RfidBankData convert: each byte's bits are in the opposite order of the stream's.
    public partial class BitStream
    {
        /// <summary>A stream over the bytes of a hex string (the banks' hex form, as RfidBankData reads it).</summary>
        public BitStream(string hex)
            : this(RotateBytes(HexString.GetBytes(hex)))
        {
        }

        /// <summary>Reads bitsCount bits from the read position as a hex string.</summary>
        public string ReadHex(int bitsCount)
        {
            string hex = HexString.GetBinaryString(this.PeekBytes(bitsCount));
            this.readOffset += bitsCount;
            return hex;
        }

        /// <summary>The bits from the read position to the end, as a hex string.</summary>
        public string ReadToEnd()
        {
            return ReadHex(this.Length - this.readOffset);
        }

        public string ToHexString()
        {
            return HexString.GetBinaryString(this.ToBytesArray());
        }

        public void WriteHex(string str)
        {
            this.Write(RotateBytes(HexString.GetBytes(str)));
        }

        public int GetRangeValue(int from, int to)
        {
            return (int)this.GetRange(from, to);
        }
    }
}
