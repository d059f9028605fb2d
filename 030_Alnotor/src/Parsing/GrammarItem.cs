namespace Alnotor.Parsing
{
    /// <summary>
    /// Base of every grammar element: rules and the items of their definitions. TryParse keeps the
    /// session's memo of results by token position and grows the result of a rule that refers to
    /// itself at its own start (left recursion) until it stops getting longer.
    /// </summary>
    public abstract class GrammarItem
    {
        /// <summary>
        /// Gets a human-readable name of the item.
        /// </summary>
        public abstract string DisplayName { get; }

        /// <summary>
        /// Gets an identifier that refers to the item: the nonterminal of a rule, the name of a
        /// referenced rule or lexeme, or the text of a terminal. Groups have none.
        /// </summary>
        public virtual string ReferenceName
        {
            get { return null; }
        }

        /// <summary>
        /// Gets a value indicating that results of TryParse should be kept in the session's memo.
        /// </summary>
        public virtual bool CachingEnabled
        {
            get { return false; }
        }

        /// <summary>
        /// How the item can be recursive; items without subitems are not.
        /// </summary>
        public virtual int GetRecursiveness()
        {
            return 0;
        }

        /// <summary>
        /// Tries to match the item at the reader's position. On success the reader stands after
        /// the matched tokens; on failure it is back where it was and null is returned.
        /// </summary>
        public CodeItem TryParse(TokensReader reader, ParsingSession pc)
        {
            int position = reader.CurrentPosition;

            if (!this.CachingEnabled)
            {
                CodeItem item = this.TryParseImpl(reader, pc);
                if (item == null)
                {
                    reader.SeekTo(position);
                    pc.RegisterFailure(reader, position, this);
                }
                return item;
            }

            ParsingSessionCache.CacheEntry entry;
            if (pc.Cache.TryGetValue(position, this, out entry))
            {
                // An entry still being evaluated was reached again at the same position: left
                // recursion. It answers with its seed (null at first) and is grown afterwards.
                if (entry.reccurence > 0)
                    entry.reccurence = 2;

                if (entry.codeItem == null)
                    return null;

                reader.SeekTo(position + entry.codeItem.Length);
                return entry.codeItem;
            }

            entry = pc.AddCacheEntry(position, this);
            entry.reccurence = 1;

            CodeItem result = this.TryParseImpl(reader, pc);

            if (result != null && entry.reccurence > 1)
            {
                // Seed growing: parse again with the last result as the answer of the recursive
                // reference, while each round matches more tokens than the one before.
                while (true)
                {
                    int end = reader.CurrentPosition;
                    entry.codeItem = result;
                    pc.ForgetResultsAt(position, this);
                    reader.SeekTo(position);

                    CodeItem next = this.TryParseImpl(reader, pc);
                    if (next == null || reader.CurrentPosition <= end)
                    {
                        reader.SeekTo(end);
                        break;
                    }
                    result = next;
                }
            }

            entry.reccurence = 0;
            entry.codeItem = result;

            if (result == null)
            {
                reader.SeekTo(position);
                pc.RegisterFailure(reader, position, this);
            }
            return result;
        }

        /// <summary>
        /// Matches the item itself; called through TryParse only.
        /// </summary>
        protected abstract CodeItem TryParseImpl(TokensReader reader, ParsingSession pc);
    }
}
