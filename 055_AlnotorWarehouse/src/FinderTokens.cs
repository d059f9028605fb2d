/*
 * Collects every substring of a text that runs from an opening brace token to the next closing
 * brace token, using token positions from the template lexer and skipping quoted literals. The
 * open-brace position is kept per instance, so the static GetBraceData uses a fresh finder each
 * time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alnotor.Parsing;
using Alnotor.Parsing.Parsers;

namespace Alnotor.Warehouse
{
    public class FinderTokens
    {
        private string _text;
        int _lastBracePosition = -1;

        public FinderTokens(string text)
        {
            _text = text;
        }

        /// <summary>
        /// On a quote token it reads on to the next quote token or the end, so braces inside quotes
        /// are ignored.
        /// </summary>
        private static bool SkipString(Token token, TokensReader reader)
        {
            // пропускаем строковые литералы
            if (token.Value != "\"")
                return false;

            var last = token;
            while (!reader.IsEOF)
            {
                last = reader.ReadOne();
                if (last.Value == "\"")
                    break;
            }

            return true;
        }

        /// <summary>
        /// A later opening brace replaces an earlier one, and an unmatched closing brace is
        /// ignored, so "{a{b}c}" yields only "{b}".
        /// </summary>
        private bool CheckBrace(Token token, List<string> result)
        {
            var ch = token.Value;
            switch (ch)
            {
                case "{":
                    _lastBracePosition = token.Position;
                    break;
                case "}":
                    if (_lastBracePosition > -1)
                    {
                        var length = token.Position - _lastBracePosition + 1;
                        var res = _text.Substring(_lastBracePosition, length);
                        result.Add(res);
                        _lastBracePosition = -1;
                    }
                    break;
                default:
                    return false;
            }
            return true;
        }

        public List<string> GetBraceData()
        {
            var result = new List<string>();

            // Any exception from tokenizing or reading is swallowed, and the substrings found so
            // far, possibly none, are returned.
            try
            {
                var lex = TemplatesParser.Lexer;
                var tokens = lex.Tokenize(_text);

                var list = tokens.ToList();

                var reader = new TokensReader(list);
                Token token = null;
                while (!reader.IsEOF)
                {
                    token = reader.ReadOne();
                    if (SkipString(token, reader))
                        continue;
                    CheckBrace(token, result);
                }
            }
            catch (Exception)
            {

            }

            return result;
        }

        public static List<string> GetBraceData(string text)
        {
            var finder = new FinderTokens(text);
            return finder.GetBraceData();
        }
    }
}
