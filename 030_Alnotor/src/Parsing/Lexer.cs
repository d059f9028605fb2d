using System;
using System.Collections.Generic;

namespace Alnotor.Parsing
{
    /// <summary>
    /// Class that performs fast code tokenization.
    /// </summary>
    public class Lexer
    {
        LexemeCollection lexemes;

        bool skipWhitespaces = false;

        /// <summary>
        /// Creates an instance of <see cref="Lexer"/> class.
        /// </summary>
        /// <param name="lexemes">Colletion of lexemes being used.</param>
        public Lexer(IEnumerable<Lexeme> lexemes)
        {
            this.lexemes = new LexemeCollection(lexemes);
        }

        /// <summary>
        /// Creates a lexer of the lexemes given one by one (the RFID command parser's form; written from it).
        /// </summary>
        public Lexer(params Lexeme[] lexemes)
            : this((IEnumerable<Lexeme>)lexemes)
        {
        }

        /// <summary>
        /// Gets the collection of lexemes being used.
        /// </summary>
        public LexemeCollection Lexemes
        {
            get
            {
                return this.lexemes;
            }
        }

        /// <summary>
        /// Gets or sets the whitespace skipping flag.
        /// </summary>
        public bool SkipWhitespaces
        {
            get
            {
                return skipWhitespaces;
            }
            set
            {
                skipWhitespaces = value;
            }
        }

        /// <summary>
        /// Performs code tokenization.
        /// </summary>
        public IEnumerable<Token> Tokenize(String s)
        {
            // A new reader on each call, so every string is tokenized from its start.
            return Tokenize(new CodeStringReader(s));
        }

        /// <summary>
        /// Performs tokenization of the code, taken by the specified code reader.
        /// </summary>
        /// <param name="codeReader">The code reader that supplies the loading code to parse.</param>
        /// <returns>Code tokens.</returns>
        public IEnumerable<Token> Tokenize(CodeReader codeReader)
        {
            // An iterator: nothing is read until the result is enumerated, and the exception below
            // surfaces during enumeration, after earlier tokens were yielded.
            int index = 0;
            // Each lexeme must consume at least one symbol when it returns a token, or this loop
            // never ends.
            while (!codeReader.IsEOF)
            {
                Token t = null;
                // Lexemes are tried in collection order and the first match wins, so their order
                // decides between overlapping lexemes.
                foreach (Lexeme lexeme in this.lexemes)
                {
                    t = lexeme.TryParse(codeReader, index);
                    if (t != null)
                        break;
                }
                if (t == null)
                {
                    // Arguments are evaluated left to right: ReadOne consumes the unmatched symbol
                    // first, so its position is CurrentPosition - 1.
                    throw new ArgumentException(string.Format("Unexpected symbol '{0}' found at position {1}.", codeReader.ReadOne(), codeReader.CurrentPosition - 1));
                }
                yield return t;
            }
        }
    }
}
