using System.Collections.Generic;

namespace Alnotor.Parsing
{
    /// <summary>
    /// Repeats an item from a minimum to a maximum count: '?' is 0..1, '*' is 0..many and '+' is
    /// 1..many. Repetition is greedy.
    /// </summary>
    public class GrammarRuleQuantifierItem : GrammarRuleItem
    {
        private GrammarRuleItem item;
        private int minCount;
        private int maxCount;

        public GrammarRuleQuantifierItem(GrammarRuleItem item, int minCount, int maxCount)
        {
            this.item = item;
            this.item.Parent = this;
            this.minCount = minCount;
            this.maxCount = maxCount;
        }

        /// <summary>
        /// Gets the repeated item.
        /// </summary>
        public GrammarRuleItem Item
        {
            get { return this.item; }
        }

        public int MinCount
        {
            get { return this.minCount; }
        }

        public int MaxCount
        {
            get { return this.maxCount; }
        }

        /// <summary>
        /// The repeated item's name: CompiledExpression knows an optional argument list of a call
        /// by the display name "argslist".
        /// </summary>
        public override string DisplayName
        {
            get { return this.item.DisplayName; }
        }

        public override int GetRecursiveness()
        {
            return this.item.GetRecursiveness();
        }

        protected override CodeItem TryParseImpl(TokensReader reader, ParsingSession pc)
        {
            int start = reader.CurrentPosition;
            List<CodeItem> items = new List<CodeItem>();

            using (TokensReader.RollbackPoint rb = reader.GetRollbackPoint())
            {
                while (items.Count < this.maxCount)
                {
                    int before = reader.CurrentPosition;
                    CodeItem next = this.item.TryParse(reader, pc);
                    if (next == null)
                        break;

                    next.ParentGrammarItem = this;
                    items.Add(next);

                    // A match of no tokens would repeat forever.
                    if (reader.CurrentPosition == before)
                        break;
                }

                if (items.Count < this.minCount)
                    return null;

                rb.DisableRollback();

                if (items.Count == 0)
                    return new CodeItem(reader, this, start, 0);
                return new CodeItem(reader, this, items);
            }
        }

        string QuantifierSign
        {
            get
            {
                if (this.minCount == 0 && this.maxCount == 1) return "?";
                if (this.minCount == 0 && this.maxCount == int.MaxValue) return "*";
                if (this.minCount == 1 && this.maxCount == int.MaxValue) return "+";
                return "{" + this.minCount + "," + this.maxCount + "}";
            }
        }

        public override string ToString()
        {
            return this.item.ToString() + this.QuantifierSign;
        }
    }
}
