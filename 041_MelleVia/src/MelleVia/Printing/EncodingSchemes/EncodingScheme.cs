using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace MelleVia.Printing.EncodingSchemes
{
    /// <summary>
    /// Схема кодирования: по изображению этикетки (ее штрихкодам) и TID метки дает данные для записи в метку.
    /// Вариации схем задают их статические методы GetDefaultVariations.
    /// </summary>
    public abstract class EncodingScheme
    {
        public abstract string Id { get; protected set; }
        public abstract string Name { get; protected set; }

        /// <summary>
        /// Признаки лицензии, которые нужны схеме; пустой список - схема не требует лицензии.
        /// </summary>
        public abstract string[] LicenseLimitationKeys { get; }

        public virtual string[] GetLicenseLimitationKeysByPCEPC(string pcEPC)
        {
            return LicenseLimitationKeys;
        }

        public virtual bool NeedReadTID { get { return true; } }

        /// <summary>Что кодируется (описание источника данных).</summary>
        public string EncodingObject { get; set; }

        public string Description { get; set; }
        public string HelpURL { get; set; }

        /// <summary>Виды штрихкодов, которые ищутся на этикетке; null - все.</summary>
        public List<ZXing.BarcodeFormat> PossibleFormats { get; set; }

        public abstract EncodingResult Encode(RfidTag.TID_BANK tid, Bitmap label);

        protected abstract ZXing.Result[] Decode(Bitmap image);

        /// <summary>
        /// Все штрихкоды изображения этикетки; null, если их нет.
        /// </summary>
        protected static ZXing.Result[] Decode(Bitmap image, bool tryHarder, IList<ZXing.BarcodeFormat> possibleFormats)
        {
            if (image == null) return null;
            var reader = new ZXing.BarcodeReader { AutoRotate = true };
            reader.Options.TryHarder = tryHarder;
            reader.Options.PossibleFormats = possibleFormats;
            return reader.DecodeMultiple(image);
        }

        public virtual bool IsEditable()
        {
            return false;
        }

        public virtual IEncodingSchemeEditor GetEditor()
        {
            return null;
        }

        /// <summary>Все известные вариации схем.</summary>
        public static IEnumerable<EncodingScheme> GetAllSchemes()
        {
            return NOEncodingScheme.GetDefaultVariations()
                .Concat(HexStringEncodingScheme.GetDefaultVariations())
                .Concat(EANUCCEncodingScheme.GetDefaultVariations());
        }

        public static EncodingScheme Find(string id)
        {
            return GetAllSchemes().FirstOrDefault(s => string.Equals(s.Id, id, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>
    /// Результат кодирования: данные для записи в EPC (hex, с PC или без) или ошибка.
    /// </summary>
    public class EncodingResult
    {
        public EncodingResult(RfidTag tag, string[] barcodes, string[] sourceCodes)
        {
            Tag = tag;
            Barcodes = barcodes;
            SourceCodes = sourceCodes;
        }

        /// <summary>Метка с данными для записи.</summary>
        public RfidTag Tag { get; private set; }
        /// <summary>Все штрихкоды этикетки.</summary>
        public string[] Barcodes { get; private set; }
        /// <summary>Штрихкоды (данные), из которых получен код метки.</summary>
        public string[] SourceCodes { get; private set; }

        /// <summary>PC и код метки (hex), если схема задала их сама.</summary>
        public string DirectPCAndTagIdResult { get; set; }

        /// <summary>PC и код метки (hex) для записи в банк EPC.</summary>
        public string PCAndTagIdHex
        {
            get { return DirectPCAndTagIdResult ?? Tag.EPCUIIBANK.PCTagIdHex; }
        }
    }
}
