namespace MelleVia.LLRP
{
    using System;
    using MelleVia;

    /// <summary>
    /// Префильтр - соответствует параметру C1G2Filter в LLRP.
    /// </summary>
    public class PreFilter
    {
        /// <summary>
        /// Holds the bytes as given. Bit-order conversion is done only when GetRightBitOrderData is
        /// called.
        /// </summary>
        private byte[] _data;

        public PreFilter(RfidBankId bankId, byte[] data, int offsetInBits, int lengthInBits)
        {
            BankId = bankId;
            _data = data;
            OffsetInBits = offsetInBits;
            LengthInBits = lengthInBits;
        }

        /// <summary>
        /// Идентификатор банка.
        /// </summary>
        public RfidBankId BankId { get; set; }

        /// <summary>
        /// данные должны быть не перевернуты (с точки зрения битовой нумерации)
        /// </summary>
        [Obsolete("Для получения Data использовать GetRightBitOrderData()")]
        public byte[] Data 
        {
            get { return _data; }
        }

        /// <summary>
        /// Смещение с которого применяется префильтр.
        /// </summary>
        public int OffsetInBits { get; set; }

        /// <summary>
        /// Длина в битах.
        /// </summary>
        public int LengthInBits { get; set; }

        /// <summary>
        /// Data for the EPC bank has its byte bits rotated before use. Other banks return the array
        /// as stored, without a copy.
        /// </summary>
        public byte[] GetRightBitOrderData()
        {
            if (BankId == RfidBankId.EPC)
            {
                return BitStream.RotateBytes(_data);
            }
            else
            {
                return _data;
            }
        }
    }
}
