namespace Alnotor.Parsing
{
    /// <summary>
    /// '!' item: matches one token where the inner item does not match. For example !'}' takes any
    /// single token except '}'.
    /// </summary>
    public class GrammarRuleNotItem : GrammarRuleItem
    {
        private GrammarRuleItem item;

        public GrammarRuleNotItem(GrammarRuleItem item)
        {
            this.item = item;
            this.item.Parent = this;
        }

        /// <summary>
        /// Gets the item that must not match.
        /// </summary>
        public GrammarRuleItem Item
        {
            get { return this.item; }
        }

        public override string DisplayName
        {
            get { return "!" + this.item.DisplayName; }
        }

        public override int GetRecursiveness()
        {
            return this.item.GetRecursiveness();
        }

        protected override CodeItem TryParseImpl(TokensReader reader, ParsingSession pc)
        {
            using (TokensReader.RollbackPoint rb = reader.GetRollbackPoint())
            {
                // The inner item is only looked at; what it reads is given back.
                using (reader.GetRollbackPoint())
                {
                    if (this.item.TryParse(reader, pc) != null)
                        return null;
                }

                Token token = reader.ReadOne();
                if (token == null)
                    return null;

                rb.DisableRollback();
                return new CodeItem(reader, this, rb.Position, 1);
            }
        }

        public override string ToString()
        {
            return "!" + this.item.ToString();
        }
    }
}
