using System;

namespace Alnotor.Parsing
{
    /// <summary>
    /// Recognized lexeme
    /// </summary>
    public class Token
    {
        #region Fields

        /// <summary>
        /// A token keeps only offsets into its code reader, not the text itself.
        /// </summary>
        private CodeReader codeReader;
        private Lexeme lexem;
        private int position;
		private int length;

        #endregion

        #region Constructors

        /// <summary>
        /// Create an instance of the token
        /// </summary>
        /// <param name="lexem"></param>
        /// <param name="position"></param>
        /// <param name="length"></param>
        public Token(CodeReader codeReader, Lexeme lexem, int position, int length)
        {
            this.codeReader = codeReader;
            this.lexem = lexem;
            this.position = position;
            this.length = length;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Reads a code readerr.
        /// </summary>
        public CodeReader CodeReader
        {
            get { return this.codeReader; }
        }

        /// <summary>
        /// Lexeme this token has been recognized as.
        /// </summary>
        public Lexeme Lexeme
        {
            get { return lexem; }
        }

        /// <summary>
        /// Position in code (raw)
        /// </summary>
        public int Position
        {
            get { return position; }
        }

        /// <summary>
        /// Length in code (raw)
        /// </summary>
        public int Length
        {
            get { return length; }
        }

        /// <summary>
        /// Position in code directly after the token
        /// </summary>
        public int EndPosition
        {
            // EndPosition is exclusive: position 5 with length 3 gives 8, the first character
            // after the token.
            get { return position + length; }
        }

        /// <summary>
        /// Returns actual code fragment.
        /// </summary>
        public string Value
        {
            // The text is read from the code reader again on every call. GetCode and ToString call
            // this once per token.
            get { return codeReader.ReadCodeChunk(position,length); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Compares token value to a literal
        /// </summary>
        /// <param name="literal">the literal</param>
        /// <returns>true if the token value and the literal are identical (in terms of <see cref="System.StringComparison.InvariantCulture"/>)</returns>
        public bool EqualsTo(string literal)
        {
            // Differing lengths are rejected before any text comparison, so a literal that is only
            // a prefix of the token never matches. A null literal throws here.
            if (literal.Length != length) return false;
            // InvariantCulture is a culture-aware comparison, not an ordinal one.
            return codeReader.CompareCodeChunk(this.position, literal, StringComparison.InvariantCulture) == 0;
        }

        #endregion

        /// <summary>
        /// Token value
        /// </summary>
        public override string ToString()
        {
            return this.Value;
        }
    }
}
