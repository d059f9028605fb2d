using System.Collections;
using System.Collections.Generic;

namespace Alnotor.Parsing
{
    /// <summary>
    /// Rules of a grammar in the order they were added, found by nonterminal.
    /// </summary>
    public class GrammarRuleCollection : IEnumerable<GrammarRule>
    {
        private Grammar owner;
        private List<GrammarRule> rules = new List<GrammarRule>();
        private Dictionary<string, GrammarRule> byNonterminal = new Dictionary<string, GrammarRule>();

        internal GrammarRuleCollection(Grammar owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Adds a rule whose display name is its nonterminal.
        /// </summary>
        public GrammarRule Add(string nonterminal, string definition)
        {
            return this.Add(nonterminal, nonterminal, definition);
        }

        /// <summary>
        /// Parses the definition and adds the rule. A nonterminal can be defined once.
        /// </summary>
        public GrammarRule Add(string displayName, string nonterminal, string definition)
        {
            GrammarRule rule = new GrammarRule(this.owner, nonterminal, definition, displayName);
            this.byNonterminal.Add(nonterminal, rule);
            this.rules.Add(rule);
            return rule;
        }

        /// <summary>
        /// Gets the rule of a nonterminal, from this grammar or else from a referenced one; null
        /// when there is none.
        /// </summary>
        public GrammarRule this[string nonterminal]
        {
            get
            {
                GrammarRule rule;
                if (this.byNonterminal.TryGetValue(nonterminal, out rule))
                    return rule;

                foreach (Grammar reference in this.owner.ReferenceGrammars)
                {
                    rule = reference.GrammarRules[nonterminal];
                    if (rule != null)
                        return rule;
                }
                return null;
            }
        }

        public int Count
        {
            get { return this.rules.Count; }
        }

        public IEnumerator<GrammarRule> GetEnumerator()
        {
            return this.rules.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
