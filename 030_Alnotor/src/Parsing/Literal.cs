using System;

namespace Alnotor.Parsing
{
    /// <summary>
    /// Lexeme of one fixed text, such as "::" or "==", compared case-sensitively.
    /// </summary>
    public class Literal : Lexeme
    {
        private string literal;
        private string name;
        private StringComparison comparison = StringComparison.Ordinal;

        public Literal(string literal)
        {
            this.literal = literal;
        }

        /// <summary>A literal under a name of its own, as a grammar's rules name it (122's BRI reply parser), matched with
        /// or without case.</summary>
        public Literal(string name, string literal, bool ignoreCase)
            : this(literal)
        {
            this.name = name;
            if (ignoreCase)
                this.comparison = StringComparison.OrdinalIgnoreCase;
        }

        /// <summary>
        /// Gets the text of the literal.
        /// </summary>
        public string Text
        {
            get { return this.literal; }
        }

        public override string Name
        {
            get { return this.name ?? this.literal; }
        }

        public override string DisplayName
        {
            get { return "'" + this.literal + "'"; }
        }

        public override Token TryParse(CodeReader reader, int index)
        {
            int position = reader.CurrentPosition;
            if (this.literal.Length == 0 || position + this.literal.Length > reader.CodeLength)
                return null;

            if (reader.CompareCodeChunk(position, this.literal, this.comparison) != 0)
                return null;

            // Read symbol by symbol, so the reader counts the lines it passes.
            for (int i = 0; i < this.literal.Length; i++)
                reader.ReadOne();

            return new Token(reader, this, position, this.literal.Length);
        }
    }
}
