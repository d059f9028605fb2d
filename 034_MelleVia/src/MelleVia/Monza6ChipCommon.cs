/*
 * Impinj Monza 6 family chip model that is built with any model number. MCS serial extraction uses
 * the same TID bit reordering as the single-model Monza 6 class but accepts any model whose 12-bit
 * field at offset 20 passes the family test.
 */
using System;
using Alnotor.Core;

namespace MelleVia
{
    public class Monza6ChipCommon : RfidChipModel
    {
        public Monza6ChipCommon(uint tmn, string displayName, uint reservedBankSize, uint epcuiiBankSize,
                                uint tidBankSize, uint userBankSize)
            : base(
            RfidChipManufacturers.Impinj, tmn, true, displayName, reservedBankSize, epcuiiBankSize, tidBankSize,
            userBankSize)
        {
        }

        public override bool SupportsMcsSerialization
        {
            get { return true; }
        }

        protected override ulong McsHeader
        {
            get { return 5; }
        }

        /// <summary>
        /// Test model - belongs to Monza6 family (model >> 5 == 1011b)
        /// </summary>
        /// <param name="model">Model</param>
        /// <returns></returns>
        public static bool IsMonza_6_Family(ulong model)
        {
            // Shifting out the low five bits leaves the upper ones, so models 352 through 383 (0xB
            // << 5 = 352, plus 31) all pass.
            return model >> 5 == 0xB;
        }


        protected override ulong GetSelfSerializationSerialNumber(BitStream bits)
        {
            if (!IsMonza_6_Family((ulong)bits[20, 12]))
                throw new NotSupportedException("Model does not belong Monza 6 family.");

            var tid = new BitStream(6);

            AppendRange(tid, bits, 48, 50);
            tid.Write(0, 1);
            AppendRange(tid, bits, 80, 82);

            tid.Write(0, 14);

            AppendRange(tid, bits, 83, 84);
            tid.Write(0, 2);
            tid.Write(bits[52]);

            AppendRange(tid, bits, 85, 95);
            AppendRange(tid, bits, 64, 79);
            AppendRange(tid, bits, 53, 63);

            // Reads back all 64 assembled bits from the start as one ulong.
            return (ulong)tid[0, tid.WriteOffset];
        }

        private void AppendRange(BitStream result, BitStream bits, int from, int to)
        {
            // Reversed endpoints are swapped, so to - from + 1 is the inclusive bit count written.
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
