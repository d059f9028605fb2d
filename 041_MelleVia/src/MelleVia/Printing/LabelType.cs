using System;
using System.Collections.Generic;

namespace MelleVia.Printing
{
    /// <summary>
    /// Тип этикетки: размеры, отступы, параметры RFID-записи и схема кодирования.
    /// </summary>
    public class LabelType
    {
        public string Id { get; set; }
        public string Name { get; set; }

        /// <summary>Id схемы кодирования (EncodingScheme.Id).</summary>
        public string EncodingSchemeId { get; set; }

        public int LabelWidth { get; set; }
        public int LabelHeight { get; set; }
        public int LabelTop { get; set; }
        /// <summary>Левый отступ этикетки, мм.</summary>
        public float LabelLeft { get; set; }
        public int TearingMovement { get; set; }
        public int ContinuousModeLebelLength { get; set; }

        /// <summary>Модель чипа метки.</summary>
        public RfidChipModel ChipModel { get; set; }

        public string RFIDAntenna { get; set; }
        public int ReadPower { get; set; }
        public int WritePower { get; set; }
        public int TIDBankLengthInBytes { get; set; } = 12;

        /// <summary>Смещение позиции записи/чтения банка EPC (точки).</summary>
        public int EPCBankRWMovement { get; set; }
        /// <summary>Смещение позиции записи/чтения банков TID и USER (точки).</summary>
        public int TIDBankRWMovement { get; set; }

        /// <summary>Смещение носителя перед печатью, мм (int.MinValue - не задано).</summary>
        public int ShiftMediaBeforePrint_mm { get; set; } = int.MinValue;

        /// <summary>Смещение позиции записи/чтения метки, мм.</summary>
        public int RWMovement_mm { get; set; }

        /// <summary>Настройки типа этикетки по моделям принтеров.</summary>
        public List<LabelTypePrinterSettings> AllSettings { get; set; } = new List<LabelTypePrinterSettings>();

        public int GetBankRWMovement(RfidBankId bank)
        {
            return bank == RfidBankId.EPC ? EPCBankRWMovement : TIDBankRWMovement;
        }
    }

    /// <summary>Настройки типа этикетки для модели принтера (PrinterBase.ModelId).</summary>
    public class LabelTypePrinterSettings
    {
        public string PrinterModelId { get; set; }
    }

    /// <summary>
    /// Перевод размеров носителя из миллиметров в точки печати.
    /// </summary>
    public static class ResolutionHelper
    {
        public static int GetSpanDotsAtMM(int dpi, int mm)
        {
            return (int)Math.Round(mm * dpi / 25.4);
        }
    }

    /// <summary>
    /// Параметры текущей этикетки, с которыми принтер проматывает метку.
    /// </summary>
    public class CurrentLabelSettings
    {
        public int TearOff { get; set; }
        public int LabelTop { get; set; }
        public int LabelWidth { get; set; }
        public int LabelHeight { get; set; }
    }
}
