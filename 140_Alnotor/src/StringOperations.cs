// The class StringOperations, moved here from Intellisense.cs (which also holds the Android and printing
// helpers of the client): the model (Alnotor.Warehouse.Com) gives it to workflow scripts.
using System;
using System.Text;
using Android.Runtime;
using Alnotor.Warehouse;
using StringCollection = Alnotor.Warehouse.StringCollection;

namespace Alnotor
{
    /// <summary>
    /// Wrappers for native string operations.<br/>
    /// </summary>
    [Intellisense(true, ContextInfo = ContextInfo.All)]
    public class StringOperations
    {
        private static readonly StringOperations ops;

        static StringOperations()
        {
            ops = new StringOperations();
        }

        /// <summary>
        /// Get string operations.
        /// </summary>
        /// <returns></returns>
        public static StringOperations Get()
        {
            return ops;
        }

        private StringOperations()
        {
        }

        /// <summary>
        /// Split string to array by one symbol.
        /// </summary>
        /// <param name="source">String that will be splitted.</param>
        /// <param name="oneSymbolSplitter">One symbol splitter.</param>
        /// <returns>Collection of strings.</returns>
        [Preserve]
        public StringCollection Split(string source, string oneSymbolSplitter)
        {
            // Null or empty input gives an empty collection, not a collection holding one empty
            // string.
            if (string.IsNullOrEmpty(source))
            {
                return new StringCollection();
            }
            StringCollection result = new StringCollection();
            if (string.IsNullOrEmpty(source))
            {
                result.Add(source);
            }
            else
            {
                // Only the first character of the splitter is used. An empty or null splitter
                // throws.
                string[] a = source.Split(oneSymbolSplitter[0]);
                result.AddRange(a);
            }
            return result;
        }

        /// <summary>
        ///  Concatenates all the elements of a string collection, using the specified separator between each element.
        /// </summary>
        /// <param name="source">Collection of strings.</param>
        /// <param name="c">Separator.</param>
        /// <returns></returns>
        [Preserve]
        public string Join(StringCollection source, string c)
        {            
            if (source == null)
            {
                return "";
            }
            if (c == null)
            {
                c = "";
            }
            // A null separator is treated as no separator.
            return string.Join(c, source.ToArray());
        }

        /// <summary>
        /// Parses a string using a template and returns named values extracted from it.
        /// </summary>
        /// <param name="value">String for parsing.</param>
        /// <param name="template">Template like "010[barcode].21{serial}..91(code)..92&lt;code&gt;".</param>
        /// <returns>Parsing result, or an unsuccessful result if something goes wrong (invalid parse string or template).</returns>
        [Preserve]
        public ParsingResult ParseByTemplate(string value, string template)
        {
            // Any failure, including a null template result, is logged and becomes an unsuccessful
            // result, so callers never see an exception from here.
            try
            {
                TemplateDescription t = TemplateParser.ProcessTemplate(template);
                if (t == null)
                {
                    throw new Exception(LR.Get("Invalid template"));
                }
                ParsingResult p = TemplateParser.Parse(value, t);
                if (p == null)
                {
                    p = new ParsingResult(false);
                }
                return p;
            }
            catch (Exception)
            {
                Log.Write(string.Format(LR.Get("Couldn't parse '{0}' template"), template));
                return new ParsingResult(false);
            }
        }

