/*
 * Holds a Grammar's child grammars and notifies the owner after each insert or removal, passing
 * the affected item.
 */
using System;
using System.Collections.ObjectModel;
using Alnotor.Parsing.Parsers;

namespace Alnotor.Parsing
{
    #region GrammarCollection

    public class GrammarCollection : Collection<Grammar>
    {
        private Grammar owner;

        internal GrammarCollection(Grammar owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, Grammar item)
        {
            base.InsertItem(index, item);
            owner.OnGrammarAdded(item);
        }

        protected override void RemoveItem(int index)
        {
            Grammar grammar = this[index];
            base.RemoveItem(index);
            owner.OnGrammarRemoved(grammar);
        }

        protected override void SetItem(int index, Grammar item)
        {
            // Replacing by index is refused. Clear goes through ClearItems, which is not
            // overridden here, so it sends no removal notices.
            throw new NotSupportedException();
        }
    }

    #endregion
}
