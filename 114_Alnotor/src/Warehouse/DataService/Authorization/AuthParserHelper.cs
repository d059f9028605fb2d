/*
 * Splits one "key=value" or "key:value" string into its two halves, with both outputs null on
 * failure.
 */
namespace Alnotor.Warehouse.DataService.Authorization
{
    /// <summary>
    /// Класс является упрощенным парсером для файла авторизации.
    /// </summary>
    public class AuthParserHelper
    {
        public static bool ParsePairColon(string pair, out string key, out string value)
        {
            key = null;
            value = null;

            if (string.IsNullOrEmpty(pair))
            {
                return false;
            }

            var strings = pair.Split(new[] { '=', ':' });
            // Exactly one separator of either kind must appear, so "a:b=c" gives three pieces and
            // fails, while "=x" succeeds with an empty key.
            if (strings.Length == 2)
            {
                key = strings[0];
                value = strings[1];
                return true;
            }
            return false;
        }
    }
}
