using System;

namespace Alnotor.Parsing
{
    /// <summary>
    /// A set of rules with the name of its root rule. Rules not found among its own are looked up
    /// in the referenced grammars, so a grammar can use, for example, the expression rules.
    /// </summary>
    public class Grammar
    {
        private string grammarRoot;
        private GrammarRuleCollection grammarRules;
        private GrammarCollection referenceGrammars;

        /// <summary>
        /// Creates an empty grammar.
        /// </summary>
        /// <param name="grammarRoot">nonterminal of the rule the whole code must match</param>
        public Grammar(string grammarRoot)
        {
            this.grammarRoot = grammarRoot;
            this.grammarRules = new GrammarRuleCollection(this);
            this.referenceGrammars = new GrammarCollection(this);
        }

        /// <summary>
        /// Creates an empty grammar whose literals match the code in any case when ignoreCase is set (the RFID command
        /// parser's "READ"/"read"; written from it).
        /// </summary>
        public Grammar(string grammarRoot, bool ignoreCase)
            : this(grammarRoot)
        {
            IgnoreCase = ignoreCase;
        }

        /// <summary>Whether the literals of a parse with this grammar as the parser's match in any case.</summary>
        public bool IgnoreCase { get; private set; }

        /// <summary>
        /// Gets the nonterminal of the root rule.
        /// </summary>
        public string GrammarRoot
        {
            get { return this.grammarRoot; }
        }

        /// <summary>
        /// Gets the rules of the grammar.
        /// </summary>
        public GrammarRuleCollection GrammarRules
        {
            get { return this.grammarRules; }
        }

        /// <summary>
        /// Gets the grammars whose rules this grammar uses.
        /// </summary>
        public GrammarCollection ReferenceGrammars
        {
            get { return this.referenceGrammars; }
        }

        internal void OnGrammarAdded(Grammar grammar)
        {
            // A grammar that leads back to this one would make rule lookups endless.
            if (grammar == this || grammar.References(this))
            {
                this.referenceGrammars.Remove(grammar);
                throw new ArgumentException("grammar references itself");
            }
        }

        internal void OnGrammarRemoved(Grammar grammar)
        {
            // Lookups read the list as it is, so nothing is kept for a removed grammar.
        }

        private bool References(Grammar grammar)
        {
            foreach (Grammar reference in this.referenceGrammars)
                if (reference == grammar || reference.References(grammar))
                    return true;
            return false;
        }

        public override string ToString()
        {
            return this.grammarRoot;
        }
    }
}
