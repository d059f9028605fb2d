using System.Collections.Generic;
using System.Text;

namespace Alnotor.Parsing
{
    /// <summary>
    /// State of one Parse call: the memo of results by token position and grammar item, the
    /// problems found, and the furthest point where matching failed, which is reported when the
    /// code does not match the grammar.
    /// </summary>
    public class ParsingSession
    {
        private Parser parser;
        private CodeReader codeReader;
        private ParsingProblemCollection problems = new ParsingProblemCollection();
        private ParsingSessionCache cache = new ParsingSessionCache();
        private Dictionary<int, List<GrammarItem>> cachedAt = new Dictionary<int, List<GrammarItem>>();

        private TokensReader failureReader;
        private int failurePosition = -1;
        private GrammarItem failureItem;
        private List<string> expected = new List<string>();

        public ParsingSession(Parser parser, CodeReader codeReader)
        {
            this.parser = parser;
            this.codeReader = codeReader;
        }

        /// <summary>
        /// Gets the parser that runs the session.
        /// </summary>
        public Parser Parser
        {
            get { return this.parser; }
        }

        /// <summary>
        /// Gets the reader of the code being parsed.
        /// </summary>
        public CodeReader CodeReader
        {
            get { return this.codeReader; }
        }

        /// <summary>
        /// Gets the problems found so far.
        /// </summary>
        public ParsingProblemCollection Problems
        {
            get { return this.problems; }
        }

        /// <summary>
        /// Gets the memo of results.
        /// </summary>
        public ParsingSessionCache Cache
        {
            get { return this.cache; }
        }

        /// <summary>
        /// Tells what the memo holds for an item at a token position. An item still being
        /// evaluated there counts as SoftFail: it may match once it is complete.
        /// </summary>
        public ParsingCachedState GetCachedState(int position, GrammarItem item)
        {
            ParsingSessionCache.CacheEntry entry;
            if (!this.cache.TryGetValue(position, item, out entry))
                return ParsingCachedState.NotCached;
            if (entry.codeItem != null)
                return ParsingCachedState.Success;
            if (entry.reccurence > 0)
                return ParsingCachedState.SoftFail;
            return ParsingCachedState.Fail;
        }

        /// <summary>
        /// Adds an empty memo entry for an item at a position and returns it.
        /// </summary>
        internal ParsingSessionCache.CacheEntry AddCacheEntry(int position, GrammarItem item)
        {
            this.cache[position, item] = null;

            List<GrammarItem> items;
            if (!this.cachedAt.TryGetValue(position, out items))
                this.cachedAt.Add(position, items = new List<GrammarItem>());
            items.Add(item);

            ParsingSessionCache.CacheEntry entry;
            this.cache.TryGetValue(position, item, out entry);
            return entry;
        }

        /// <summary>
        /// Drops the finished results at a position except those of the given item and of
        /// terminals, which do not depend on other results.
        /// </summary>
        internal void ForgetResultsAt(int position, GrammarItem keep)
        {
            List<GrammarItem> items;
            if (!this.cachedAt.TryGetValue(position, out items))
                return;

            for (int i = items.Count - 1; i >= 0; i--)
            {
                GrammarItem item = items[i];
                ParsingSessionCache.CacheEntry entry;
                if (item == keep || item is GrammarRuleTerminalItem
                    || !this.cache.TryGetValue(position, item, out entry) || entry.reccurence != 0)
                    continue;

                this.cache.Remove(position, item);
                items.RemoveAt(i);
            }
        }

        /// <summary>
        /// Notes that an item did not match at a token position. The furthest position is kept,
        /// with the terminals and lexemes that were expected there.
        /// </summary>
        internal void RegisterFailure(TokensReader reader, int position, GrammarItem item)
        {
            if (position < this.failurePosition)
                return;

            if (position > this.failurePosition)
            {
                this.failurePosition = position;
                this.failureReader = reader;
                this.failureItem = item;
                this.expected.Clear();
            }

            string name = null;
            if (item is GrammarRuleTerminalItem)
                name = item.ToString();
            else if (item is GrammarRuleNonterminalItem && this.parser.Grammar.GrammarRules[item.ReferenceName] == null)
                name = item.DisplayName;

            if (name != null && !this.expected.Contains(name))
                this.expected.Add(name);
        }

        /// <summary>
        /// Builds the error for code that does not match the grammar, at the furthest position
        /// where matching failed.
        /// </summary>
        public ParsingException GetLastParsingError()
        {
            if (this.failureReader == null)
                return new ParsingException(null, "the code does not match the grammar");

            this.failureReader.SeekTo(this.failurePosition);
            Token token = this.failureReader.ReadOne();

            StringBuilder message = new StringBuilder();
            if (token == null)
                message.Append("unexpected end of code");
            else
                message.Append("unexpected '").Append(token.Value).Append("'");

            if (this.expected.Count > 0)
                message.Append(", expected ").Append(string.Join(" or ", this.expected.ToArray()));

            int codePosition = token == null ? this.codeReader.CodeLength : token.Position;
            return new ParsingException(this.codeReader.GetCodePosition(codePosition), message.ToString(), this.failureItem);
        }
    }
}
