using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Alnotor.Parsing
{
    /// <summary>
    /// The lexemes of a lexer in the order they are tried, also found by name.
    /// </summary>
    public class LexemeCollection : ReadOnlyCollection<Lexeme>
    {
        private Dictionary<string, Lexeme> byName = new Dictionary<string, Lexeme>();

        public LexemeCollection(IEnumerable<Lexeme> lexemes)
            : base(new List<Lexeme>(lexemes))
        {
            // With two lexemes of one name, the first is the one found by name.
            foreach (Lexeme lexeme in this)
                if (!this.byName.ContainsKey(lexeme.Name))
                    this.byName.Add(lexeme.Name, lexeme);
        }

        /// <summary>
        /// Gets the lexeme of a name, or null.
        /// </summary>
        public Lexeme this[string name]
        {
            get
            {
                Lexeme lexeme;
                this.byName.TryGetValue(name, out lexeme);
                return lexeme;
            }
        }
    }
}
