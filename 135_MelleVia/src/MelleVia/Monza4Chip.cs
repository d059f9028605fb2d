/*
 * Rebuilds an Impinj Monza 4 family serial number from TID bits. After checking the 12-bit model
 * at offset 20, it writes zero padding and TID fields in a fixed order into a new BitStream. It
 * then reads the 48 written bits back as one number: 2+5+3+11+16+2+1+4+4.
 */
using System;

namespace MelleVia
{
	public class Monza4Chip : RfidChipModel
	{
		public Monza4Chip(UInt32 tmn, String displayName, UInt32 reservedBankSize, UInt32 epcuiiBankSize, UInt32 tidBankSize, UInt32 userBankSize)
			: base(RfidChipManufacturers.Impinj, tmn, true, displayName, reservedBankSize, epcuiiBankSize, tidBankSize, userBankSize)
		{ }

		public override bool SupportsMcsSerialization { get { return true; } }
		public override ulong McsHeader { get { return 5; } }

		public static bool IsMonza4Family(UInt64 model)
		{
			// True for models 256 through 287, whose bits above the low five equal 8.
			return model >> 5 == 1<<3;
		}

		protected override UInt64 GetSelfSerializationSerialNumber(BitStream bits)
		{
			var model = unchecked((UInt64) bits[20, 12]);
			if(!IsMonza4Family(model)) throw new NotSupportedException("Incorrect tid value for this chip model");

			var result = new BitStream(6);
			var unknownBits = bits[80, 5];
			result.Write(0, 2);
			AppendRange(result, bits, 80, 84);
			result.Write(0, 3);
			AppendRange(result, bits, 85, 95);
			AppendRange(result, bits, 64, 79);
			AppendRange(result, bits, 52, 53);
			result.Write(bits[59]);
			AppendRange(result, bits, 54, 57);
			AppendRange(result, bits, 60, 63);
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

			// Bounds are inclusive, so 80..84 writes 5 bits.
			result.Write(bits.GetRange(from, to), to - from + 1);
		}
	}
}