        /// <summary>
        /// Adds a character to the beginning of a line, until the length becomes totalWidth
        /// E.g:
        /// string name = PadLeft("John", 8, " "); // name = "    John".
        /// </summary>
        /// <param name="s">String for padding.</param>
        /// <param name="totalWidth">Target string width.</param>
        /// <param name="c">Padding character.</param>
        /// <returns>String with the specified number of characters.</returns>
        [Preserve]
        public string PadLeft(string s, int totalWidth, string c)
        {
            if (totalWidth <= 0)
            {
                return "";
            }
            int a = 0;
            // A null s counts as length 0. When no padding is needed s is returned unchanged,
            // which may be null. A null c throws at the Length check.
            if (!string.IsNullOrEmpty(s))
            {
                a = s.Length;
            }
            if (a >= totalWidth)
            {
                return s;
            }
            if (c.Length == 0)
            {
                c = " ";
            }
            else if (c.Length > 1)
            {
                c = c.Substring(0, 1);
            }
            StringBuilder sb = new StringBuilder();
            for (int i = a; i < totalWidth; i++)
            {
                sb.Append(c);
            }
            // Padding count is totalWidth - length. Example: "John", width 8 gives 4 pad
            // characters.
            return (sb + s);
        }

        /// <summary>
        /// Adds a character to the end of a line, until the length becomes totalWidth.<br/>
        /// E.g:
        /// string name = PadRight("John", 8, " "); // name = "John    ".
        /// </summary>
        /// <param name="s">String for padding.</param>
        /// <param name="totalWidth">Target string width.</param>
        /// <param name="c">Padding character.</param>
        /// <returns>String with the specified number of characters.</returns>
        [Preserve]
        public string PadRight(string s, int totalWidth, string c)
        {
            if (totalWidth <= 0)
            {
                return "";
            }
            int a = 0;
            if (!string.IsNullOrEmpty(s))
            {
                a = s.Length;
            }
            if (a >= totalWidth)
            {
                return s;
            }
            if (c.Length == 0)
            {
                c = " ";
            }
            else if (c.Length > 1)
            {
                c = c.Substring(0, 1);
            }
            StringBuilder sb = new StringBuilder();
            for (int i = a; i < totalWidth; i++)
            {
                sb.Append(c);
            }
            return (s + sb);
        }

        /// <summary>
        /// Center a string with the specified total length and padding string.
        /// </summary>
        /// <param name="s">String for padding.</param>
        /// <param name="totalWidth">Target string width.</param>
        /// <param name="c">Padding character.</param>
        /// <returns>The resulting string.</returns>
        [Preserve]
        public string PadCenter(string s, int totalWidth, string c)
        {
            if (totalWidth <= 0)
            {
                return "";
            }
            if (s == null)
            {
                s = "";
            }
            int a = s.Length;
            if (a >= totalWidth)
            {
                return s;
            }
            if (c.Length == 0)
            {
                c = " ";
            }
            else if (c.Length > 1)
            {
                c = c.Substring(0, 1);
            }
            // An odd remainder puts the extra character on the right. Example: "ab", width 7 gives
            // 2 on the left and 3 on the right.
            int blankCharsAtBeginning = (totalWidth - a) / 2;
            StringBuilder sb = new StringBuilder();
            sb.Append(c[0], blankCharsAtBeginning);
            sb.Append(s);
            sb.Append(c[0], totalWidth - a - blankCharsAtBeginning);
            return sb.ToString();
        }

        /// <summary>
        /// Make string filled to totalWidth from both sides.<br/>
        /// E.g:
        /// string name = FillToWidth("John", "Smith", 12, "."); // "John...Smith".
        /// </summary>
        /// <param name="s1">Left string.</param>
        /// <param name="s2">Right string.</param>
        /// <param name="totalWidth">Target string width.</param>
        /// <param name="c">Filling character.</param>
        /// <returns>String stretched to width.</returns>
        [Preserve]
        public string FillToWidth(string s1, string s2, int totalWidth, string c)
        {
            if (s1 == null)
            {
                s1 = "";
            }
            if (s2 == null)
            {
                s2 = "";
            }
            int l1 = s1.Length;
            int l2 = s2.Length;
            // When the strings already fill or exceed the width they are simply joined, with no
            // filler and no truncation.
            if ((l1 + l2) >= totalWidth)
            {
                return (s1 + s2);
            }
            if (c.Length == 0)
            {
                c = " ";
            }
            else if (c.Length > 1)
            {
                c = c.Substring(0, 1);
            }
            StringBuilder sb = new StringBuilder();
            sb.Append(s1);
            // Example: "John" and "Smith" with width 12 gives 12 - 4 - 5 = 3 fill characters.
            sb.Append(c[0], totalWidth - l1 - l2);
            sb.Append(s2);
            return sb.ToString();
        }

