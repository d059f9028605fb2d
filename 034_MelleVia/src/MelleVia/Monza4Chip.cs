/*
 * Chip model for a family identified by TID model numbers. It reports MCS serialization support
 * with header 5 and builds a 48-bit serial number by re-ordering bit ranges of the TID. The
 * serial-number path first checks the model field with IsMonza4Family and throws
 * NotSupportedException for other models.
 */
using System;

namespace MelleVia
{
    public class Monza4Chip : RfidChipModel
    {
        public Monza4Chip(uint tmn, string displayName, uint reservedBankSize, uint epcuiiBankSize, uint tidBankSize, uint userBankSize)
            : base(RfidChipManufacturers.Impinj, tmn, true, displayName, reservedBankSize, epcuiiBankSize, tidBankSize, userBankSize)
        {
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

        /// <summary>
        /// Accepts any model whose bits above the low five equal 8, i.e. values 256 through 287.
        /// </summary>
        public static bool IsMonza4Family(ulong model)
        {
            return (model >> 5) == 8;
        }

        protected override ulong GetSelfSerializationSerialNumber(BitStream bits)
        {
            // The model is the value bits[20, 12] read from the TID passed in.
            if (!IsMonza4Family((ulong)bits[20, 12]))
                throw new NotSupportedException("Incorrect tid value for this chip model");

            // The pieces add up to 2+5+3+11+16+2+1+4+4 = 48 bits. Bit 59 is moved between 53 and
            // 54, and bit 58 is left out. The result is the whole written length read back as one
            // number.
            BitStream result = new BitStream(6);
            result.Write(0, 2);
            AppendRange(result, bits, 80, 84);
            result.Write(0, 3);
            AppendRange(result, bits, 85, 95);
            AppendRange(result, bits, 64, 79);
            AppendRange(result, bits, 52, 53);
            result.Write(bits[59]);
            AppendRange(result, bits, 54, 57);
            AppendRange(result, bits, 60, 63);

            return (ulong)result[0, result.WriteOffset];
        }

        /// <summary>
        /// Bounds are inclusive and may be given in either order. For example, (52, 53) appends 2
        /// bits.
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
