/*
 * Base for printer reply parsers. TryParse first clears the previous Value to default(T), then
 * rejects null, empty or lone-NAK replies. Anything else goes to the subclass Parse, which sets
 * _value when it succeeds.
 */
using System;

namespace MelleVia.Printing
{
    /// <summary>
    /// Хелпер, реализующий базовый функционал парсинга ответов принтера SATO.
    /// </summary>
    public abstract class SatoParser<T>
    {
        public const string KEY_RESPONSE_START = "\x02";
        public const string KEY_RESPONSE_END = "\x03";
        public const string KEY_RESPONSE_NAK = "\x15";
        public const char KEY_FIELD_END = ',';

        protected T _value;

        public T Value
        {
            get
            {
                return _value;
            }
        }

        protected abstract bool Parse(string responseSato);

        public bool TryParse(string responseSato)
        {
            Reset();

            // A reply that holds the NAK character among other text is still handed to Parse.
            if (String.IsNullOrEmpty(responseSato)
                || responseSato == KEY_RESPONSE_NAK)
                return false;

            return Parse(responseSato);
        }

        protected void Reset()
        {
            _value = default(T);
        }
    }
}
