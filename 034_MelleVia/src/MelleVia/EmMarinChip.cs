/*
 * Models an EM Microelectronics chip whose MCS serial number is read from TID bits. Before any
 * serial bits are taken, the TID must carry the expected identifier field, and its extended-TID
 * flag must match this model's xtid setting.
 */
using System;
using Alnotor.Core;

namespace MelleVia
{
    public class EmMarinChip : RfidChipModel
    {
        private readonly bool _xtid;

        public EmMarinChip(uint tmn, bool xtid, string displayName, uint reservedBankSize, uint epcuiiBankSize,
            uint tidBankSize, uint userBankSize)
            : base(RfidChipManufacturers.EM_Microelectronics, tmn, xtid, displayName, reservedBankSize,
                epcuiiBankSize, tidBankSize, userBankSize)
        {
            _xtid = xtid;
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
            get { return 0x4; }
        }

        protected override ulong GetSelfSerializationSerialNumber(BitStream bits)
        {
            bool hasXtidWithMxId = bits[8];
            // Serial extraction requires the 6-bit field at offset 20 to equal 2 and the flag at
            // bit 8 to equal the model's xtid value. Any other TID throws NotSupportedException.
            if (IsSupportMcsSerialization(bits) && (_xtid == hasXtidWithMxId))
            {
                if (!IsCorrectTidLengthForMcs(bits.Length, hasXtidWithMxId))
                    throw new ArgumentException("bank data is too short");
                // The low 32 serial bits start at 64 when the flag is set and at 32 otherwise. The
                // length check therefore demands 96 (12*8) or 64 (8*8) bits to cover them.
                int offset = hasXtidWithMxId ? 64 : 32;
                ulong lowBits = (ulong)bits[offset, 32];
                // Combines the three bits at offset 26, shifted left by 32, with the 32 low bits.
                return ((ulong)(bits[26, 3] << 32)) | lowBits;
            }

            throw new NotSupportedException("Incorrect tid value for this chip model");
        }

        private static bool IsSupportMcsSerialization(BitStream bits)
        {
            var iid = bits[20, 6];
            return bits.Length >= 4 * 8
                   && iid == 2;
        }

        private static bool IsCorrectTidLengthForMcs(int lengthInBits, bool hasXfid)
        {
            return (hasXfid && lengthInBits >= 12*8) || (!hasXfid && lengthInBits >= 8*8);
        }
    }
}
