namespace Alnotor.Parsing
{
    /// <summary>
    /// A kind of token. The lexer offers the code to each lexeme in turn; the first one that takes
    /// a token wins.
    /// </summary>
    public abstract class Lexeme
    {
        /// <summary>
        /// Gets an identifier of the lexeme; rules refer to it by this name.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Gets a human-readable name of the lexeme.
        /// </summary>
        public abstract string DisplayName { get; }

        /// <summary>
        /// Takes a token at the reader's position, or returns null and leaves the reader where it
        /// was.
        /// </summary>
        /// <param name="reader">the code</param>
        /// <param name="index">zero-based index of the token</param>
        public abstract Token TryParse(CodeReader reader, int index);

        public override string ToString()
        {
            return this.DisplayName;
        }
    }
}
