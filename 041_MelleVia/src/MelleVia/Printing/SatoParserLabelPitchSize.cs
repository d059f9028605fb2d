using System;

namespace MelleVia.Printing
{
    /// <summary>
    /// Хелпер для парсинга ответа.
    /// </summary>
    public class SatoParserLabelPitchSize : SatoParser<int>
    {
        /// <summary>
        /// The pitch is the second comma-separated field; the first is ignored.
        /// </summary>
        protected override bool Parse(string responseSato)
        {
            /// Ответ состоит из нескольких частей, разделенных запятой. 
            string[] parts = responseSato.Split(KEY_FIELD_END);

            if (parts.Length >= 2)
            {
                // A failed parse sets the value to 0 before false is returned.
                if (Int32.TryParse(parts[1], out _value))
                    return true;

                _value = 0;
            }
            return false;
        }
    }
}
