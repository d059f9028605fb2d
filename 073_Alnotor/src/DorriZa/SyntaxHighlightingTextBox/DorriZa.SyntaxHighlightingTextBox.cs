/*
 * Turns template source text into highlighting data by running it through the template lexer and
 * walking the tokens while remembering the last non-blank one. An instance holds the text and
 * collects ColorText spans in result. ParseAndColorize fills result by trying the keyword,
 * quoted-string, brace, important-variable and function checks in that order, stopping at the
 * first that matches each token. Static helpers wrap a fresh instance to return the spans as a
 * list, a position-keyed map or an RTF string. Separate static scans extract assigned variable
 * names, a flat token list, or brace-enclosed fragments. The keyword sets are built once from
 * TextColorizer's lists when the class is first used.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using Alnotor.Parsing;
using Alnotor.Parsing.Parsers;
using Alnotor.Warehouse.Design;

namespace DorriZa.SyntaxHighlightingTextBox
{
    /// <summary>
    /// result keeps growing across calls on one instance, so the static helpers below create a new
    /// instance for each text.
    /// </summary>
    public class FindTokens
    {
        /// <summary>
        /// Matched against the raw token value, so unlike keywords these names are case-sensitive.
        /// </summary>
        public static HashSet<string> importantVariabl;
        /// <summary>
        /// Keyed by the last word of a multi-word keyword. Each list holds every phrase ending in
        /// that word, so one token can be checked against several possible first words.
        /// </summary>
        public static Dictionary<string, List<KeywordData>> doubleKeyWords;
        /// <summary>
        /// Single-word keywords as stored in TextColorizer.keywords; lookups use the lowercased
        /// token value.
        /// </summary>
        public static HashSet<string> keyWords;

        /// <summary>
        /// Spans in the order they were found. CheckingDoubleKeywords and CheckFunction inspect its
        /// last entry to merge spans or avoid overlapping them.
        /// </summary>
        private readonly List<ColorText> result = new List<ColorText>();
        private readonly string text;
        /// <summary>
        /// Position of the latest unmatched "{" seen by GetBraceData, or -1 when none is pending.
        /// </summary>
        private int lastBracePosition = -1;

        public FindTokens(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// Splits the keyword list by whether an entry contains a space. Plain words go to
        /// keyWords; phrases are parsed into KeywordData and grouped by their final word.
        /// </summary>
        static FindTokens()
        {
            importantVariabl = new HashSet<string>(TextColorizer.importantVars);

            keyWords = new HashSet<string>();
            doubleKeyWords = new Dictionary<string, List<KeywordData>>();

            foreach (string kw in TextColorizer.keywords)
            {
                int p = kw.IndexOf(' ');

                if (p == -1)
                {
                    keyWords.Add(kw);
                }
                else
                {
                    KeywordData kd = new KeywordData(kw);

                    List<KeywordData> list = null;
                    // Creates the bucket the first time a final word is seen; the lookup below
                    // then fetches it whether it is new or existing.
                    if (!doubleKeyWords.ContainsKey(kd.KeyWord))
                    {
                        list = new List<KeywordData>();
                        doubleKeyWords.Add(kd.KeyWord, list);
                    }

                    list = doubleKeyWords[kd.KeyWord];
                    list.Add(kd);
                }
            }
        }

        /// <summary>
        /// Recognises a two-word keyword whose last word is token and whose first word is the
        /// preceding non-blank token, and colors both as one span that includes any whitespace
        /// between them. If the first word was already colored on its own, that span is removed so
        /// the phrase replaces it. Example: prevToken at 10 and token at 12 with length 2 give len
        /// = 12 - 10 + 2 = 4.
        /// </summary>
        private bool CheckingDoubleKeywords(Token token, Token prevToken)
        {
            if (prevToken == null)
                return false;

            string newStr = token.Value.ToLowerInvariant();

            if (doubleKeyWords.ContainsKey(newStr))
            {
                string prevStr = prevToken.Value.ToLowerInvariant();

                foreach (KeywordData kd in doubleKeyWords[newStr])
                {
                    if (kd.FirstWord == prevStr)
                    {
                        if (result.Count > 0)
                        {
                            int lastIndex = result.Count - 1;
                            if (result[lastIndex].StartPosition == prevToken.Position)
                                result.RemoveAt(lastIndex);
                        }

                        int pos = prevToken.Position;
                        int len = (token.Position - pos) + token.Length;

                        result.Add(new ColorText(pos, len, TextColorizer.KeywordColor, text.Substring(pos, len)));
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A token found in keyWords returns before the phrase check, so it is never treated as the
        /// end of a phrase. A first word colored here can still be absorbed later by
        /// CheckingDoubleKeywords.
        /// </summary>
        private bool CheckingKeywords(Token token, Token prevToken)
        {
            string strVal = token.Value.ToLowerInvariant();

            if (keyWords.Contains(strVal))
            {
                string s = text.Substring(token.Position);
                result.Add(new ColorText(token, TextColorizer.KeywordColor));
                return true;
            }
            return CheckingDoubleKeywords(token, prevToken);
        }

        /// <summary>
        /// Null tokens, null values and values made only of whitespace, including the empty string,
        /// count as empty. Callers use this to keep prevToken on the last meaningful token and to
        /// keep blanks off the parse stack.
        /// </summary>
        public static bool IsEmptyToken(Token token)
        {
            if (token == null)
                return true;

            string str = token.Value;

            if (str == null)
                return true;

            for (int i = 0; i < str.Length; i++)
            {
                if (!char.IsWhiteSpace(str[i]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Colors a single "{" or "}" token; GetPosColorText later filters these spans out by
        /// value.
        /// </summary>
        private bool CheckBrace(Token token)
        {
            string val = token.Value;
            if (val == "{" || val == "}")
            {
                result.Add(new ColorText(token, TextColorizer.BraceColor));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Pairs each "}" with the most recent "{" and adds the text between them, braces included.
        /// Only one open position is remembered, so "{a{b}c}" yields "{b}" and the outer "}" is
        /// dropped because the position was reset. Returns true for any brace so the caller skips
        /// it.
        /// </summary>
        private bool CheckBrace(Token token, List<string> result)
        {
            string val = token.Value;
            if (val != "{" && val != "}")
                return false;

            if (val == "{")
            {
                lastBracePosition = token.Position;
            }
            else if (lastBracePosition > -1)
            {
                string s = text.Substring(lastBracePosition, token.Position - lastBracePosition + 1);
                result.Add(s);
                lastBracePosition = -1;
            }
            return true;
        }

        /// <summary>
        /// Consumes tokens up to and including the next quote token, or to the end of input if
        /// there is none, so the caller resumes after the string. Returns false without reading
        /// when token is not a quote.
        /// </summary>
        private static bool SkipString(Token token, TokensReader reader)
        {
            if (token.Value != "\"")
            {
                return false;
            }

            Token tok = token;

            while (!reader.IsEOF)
            {
                tok = reader.ReadOne();

                if (tok.Value == "\"") {
                    break;
                }
            }
            return true;
        }

        /// <summary>
        /// Same scan as SkipString, but it also records the text from the opening quote through the
        /// first character of the last token read. That last token is the closing quote when one
        /// exists. When the opening quote is the final token, only that one character is added.
        /// </summary>
        private static bool AddString(Token token, TokensReader reader, string text, List<string> result)
        {
            if (token.Value != "\"")
            {
                return false;
            }

            Token tok = token;

            while (!reader.IsEOF)
            {
                tok = reader.ReadOne();

                if (tok.Value == "\"") {
                    break;
                }
            }
            int pos = token.Position;
            int len = (tok.Position - pos) + 1;

            result.Add(text.Substring(pos, len));
            return true;
        }

        /// <summary>
        /// Same scan as AddString, but the quoted run is stored as a span in TextInQuotesColor.
        /// ParseAndColorize calls it only when CheckQuoteChar found every quote paired.
        /// </summary>
        private bool CheckString(Token token, TokensReader reader)
        {
            if (token.Value != "\"")
            {
                return false;
            }

            Token tok = token;

            while (!reader.IsEOF)
            {
                tok = reader.ReadOne();

                if (tok.Value == "\"") {
                    break;
                }
            }
            int pos = token.Position;
            int len = (tok.Position - pos) + 1;

            result.Add(new ColorText(pos, len, TextColorizer.TextInQuotesColor, text.Substring(pos, len)));
            return true;
        }

        /// <summary>
        /// Returns true for a non-quote token and for a quote whose partner is found ahead. Returns
        /// false only when a quote reaches the end of input unclosed. Reading advances the shared
        /// reader past the pair.
        /// </summary>
        private bool CheckClosedQuoteChars(Token token, TokensReader reader)
        {
            if (token.Value != "\"") {
                return true;
            }

            Token tok = token;

            while (!reader.IsEOF)
            {
                tok = reader.ReadOne();

                if (tok.Value == "\"") {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Names preceded by "." are skipped, so a member access such as obj.Name is not colored as
        /// the important variable Name.
        /// </summary>
        private bool CheckImportantVariabl(Token token, Token prevToken)
        {
            if (importantVariabl.Contains(token.Value))
            {
                if (prevToken != null && prevToken.Value == ".")
                    return false;

                result.Add(new ColorText(token, TextColorizer.ImportantVarColor));
                return true;
            }
            return false;
        }

        /// <summary>
        /// On "(", colors the preceding non-blank token as a function name. "if" is excluded. So is
        /// a token already covered by the last span, such as a keyword, so one region is not
        /// colored twice. The coverage test is start &lt;= position &lt; start + length.
        /// </summary>
        private bool CheckFunction(Token token, Token prevToken)
        {
            if (token.Value == "(" && prevToken != null)
            {
                string lower = prevToken.Value.ToLowerInvariant();
                if (lower == "if" || lower == " ")
                {
                    return false;
                }

                if (result.Count > 0)
                {
                    int last = result.Count - 1;
                    ColorText ct = result[last];
                    if (prevToken.Position >= ct.StartPosition && (ct.StartPosition + ct.Length) > prevToken.Position)
                    {
                        return false;
                    }
                }

                result.Add(new ColorText(prevToken, TextColorizer.FunctionColor));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Pre-scans the whole token stream to confirm every quote is closed, returning false on an
        /// unclosed quote or on any exception. The finally block rewinds the reader to 0, so the
        /// main loop in ParseAndColorize starts from the first token whatever the outcome.
        /// </summary>
        private bool CheckQuoteChar(TokensReader reader)
        {
            try
            {
                while (!reader.IsEOF)
                {
                    Token token = reader.ReadOne();

                    if (!CheckClosedQuoteChars(token, reader)) {
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                reader.SeekTo(0);
            }
            return true;
        }

        /// <summary>
        /// Decides whether the token just before "=" is a plain variable. It must be non-empty and
        /// not "]", which marks an indexed target. The token under it must not be ".", which marks
        /// a member target. This pops that token; callers clear the stack right after.
        /// </summary>
        private static bool CheckVariable(string value, Stack<Token> parseSt)
        {
            if (string.IsNullOrEmpty(value))
                return false;

            if (value == "]")
                return false;

            if (parseSt.Count == 0)
                return true;

            Token top = parseSt.Pop();
            if (top.Value == ".")
                return false;

            return true;
        }

        /// <summary>
        /// Lazily yields each distinct name assigned with "=", in first-seen order; if the lexer
        /// throws, nothing is yielded. The stack holds the non-blank tokens since the last ";",
        /// "#=", "=" or string. Example: for "a = b = c" the first "=" yields a and clears the
        /// stack, b is then pushed, and the second "=" yields b.
        /// </summary>
        public static IEnumerable<string> GetVariables(string text)
        {
            HashSet<string> hs = new HashSet<string>();

            TokensReader reader;

            try {
                reader = new TokensReader(TemplatesParser.Lexer.Tokenize(text).ToList());
            } catch { yield break; }

            Stack<Token> parseSt = new Stack<Token>();
            Token token = null;
            Token prevToken = null;

            while (!reader.IsEOF)
            {
                if (!IsEmptyToken(token))
                    prevToken = token;

                token = reader.ReadOne();

                if (SkipString(token, reader))
                {
                    parseSt.Clear();
                    continue;
                }

                if (token.Value == "=")
                {
                    bool isN = false;
                    // Prepeare Patten X = x {;}
                    if (parseSt.Count != 0)
                    {
                        Token top = parseSt.Pop();
                        // A "#" directly before "=" marks a name that ends the whole scan once it
                        // is reported. The "#" is dropped and the token under it is checked; with
                        // nothing underneath, no name is reported.
                        if (top.Value == "#") {
                            isN = true;
                            top = parseSt.Count != 0 ? parseSt.Pop() : null;
                        }

                        if (top != null && CheckVariable(top.Value, parseSt))
                        {
                            // Each name is reported only once, however many times it is assigned.
                            if (!hs.Contains(top.Value))
                            {
                                yield return top.Value;
                                if (isN) yield break;
                                hs.Add(top.Value);
                            }
                        }
                        // Clearing after every "=" gives the right-hand side a fresh stack, which
                        // is what lets chained assignments report each target.
                        parseSt.Clear();
                    }
                    continue;
                }

                // A "#=" token resets the statement without reporting a name.
                if (token.Value == "#=")
                {
                    parseSt.Clear();
                    continue;
                }

                if (token.Value == ";")
                {
                    parseSt.Clear();
                    continue;
                }

                if (!IsEmptyToken(token))
                {
                    parseSt.Push(token);
                }
            }
            yield break;
        }

        /// <summary>
        /// Returns the non-blank token values in order, with each quoted string kept whole as one
        /// entry that includes its quotes. Duplicates are kept, and a lexer failure gives an empty
        /// list.
        /// </summary>
        public static List<string> GetTokenNames(string text)
        {
            HashSet<string> hs = new HashSet<string>();

            TokensReader reader;
            List<string> result = new List<string>();
            try {
                reader = new TokensReader(TemplatesParser.Lexer.Tokenize(text).ToList());
            } catch {
                return result;
            }

            Stack<Token> parseSt = new Stack<Token>();
            Token token = null;
            Token prevToken = null;

            while (!reader.IsEOF)
            {
                if (!IsEmptyToken(token))
                    prevToken = token;

                token = reader.ReadOne();

                if (AddString(token, reader, text, result))
                    continue;

                if (!IsEmptyToken(token))
                {
                    result.Add(token.Value);
                }
            }
            return result;
        }

        /// <summary>
        /// Fills result with colored spans for this instance's text, running the checks for each
        /// token in a fixed order where the first match wins. Keyword checks come before
        /// CheckFunction, so a keyword followed by "(" keeps its keyword color. Any exception ends
        /// the scan silently and leaves the spans found so far.
        /// </summary>
        public void ParseAndColorize()
        {
            try
            {
                TokensReader reader = new TokensReader(TemplatesParser.Lexer.Tokenize(text).ToList());
                Stack<Token> parseSt = new Stack<Token>();

                Token token = null;
                Token prevToken = null;

                // Strings are highlighted only when all quotes in the text are balanced; otherwise
                // quote tokens fall through to the later checks.
                bool cq = CheckQuoteChar(reader);

                while (!reader.IsEOF)
                {
                    // prevToken advances only past non-blank tokens, so a phrase or a call
                    // separated by whitespace is still recognised.
                    if (!IsEmptyToken(token)) {
                        prevToken = token;
                    }

                    token = reader.ReadOne();

                    if (CheckingKeywords(token, prevToken)) {
                        continue;
                    }

                    if (cq && CheckString(token, reader)) {
                        continue;
                    }

                    if (CheckBrace(token)) {
                        continue;
                    }

                    if (CheckImportantVariabl(token, prevToken)) {
                        continue;
                    }

                    if (CheckFunction(token, prevToken)) {
                        continue;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Collects "{...}" fragments from the text, skipping braces inside quoted strings. An
        /// exception ends the scan and returns what was gathered.
        /// </summary>
        public List<string> GetBraceData()
        {
            List<string> result = new List<string>();
            try {
                TokensReader reader = new TokensReader(TemplatesParser.Lexer.Tokenize(text).ToList());
                Stack<Token> parseSt = new Stack<Token>();

                Token token = null;
                Token prevToken = null;

                while (!reader.IsEOF)
                {
                    token = reader.ReadOne();

                    if (SkipString(token, reader))
                        continue;

                    if (CheckBrace(token, result)) {
                        continue;
                    }
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        public static List<string> GetBraceData(string text)
        {
            FindTokens ft = new FindTokens(text);
            return ft.GetBraceData();
        }

        /// <summary>
        /// Returns the instance's own span list in the order ParseAndColorize added the spans.
        /// </summary>
        public static List<ColorText> GetColorText(string text)
        {
            FindTokens ft = new FindTokens(text);
            ft.ParseAndColorize();
            return ft.result;
        }

        /// <summary>
        /// Maps each span's start position to the span and leaves out brace spans, so a caller can
        /// look up whether a colored token begins at a given offset.
        /// </summary>
        public static Dictionary<int, ColorText> GetPosColorText(string text)
        {
            FindTokens ft = new FindTokens(text);
            ft.ParseAndColorize();
            Dictionary<int, ColorText> result =
                (from st in ft.result
                    where st.Value != "{"
                          && st.Value != "}"
                    select st).ToDictionary(ct => ct.StartPosition);
            return result;
        }

        /// <summary>
        /// Builds RTF by alternating plain-text gaps with colored spans. lastStart marks the end of
        /// the last span written, and a gap is emitted only when the next span starts after it.
        /// Example: for text of length 10 with spans (2,3) and (7,1), the output is plain 0-2, a
        /// span, plain 5-7, a span, then plain 8-10.
        /// </summary>
        public static string GetColorizeRtfText(string text, bool prepare = false)
        {
            TextColorizer tc = TextColorizer.Current;

            // When requested, the text first goes through PrepareText, and all span positions then
            // refer to the prepared text.
            if (prepare)
                text = tc.PrepareText(text);

            FindTokens ft = new FindTokens(text);
            ft.ParseAndColorize();
            int lastStart = 0;
            StringBuilder sb = new StringBuilder();
            foreach (ColorText colorText in ft.result)
            {
                if (lastStart < colorText.StartPosition)
                {
                    TemplateTextBox.AddToSb(sb, text.Substring(lastStart, colorText.StartPosition - lastStart));
                }
                sb.Append(tc.ColorizeText(colorText.RtfValue, colorText.Color));
                lastStart = colorText.StartPosition + colorText.Length;
            }

            if (lastStart < text.Length) {
                TemplateTextBox.AddToSb(sb, text.Substring(lastStart, text.Length - lastStart));
            }

            return sb.ToString();
        }
    }

    /// <summary>
    /// One colored region of the source, holding its start offset, length, color and the text it
    /// covers.
    /// </summary>
    public class ColorText
    {
        public ColorText(int startPosition, int length, Color color, string value)
        {
            StartPosition = startPosition;
            Length = length;
            Color = color;
            Value = value;
        }

        public ColorText(Token token, Color color)
        {
            StartPosition = token.Position;
            Length = token.Length;
            Value = token.Value;
            Color = color;
        }

        public int StartPosition { get; set; }

        public int Length { get; set; }

        public Color Color { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// Escapes the covered text for RTF by doubling backslashes and putting a backslash before
        /// braces. For example, "f{x}" becomes "f\{x\}" and "a\b" becomes "a\\b". A value that is
        /// exactly one brace is returned unchanged.
        /// </summary>
        public string RtfValue
        {
            get
            {
                if (Value == "{") {
                    return "{";
                }

                if (Value == "}") {
                    return "}";
                }

                return Value.
                             Replace(@"\", @"\\").
                             Replace("{", @"\{").Replace(@"\\{", @"\{").
                             Replace("}", @"\}").Replace(@"\\}", @"\}");
            }
        }
    }

    /// <summary>
    /// Splits a keyword phrase into its first and last words, so a phrase of more than two words
    /// keeps only those two. A keyword without a space has a null FirstWord.
    /// </summary>
    public class KeywordData {
        public string KeyWord { get; set; }
        public string FirstWord { get; set; }
        public KeywordData(string keyWord) {
            var ind = keyWord.IndexOf(' ');
            if (ind == -1) {
                KeyWord = keyWord;
                FirstWord = null;
            } else {
                FirstWord = keyWord.Substring(0, ind);
                ind = keyWord.LastIndexOf(' ');
                KeyWord = keyWord.Substring(ind + 1);
            }
        }
        /// <summary>
        /// Rebuilds the phrase as first and last word joined by one space, or returns just KeyWord
        /// when there is no first word.
        /// </summary>
        public override string ToString() {
            if (FirstWord == null)
                return KeyWord;
            return FirstWord + " " + KeyWord;
        }
    }
}
