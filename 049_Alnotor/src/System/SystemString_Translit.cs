/*
 * Converts Latin transliteration into Cyrillic by matching at each position against an ordered
 * table, where the first matching entry in list order wins. A leading "[translit]" marker is
 * skipped, and unmatched characters are copied unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace System
{
    internal static class SystemString_Translit
    {
        class TranslitEntry
        {
            public string Key { get; set; }
            public string Value { get; set; }
        }

        private static List<TranslitEntry> translitTableRU;
        static SystemString_Translit()
        {
            translitTableRU = new List<TranslitEntry>();
            translitTableRU.Add(new TranslitEntry { Key = "ya", Value = "я" });
            translitTableRU.Add(new TranslitEntry { Key = "yu", Value = "ю" });
            translitTableRU.Add(new TranslitEntry { Key = "zh", Value = "ж" });
            // "shh" must come before "sh", or "shh" would become ш followed by х instead of щ.
            translitTableRU.Add(new TranslitEntry { Key = "shh", Value = "щ" });
            translitTableRU.Add(new TranslitEntry { Key = "sh", Value = "ш" });
            translitTableRU.Add(new TranslitEntry { Key = "ch", Value = "ч" });
            translitTableRU.Add(new TranslitEntry { Key = "ts", Value = "ц" });
            // "''" must come before "'", so a doubled apostrophe becomes ъ and not two ь.
            translitTableRU.Add(new TranslitEntry { Key = "''", Value = "ъ" });
            translitTableRU.Add(new TranslitEntry { Key = "'", Value = "ь" });
            // Both strings are paired by index and must be the same length. Multi-letter keys are
            // lowercase only, so "Sh" becomes С followed by х.
            string symbols = "abcdefghijklmnopqrstuvwyzABCDEFGHIJKLMNOPRSTUVWYZ";
            string symbols_ru = "абкдефгхийклмнопкрстувуызАБКДЕФГХИЙКЛМНОПРСТУВУЫЗ";
            for (int i = 0; i < symbols.Length; i++)
                translitTableRU.Add(new TranslitEntry { Key = symbols[i].ToString(), Value = symbols_ru[i].ToString() });
        }

        /// <summary>
        /// Example: "[translit]shhi" skips the marker, matches "shh" as щ, then "i" as и, giving
        /// "щи".
        /// </summary>
        public static string TranslitToRU(this string str)
        {
            int i = 0;
            if (str.StartsWith("[translit]"))
                i = "[translit]".Length;
            var sb = new StringBuilder();
            for (; i < str.Length; i++)
            {
                bool matched = false;
                foreach (var item in translitTableRU)
                {
                    // Keys that would run past the end of the string are skipped.
                    if (i + item.Key.Length > str.Length)
                        continue;
                    int j;
                    for (j = 0; j < item.Key.Length; j++)
                        if (str[i + j] != item.Key[j])
                            break;
                    if (j == item.Key.Length)
                    {
                        // The index moves by the key length minus one, because the for loop adds
                        // the last step.
                        i += item.Key.Length - 1;
                        sb.Append(item.Value);
                        matched = true;
                        break;
                    }
                }
                if (!matched)
                    sb.Append(str[i]);
            }

            return sb.ToString();
        }
    }
}
