using System;

namespace Alnotor.Parsing
{
	/// <summary>
	/// Contains a set of standard lexemes.
	/// </summary>
    public class Lexemes
    {
		/// <summary>
		/// Defines whitespace (spaces, tabs)
		/// </summary>
        public static Lexeme Whitespace
		{
            // Every lexeme here is a single static instance. Token lexemes are compared by
            // reference, for example in IsWhitespace, so these instances must not be replaced.
            get { return Lexemes.whitespace; }
		}

		/// <summary>
		/// Defines a symbol (pur non-space character).
		/// </summary>
		public static Lexeme Symbol
		{
            get { return Lexemes.symbol; }
		}

        /// <summary>
        /// Defines a digit.
        /// </summary>
        public static Lexeme Digit
        {
            get { return Lexemes.digit; }
        }

		/// <summary>
		/// Defines a letter.
		/// </summary>
		public static Lexeme Letter
		{
			get { return Lexemes.letter; }
		}

        /// <summary>
        /// Defines a word (letters or digits)
        /// </summary>
        public static Lexeme Word
        {
            get { return Lexemes.word; }
        }
        
        /// <summary>
		/// Defines a sequence of digits
		/// </summary>
		public static Lexeme Digits
		{
            get { return Lexemes.digits; }
		}
        
        /// <summary>
		/// Defines a name (starts with letter or underline, followed by letters, digits or underline)
		/// </summary>
		public static Lexeme Name
		{
            get { return Lexemes.name; }
		}

		/// <summary>
		/// Char.IsWhiteSpace also accepts line breaks and other Unicode separators, so newlines
		/// become whitespace tokens.
		/// </summary>
		private static GenericLexeme1 whitespace =
			new GenericLexeme1(
            "whitespace", 
            "ws", 
			delegate(char c) { return Char.IsWhiteSpace(c); });

		/// <summary>
		/// The second predicate rejects every character. By the pattern Name follows, each symbol,
		/// digit or letter token therefore covers a single character.
		/// </summary>
		/// <summary>
		/// A run of characters that are neither whitespace, letters nor digits (the RFID command parser's last lexeme;
		/// written from it).
		/// </summary>
		public static Lexeme Symbols
		{
			get { return Lexemes.symbols; }
		}

		private static GenericLexeme1 symbols =
			new GenericLexeme1(
			"symbols",
			"symbols",
			delegate(char c) { return !Char.IsWhiteSpace(c) && !Char.IsLetterOrDigit(c); });

		private static GenericLexeme2 symbol =
			new GenericLexeme2(
            "symbol", 
            "symbol",
			delegate(char c) { return !Char.IsWhiteSpace(c); },
			delegate(char c2) { return false; });

		/// <summary>
		/// Char.IsDigit and Char.IsLetter accept Unicode digits and letters from every script, not
		/// only ASCII.
		/// </summary>
		private static GenericLexeme2 digit =
            new GenericLexeme2(
            "digit",
            "digit",
            delegate(char c) { return Char.IsDigit(c); },
            delegate(char c2) { return false; });
        
        private static GenericLexeme2 letter =
            new GenericLexeme2(
            "letter",
            "letter",
            delegate(char c) { return Char.IsLetter(c); },
            delegate(char c2) { return false; });

		/// <summary>
		/// Word also accepts runs made only of digits, so it overlaps Digits.
		/// </summary>
		private static GenericLexeme1 word =
			new GenericLexeme1(
            "word", 
            "word",
			delegate(char c) { return Char.IsLetterOrDigit(c) || c == '_'; });
        
		private static GenericLexeme1 digits =
			new GenericLexeme1(
            "digits",
            "digits",
			delegate(char c) { return Char.IsDigit(c); });
        
		/// <summary>
		/// Only the second predicate allows digits, so a name cannot start with a digit.
		/// </summary>
		private static GenericLexeme2 name =
			new GenericLexeme2(
            "name",
            "name",
			delegate(char c) { return Char.IsLetter(c) || c == '_'; },
			delegate(char c2) { return Char.IsLetterOrDigit(c2) || c2 == '_'; });
	}
}
