namespace Alnotor.Parsing
{
    /// <summary>
    /// Grammar rule, that contains one or more subrules, united with
    /// logical 'OR' operator.
    /// </summary>
    public class GrammarRuleOrNode : GrammarRuleItem
    {
        GrammarRuleItemCollection items;

        /// <summary>
        /// Create an instance of <see cref="GrammarRuleOrNode"/> rule.
        /// </summary>
        public GrammarRuleOrNode()
        {
            this.items = new GrammarRuleItemCollection(this);
        }

        #region Properties

        /// <summary>
        /// Gets the name of this grammar item type.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return "OR";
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
        /// Computes the recursiveness of certain grammar rule (i.e. maximum deepset count of recursive calls to other rules,
        /// when parsing.
        /// </summary>
        /// <returns>The recursiveness value.</returns>
        public override int GetRecursiveness()
        {
            // Starts from the alternative count minus one. Example: an OR of three alternatives
            // that each report 0 gives 2, and an empty OR gives -1.
            int r = this.items.Count - 1;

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
        /// <param name="pc"><see cref="ParsingSession"/> info.</param>
        /// <returns>Parsed item or <c>null</c>.</returns>
        protected override CodeItem TryParseImpl(TokensReader reader, ParsingSession pc)
        {
            // An OR with no alternatives never matches.
            if (this.items.Count == 0)
                return null;

            using (TokensReader.RollbackPoint rb = reader.GetRollbackPoint())
            {
                // j becomes the first alternative whose cached state at this position is neither
                // SoftFail nor Fail, or items.Count when all of them are.
                int j = 0;

                for (; j < items.Count; j++)
                {
                    ParsingCachedState ps = pc.GetCachedState(reader.CurrentPosition, this.items[j]);
                    if (ps != ParsingCachedState.SoftFail && ps != ParsingCachedState.Fail)
                    {
                        break;
                    }
                }

                // Tries every alternative once, starting at j and wrapping round, so alternatives
                // cached as failing go last but are still tried. Example: with three alternatives
                // and the first two cached as Fail, the order is 2, 0, 1. When j equals
                // items.Count the modulo gives plain order. The first success wins, so the
                // starting point can change which alternative is chosen.
                for (int i = 0; i < items.Count; i++)
                {
                    GrammarItem item = items[(i + j) % items.Count];
                    CodeItem ci = item.TryParse(reader, pc);
                    if (ci != null)
                    {
                        rb.DisableRollback();
                        // Wraps the matched alternative in a single-child item owned by this OR
                        // node.
                        CodeItem code = new CodeItem(reader, this, new CodeItem[] { ci });
                        return code;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the string with rule presentation.
        /// </summary>
        /// <returns>Rule presentation string.</returns>
        public override string ToString()
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            result.Append('(');
            for (int index = 0; index < this.items.Count; index++)
            {
                GrammarRuleItem subItem = this.items[index];
                result.Append(subItem);
                if (index < this.items.Count - 1)
                    result.Append(" | ");
            }
            result.Append(')');
            return result.ToString();
        }

        #endregion
    }
}
