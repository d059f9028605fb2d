using System.Collections;
using System.Collections.Generic;
using System.Text;
using Alnotor.Parsing;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// A block of marked-up text that the client builds from templates: a tree of blocks (the container kinds hold the inner ones) with the tag's
    /// attributes, refreshed against a session (Refresh) and trimmed before layout. The model's caller (SQLiteHybridMath)
    /// stores a block as its text, ToString: the displayed text, which the client's block kinds (TextTextBlock,
    /// BrTextBlock, ExpressionTextBlock...) give by overriding DisplayedText and ToString(StringBuilder). Written from
    /// those callers; a plain block shows its children.
    /// </summary>
    public partial class TextBlock
    {
        private readonly TextBlockType blockType;
        private TextBlock parent;
        private Dictionary<string, string> attributes;

        /// <summary>
        /// The session of the last refresh (the kinds set it in RefreshImpl; 142's layout reads it as LastLocalScope).
        /// </summary>
        protected ILocalScope _lastRefreshLocalScope;

        /// <summary>
        /// Set when trimming dropped the whole block; a trimmed-out block gives no templated text.
        /// </summary>
        protected bool trimmedOut;

        public TextBlock()
            : this(TextBlockType.Base)
        {
        }

        public TextBlock(TextBlockType blockType)
        {
            this.blockType = blockType;
        }

        public TextBlockType BlockType
        {
            get { return blockType; }
        }

        public TextBlock Parent
        {
            get { return parent; }
        }

        internal void InternalSetParent(TextBlock parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// The inner blocks: none for a plain block; the container kinds (HtmlTextBlock's TextBlocks, an expression's
        /// format) override these.
        /// </summary>
        public virtual int ChildCount
        {
            get { return 0; }
        }

        public virtual TextBlock GetChildAt(int childIndex)
        {
            throw new System.ArgumentOutOfRangeException("childIndex");
        }

        public virtual IEnumerable EnumerateInnerBlocks()
        {
            for (int i = 0; i < ChildCount; i++)
                yield return GetChildAt(i);
        }

        public Dictionary<string, string> Attributes
        {
            get { return attributes; }
        }

        /// <summary>
        /// The tag's attribute, null when the tag has none of that name.
        /// </summary>
        public string GetAttribute(string name)
        {
            string value;
            if (attributes != null && attributes.TryGetValue(name, out value))
                return value;
            return null;
        }

        public void SetAttribute(string name, string value)
        {
            if (attributes == null)
                attributes = new Dictionary<string, string>();
            attributes[name] = value;
        }

        public void AssignAttributies(Dictionary<string, string> attributes)
        {
            this.attributes = attributes;
        }

        /// <summary>
        /// A block is enabled unless its enabled attribute says false.
        /// </summary>
        public bool Enabled
        {
            get { return GetAttribute("enabled") != "false"; }
            set { SetAttribute("enabled", value ? "true" : "false"); }
        }

        public ILocalScope LastLocalScope
        {
            get { return _lastRefreshLocalScope; }
        }

        public virtual string DisplayedText
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (TextBlock child in EnumerateInnerBlocks())
                    sb.Append(child.DisplayedText);
                return sb.ToString();
            }
        }

        /// <summary>
        /// The block's template as written (a refresh shows it evaluated in DisplayedText).
        /// </summary>
        public virtual string TemplatedText
        {
            get
            {
                if (trimmedOut)
                    return string.Empty;
                StringBuilder sb = new StringBuilder();
                foreach (TextBlock child in EnumerateInnerBlocks())
                    sb.Append(child.TemplatedText);
                return sb.ToString();
            }
        }

        public virtual bool IsBreakLine
        {
            get { return false; }
        }

        /// <summary>
        /// Evaluates the block's templates against the session; true when the displayed text changed.
        /// </summary>
        public bool Refresh(object source, ILocalScope localScope, IGlobalScope globalScope, IMath math)
        {
            return RefreshImpl(source, localScope, globalScope, math);
        }

        /// <summary>
        /// The shorter forms: the default session (CompiledExpression's default scopes) and the default math.
        /// </summary>
        public bool Refresh(object source)
        {
            return Refresh(source, CompiledExpression.DefaultLocalScope);
        }

        public bool Refresh(object source, ILocalScope localScope)
        {
            return Refresh(source, localScope, CompiledExpression.DefaultGlobalScope);
        }

        public bool Refresh(object source, ILocalScope localScope, IGlobalScope globalScope)
        {
            return Refresh(source, localScope, globalScope, GenericMath.Default);
        }

        /// <summary>
        /// The first inner block (not below it) that matches.
        /// </summary>
        public TextBlock FindFirstShallow(System.Predicate<TextBlock> match)
        {
            foreach (TextBlock child in EnumerateInnerBlocks())
                if (match(child))
                    return child;
            return null;
        }

        /// <summary>
        /// The blocks below this one that match, looking into the inner blocks of those that descend allows.
        /// </summary>
        public IEnumerable<TextBlock> FindAll(System.Predicate<TextBlock> match, System.Predicate<TextBlock> descend)
        {
            foreach (TextBlock child in EnumerateInnerBlocks())
            {
                if (match(child))
                    yield return child;
                if (descend(child))
                    foreach (TextBlock inner in child.FindAll(match, descend))
                        yield return inner;
            }
        }

        /// <summary>
        /// The enabled attribute as written (a template such as "{...}" or true/false), null when the tag has none.
        /// </summary>
        public string EnabledStr
        {
            get { return GetAttribute("enabled"); }
        }

        protected virtual bool RefreshImpl(object source, ILocalScope localScope, IGlobalScope globalScope, IMath math)
        {
            _lastRefreshLocalScope = localScope;
            bool refreshed = false;
            foreach (TextBlock child in EnumerateInnerBlocks())
                refreshed |= child.Refresh(source, localScope, globalScope, math);
            return refreshed;
        }

        public virtual void BeforeTrim()
        {
            trimmedOut = false;
            foreach (TextBlock child in EnumerateInnerBlocks())
                child.BeforeTrim();
        }

        public virtual void TrimStart()
        {
        }

        public virtual void TrimEnd()
        {
        }

        public void Trim()
        {
            BeforeTrim();
            TrimStart();
            TrimEnd();
        }

        public virtual void ToString(StringBuilder sb)
        {
            sb.Append(DisplayedText);
        }

        /// <summary>
        /// Whether the block shows nothing but white space (the inplace editors and layout skip such blocks).
        /// </summary>
        public virtual bool IsWhitespace
        {
            get { return string.IsNullOrWhiteSpace(DisplayedText); }
        }

        /// <summary>
        /// The block written back as markup, which the kinds override (an image as its img tag, a CDATA as its
        /// CDATA(...) form); a plain block is its children's. The templated form is the same unless a kind writes its
        /// template in place of its value.
        /// </summary>
        public virtual void ToFormattedString(StringBuilder sb)
        {
            if (ChildCount == 0)
                sb.Append(DisplayedText);
            foreach (TextBlock child in EnumerateInnerBlocks())
                child.ToFormattedString(sb);
        }

        public virtual void ToFormattedString(StringBuilder sb, bool templated)
        {
            ToFormattedString(sb);
        }

        public string ToFormattedString()
        {
            StringBuilder sb = new StringBuilder();
            ToFormattedString(sb);
            return sb.ToString();
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            ToString(sb);
            return sb.ToString();
        }

        /// <summary>
        /// A block's text where a caller takes it as a string (131's print service casts a label's block to it).
        /// </summary>
        public static explicit operator string(TextBlock block)
        {
            return block == null ? null : block.ToString();
        }

        /// <summary>
        /// The block of no text (the parser's answer to no string, a label page's text before its first refresh).
        /// </summary>
        public static readonly TextBlock Empty = new TextBlock();
    }
}
