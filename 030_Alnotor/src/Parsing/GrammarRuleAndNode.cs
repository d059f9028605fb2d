using System.Collections.Generic;

namespace Alnotor.Parsing
{
    /// <summary>
    /// Grammar rule, that contains one or more subrules, united with
    /// logical 'AND' operator.
    /// </summary>
    public class GrammarRuleAndNode : GrammarRuleItem
    {
        GrammarRuleItemCollection items;

        /// <summary>
        /// Creates an instance of <see cref="GrammarRuleAndNode"/> rule.
        /// </summary>
        public GrammarRuleAndNode()
        {
            items = new GrammarRuleItemCollection(this);
        }

        #region Properties

        /// <summary>
        /// Gets the name of this grammar item type.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return "AND";
            }
        }

        /// <summary>
        /// Gets the collection of subrules of this rule.
        /// </summary>
        public GrammarRuleItemCollection Items
        {
            get
            {
                return items;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Computes the recursiveness of certain grammar rule.
        /// </summary>
        /// <returns>The recursiveness value.</returns>
        public override int GetRecursiveness()
        {
            // Starts at 0, so an empty AND reports 0; otherwise the deepest subrule decides.
            // Unlike OR, the number of subrules adds nothing.
            int r = 0;

            foreach (GrammarRuleItem item in this.items)
            {
                int recursive = item.GetRecursiveness();
                if (recursive > r)
                    r = recursive;
            }

            return r;
        }

        /// <summary>
        /// Parses the code with specified grammar rules.
        /// </summary>
        /// <param name="reader">Tokenized code reader.</param>
        /// <param name="pc"><see cref="ParsingSession"/> information container.</param>
        /// <returns>Parsed item or <c>null</c>.</returns>
        protected override CodeItem TryParseImpl(TokensReader reader, ParsingSession pc)
        {
            // An empty sequence never matches, even though it would consume nothing.
            if (items.Count == 0)
                return null;

            List<CodeItem> codeItems = new List<CodeItem>();

            using (TokensReader.RollbackPoint rb = reader.GetRollbackPoint())
            {
                foreach (GrammarRuleItem item in items)
                {
                    CodeItem nextItem = item.TryParse(reader, pc);

                    // One failing subrule fails the whole sequence; rollback is still enabled, so
                    // tokens taken by earlier subrules are given back.
                    if (nextItem == null)
                        return null;

                    // Every child is re-parented to this AND node before the combined item is
                    // built.
                    nextItem.ParentGrammarItem = this;
                    codeItems.Add(nextItem);
                }
                rb.DisableRollback();
                return new CodeItem(reader, this, codeItems);
            }
        }

        public override string ToString()
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            result.Append('(');
            // Renders as "(a b c)"; the OR node puts " | " between items instead.
            for (int index = 0; index < this.items.Count; index++)
            {
                GrammarRuleItem subItem = this.items[index];
                result.Append(subItem);
                if (index < this.items.Count - 1)
                    result.Append(' ');
            }

            result.Append(')');
            return result.ToString();
        }

        #endregion
    }
}
