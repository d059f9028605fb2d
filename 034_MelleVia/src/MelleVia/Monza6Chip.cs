/*
 * Impinj Monza 6 chip model with model number 352. After the 12-bit model field at offset 20 is
 * checked, its MCS serial is rebuilt from scattered TID ranges, zero padding and single bits
 * appended in a fixed order.
 */
using System;

namespace MelleVia
{
    public class Monza6Chip : RfidChipModel
    {
        public const int Monza6_Tmn = 352;

        public Monza6Chip(string displayName, uint reservedBankSize, uint epcuiiBankSize, uint tidBankSize, uint userBankSize)
            : base(RfidChipManufacturers.Impinj, Monza6_Tmn, true, displayName, reservedBankSize, epcuiiBankSize, tidBankSize, userBankSize)
        { }

        private static bool IsMonza6(ulong model)
        {
            return Monza6_Tmn == model;
        }

        public override bool SupportsMcsSerialization
        {
            get
            {
                return true;
            }
        }

        protected override ulong McsHeader
        {
            get { return 5; }
        }

        protected override ulong ExtendedMcsHeader
        {
            get { throw new NotImplementedException("What is ExtendedMcsHeader?"); }
        }

        protected override ulong GetSelfSerializationSerialNumber(BitStream bits)
        {
            if (!IsMonza6((ulong)bits[20, 12]))
                throw new NotSupportedException("Incorrect tid value for this chip model");

            var tid = new BitStream(6);

            // The appended pieces total 64 bits (3+1+3+14+2+2+1+11+16+11), so the final read of
            // WriteOffset bits fits in a ulong.
            AppendRange(tid, bits, 48, 50);
            tid.Write(0, 1);
            AppendRange(tid, bits, 80, 82);

            tid.Write(0, 14);

            AppendRange(tid, bits, 83, 84);
            tid.Write(0, 2);
            // Bit 52 is placed alone, between the two zero bits and the range 85 to 95.
            tid.Write(bits[52]);

            AppendRange(tid, bits, 85, 95);
            AppendRange(tid, bits, 64, 79);
            AppendRange(tid, bits, 53, 63);

            return (ulong)tid[0, tid.WriteOffset];
        }

        private void AppendRange(BitStream result, BitStream bits, int from, int to)
        {
            // Endpoints given in reverse are swapped, so to - from + 1 is the inclusive bit count
            // written; for example, 48 to 50 writes 3 bits.
            if (from > to)
            {
                var tmp = to;
                to = from;
                from = tmp;
            }
            result.Write(bits.GetRange(from, to), to - from + 1);
        }
    }
}
