/*
 * Reads bit fields of 1 to 32 bits from a byte array, most significant bit first, keeping a cursor
 * made of a byte offset and a bit offset within that byte. Each ReadBits call advances the cursor,
 * so successive calls consume the stream in order, and Available reports the bits still unread.
 */
using System;

#nullable enable
namespace Alnotor.Warehouse.Compact.BitDecoding
{
    public sealed class BitSource
    {
        private readonly byte[] bytes;
        private int byteOffset;
        private int bitOffset;

        public BitSource(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public int BitOffset => bitOffset;
        public int ByteOffset => byteOffset;

        public int ReadBits(int numBits)
        {
            // Requests larger than the remaining bits are rejected before the array is touched, so
            // the indexing below stays inside the array.
            if (numBits is < 1 or > 32 || numBits > Available())
            {
                throw new ArgumentException(numBits.ToString(), nameof(numBits));
            }

            int result = 0;

            // First, read remainder from current byte
            if (bitOffset > 0)
            {
                int bitsLeft = 8 - bitOffset;
                int toRead = numBits < bitsLeft ? numBits : bitsLeft;
                int bitsToNotRead = bitsLeft - toRead;
                // With bitOffset 3 and numBits 2: bitsLeft 5, toRead 2, bitsToNotRead 3, mask
                // 0x03<<3 = 0x18, which picks the two bits right after the three already consumed.
                int mask = (0xFF >> (8 - toRead)) << bitsToNotRead;
                result = (bytes[byteOffset] & mask) >> bitsToNotRead;
                numBits -= toRead;
                bitOffset += toRead;
                if (bitOffset == 8)
                {
                    bitOffset = 0;
                    byteOffset++;
                }
            }

            // Next read whole bytes
            if (numBits > 0)
            {
                while (numBits >= 8)
                {
                    result = (result << 8) | (bytes[byteOffset] & 0xFF);
                    byteOffset++;
                    numBits -= 8;
                }

                // Finally read a partial byte
                if (numBits > 0)
                {
                    int bitsToNotRead = 8 - numBits;
                    // Takes the top numBits of the next byte; byteOffset is not advanced because
                    // that byte is only partly used, and bitOffset records where reading resumes.
                    int mask = (0xFF >> bitsToNotRead) << bitsToNotRead;
                    result = (result << numBits) | ((bytes[byteOffset] & mask) >> bitsToNotRead);
                    bitOffset += numBits;
                }
            }

            return result;
        }

        public int Available()
        {
            return 8 * (bytes.Length - byteOffset) - bitOffset;
        }
    }
}
