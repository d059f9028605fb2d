/*
 * Transliterates between Russian Cyrillic and Latin letters using lookup tables built once in the
 * static constructor, and turns the results into English-style identifiers and display captions.
 * ToRU and ToEng both feed TranslitToLanguage. It walks the string one character at a time and
 * tries multi-letter Latin keys first, which only ToRU supplies, then the single-character table.
 * It carries the source letter's case onto the first output letter. ToCamelCaseEngName and
 * ToLowerCamelCaseEngName transliterate and then join space-separated words into one capitalised
 * run. GetBestTranslit picks between two candidate names and prefers one that has no Cyrillic; two
 * static caches keep earlier results of the cached variants across calls.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace System
{
    public static class Translit
    {
        /// <summary>
        /// Results of GetBestTranslitWithCache, keyed by str1's length, a colon, then str1 and str2
        /// joined.
        /// </summary>
        static readonly SimpleCacheDictionary _cache = new SimpleCacheDictionary(4000);
        /// <summary>
        /// Results of ToLowerCamelCaseEngName keyed by the raw input string; empty results are
        /// never stored.
        /// </summary>
        static readonly SimpleCacheDictionary _cacheLowerCase = new SimpleCacheDictionary(4000);

        /// <summary>
        /// Lowercase Latin letter to one Cyrillic letter; ToRU uses it only after no multi-letter
        /// key matched at that position.
        /// </summary>
        static readonly Dictionary<char, string> _translitTableRU;
        /// <summary>
        /// Multi-letter Latin sequences that each become a single Cyrillic letter; ToRU checks
        /// these before single letters.
        /// </summary>
        static readonly Dictionary<string, string> _translitTableRU_LongEn;
        /// <summary>
        /// Lowercase Cyrillic letter to one to three Latin letters, used by ToEng; it is built as
        /// the reverse of the other two tables plus 'э'.
        /// </summary>
        static readonly Dictionary<char, string> _translitTableEng;
        static readonly CultureInfo _enCulture;
        static readonly CultureInfo _ruCulture;

        static Translit()
        {
            _translitTableRU = new Dictionary<char, string>();
            _translitTableRU_LongEn = new Dictionary<string, string>();
            _translitTableEng = new Dictionary<char, string>();
            // Case conversions in the transliteration use these fixed cultures rather than the
            // thread's current culture.
            _enCulture = new CultureInfo("en");
            _ruCulture = new CultureInfo("ru");

            // The two strings are paired by position and must have equal length, e.g. 'c' pairs
            // with 'ц', 'h' with 'х' and 'y' with 'ы'. Each Cyrillic letter may appear only once,
            // because the reverse loop uses Dictionary.Add and a duplicate throws during type
            // initialisation.
            var eng = "abcdefghijklmnoprstuvyz";
            var ru = "абцдефгхийклмнопрстувыз";
            for (int i = 0; i < eng.Length; i++)
                _translitTableRU.Add(eng[i], ru[i].ToString(_enCulture));

            // Reverses the pairs so each Cyrillic letter maps back to its Latin letter, e.g. 'ц'
            // to "c".
            foreach (var rItem in _translitTableRU)
                _translitTableEng.Add(rItem.Value[0], rItem.Key.ToString(_ruCulture));

            _translitTableRU_LongEn.Add("ya", "я");
            _translitTableRU_LongEn.Add("yu", "ю");
            _translitTableRU_LongEn.Add("zh", "ж");
            // "shh" is inserted before "sh" because CheckLongTranslitKey returns the first key in
            // enumeration order that prefixes the input. If "sh" came first, "shh" would become
            // "ш" followed by "х".
            _translitTableRU_LongEn.Add("shh", "щ");
            _translitTableRU_LongEn.Add("sh", "ш");
            _translitTableRU_LongEn.Add("ch", "ч");
            _translitTableRU_LongEn.Add("yo", "ё");

            // Adds reverse entries such as 'щ' to "shh"; these Cyrillic letters must not already
            // be keys from the first loop, or Add throws.
            foreach (var rItem in _translitTableRU_LongEn)            
                _translitTableEng.Add(rItem.Value[0], rItem.Key);

            // These entries exist in one direction only: 'q' and 'w' become "к" and "в" in ToRU,
            // but ToEng turns those letters into "k" and "v". 'э' becomes "e", yet no Latin input
            // produces 'э'.
            _translitTableRU.Add('q', "к");
            _translitTableRU.Add('w', "в");
            _translitTableEng.Add('э', "e");
        }

        public static string ToRU(this string str)
        {
            // The marker is removed only when it opens the string, and only once.
            if (str.StartsWith("[translit]"))
                str = str.Substring("[translit]".Length);

            // ToRU is the only caller that passes the multi-letter table, e.g. "Shhuka" becomes
            // "Щука".
            return TranslitToLanguage(str, _enCulture, _ruCulture, _translitTableRU, _translitTableRU_LongEn); 
        }

        public static string ToEng(this string str)
        {
            // Soft and hard signs have no table entry and would otherwise be copied through
            // unchanged, so they are dropped, e.g. "Объект" becomes "Obekt".
            str = str.Replace("ь", "").Replace("ъ", "")
                     .Replace("Ь", "").Replace("Ъ", "");
                     
            // No multi-letter table is passed, because every Cyrillic letter maps on its own,
            // including those that give several Latin letters.
            return TranslitToLanguage(str, _ruCulture, _enCulture, _translitTableEng);
        }

        private static string TranslitToLanguage(
            string sourceStr, 
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
            CultureInfo sourceCultureInfo, 
            CultureInfo resultCultureInfo, 
            Dictionary<char, string> translitTable, 
            Dictionary<string, string> longTranslitTable = null)
        {
            StringBuilder builder = new StringBuilder();

            for (int i = 0; i < sourceStr.Length; i++)
            {
                var ch = sourceStr[i];
                var chLower = Char.ToLower(ch, sourceCultureInfo);
                // Characters without case, such as digits and punctuation, count as lowercase
                // here.
                var chIsUpper = !ch.Equals(chLower);

                var translitRes = ch.ToString(sourceCultureInfo);

                if (longTranslitTable != null && longTranslitTable.Count > 0)
                {
                    // The rest of the string from i is lowercased so keys match in any case, e.g.
                    // "SHuka" at position 0 gives "shuka", which matches "sh".
                    var substr = sourceStr.Substring(i);
                    var substrLower = substr.ToLower(sourceCultureInfo);

                    int keyLength;
                    var resStr = CheckLongTranslitKey(substrLower, longTranslitTable, out keyLength);

                    if (!String.IsNullOrEmpty(resStr))
                    {
                        if (chIsUpper)
                            translitRes = UpperFirstChar(resStr, resultCultureInfo);
                        else
                            translitRes = resStr;

                        builder.Append(translitRes);
                        // Skips the rest of the matched key: for "shh" (length 3), i advances by 2
                        // here and by 1 in the loop header, landing just after the key.
                        i += keyLength - 1;
                        continue;
                    }
                }

                string translitValue;
                // On a table hit the character is replaced, and an uppercase source makes only the
                // first output letter uppercase, so 'Щ' gives "Shh". A miss appends the character
                // unchanged, as for a space, a digit or an unmapped letter.
                if (translitTable != null && translitTable.Count > 0 && 
                    translitTable.TryGetValue(chLower, out translitValue) && 
                    !String.IsNullOrEmpty(translitValue))
                {
                    if (chIsUpper)
                        translitRes = UpperFirstChar(translitValue, resultCultureInfo);
                    else
                        translitRes = translitValue;
                        
                    builder.Append(translitRes);
                }
                else
                    builder.Append(translitRes);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Returns the value of the first key that starts sourceKey and sets keyLength to that
        /// key's length; when nothing matches it returns null with keyLength 0.
        /// </summary>
        private static string CheckLongTranslitKey(string sourceKey, Dictionary<string, string> longTranslitTable, out int keyLength)
        {
            foreach (var pair in longTranslitTable)
            {
                var key = pair.Key;
                var value = pair.Value;

                if (sourceKey.StartsWith(key))
                {
                    keyLength = key.Length;
                    return value;
                }
            }

            keyLength = 0;
            return null;
        }

        /// <summary>
        /// Uppercases only the first character in the given culture and keeps the rest, e.g. "shh"
        /// becomes "Shh"; null or empty input is returned as is.
        /// </summary>
        private static string UpperFirstChar(string sourceStr, CultureInfo cultureInfo)
        {
            if (String.IsNullOrEmpty(sourceStr))
                return sourceStr;

            if (sourceStr.Length == 1)
                return sourceStr.ToUpper(cultureInfo);

            var firstChar = sourceStr[0];
            var firstSymbol = Char.ToUpper(firstChar, cultureInfo);
            var firstSymbolStr = firstSymbol.ToString(cultureInfo);
            var secondStr = sourceStr.Substring(1);

            return (firstSymbolStr + secondStr);
        }

        /// <summary> Возвращает или переводит строковое представление (если представление на русском)</summary>
        public static string GetBestTranslitWithCache(this string str1, string str2)
        {
            var isEmpty1 = String.IsNullOrEmpty(str1);
            var isEmpty2 = String.IsNullOrEmpty(str2);

            string value;
            // The length prefix keeps different splits apart: ("ab","c") gives "2:abc" while
            // ("a","bc") gives "1:abc". A null str1 concatenates as empty, so (null,"x") and
            // ("","x") share the key "0:x".
            var cacheKey = (isEmpty1 ? 0 : str1.Length).ToString(CultureInfo.InvariantCulture) + ":" + str1 + str2;

            // When both strings are empty there is no lookup and nothing is cached, and str2
            // itself is returned at the end.
            if (!isEmpty1)
            {
                if (_cache.TryGet(cacheKey, out value))
                    return value;
            }
            else
            {
                if (!isEmpty2)
                {
                    if (_cache.TryGet(cacheKey, out value))
                        return value;
                }
            }

            // A Cyrillic str1 yields str2 when str2 is non-empty and has no Cyrillic, otherwise
            // str1 transliterated. A non-Cyrillic str1 is returned as is. E.g. ("Имя","Name")
            // gives "Name" and ("Имя",null) gives "Imya".
            if (!isEmpty1 && ContainsRU(str1))//приоритет за первой
            {
                if(!isEmpty2 && !ContainsRU(str2))
                {
                    _cache.Add(cacheKey, str2);
                    return str2;
                }
                else
                {
                    var res1 = str1.ToCamelCaseEngName();
                    _cache.Add(cacheKey, res1);
                    return res1;
                }
            }
            else if (!isEmpty1)
            {
                _cache.Add(cacheKey, str1);
                return str1;
            }
            else if (!isEmpty2 && ContainsRU(str2))
            {
                var res = str2.ToCamelCaseEngName();
                _cache.Add(cacheKey, res);
                return res;
            }
            else if(!isEmpty2)
            {
                _cache.Add(cacheKey, str2);
                return str2;
            }

            // Reached only when both are empty, so the result is str2 itself, which may be null or
            // "".
            return str2;
        }

        /// <summary> Возвращает или переводит строковое представление (если представление на русском)</summary>
        public static string GetBestTranslit(this string str1, string str2 = null)
        {
            var isEmpty1 = String.IsNullOrEmpty(str1);
            var isEmpty2 = String.IsNullOrEmpty(str2);

            // Same choice rules as GetBestTranslitWithCache without caching; with the default null
            // str2, a Cyrillic str1 is always transliterated.
            if (!isEmpty1 && ContainsRU(str1))//приоритет за первой
            {
                if (!isEmpty2 && !ContainsRU(str2))
                {
                    return str2;
                }
                else
                {
                    return str1.ToCamelCaseEngName();
                }
            }
            else if (!isEmpty1)
            {
                return str1;
            }
            else if (!isEmpty2 && ContainsRU(str2))
            {
                return str2.ToCamelCaseEngName();
            }
            else
                return str2;
        }

        public static string ConvertToDisplayText(this string text)
        {
            // Whitespace and underscores are removed from both ends and inner underscores become
            // spaces, e.g. "_user_name_" becomes "user name". At least one character must remain,
            // since text[0] is read below.
            text = text.Trim().Trim('_').Replace('_', ' ');

            if (text.Length == 1)
                return text.ToUpper();

            var sb = new StringBuilder();
            sb.Append(Char.ToUpper(text[0]));
            // Starts true because the first character was just uppercased, so a capital right
            // after it stays in the same run.
            bool prevCharIsUpper = true;

            for (var i = 1; i < text.Length; i++)
            {
                var isLastClmnGroup = i == text.Length - 1;

                var chr = text[i];
                // Digits count as capitals, so a run of digits is handled like a run of capitals.
                var currentCharIsUpper = Char.IsUpper(chr) || Char.IsDigit(chr);

                // A final capital is lowercased and gets a leading space unless it continues a
                // capital run, e.g. "userX" becomes "User x".
                if (isLastClmnGroup)
                {
                    if (currentCharIsUpper)
                    {
                        if (prevCharIsUpper)
                            sb.Append(chr);
                        else
                            sb.Append(' ').Append(Char.ToLower(chr));
                    }
                    else
                        sb.Append(Char.ToLower(chr));
                }
                else
                {
                    var nextCharIsUpper = Char.IsUpper(text[i + 1]) || Char.IsDigit(chr);

                    // A capital starts a new word with a space, except inside a capital run, and
                    // is lowercased when a lowercase letter follows, e.g. "getHTTPCode" becomes
                    // "Get HTTP code" and "userId" becomes "User id".
                    if (currentCharIsUpper)
                    {
                        if (prevCharIsUpper)
                        {
                            if (nextCharIsUpper)
                                sb.Append(chr);
                            else
                                sb.Append(' ').Append(Char.ToLower(chr));
                        }
                        else
                        {
                            if (nextCharIsUpper)
                                sb.Append(' ').Append(chr);
                            else
                                sb.Append(' ').Append(Char.ToLower(chr));
                        }
                    }
                    else
                        sb.Append(chr);

                    // Updated only for characters before the last, because the last one has no
                    // successor to affect.
                    prevCharIsUpper = currentCharIsUpper;
                }
            }

            return sb.ToString();
        }

        public static string ToCamelCaseEngName(this string str)
        {
            if (String.IsNullOrEmpty(str))
                return str;

            // ToEng maps only Cyrillic letters and copies everything else, so Latin input passes
            // through; soft and hard signs are still dropped.
            var res = ToEng(str);//если русские буквы то транслитим, если нет сразу переходим к верхнему регистру
            // A single-word result keeps its first letter's case, e.g. "дом" gives "dom", while
            // "мой дом" gives "MojDom".
            res = WordToUper(res);

            return res;
        }

        public static string ToLowerCamelCaseEngName(this string str)
        {
            if (String.IsNullOrEmpty(str))
                return str;

            string res;
            if (_cacheLowerCase.TryGet(str, out res))
                return res;

            // Transliteration runs only when ContainsRU finds a letter in its range; other input
            // goes straight to WordToUper.
            res = ContainsRU(str) ? ToEng(str) : str;//если русские буквы то транслитим, если нет сразу переходим к верхнему регистру

            res = WordToUper(res);

            // A result that is empty or doesn't start with an uppercase letter is returned
            // unchanged. Only non-empty results are cached, e.g. "   " splits into empty words and
            // yields "", which is not stored.
            if (String.IsNullOrEmpty(res) || !Char.IsUpper(res[0]))
            {
                if(!String.IsNullOrEmpty(res))
                    _cacheLowerCase.Add(str, res);

                return res;
            }


            // e.g. "мой дом" gives "MojDom", which becomes "mojDom" here.
            res = char.ToLower(res[0]) + (res.Length > 1 ? res.Substring(1) : "");

            _cacheLowerCase.Add(str, res);

            return res;
        }

        public static string ToLowerCamelCase(this string str)
        {
            if (String.IsNullOrEmpty(str))
                return str;

            // Lowercases only the first character with the current culture; there is no
            // transliteration or caching.
            return char.ToLower(str[0]) + (str.Length > 1 ? str.Substring(1) : "");
        }

        private static string WordToUper(string str)
        {
            // Splits on single spaces, and consecutive spaces give empty words, which are skipped.
            // Input with no space is returned unchanged, including its first letter.
            var words = str.Split(' ');

            if (words.Length == 1)
                return str;

            var res = "";
            foreach (var item in words)
            {
                if (String.IsNullOrEmpty(item))
                    continue;

                // Each word's first character is uppercased with the current culture and the words
                // are joined with no separator, e.g. "moj dom" becomes "MojDom".
                res += item[0].ToString().ToUpper();

                if (item.Length > 1)
                    res += item.Substring(1);
            }

            return res;
        }

        public static bool ContainsEng(this string str)
        {
            // Only ASCII 'A'–'Z' and 'a'–'z' count; accented Latin letters do not.
            for (int i = 0; i < str.Length; i++)
                if ((str[i] >= 'A' && str[i] <= 'Z') ||
                    (str[i] >= 'a' && str[i] <= 'z'))
                    return true;

            return false;
        }

        public static bool ContainsRU(this string str)
        {
            // The range U+0410 'А' to U+044F 'я' covers the basic upper- and lowercase Russian
            // alphabet; 'Ё' and 'ё' lie outside it.
            for (int i = 0; i < str.Length; i++)
                if (str[i] >= 'А' && str[i] <= 'я')
                    return true;

            return false;
        }
    }
}
