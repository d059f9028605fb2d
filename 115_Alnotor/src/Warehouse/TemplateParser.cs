/*
 * Turns field templates into anchored regular expressions with named groups, caches them, and uses
 * them to split barcodes into named field values. A template mixes literal text with {Name:spec}
 * placeholders; a template that starts with "(" is also treated as GS1/EAN-128, with each "(AI)"
 * followed by its own placeholder section. ProcessTemplate must run first to build the
 * TemplateDescription that Parse consumes. Parse tries the per-AI EAN-128 route first and falls
 * back to one regex over the whole barcode text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Alnotor.Barcoding;
using System.Text.RegularExpressions;
using System.Collections.Specialized;

namespace Alnotor.Warehouse
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class TemplateParser
    {
        /// <summary>
        /// Cache keyed by the exact template string; only successful descriptions are stored, so
        /// templates without fields are rebuilt on every call.
        /// </summary>
        private static Hashtable templateToDescr;


        /// <summary>
        /// Fills the cache and the date-token table once, before any parsing.
        /// </summary>
        static TemplateParser()
        {
            templateToDescr = new Hashtable();
            dateTimeTemplatePartToRegex = new List<KeyValuePair<string, string>>();
            // Order matters: "yyyy" is replaced before "yy", so a four-digit year does not become
            // two two-digit groups. The replacement texts contain no letters, so later tokens such
            // as "s" cannot hit earlier output.
            dateTimeTemplatePartToRegex.Add(new KeyValuePair<string, string>("dd", "(0[1-9]|[12][0-9]|3[01])"));
            dateTimeTemplatePartToRegex.Add(new KeyValuePair<string, string>("MM", "(0[1-9]|1[0-2])"));
            dateTimeTemplatePartToRegex.Add(new KeyValuePair<string, string>("yyyy", "([0-9]{4})"));
            dateTimeTemplatePartToRegex.Add(new KeyValuePair<string, string>("yy", "([0-9]{2})"));
            dateTimeTemplatePartToRegex.Add(new KeyValuePair<string, string>("HH", "([0-1][0-9]|2[0-3])"));
            dateTimeTemplatePartToRegex.Add(new KeyValuePair<string, string>("hh", "(0[1-9]|1[012])"));
            dateTimeTemplatePartToRegex.Add(new KeyValuePair<string, string>("mm", "([0-5][0-9])"));
            dateTimeTemplatePartToRegex.Add(new KeyValuePair<string, string>("s", "([0-9]|[0-5][0-9])"));
            dateTimeTemplatePartToRegex.Add(new KeyValuePair<string, string>("cc", "([0-5][0-9])"));
        }


        /// <summary>
        /// Process template and save template in buffer.
        /// </summary>
        /// <param name="template">Parsing template</param>
        /// <returns>TemplateDescription for parsing purpose</returns>
        public static TemplateDescription ProcessTemplate(string template)
        {
            // A cache hit returns the same TemplateDescription instance that earlier callers got.
            TemplateDescription result = templateToDescr[template] as TemplateDescription;
            if (result != null)
                return result;

            result = new TemplateDescription();

            // EAN-128 templates get per-AI regexes as well as the whole-template regex built
            // below. The whole-template regex treats the "(AI)" text as escaped literals and
            // serves as the fallback route in Parse.
            if (IsEan128TemplateString(template))
            {
                ParseEan128Template(template, result);
            }

            NameValueCollection keyToInfo = null;
            NameValueCollection origKeyToInfo = null;
            string replacement = CreateRegularExpression(template, ref keyToInfo, ref origKeyToInfo);
            // Null means the template is malformed or has no {Name:spec} field; such results are
            // not cached.
            if (String.IsNullOrEmpty(replacement))
                return null;

            result.RegularExpression = replacement;
            result.KeyToInfo = keyToInfo;
            result.OrigKeyToInfo = origKeyToInfo;

            templateToDescr[template] = result;
            return result;
        }

        /// <summary>
        /// Parses barcode
        /// </summary>
        /// <param name="barcode">Barcode to be parsed</param>
        /// <param name="template">Description of the template to parse</param>
        /// <returns>The resut of parsing</returns>
        public static ParsingResult Parse(string barcode, TemplateDescription template)
        {
            // A null result here means either a non-EAN template or a failed EAN-128 parse; both
            // fall through to the plain regex.
            ParsingResult result = ParseEan128Internal(barcode, template);
            if (result != null)
                return result;

            // Success is always true on returned results; a mismatch is reported by returning null
            // instead.
            result = new ParsingResult(true);
            result.PatternInfos = template.KeyToInfo;
            result.OrigPatternInfos = template.OrigKeyToInfo;
            if (!ParseInternalNonEan128(template.Regex, barcode, result))
                return null;
            return result;
        }
        #region Internal parse

        /// <summary>
        /// Returns null unless the template is EAN-128, the barcode decodes, and every AI listed in
        /// the template is present and matches its own regex.
        /// </summary>
        private static ParsingResult ParseEan128Internal(string barcode, TemplateDescription template)
        {
            ParsingResult result = new ParsingResult(true);

            if (!template.IsEan128)
                return null;

            try
            {
                // Every failure inside this block, including decoding errors, is logged and turned
                // into null.
                result.Ean128 = Ean128.FormatAndParse(barcode);
                if (result.Ean128 != null)
                {
                    // During the loop, field names come from the union of all AI sections.
                    // Extracted values accumulate in result.Values across the AIs.
                    result.PatternInfos = template.KeyToInfo128;

                    foreach (KeyValuePair<int, TemplateDescriptionRegExNode> entry in template.Ean128RegExp)
                    {
                        if (!result.Ean128.Contains(entry.Key))
                            return null;

                        if (!ParseInternalNonEan128(entry.Value.Regex, result.Ean128.GetValue(entry.Key), result))
                            return null;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write(String.Format("Ean128 parse {0}", barcode), ex, Log.LogType.Error);
                return null;
            }

            // A barcode that decodes to null is rejected here rather than inside the try.
            if (result.Ean128 == null)
                return null;

            // Leaves the result carrying the whole-template field map, the same one the non-EAN
            // route exposes.
            result.PatternInfos = template.KeyToInfo;
            result.OrigPatternInfos = template.OrigKeyToInfo;
            return result;
        }
        
        /// <summary>
        /// Example: "(01){GTIN:14}" qualifies. "{X:3}(01)" does not, because the first "(" is not
        /// at index 0.
        /// </summary>
        private static bool IsEan128TemplateString(string template)
        {
            int pos = template.IndexOf("(");
            return pos == 0 && template.IndexOf(")") >= 0;
        }

        /// <summary>
        /// Copies each top-level {...} block verbatim and escapes only parentheses in the literal
        /// text between blocks. For example, "(01){GTIN:14}" becomes "\(01\){GTIN:14}". Unbalanced
        /// braces give null.
        /// </summary>
        static string EscapeRegex(string template)
        {
            int curPos = 0;
            string res = "";

            while (curPos < template.Length)
            {
                int start = -1;
                int end = -1;
                try
                {
                    FindUpLevelBrackets(template, curPos, out start, out end);
                }
                catch (Exception ex)
                {
                    Log.Write("ProcessTemplate", ex);
                    return null;
                }
                if (curPos != start)
                {
                    string substrToEscape;
                    if (start < 0)
                        substrToEscape = template.Substring(curPos);
                    else
                        substrToEscape = template.Substring(curPos, start - curPos);

                    // Other regex metacharacters in literal text are left as they are, so they
                    // keep their regex meaning.
                    substrToEscape = substrToEscape.Replace("(", "\\(").Replace(")", "\\)");
                    res += substrToEscape;
                }
                // Without a further block, the remaining tail has already been appended, so the
                // loop ends.
                if (start >= 0 && end >= 0)
                {
                    res += template.Substring(start, end - start + 1);
                    curPos = end + 1;
                }
                else
                    curPos = template.Length;
            }
            return res;
        }

        static List<KeyValuePair<string, string>> dateTimeTemplatePartToRegex;
        /// <summary>
        /// Treats a spec as a .NET custom date format only if it contains a d/m/h/y/s/c letter and
        /// survives a format-then-parse round trip with the current time. For example, "ddMMyy"
        /// becomes "(0[1-9]|[12][0-9]|3[01])(0[1-9]|1[0-2])([0-9]{2})".
        /// </summary>
        static bool TryGetDateTimeRegex(string pattern, out string regex)
        {
            regex = "";
            if (String.IsNullOrEmpty(pattern))
                return false;

            var clearliName = pattern.ToLower();
            if (clearliName.IndexOfAny(new char[] { 'd', 'm', 'h', 'y', 's', 'c' }) < 0)
                return false; // detection do not works.

            try
            {
                // Any FormatException from an invalid format string lands in the catch below,
                // which rejects the spec.
                DateTime.ParseExact(DateTime.Now.ToString(pattern, CultureInfo.InvariantCulture), pattern, CultureInfo.InvariantCulture);
            }
            catch
            {
                return false; // not correct
            }

            regex = pattern;
            foreach (var part in dateTimeTemplatePartToRegex)
            {
                regex = regex.Replace(part.Key, part.Value);
            }

            return true;
        }

        private static string CreateRegularExpression(string template, ref NameValueCollection keyToInfo, ref NameValueCollection origPattern)
        {
            template = EscapeRegex(template);
            if (template == null)
                return null;

            int position = 0;
            var replacement = template;
            // Positions are taken from the unchanged escaped template, while substitutions go into
            // the separate replacement copy, so the indices stay valid.
            while (position < template.Length)
            {
                int start = -1;
                int end = -1;
                try
                {
                    FindUpLevelBrackets(template, position, out start, out end);
                }
                catch (Exception ex)
                {
                    Log.Write("ProcessTemplate", ex);
                    return null;
                }
                if (start == -1 || end == -1)
                {
                    //no more component found
                    break;
                }

                // The first ':' after "{" may lie past the closing "}"; exprLen then goes negative
                // and the block is skipped.
                int middle = template.IndexOf(':', start);
                if (middle == -1)
                {
                    //no more component found
                    break;
                }

                int strLen = middle - start - 1;
                int exprLen = end - middle - 1;
                // A block with an empty name, such as "{:5}", or with no colon inside it is left
                // in the output unchanged.
                if (strLen <= 0 || exprLen < 0)
                {
                    position = end + 1;
                }
                else
                {
                    string str = template.Substring(start + 1, strLen);
                    string expr = template.Substring(middle + 1, exprLen);
                    string origPatternLocal = string.Empty;

                    int matchLength = 0;
                    bool regexOverride = false;
                    if(expr.StartsWith("@"))
                    {
                        regexOverride = true;
                        expr = expr.Substring(1);
                    }
                    else
                    {
                        // check local date time format
                        string regChar;
                        if (TryGetDateTimeRegex(expr, out regChar))
                        {
                            regexOverride = true;
                            origPatternLocal = expr;
                            expr = regChar;
                        }
                        else
                        {
                            try
                            {
                                // Example: "3.2" gives 5. "x.y" parses to 0+0 and falls back to
                                // the spec length, 3.
                                string[] lenSpec = expr.Split(new[] { '.', ',' });
                                if (lenSpec.Length > 1)
                                {
                                    int len1 = 0; int len2 = 0;
                                    try { len1 = Int32.Parse(lenSpec[0]); }
                                    catch { }
                                    try { len2 = Int32.Parse(lenSpec[1]); }
                                    catch { }
                                    matchLength = len1 + len2;
                                    if (matchLength == 0)
                                        matchLength = expr.Length;
                                }
                                else
                                {
                                    // An empty or non-numeric spec, such as "{Lot:}" or
                                    // "{Name:abc}", leaves matchLength at 0, which yields ".*".
                                    try { matchLength = Int32.Parse(expr); }
                                    catch { }
                                }
                            }
                            catch
                            {
                                matchLength = expr.Length;
                            }
                        }
                    }

                    var curSubstr = template.Substring(start, end - start + 1);
                    string newSubstr;
                    if (regexOverride)
                    {
                        newSubstr = "(?<" + str + ">" + expr + ")";
                    }
                    else
                    {
                        if(matchLength > 0)
                            newSubstr = "(?<" + str + ">.{" + matchLength.ToString() + "})";
                        else
                            newSubstr = "(?<" + str + ">.*)";
                    }
                    // Replaces every identical copy of the block text at once; a later identical
                    // block then finds nothing left to replace.
                    replacement = replacement.Replace(curSubstr, newSubstr);

                    if (keyToInfo == null)
                        keyToInfo = new NameValueCollection();
                    // Stores the effective regex or length spec, with "@" stripped, so a
                    // duplicated name keeps the last spec. origPattern holds the date format, or
                    // an empty string for other specs.
                    keyToInfo[str] = expr;

                    if (origPattern == null)
                        origPattern = new NameValueCollection();
                    origPattern[str] = origPatternLocal;

                    position = end + 1;
                }
            }

            if (keyToInfo == null || keyToInfo.Count == 0)
                return null;

            // \A and \Z anchor the match to the whole input; \Z still accepts one trailing
            // newline.
            replacement = @"\A"  + replacement + @"\Z";
            return replacement;
        }

        /// <summary>
        /// Fills result.Values only for fields whose group matched. It then replaces each field's
        /// PatternInfos entry that has a non-empty original date format with that format, for
        /// example "ddMMyy" instead of its regex.
        /// </summary>
        private static bool ParseInternalNonEan128(Regex regEx, string barcode, ParsingResult result)
        {
            Match match = regEx.Match(barcode);
            if (!match.Success)
                return false;

            NameObjectCollectionBase.KeysCollection keys = result.PatternInfos.Keys;

            Dictionary<string, string> keyToRegex = new Dictionary<string, string>();

            foreach (string key in keys)
            {
                if (match.Groups[key].Success)
                    result.Values[key] = match.Groups[key].Value;
                if (result.OrigPatternInfos != null && !String.IsNullOrEmpty(result.OrigPatternInfos[key]))
                    keyToRegex[key] = result.OrigPatternInfos[key];
            }

            // The overrides are collected first and applied here, so the key collection being
            // enumerated above is not modified mid-loop.
            foreach(var item in keyToRegex)
                result.PatternInfos[item.Key] = item.Value;

            return true;
        }

        #endregion Internal parse
        #region EAN-128 related functions

        /// <summary>
        /// Splits the template into "(AI)" + body sections and builds one regex per AI, all sharing
        /// the same key map. Trace for "(01){GTIN:14}(10){Lot:}": the section for AI 01 is
        /// "{GTIN:14}" and the section for AI 10 is "{Lot:}".
        /// </summary>
        private static bool ParseEan128Template(string template, TemplateDescription templateDescription)
        {
            int lastProcessedPos = 0;
            int pos = 0;
            NameValueCollection keys = null;

            while (pos < template.Length)
            {
                int openPos = IndexOfOpenParenOutsideBraces(template, pos);
                if (openPos < 0)
                {
                    break;
                }

                int closePos = template.IndexOf(")", openPos + 1);
                if (closePos < 0)
                {
                    break;
                }

                // Each pass emits the previous section, which runs from its ")" up to the current
                // "(". The first "(" has no previous section yet.
                if (pos > 0)
                    ParseEan128TemplateStringInterval(
                        template, lastProcessedPos, pos, openPos - pos - 1, templateDescription, ref keys);

                lastProcessedPos = openPos;
                pos = closePos;
            }

            // Emits the final section, which runs from its ")" to the end of the template.
            if (pos > 0)
                ParseEan128TemplateStringInterval(
                    template, lastProcessedPos, pos, template.Length - pos - 1, templateDescription, ref keys);

            templateDescription.KeyToInfo128 = keys;

            return templateDescription.IsEan128;
        }

        private static void ParseEan128TemplateStringInterval(string template, int openPos, int closePos, int length, TemplateDescription templateDescription, ref NameValueCollection keys)
        {
            int ai = GetAiFromStringPart(template, openPos, closePos);
            string tmpl = template.Substring(closePos + 1, length);

            NameValueCollection origPattern = null;
            // A section without fields leaves this null, but its AI is still registered and still
            // required by ParseEan128Internal.
            string replacement = CreateRegularExpression(tmpl, ref keys, ref origPattern);

            templateDescription.Ean128RegExp[ai] = new TemplateDescriptionRegExNode { RegularExpression = replacement };
        }

        /// <summary>
        /// Parses the text between the parentheses as an integer; a non-numeric AI such as "(ab)"
        /// throws.
        /// </summary>
        private static int GetAiFromStringPart(string str, int openPos, int endPos)
        {
            string res = str.Substring(openPos + 1, endPos - openPos - 1);
            return Int32.Parse(res);
        }

        /// <summary>
        /// Skips "(" inside {...}, so parentheses in an "@" regex are not mistaken for an AI.
        /// </summary>
        private static int IndexOfOpenParenOutsideBraces(string template, int fromPos)
        {
            int depth = 0;
            for (int i = fromPos; i < template.Length; i++)
            {
                char c = template[i];
                if (c == '{')
                    depth++;
                else if (c == '}' && depth > 0)
                    depth--;
                else if (c == '(' && depth == 0)
                    return i;
            }
            return -1;
        }
        #endregion EAN-128 related functions

        /// <summary>
        /// Scans from fromPos for the first outermost {...} pair, tracking nesting. For "a{x{y}z}b"
        /// it gives start 1 and end 7. It gives -1/-1 when no "{" remains and throws on unmatched
        /// braces.
        /// </summary>
        private static void FindUpLevelBrackets(string template, int fromPos, out int findStartPos, out int findFinishPos)
        {
            findStartPos = -1;
            findFinishPos = -1;
            // -1 means outside any block, so the first "{" raises the level to 0 and marks the
            // start.
            int curLevel = -1;

            while (fromPos < template.Length)
            {
                char curChar = template[fromPos];
                switch (curChar)
                {
                    case '{':
                        curLevel++;
                        if (curLevel == 0)
                            findStartPos = fromPos;
                        break;
                    case '}':
                        if (curLevel == 0)
                        {
                            findFinishPos = fromPos;
                            return;
                        }
                        else
                            if (curLevel > 0)
                                curLevel--;
                            else
                                throw new Exception(MultiLang.TR.Translate("AZA5XA-65", "Found a closing } without an opening {."));
                        break;
                    default:
                        break;
                }
                fromPos++;
            }
            // Reaching the end while still inside a block means a "{" was never closed.
            if (curLevel >= 0)
                throw new Exception(MultiLang.TR.Translate("AZA5Xw-66", "Found an opening { without a closing }."));

            findStartPos = -1;
            findFinishPos = -1;
        }
    }
}
