/*
 * Describes NXP UCODE chips and lists the supported model numbers. It extracts the serial number
 * used for MCS serialization from TID bits. For G2iM+ tags, it also pre-programs an enlarged EPC
 * bank size before an EPC write.
 */
using System;
namespace MelleVia
{
    /// <summary>
    /// Модель микросхемы UCODE NXP
    /// </summary>
    public class NxpChip : RfidChipModel
    {
        public const int G2il = 0x0806;
        public const int G2ilPlus = 0x0807;

        /// <summary>
        /// Модель G2XM
        /// </summary>
        public const int G2XM = 0x0003;

        /// <summary>
        /// Модель G2XL
        /// </summary>
        public const int G2XL = 0x0004;

        /// <summary>
        /// Модель G2iM
        /// </summary>
        public const int G2iM = 0x080a;

        /// <summary>
        /// Модель G2iM+
        /// </summary>
        public const int G2iMPlus = 0x080b;

        /// <summary>
        /// Инициализирует экземпляр модели полями и параметрами
        /// </summary>
        public NxpChip(uint tmn, bool xtid, string displayName, uint reservedBankSize, uint epcuiiBankSize, uint tidBankSize, uint userBankSize)
            : base(RfidChipManufacturers.NXP_Semiconductors, tmn, xtid, displayName,
                   reservedBankSize, epcuiiBankSize, tidBankSize, userBankSize)
        { }

        #region McsSerialization

        /// <summary>
        /// Поддерживается ли MCS сериализация для кода.
        /// </summary>
        public override bool SupportsMcsSerialization { get { return true; } }

        protected override ulong McsHeader { get { return 0x007; } }

        /// <summary>
        /// The model is read as 12 bits at offset 20 and must be in _suportedModels; otherwise
        /// NotSupportedException is thrown.
        /// </summary>
        protected override ulong GetSelfSerializationSerialNumber(BitStream bits)
        {
            ulong model = (ulong)bits[20, 12];
            if (!IsSupportedModel(model))
                throw new NotSupportedException("Chip does not support MCS");
            // G2iM and G2iM+ take 35 bits starting at offset 61 directly.
            if (model == G2iM || model == G2iMPlus)
                return (ulong)bits[61, 35];
            // Other models build a 35-bit number: the 3 bits at offset 21 become bits 32 to 34,
            // above the 32 bits read at offset 32.
            long part1 = bits[21, 3];
            ulong part2 = (ulong)bits[32, 32];
            return (ulong)(part1 << 32) | part2;
        }

        private static int[] _suportedModels = {NxpChip.G2il, NxpChip.G2ilPlus,
                                                NxpChip.G2XM, NxpChip.G2XL,
                                                NxpChip.G2iM, NxpChip.G2iMPlus };

        /// <summary>
        /// Linear scan over the six model codes.
        /// </summary>
        private bool IsSupportedModel(ulong model)
        {
            foreach (int k in _suportedModels)
                if (k == (long)model)
                    return true;
            return false;
        }
        #endregion

        [System.Runtime.InteropServices.ComVisible(false)]
        public override void InitTagForWriteEPC(string tagId, RfidTag.TID_BANK tid, RfidReader reader, int accessPassword)
        {
            // Only G2iM+ tags with a configured EPC size above 128 bits need pre-programming;
            // every other case returns without writing.
            if (tid.ChipModel != RfidChipModels.G2IM_Plus)
                return;
            if (this.WritingVariableEPCBankSize <= 128)
                return;
            // Bits beyond 128 are rounded up to 64-bit units. For example, 200 gives 72 extra bits
            // and n = 2. The limit of 5 units is where the message's 448 (128 + 5 × 64) comes
            // from.
            int epcblocks = this.WritingVariableEPCBankSize - 128;
            int n = epcblocks / 64;
            if ((epcblocks % 64) != 0)
                n++;
            if (n > 5)
                throw new Exception(String.Format("Указанный в параметрах программируемый размер EPC ({0}) превосходит максимально допустимый ({1})",
                                                    this.WritingVariableEPCBankSize,
                                                    448));
            // n goes into the high byte, so n = 2 is written as hex "0200" at pointer 0x3E of the
            // EPC bank.
            ushort eivalue = (ushort)n;
            eivalue <<= 8;
            string data = eivalue.ToString("X4");
            int pointer = 0x3E;
            try
            {
                // A write failure is logged and rethrown, wrapped with the original as the inner
                // exception.
                reader.WriteHexDataForTID(tagId, tid, RfidBankId.EPC, (UInt32)accessPassword, data, pointer, false);
            }
            catch (Exception ex)
            {
                Log.Write("Ошибка препрограммирования размера банка EPC.", ex);
                throw new Exception("Ошибка препрограммирования размера EPC банка метки.", ex);
            }
        }
    }
}
