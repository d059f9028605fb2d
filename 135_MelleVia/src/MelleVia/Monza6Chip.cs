/*
 * Rebuilds an Impinj Monza 6 serial number from TID bits. It accepts only the exact model
 * Monza6_Tmn (0x160) in the 12-bit field at offset 20. TID fields and zero padding are written in
 * a fixed order, and the written bits are read back as one number.
 */
using System;

namespace MelleVia
{
    public class Monza6Chip : RfidChipModel
   {
        public const int Monza6_Tmn = 0b1_0110_0000;
        public Monza6Chip(string displayName, UInt32 reservedBankSize, uint epcuiiBankSize, UInt32 tidBankSize, UInt32 userBankSize)
			: base(RfidChipManufacturers.Impinj, Monza6_Tmn, true, displayName, reservedBankSize, epcuiiBankSize, tidBankSize, userBankSize)
		{ }

        private static bool IsMonza6(ulong model)
        {
            return Monza6_Tmn == model;
        }

		public override bool SupportsMcsSerialization { get { return true; } }
		public override ulong McsHeader { get { return 5; } }

        protected override UInt64 GetSelfSerializationSerialNumber(BitStream bits)
		{
			var model = unchecked((UInt64) bits[20, 12]);
            if (!IsMonza6(model)) throw new NotSupportedException("Incorrect tid value for this chip model");

			var result = new BitStream(6);
			AppendRange(result, bits, 48, 50);
			result.Write(0, 1);
            
			AppendRange(result, bits, 80, 82); 
            // Widths run 3+1+3+14+2+2+1+11+16+11 = 64 bits, the full width of the ulong result.
            result.Write(0, 14); 
            AppendRange(result, bits, 83, 84); result.Write(0, 2);
            // Bit 52 stands alone here, between the padding and the 85..95 field, ahead of 53..63
            // at the end.
            result.Write(bits[52]);
            AppendRange(result, bits, 85, 95);
            AppendRange(result, bits, 64, 79);
            AppendRange(result, bits, 53, 63);
            return (ulong)(result[0, result.WriteOffset]);
		}

		void AppendRange(BitStream result, BitStream bits, int from, int to)
		{
			if (from > to)
			{
				var fromt = to;
				to = from;
				from = fromt;
			}

			result.Write(bits.GetRange(from, to), to - from + 1);
		}
    }
}
