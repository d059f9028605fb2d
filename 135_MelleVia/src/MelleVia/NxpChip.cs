/*
 * Serves NXP chip models. It derives a serial number from TID bits for a fixed list of models. For
 * the instance equal to RfidChipModels.G2IM_Plus, it also keeps a configurable EPC bank size,
 * taken from this instance or else a MainApp setting. CreateEPCInitializationWriteParam turns that
 * size into a write that programs it into the chip.
 */
using System;
using Alnotor.Warehouse.Compact;

namespace MelleVia
{
    public class NxpChip : RfidChipModel
    {
        public const int G2il = 0x806;
        public const int G2ilPlus = 0x807;
        public const int G2XM = 3;
        public const int G2XL = 4;
        public const int G2iM = 0x80A;
        public const int G2iMPlus = 0x80B;
        public const int UCODE9 = 0x995;
        public const int UCODE8 = 0x894;

        private static int[] _suportedModels = new int[] { G2il, G2ilPlus, G2XM, G2XL, G2iM, G2iMPlus, UCODE9, UCODE8};

        int? _writingVariableEPCBankSize;

        public NxpChip(UInt32 tmn, Boolean xtid, string displayName, UInt32 reservedBankSize, uint epcuiiBankSize, UInt32 tidBankSize, UInt32 userBankSize)
            : base(RfidChipManufacturers.NXP_Semiconductors, tmn, xtid, displayName, reservedBankSize, epcuiiBankSize, tidBankSize, userBankSize)
        {
        }

        public override Boolean SupportsMcsSerialization { get { return true; } }
        public override UInt64 McsHeader { get { return 7; } }

        protected override UInt64 GetSelfSerializationSerialNumber(BitStream bits)
        {
            // These decimal values equal the class constants G2iM, G2iMPlus, UCODE9 and UCODE8
            // (0x80A, 0x80B, 0x995, 0x894).
            const uint G2iM = 2058U;
            const uint G2iMPlus = 2059U;
            const uint U_DNAE9 = 2453U;
            const uint U_DNAE8 = 2196U;

            var model = unchecked((UInt64) bits[20, 12]);
            if (!IsSupportedModel(model))
                throw new NotSupportedException("Chip does not support MCS");

            if (model == G2iM || model == G2iMPlus || model == U_DNAE9 || model == U_DNAE8)
            {
                // For these four models the serial is the 35 bits starting at bit 61. Every other
                // listed model joins 3 high bits from offset 21 with 32 low bits from offset 32.
                var serialNumberFromEPC = unchecked((UInt64) bits[61, 35]);
                return serialNumberFromEPC;
            }

            var serialNumberHigh = unchecked((UInt64) bits[21, 3]);
            var serialNumberLow = unchecked((UInt64) bits[32, 32]);
            return serialNumberHigh << 32 | serialNumberLow;
        }

        bool IsSupportedModel(UInt64 model)
        {
            foreach (var supportedModel in _suportedModels)
            {
                if (supportedModel == (long) model) return true;
            }
            return false;
        }

        ///<summary>
        ///Значение определяет необходимый размер EPC-банка записываемого чипа для его инициализации.
        /// </summary>
        public override Int32 WritingVariableEPCBankSize
        {
            get
            {
                // Lookup order: a value set on this instance, then the MainApp setting when
                // non-negative, else -1.
                if (this != RfidChipModels.G2IM_Plus) return -1;

                if (_writingVariableEPCBankSize.HasValue) return _writingVariableEPCBankSize.Value;

                if (MainApp.G2IMPlus_WritingVariableEPCBankSize >= 0)
                    return MainApp.G2IMPlus_WritingVariableEPCBankSize;

                return -1;
            }
            set
            {
                // Other instances ignore assignments, so their getter keeps returning -1.
                if (this != RfidChipModels.G2IM_Plus) return;

                _writingVariableEPCBankSize = value;
            }
        }

        /// <summary>
        /// Создать параметры доп команды на запись для инициализации чипа данного типа. 
        /// </summary>
        public override RfidCommandWriteParam CreateEPCInitializationWriteParam()
        {
            if (this != RfidChipModels.G2IM_Plus) return null;
            
            if (WritingVariableEPCBankSize <= 128) return null;

            // Sizes above 128 bits add 64-bit units, rounded up and capped at 5, hence the 448
            // (128 + 5 × 64) in the message. Example: 200 gives 72 extra bits, 2 units and command
            // 0x0200.
            var remainingEpcPartSize = WritingVariableEPCBankSize - 128;
            var remainingEpcPartSizeInWords = remainingEpcPartSize/64;
            if (remainingEpcPartSize%64 != 0) remainingEpcPartSizeInWords++;

            if (remainingEpcPartSizeInWords > 5)
                throw new Exception(string.Format("Указанный в параметрах программируемый размер EPC ({0}) превосходит максимально допустимый ({1})", WritingVariableEPCBankSize, 448));

            var epcSizeCommand = (ushort)remainingEpcPartSizeInWords;
            epcSizeCommand <<= 8;

            try
            {
                // The unit count sits in the high byte of a 16-bit hex value written to EPC
                // address 0x1F0, so 2 units are sent as "0200".
                var memField = new CustomRfidField("", RfidBankId.EPC, 0x1F0, (uint)16, CustomRfidFieldConvertion.Hex);
                var data = epcSizeCommand.ToString("X4");
                return new RfidCommandWriteParam(memField, data);
            }
            catch (Exception x)
            {
                // Any failure while building the field or parameter is logged, then rethrown
                // wrapped with the original as inner exception.
                Log.Write("Ошибка препрограммирования размера банка EPC.", x);
                throw new Exception("Ошибка препрограммирования размера EPC банка метки.", x);
            }
        }
    }
}
