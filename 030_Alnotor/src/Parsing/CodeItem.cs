using System;
using System.Collections.Generic;
using System.Text;

namespace Alnotor.Parsing
{
	/// <summary>
	/// Code knot
	/// </summary>
    public class CodeItem
    {
		private TokensReader reader;

		private GrammarItem grammarItem;
		private GrammarItem parentGrammarItem = null;

        private CodeItem parent;

		private int position;
		private int length;

        private IList<CodeItem> childItems;

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="reader"></param>
		/// <param name="grammarItem"></param>
		/// <param name="position"></param>
		/// <param name="length"></param>
		public CodeItem(TokensReader reader, GrammarItem grammarItem, int position, int length)
		{
            this.reader = reader;
            this.grammarItem = grammarItem;
			this.position = position;
			this.length = length;
            // Every leaf item shares this one static empty list, so it must never be added to.
            this.childItems = CodeItem.emptyList;
		}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="reader"></param>
		/// <param name="grammarItem"></param>
		public CodeItem(TokensReader reader, GrammarItem grammarItem, IEnumerable<CodeItem> childItems)
		{
            this.reader = reader;
			this.grammarItem = grammarItem;
            // A list passed in is kept as is, not copied, and becomes this item's child list.
            // Arrays report IsReadOnly, which CollapseCode checks before editing.
            if (childItems is IList<CodeItem>)
                this.childItems = childItems as IList<CodeItem>;
            else
                this.childItems = new List<CodeItem>(childItems);

			// At least one child is required, because an empty sequence throws here. Position
			// comes from the first child and length is the sum of all child lengths, so the
			// children are taken to be contiguous in token order.
			this.position = this.childItems[0].position;
            
			foreach(CodeItem childItem in this.childItems)
			{
                // Children are re-parented to this item, replacing any earlier parent.
                childItem.parent = this;
				this.length += childItem.length;
			}
		}

		/// <summary>
		/// Читатель токенов.
		/// </summary>
		public TokensReader Reader
		{
			get { return this.reader; }
		}

		/// <summary>
		/// Ссылка на элемент грамматики.
		/// </summary>
		public GrammarItem GrammarItem
		{
			get { return this.grammarItem; }
		}

        /// <summary>
        /// Грамматика просила обработать как.
        /// </summary>
        public GrammarItem ParentGrammarItem
        {
            get
            {
                // An explicitly set value wins. Otherwise the parent's grammar item is used, and a
                // root item without one gives null.
                if (this.parentGrammarItem != null)
                    return this.parentGrammarItem;
                else if (this.parent != null)
                    return this.parent.grammarItem;
                else return null;
            }
            internal set { this.parentGrammarItem = value; }
        }

        /// <summary>
        /// Элемент-родитель.
        /// </summary>
        public CodeItem Parent
		{
            get { return this.parent; }
		}

		/// <summary>
		/// Позиция этой порции кода в исходном коде (в токенах).
		/// </summary>
		public int Position
		{
			get { return this.position; }
		}

		/// <summary>
		/// Длина данного фрагмента в исходном коде (в токенах).
		/// </summary>
		public int Length
		{
			get { return this.length; }
		}

        /// <summary>
        /// Позиция этой порции кода в исходном коде (в символах).
        /// </summary>
        public int CodePosition
        {
            get
            {
                // This is the character offset of the reader's token at Position. It is looked up
                // directly rather than through the child items.
                foreach (Token t in this.reader.GetCodeChunk(this.position, 1))
                    return t.Position;
                return -1;
            }
        }

        /// <summary>
        /// Длина данного фрагмента в исходном коде (в символах).
        /// </summary>
        public int CodeLength
        {
            get
            {
				// This walks every token to find the last one. The result runs from the first
				// token's start to the last token's end, gaps included: first at 10, last at 14
				// with length 3 gives 17 - 10 = 7.
				Token endToken = null;
                foreach (Token t in this.Tokens)
                    endToken = t;
                if (endToken != null)
					return endToken.EndPosition - this.CodePosition;
				else
					return 0;
			}
        }

		/// <summary>
		/// Является ли данный код пробельными (пустыми) символами.
		/// </summary>
		/// <returns>true если код состоит только из пробелов.</returns>
		public bool IsWhitespace()
		{
			// Two or more children are never whitespace. With zero or one child, every token must
			// be the shared Whitespace lexeme (compared by reference), and an item with no tokens
			// counts as whitespace.
			if (this.childItems.Count > 1)
				return false;
			foreach (Token token in this.Tokens)
				if (token.Lexeme != Lexemes.Whitespace)
					return false;
			return true;
		}

		/// <summary>
        /// Вложенные элементы.
		/// </summary>
        public IList<CodeItem> ChildItems
		{
            get { return this.childItems; }
		}

        /// <summary>
        /// The grammar's literal that the first terminal of this item matched ('tagid' for "TAGID" in a grammar that
        /// ignores case), null when it holds none (the RFID command parser's bank names; written from it).
        /// </summary>
        public string MatchingLiteral
        {
            get
            {
                GrammarRuleTerminalItem terminal = this.grammarItem as GrammarRuleTerminalItem;
                if (terminal != null)
                    return terminal.Literal;
                foreach (CodeItem item in this.childItems)
                {
                    string literal = item.MatchingLiteral;
                    if (literal != null)
                        return literal;
                }
                return null;
            }
        }

		/// <summary>
		/// Возвращает токены, составляющие данный фрагмент кода.
		/// </summary>
		public IEnumerable<Token> Tokens
		{
			get
			{
                // A leaf reads its span straight from the reader. An inner item concatenates its
                // children, so zero-length children removed by CollapseCode contribute nothing.
                if (this.childItems.Count == 0)
                    return this.reader.GetCodeChunk(this.position, this.length);
				else
                    return this.EnumerateChildItemsTokens();
			}
		}

