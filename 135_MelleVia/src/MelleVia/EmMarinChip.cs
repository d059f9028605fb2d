/*
 * Extracts a serial number from an EM Microelectronics TID bit stream. It requires 2 in the 6-bit
 * field at offset 20 and bit 8 matching the chip's XTID setting, then checks the length. Finally
 * it joins 3 high bits with 32 low serial bits.
 */
using System;

namespace MelleVia
{
	public class EmMarinChip : RfidChipModel
	{
		private readonly bool _xtid;
        public EmMarinChip(UInt32 tmn, Boolean xtid, string displayName, UInt32 reservedBankSize, uint epcuiiBankSize, UInt32 tidBankSize, UInt32 userBankSize)
			: base(RfidChipManufacturers.EM_Microelectronics, tmn, xtid, displayName, reservedBankSize, epcuiiBankSize, tidBankSize, userBankSize)
		{
			_xtid = xtid;
		}

		public override bool SupportsMcsSerialization { get { return true; } }
		public override ulong McsHeader { get { return 4; } }

		protected override UInt64 GetSelfSerializationSerialNumber(BitStream bits)
		{
			var hasXTID = bits[8];
			if (IsSupportMcsSerialization(bits) && _xtid == hasXTID)
			{
				if (!IsCorrectTidLengthForMcs(bits.Length, hasXTID))
					throw new ArgumentException("bank data is too short");

				// With XTID the low 32 bits start at bit 64, otherwise at bit 32; the high 3 bits
				// always come from offset 26.
				var offset = hasXTID ? 8 * 8 : 4 * 8;
				var serialNumberLow = unchecked((UInt64) bits[offset, 8*4]);
				var serialNumberHigh = unchecked((UInt64) bits[8*3 + 2, 3]);
				return serialNumberHigh << 32 | serialNumberLow;
			}
			throw new NotSupportedException("Incorrect tid value for this chip model");
		}

		private static Boolean IsSupportMcsSerialization(BitStream bits)
		{
			var modelNumber = bits[20, 6];
			return bits.Length >= 4*8 && modelNumber == 2;
		}

		private static Boolean IsCorrectTidLengthForMcs(Int32 lengthInBits, Boolean hasXfid)
		{
			// The low field must end inside the data, so 96 bits are needed with XTID and 64
			// without.
			return  (hasXfid && lengthInBits >= 12 * 8) || 
					(!hasXfid && !(lengthInBits < 8 * 8));
		}
	}
}
