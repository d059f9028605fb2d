namespace Alnotor.Parsing.Parsers
{
    /// <summary>
    /// The predefined parser of templates: text with "{expr:format}" values and HTML nodes; its
    /// root rule is "template".
    /// </summary>
    public static class TemplatesParser
    {
        public static Lexer Lexer
        {
            get { return Parsers.TemplatesParser.Lexer; }
        }

        public static Grammar Grammar
        {
            get { return Parsers.TemplatesParser.Grammar; }
        }

        /// <summary>
        /// Parses a template; code that does not match throws <see cref="ParsingException"/>.
        /// </summary>
        public static Code Parse(string code)
        {
            return Parsers.TemplatesParser.Parse(code);
        }
    }
}
