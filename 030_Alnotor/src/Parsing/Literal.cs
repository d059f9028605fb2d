using System;

namespace Alnotor.Parsing
{
    /// <summary>
    /// Lexeme of one fixed text, such as "::" or "==", compared case-sensitively.
    /// </summary>
    public class Literal : Lexeme
    {
        private string literal;

        public Literal(string literal)
        {
            this.literal = literal;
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
            get { return this.literal; }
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

            if (reader.CompareCodeChunk(position, this.literal, StringComparison.Ordinal) != 0)
                return null;

            // Read symbol by symbol, so the reader counts the lines it passes.
            for (int i = 0; i < this.literal.Length; i++)
                reader.ReadOne();

            return new Token(reader, this, position, this.literal.Length);
        }
    }
}
