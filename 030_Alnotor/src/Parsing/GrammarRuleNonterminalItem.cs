/*
 * Matches a grammar name while parsing: if the grammar defines a rule with that name, the rule's
 * TryParse does the work, otherwise the name must be a lexer lexeme matched against exactly one
 * token. Rules are looked up first, so a rule hides a lexeme of the same name.
 */
using System;

namespace Alnotor.Parsing
{
    /// <summary>
    /// Lexeme or rule reference
    /// </summary>
    public class GrammarRuleNonterminalItem : GrammarRuleItem
    {
        private string name;

        internal GrammarRuleNonterminalItem(string name)
        {
            this.name = name;
        }

        public override string DisplayName
        {
            get { return name; }
        }

        public override string ReferenceName
        {
            get { return name; }
        }

        protected override CodeItem TryParseImpl(TokensReader reader, ParsingSession pc)
        {
            GrammarRule rule = pc.Parser.Grammar.GrammarRules[name];
            if (rule != null)
            {
                return rule.TryParse(reader, pc);
            }
            else
            {
                Lexeme lexeme = pc.Parser.Lexer.Lexemes[name];
                if (lexeme != null)
                {
                    // Disposing this point seeks the reader back to where it started unless
                    // DisableRollback was called, so a wrong or missing token consumes nothing.
                    using (TokensReader.RollbackPoint rollback = reader.GetRollbackPoint())
                    {
                        Token token = reader.ReadOne();
                        if (token == null) return null;
                        if (token.Lexeme == lexeme)
                        {
                            rollback.DisableRollback();
                            // The item covers one token, starting at the position saved before
                            // ReadOne.
                            return new CodeItem(reader, this, rollback.Position, 1);
                        }
                    }
                }
                else throw new InvalidOperationException(String.Format("undefined '{0}'", name));
                return null;
            }
        }

        public override string ToString()
        {
            return this.name;
        }
    }
}
