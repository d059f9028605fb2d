namespace Alnotor.Parsing.Parsers
{
    /// <summary>
    /// The predefined parser of code: statements such as "{ a = 1; if (a > 0) b = f(a); else {
    /// return 2; } while (i &lt; 3) i = i + 1; }". The rule names are the ones CompiledCode
    /// compiles; the expressions come from the expressions grammar.
    /// </summary>
    public static class CodeParser
    {
        static Parser parser;

        static CodeParser()
        {
            var grammar = new Grammar("code");

            // Braces around the whole code are optional.
            grammar.GrammarRules.Add("code", "ws? ('{' code-row* ws? '}' | code-row*) ws?");
            grammar.GrammarRules.Add("code row", "code-row", "ws? code-elem");
            // Keywords are tried before expressions, so "if (...)" is not read as a call.
            grammar.GrammarRules.Add("code element", "code-elem", "if | while | return | break | code-expr | ';'");
            grammar.GrammarRules.Add("expression statement", "code-expr", "expr ws? ';'?");
            grammar.GrammarRules.Add("block or statement", "code-brackets_or_not", "'{' code-row* ws? '}' | code-row");
            grammar.GrammarRules.Add("if", "if-if (ws? if-else)?");
            grammar.GrammarRules.Add("if branch", "if-if", "'if' ws? '(' ws? expr ws? ')' ws? code-brackets_or_not");
            grammar.GrammarRules.Add("else branch", "if-else", "'else' ws? code-brackets_or_not");
            grammar.GrammarRules.Add("while", "'while' ws? '(' ws? expr ws? ')' ws? code-brackets_or_not");
            grammar.GrammarRules.Add("return", "'return' (ws? expr)? ws? ';'?");
            grammar.GrammarRules.Add("break", "'break' ws? ';'?");

            grammar.ReferenceGrammars.Add(ExpressionsParser.Grammar);
            parser = new Parser(ExpressionsParser.Lexer, grammar);
        }

        public static Lexer Lexer
        {
            get { return parser.Lexer; }
        }

        public static Grammar Grammar
        {
            get { return parser.Grammar; }
        }

        /// <summary>
        /// Parses code; code that does not match throws <see cref="ParsingException"/>.
        /// </summary>
        public static Code Parse(string code)
        {
            return parser.Parse(code);
        }
    }
}
