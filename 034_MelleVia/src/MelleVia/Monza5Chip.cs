/*
 * Chip model for a single TID model number, 304. It reports MCS serialization support with header
 * 5 and extended header 2, and builds a 48-bit serial number from the TID. That serial number
 * follows one of two bit layouts, chosen by whether TID bits 80–84 are all zero.
 */
using System;

namespace MelleVia
{
    public class Monza5Chip : RfidChipModel
    {
        public const int Monza5_Tmn = 304;

        public Monza5Chip(string displayName, uint reservedBankSize, uint epcuiiBankSize, uint tidBankSize, uint userBankSize)
            : base(RfidChipManufacturers.Impinj, Monza5_Tmn, true, displayName, reservedBankSize, epcuiiBankSize, tidBankSize, userBankSize)
        {}

        /// <summary>
        /// Needs an exact match, unlike the range check used by IsMonza4Family.
        /// </summary>
        private static bool IsMonza5(ulong model)
        {
            return Monza5Chip.Monza5_Tmn == model;
        }

        public override bool SupportsMcsSerialization
        {
            get { return true; }
        }

        protected override ulong McsHeader
        {
            get
            {
                return 5;
            }
        }

        protected override ulong ExtendedMcsHeader
        {
            get
            {
                return 2;
            }
        }

        protected override ulong GetSelfSerializationSerialNumber(BitStream bits)
        {
            // Any TID whose bits[20, 12] value is not 304 is rejected before any bits are copied.
            if (!IsMonza5((ulong)bits[20, 12]))
                throw new NotSupportedException("Incorrect tid value for this chip model");

            BitStream result = new BitStream(6);
            // Zero in bits 80–84 selects this layout: 2+5+6+8+15+3+1+8 = 48 bits. Bits 93–95 and
            // bit 64 are placed after 65–79.
            if (0 == bits.GetRange(80, 84))
            {
                result.Write(0, 2);
                AppendRange(result, bits, 80, 84);
                result.Write(0, 6);
                AppendRange(result, bits, 85, 92);
                AppendRange(result, bits, 65, 79);
                AppendRange(result, bits, 93, 95);
                result.Write(bits[64]);
                AppendRange(result, bits, 56, 63);
                return (ulong)result[0, result.WriteOffset];
            }
            else
            {
                // This layout has 2+5+3+11+16+2+9 = 48 bits and leaves out bit 54. Both branches
                // therefore return values of the same width.
                result.Write(0, 2);
                AppendRange(result, bits, 80, 84);
                result.Write(0, 3);
                AppendRange(result, bits, 85, 95);
                AppendRange(result, bits, 64, 79);
                AppendRange(result, bits, 52, 53);
                AppendRange(result, bits, 55, 63);
                return (ulong)result[0, result.WriteOffset];
            }
        }

        /// <summary>
        /// Copies the inclusive range from bits, swapping the bounds when they are reversed. It
        /// writes to - from + 1 bits.
        /// </summary>
        private void AppendRange(BitStream result, BitStream bits, int from, int to)
        {
            if (from > to)
            {
                int t = to;
                to = from;
                from = t;
            }

            result.Write(bits.GetRange(from, to), (int)(to - from + 1));
        }
    }
}
