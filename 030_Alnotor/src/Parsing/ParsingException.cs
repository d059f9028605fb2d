namespace Alnotor.Parsing
{
    /// <summary>
    /// Parsing error (mostly syntax errors) exception.
    /// </summary>
    public class ParsingException : System.ArgumentException
    {
        /// <summary>
        /// Derives from ArgumentException, so handlers that catch ArgumentException also catch
        /// parsing errors.
        /// </summary>
        CodePosition codePosition;
        GrammarItem grammarItem;

        /// <summary>
        /// Creates an instance of <see cref="ParsingException"/> class.
        /// </summary>
        /// <param name="cp">Position in the code where exception is raised.</param>
        /// <param name="message">Friendly error message.</param>
        /// <param name="item"><see cref="GrammarItem"/> which caused the exception.</param>
        public ParsingException(CodePosition cp, string message, GrammarItem item)
            : base(cp == null ? "(?): " + message : "(" + cp.Line.ToString() + "," + cp.Column + "): " + message)
        {
            // The message already carries the position, e.g. "(3,7): Expected ';'", or "(?): "
            // when cp is null. Both cp and item are kept as given and either may be null.
            this.codePosition = cp;
            this.grammarItem = item;
        }

        /// <summary>
        /// Creates an instance of <see cref="ParsingException"/> class.
        /// </summary>
        /// <param name="cp">Position in the code where exception is raised.</param>
        /// <param name="message">Friendly error message.</param>
        public ParsingException(CodePosition cp, string message)
            : this(cp, message, null)
        {

        }

        /// <summary>
        /// Returns the position in the code which caused the error.
        /// </summary>
        public CodePosition CodePosition
        {
            get
            {
                return codePosition;
            }
        }

        /// <summary>
        /// Returns <see cref="GrammarItem"/> which caused the exception.
        /// </summary>
        public GrammarItem GrammarItem
        {
            get
            {
                return grammarItem;
            }
        }
    }
}