        private IEnumerable<Token> EnumerateChildItemsTokens()
        {
            foreach (CodeItem item in this.childItems)
                foreach (Token token in item.Tokens)
                    yield return token;
        }

        /// <summary>
        /// Find all items with specific nonterminal.
        /// </summary>
        /// <param name="nonterminal">Nonterminal to look for</param>
        /// <returns>A collection of items</returns>
        public IEnumerable<CodeItem> FindAllShallow(string nonterminal)
        {
            // All matching direct children are returned before any deeper match. Recursion then
            // enters every child, matched ones included, so matches nested inside matches are
            // returned too.
            foreach (CodeItem item in this.childItems)
            {
                if (item.grammarItem.ReferenceName == nonterminal)
                    yield return item;
            }
            foreach (CodeItem item in this.childItems)
            {
                foreach (CodeItem found in item.FindAllShallow(nonterminal))
                    yield return found;
            }
        }

        /// <summary>
        /// Finds first item with specific nonterminal.
        /// </summary>
        /// <param name="nonterminal">Nonterminal to look for</param>
        /// <returns>A child item or null.</returns>
        public CodeItem FindFirstShallow(string nonterminal)
        {
            foreach (CodeItem item in this.FindAllShallow(nonterminal))
                return item;
            return null;
        }

        /// <summary>
        /// Find all items with specific nonterminal.
        /// </summary>
        /// <param name="nonterminal">Nonterminal to look for</param>
        /// <returns>A collection of items</returns>
        public IEnumerable<CodeItem> FindAllDeep(string nonterminal)
        {
            // This level does not descend into a matching child. Non-matching children are
            // searched with FindAllShallow, which does descend into its own matches.
            foreach (CodeItem item in this.childItems)
            {
                if (item.grammarItem.ReferenceName == nonterminal)
                    yield return item;
                else
                {
                    foreach (CodeItem found in item.FindAllShallow(nonterminal))
                        yield return found;
                }
            }
        }

        /// <summary>
        /// Finds first item with specific nonterminal.
        /// </summary>
        /// <param name="nonterminal">Nonterminal to look for</param>
        /// <returns>A child item or null.</returns>
        public CodeItem FindFirstDeep(string nonterminal)
        {
            foreach (CodeItem item in this.FindAllDeep(nonterminal))
                return item;
            return null;
        }

        /// <summary>
        /// Finds the first item with specific nonterminal among the children, then among their
        /// children, down to the given depth (1 means direct children only).
        /// </summary>
        /// <param name="nonterminal">Nonterminal to look for</param>
        /// <param name="depth">How many levels down to look</param>
        /// <returns>A child item or null.</returns>
        public CodeItem FindFirstChild(string nonterminal, int depth)
        {
            if (depth < 1)
                return null;
            foreach (CodeItem item in this.childItems)
            {
                if (item.grammarItem.ReferenceName == nonterminal)
                    return item;
            }
            foreach (CodeItem item in this.childItems)
            {
                CodeItem found = item.FindFirstChild(nonterminal, depth - 1);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Collapses code - deletes spurious empty items or items containing just one element.
        /// </summary>
        public void CollapseCode()
        {
            // Children are collapsed first, so anything spliced up below is already collapsed.
            foreach (CodeItem child in this.childItems)
                child.CollapseCode();

            for (int i = 0; i < this.childItems.Count; i++)
            {
                CodeItem child = this.childItems[i];
                // A zero-length child is dropped, and the index is decremented so the child that
                // moved into its slot is still examined.
                if (child.length == 0)
                {
                    // A read-only list, such as an array given to the constructor, is copied
                    // before being modified.
                    if (this.childItems.IsReadOnly)
                        this.childItems = new List<CodeItem>(this.childItems);
                    this.childItems.RemoveAt(i--);
                }
                else if (child.childItems.Count > 1 && !(child.grammarItem is GrammarRule) && !(child.grammarItem is GrammarRuleNonterminalItem))
                {
                    if (this.childItems.IsReadOnly)
                        this.childItems = new List<CodeItem>(this.childItems);
                    this.childItems.RemoveAt(i);
                    foreach (CodeItem replacement in child.childItems)
                    {
                        replacement.parent = this;
                        this.childItems.Insert(i++, replacement);
                    }
                    i--;
                }
            }
        }

		/// <summary>
		/// Возвращает вид кода, от которого сегмент являеться составной частью.
		/// </summary>
		/// <returns></returns>
        public string GetCode()
        {
            StringBuilder builder = new StringBuilder();

            foreach (Token token in this.Tokens)
                builder.Append(token.Value);

            return builder.ToString();
        }


        /// <summary>
        /// Возвращает вид фрагмента кода
        /// </summary>
        /// <param name="from">Номер первого токена</param>
        /// <param name="length">Длина фрагмента кода</param>
        /// <returns>Строка исходного кода</returns>
        public string GetCode(int from, int length)
        {
            StringBuilder builder = new StringBuilder();

            // from is a zero-based token index within this item. With from 2 and length 3 over
            // tokens t0 to t6, the result is t2 + t3 + t4.
            int k = 0;
            foreach (Token token in this.Tokens)
            {
                if (k++ < from)
                    continue;
                builder.Append(token.Value);
                if (k >= from + length)
                    break;
            }

            // Fewer than from + length tokens available throws.
            if (k - from < length)
                throw new IndexOutOfRangeException();

            return builder.ToString();
        }

		/// <summary>
		/// Возвращает вид кода, от которого сегмент являеться составной частью.
		/// </summary>
		/// <returns></returns>
        public override string ToString()
        {
            return this.GetCode();
        }

        private static List<CodeItem> emptyList = new List<CodeItem>();
    }
}
