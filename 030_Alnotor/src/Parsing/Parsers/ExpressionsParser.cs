namespace Alnotor.Parsing.Parsers
{
    /// <summary>
    /// The predefined parser of expressions such as "a + f(1, 2) * 3"; its root rule is "expr".
    /// </summary>
    public static class ExpressionsParser
    {
        public static Lexer Lexer
        {
            get { return Parsers.ExpressionsParser.Lexer; }
        }

        public static Grammar Grammar
        {
            get { return Parsers.ExpressionsParser.Grammar; }
        }

        /// <summary>
        /// Parses an expression; code that does not match throws <see cref="ParsingException"/>.
        /// </summary>
        public static Code Parse(string code)
        {
            return Parsers.ExpressionsParser.Parse(code);
        }
    }
}
