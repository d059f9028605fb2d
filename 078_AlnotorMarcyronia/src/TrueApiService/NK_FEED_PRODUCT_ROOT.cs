using System.Collections.Generic;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.TrueApiService
{
    /// <summary>
    /// Обертка для списка заявок
    /// </summary>
    public class NK_FEED_PRODUCT_ROOT
    {
        /// <summary>
        /// Обертка для списка заявок
        /// </summary>
        public NK_FEED_PRODUCT_ROOT()
        {
            // Initialized so a response without "result" still leaves an empty list for callers to
            // iterate.
            Result = new List<NK_FEED_PRODUCT>();
        }
        /// <summary>
        /// Список заданий
        /// </summary>
        [JsonProperty(PropertyName = "result")]
        public List<NK_FEED_PRODUCT> Result { get; set; }

        /// <summary>
        /// Версия API
        /// </summary>
        [JsonProperty(PropertyName = "apiversion")]
        public int VersionAPI { get; set; }

        /// <summary>
        /// Возвращает строку с GTIN для сообщения об ошибках
        /// </summary>
        public static string GetGtinsString(List<string> gtins)
        {
            // Null and empty lists both give an empty string, so the caller can append the result
            // to a message unconditionally.
            if (gtins == null || gtins.Count == 0)
            {
                return string.Empty;
            }
            else
            {
                string result = "gtins=";
                foreach (var gtin in gtins)
                {
                    // Builds "gtins=A;B;" and then drops the trailing separator, giving
                    // "gtins=A;B".
                    result += gtin + ";";
                }
                if (result.EndsWith(";"))
                {
                    // TrimEnd removes every trailing ';', so a GTIN that itself ends in ';' would
                    // lose it too.
                    result = result.TrimEnd(';');
                }
                return result;
            }
        }
        /// <summary>
        /// Возвращает строку с GTIN для сообщения об ошибках
        /// </summary>
        public static string GetGtinString(List<string> gtins)
        {
            if (gtins == null || gtins.Count == 0)
            {
                return string.Empty;
            }
            else
            {
                string result = "";
                foreach (var gtin in gtins)
                {
                    // Each entry is followed by a period with no space, so two GTINs A and B give
                    // "GTIN: A.GTIN: B.".
                    result += "GTIN: " + gtin + ".";
                }
                return result;
            }
        }
    }
}
