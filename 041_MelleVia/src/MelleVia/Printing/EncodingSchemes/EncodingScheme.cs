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

        public abstract EncodingResult Encode(RfidTag.TID_BANK tid, Bitmap label);

        protected abstract ZXing.Result[] Decode(Bitmap image);

        /// <summary>Все известные вариации схем.</summary>
        public static IEnumerable<EncodingScheme> GetAllSchemes()
        {
            return NOEncodingScheme.GetDefaultVariations();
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
        public string EPC { get; set; }
        public string Error { get; set; }
        public bool Success { get { return string.IsNullOrEmpty(Error) && !string.IsNullOrEmpty(EPC); } }
    }
}
