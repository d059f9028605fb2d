using System;

namespace MelleVia
{
    /// <summary>
    /// Модель микросхемы Alien Technology Higgs
    /// </summary>
    public class HiggsChip : RfidChipModel
    {
        /// <summary>
        /// TMN модели Higgs 3
        /// </summary>
        public const ushort Higs3_Tmn = 1042;
        /// <summary>
        /// TMN модели Higgs 4
        /// </summary>
        public const ushort Higs4_Tmn = 1044;

        /// <summary>
        /// Инициализирует экземпляр модели полями и параметрами
        /// </summary>
        public HiggsChip(ushort tmn, string displayName)
            : base(RfidChipManufacturers.AlienTechnology, tmn, false, displayName, 64, 128, 96, 128)
        { }

        #region McsSerialization

        /// <summary>
        /// Поддерживается ли MCS сериализация для кода.
        /// </summary>
        public override bool SupportsMcsSerialization { get { return true; } }

        public override string GetSerialNumber(BitStream bits)
        {
            // Formats the 64 bits at offset 32 as hex, at least 8 digits.
            return bits[32, 64].ToString("X8");
        }

        protected override ulong McsHeader { get { return 0x006; } }

        protected override ulong GetSelfSerializationSerialNumber(BitStream bits)
        {
            // Checked before the indexer reads any bits.
            Alnotor.Core.ThrowHelper.ArgumentNull.NotNull("bits", bits);
            ulong model = (ulong)bits[20, 12];
            // Only the Higgs 3 and Higgs 4 TMNs are accepted. Other values throw rather than
            // return a serial.
            if (model != Higs3_Tmn && model != Higs4_Tmn)
                throw new NotSupportedException("Incorrect tid value for this chip model");
            // The serial is the 35 bits starting at bit 61.
            return (ulong)bits[61, 35];
        }
        #endregion

        public override int GetBankMaxSize(RfidBankId bankid)
        {
            // The EPC limit grows by UserBankSize, so writes may run past the EPC bank into the
            // USER bank.
            if (bankid == RfidBankId.EPC) // банк USER размещён после EPC
                return base.GetBankMaxSize(bankid) + this.UserBankSize;
            return base.GetBankMaxSize(bankid);
        }

    }
}
