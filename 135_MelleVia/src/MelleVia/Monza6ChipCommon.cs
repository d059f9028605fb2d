/*
 * Uses the same TID-to-serial layout as Monza6Chip, but its model check accepts the whole family,
 * and the TMN comes from the constructor.
 */
using System;

namespace MelleVia
{
    public class Monza6ChipCommon : RfidChipModel
   {
		public Monza6ChipCommon(UInt32 tmn, string displayName, 
                                UInt32 reservedBankSize, 
                                UInt32 epcuiiBankSize, 
                                UInt32 tidBankSize, 
                                UInt32 userBankSize)
			: base(RfidChipManufacturers.Impinj, tmn, true, displayName, reservedBankSize, epcuiiBankSize, tidBankSize, userBankSize)
		{
        }

		public override bool SupportsMcsSerialization { get { return true; } }
		public override ulong McsHeader { get { return 5; } }

        public static bool IsMonza_6_Family(UInt64 model)
		{
			// Accepts models 352 through 383, whose bits above the low five equal 11; 352 is
			// Monza6Chip's exact TMN.
			return model >> 5 == 11;
		}

		protected override UInt64 GetSelfSerializationSerialNumber(BitStream bits)
		{
			var model = unchecked((UInt64) bits[20, 12]);
            if (!IsMonza_6_Family(model))
                throw new NotSupportedException("Model does not belong Monza 6 family.");

			var result = new BitStream(6);
			AppendRange(result, bits, 48, 50);
			result.Write(0, 1);
            
			AppendRange(result, bits, 80, 82); 
            // The 14 zero bits plus the other pieces give a 64-bit stream:
            // 3+1+3+14+2+2+1+11+16+11.
            result.Write(0, 14); 
            AppendRange(result, bits, 83, 84); result.Write(0, 2);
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

			// Bounds are inclusive and swapped if reversed, so 53..63 and 63..53 both write the
			// same 11 bits.
			result.Write(bits.GetRange(from, to), to - from + 1);
		}
    }
}