        /// <summary>
        /// Enter newline (CR/LF)
        /// characters in a string at the specified length, without cutting all words.
        /// E.g:
        /// string wrapped = WordWrap("This is sample string", 8);//  wrapped = "This is\r\nsample\r\nstring\r\n".
        /// </summary>
        /// <param name="text">String to convert.</param>
        /// <param name="width">Line length.</param>
        /// <returns>String with newlines.</returns>
        [Preserve]
        public string WordWrap(string text, int width)
        {
            int start, end;
            StringBuilder lineBuilder = new StringBuilder();
            if (width < 1)
            {
                return text;
            }
            // Each pass handles one source line ending at the next CRLF or at the end of the text.
            // Every output line, including the last, gets a trailing CRLF. A null text throws
            // here.
            for (start = 0; start < text.Length; start = end)
            {
                int eolPos = text.IndexOf("\r\n", start);
                if (eolPos == -1)
                {
                    eolPos = end = text.Length;
                }
                else
                {
                    end = eolPos + "\r\n".Length;
                }
                // Example with width 8: for "This is sample", the break falls after "This is". The
                // leading spaces of the rest are then skipped, so the next line starts at
                // "sample".
                if (eolPos > start)
                {
                    do
                    {
                        int len = eolPos - start;
                        if (len > width)
                        {
                            len = BreakLine(text, start, width);
                        }
                        lineBuilder.Append(text, start, len);
                        lineBuilder.Append("\r\n");
                        start += len;
                        // Skips whitespace that starts the next wrapped line. It stops at eolPos
                        // so the CRLF itself is never consumed.
                        while (start < eolPos && char.IsWhiteSpace(text[start]))
                        {
                            start++;
                        }
                    } while (eolPos > start);
                }
                else
                {
                    // An empty source line (two CRLFs in a row) is kept as an empty output line.
                    lineBuilder.Append("\r\n");
                }
            }
            return lineBuilder.ToString();
        }

        /// <summary>
        /// Encodes a string using base64 algorithm.
        /// </summary>
        /// <param name="str">String to be converted.</param>
        /// <returns>Converted string.</returns>
        [Preserve]
        public string ToBase64(string str)
        {
            // Null and empty strings are returned as they are. Other text is encoded as UTF-8
            // before Base64.
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(str));
        }

        /// <summary>
        /// Decodes a string, using base64 algorithm.
        /// </summary>
        /// <param name="valueBase64">String to convert.</param>
        /// <returns>Converted string.</returns>
        [Preserve]
        public string FromBase64(string valueBase64)
        {
            if (string.IsNullOrEmpty(valueBase64))
            {
                return valueBase64;
            }
            // Invalid Base64 throws FormatException. The decoded bytes are read as UTF-8.
            byte[] bytes = Convert.FromBase64String(valueBase64);
            return Encoding.UTF8.GetString(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Returns the length of the first line of a segment longer than max. It searches backward
        /// from pos+max for whitespace, so a space right at the limit still counts as a break
        /// point. Trailing whitespace is then trimmed. If the segment has no whitespace, returns
        /// max and the word is cut.
        /// </summary>
        private int BreakLine(string text, int pos, int max)
        {
            int i = max;
            while ((i >= 0) && !Char.IsWhiteSpace(text[pos + i]))
            {
                i--;
            }
            if (i < 0)
            {
                return max; // exceeds maxLength
            }
            while ((i >= 0) && Char.IsWhiteSpace(text[pos + i]))
            {
                i--;
            }
            return i + 1;
        }
    }
}
