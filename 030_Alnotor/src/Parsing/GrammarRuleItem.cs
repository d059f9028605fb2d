namespace Alnotor.Parsing
{
    /// <summary>
    /// An item of a rule's definition: a group, a quantifier, a negation, a terminal or a
    /// reference to a rule or lexeme.
    /// </summary>
    public abstract class GrammarRuleItem : GrammarItem
    {
        private GrammarItem parent;

        /// <summary>
        /// Gets the group or rule that holds this item.
        /// </summary>
        public GrammarItem Parent
        {
            get { return this.parent; }
            internal set { this.parent = value; }
        }
    }
}
