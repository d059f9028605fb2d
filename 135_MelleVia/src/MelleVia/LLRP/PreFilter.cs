/*
 * Describes one filter condition on a memory bank: data bytes plus a bit offset and a bit length
 * within that bank, as CommandBuilder produces them.
 */
using System;

namespace MelleVia.LLRP
{
    public class PreFilter
    {
        /// <summary>
        /// Set only by the constructor. The caller's array is stored, not copied, so later changes
        /// made through that array show here.
        /// </summary>
        private byte[] _data;

        public PreFilter(RfidBankId bankId, byte[] data, int offsetInBits, int lengthInBits)
        {
            BankId = bankId;
            _data = data;
            OffsetInBits = offsetInBits;
            LengthInBits = lengthInBits;
        }

        public RfidBankId BankId { get; set; }

        [Obsolete("Для получения Data использовать GetRightBitOrderData()")]
        public byte[] Data
        {
            get { return _data; }
        }

        /// <summary>
        /// EPC data is returned through BitStream.RotateBytes. Other banks get the stored array
        /// itself.
        /// </summary>
        public byte[] GetRightBitOrderData()
        {
            if (this.BankId == RfidBankId.EPC)
            {
                return BitStream.RotateBytes(_data);
            }

            return _data;
        }

        public int OffsetInBits { get; set; }
        public int LengthInBits { get; set; }
    }
}
