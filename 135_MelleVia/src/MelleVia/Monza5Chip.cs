/*
 * Rebuilds an Impinj Monza 5 serial number from TID bits, after checking that the 12-bit model at
 * offset 20 equals Monza5_Tmn (0x130). The TID fields are copied in one of two fixed orders,
 * chosen by bits 80..84, into a BitStream. The 48 written bits are returned as a number.
 */
using System;

namespace MelleVia
{
    public class Monza5Chip : RfidChipModel
   {
        public const int Monza5_Tmn = 0b1_0011_0000;
      
	    public Monza5Chip(string displayName, UInt32 reservedBankSize, uint epcuiiBankSize, UInt32 tidBankSize, UInt32 userBankSize)
			: base(RfidChipManufacturers.Impinj, Monza5_Tmn, true, displayName, reservedBankSize, epcuiiBankSize, tidBankSize, userBankSize)
		{ }

        private static bool IsMonza5(ulong model)
        {
            return Monza5_Tmn == model;
        }

		public override bool SupportsMcsSerialization { get { return true; } }
		public override ulong McsHeader { get { return 5; } }
	    protected override ulong ExtendedMcsHeader { get { return 2; } }

        protected override UInt64 GetSelfSerializationSerialNumber(BitStream bits)
		{
			var model = unchecked((UInt64) bits[20, 12]);
            if (!IsMonza5(model)) throw new NotSupportedException("Incorrect tid value for this chip model");

			var result = new BitStream(6);
			var flags = bits.GetRange(80, 84);
            // When bits 80..84 are all zero, six zero bits pad instead of three, and only 8 bits
            // come from 85. The 64..79 field is split around bit 64, and 56..63 goes last:
            // 2+5+6+8+15+3+1+8 = 48.
            if (flags == 0)
            {
                result.Write(0, 2);
                AppendRange(result, bits, 80, 84); result.Write(0, 6);
                AppendRange(result, bits, 85, 92); 
                AppendRange(result, bits, 65, 79);
                AppendRange(result, bits, 93, 95);
                result.Write(bits[64]);
                AppendRange(result, bits, 56, 63);
                return (ulong)(result[0, result.WriteOffset]);
            }
            // Nonzero case: 2+5+3+11+16+2+9 bits, also 48 in total.
            result.Write(0, 2);
			AppendRange(result, bits, 80, 84); result.Write(0, 3);
			AppendRange(result, bits, 85, 95);
			AppendRange(result, bits, 64, 79);
			AppendRange(result, bits, 52, 53);
			AppendRange(result, bits, 55, 63);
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
