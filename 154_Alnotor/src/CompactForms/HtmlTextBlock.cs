using System;
using System.Drawing;
using System.Text;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// A font size of a tag: absolute, or relative (a step added to the size the block inherits).
    /// Written from its caller, the parser's size attribute ("3", "+2", "-1").
    /// </summary>
    public struct FontSize
    {
        public readonly float Size;
        public readonly bool Relative;

        public FontSize(float size, bool relative)
        {
            Size = size;
            Relative = relative;
        }
    }

    /// <summary>
    /// An HTML tag of the markup (r, b, i, u, a colour name or an unknown tag) holding its inner blocks, with the
    /// colour, font size and align its attributes give. Written from its callers (TextBlockParserCompact,
    /// ComplexFormat, TextBlockToSimpleLabelFormat, the CSS box tree and TextMarkupOwn's layout).
    /// </summary>
    public class HtmlTextBlock : TextBlock
    {
        private readonly TextBlockCollection textBlocks = new TextBlockCollection();
        private readonly HtmlTextBlockType htmlType;
        private string unknownName;
        private FontSize? fontSize;

        public HtmlTextBlock()
            : this(HtmlTextBlockType.Default)
        {
        }

        public HtmlTextBlock(HtmlTextBlockType htmlType)
            : base(TextBlockType.Html)
        {
            this.htmlType = htmlType;
            textBlocks.InternalSetOwner(this);
        }

        public HtmlTextBlockType HtmlType
        {
            get { return htmlType; }
        }

        public TextBlockCollection TextBlocks
        {
            get { return textBlocks; }
        }

        public override int ChildCount
        {
            get { return textBlocks.Count; }
        }

        public override TextBlock GetChildAt(int childIndex)
        {
            return textBlocks[childIndex];
        }

        /// <summary>
        /// The colour the tag gives its text, null when it gives none.
        /// </summary>
        public Color? Color { get; private set; }

        /// <summary>
        /// A colour attribute or a tag named by a colour; byName is set for the tag's name.
        /// </summary>
        public void SetColor(string value, bool byName)
        {
            Color = ColorConverter.ConvertFromString(value);
        }

        public FontSize? FontSize
        {
            get { return fontSize; }
        }

        public void SetFontSize(FontSize size)
        {
            fontSize = size;
        }

        /// <summary>
        /// The size of the tag's font over the size it inherits; -1 when the tag sets none (and inherits none).
        /// </summary>
        public float CalcFontSize(float baseSize)
        {
            if (!fontSize.HasValue)
                return baseSize > 0 ? baseSize : -1;
            return fontSize.Value.Relative ? baseSize + fontSize.Value.Size : fontSize.Value.Size;
        }

        public ContentAlignment? ContentAlign { get; private set; }

        public bool HasAlign
        {
            get { return ContentAlign.HasValue; }
        }

        public void SetAlignValue(string value)
        {
            if (string.Compare(value, "center", true) == 0)
                ContentAlign = ContentAlignment.TopCenter;
            else if (string.Compare(value, "right", true) == 0)
                ContentAlign = ContentAlignment.TopRight;
            else if (string.Compare(value, "left", true) == 0)
                ContentAlign = ContentAlignment.TopLeft;
        }

        /// <summary>
        /// The name of a tag the markup does not know (kept with all its attributes).
        /// </summary>
        public string UnknownName
        {
            get { return unknownName; }
        }

        public bool IsUnknown
        {
            get { return unknownName != null; }
        }

        public void SetName(string name)
        {
            unknownName = name;
        }

        public override void ToFormattedString(StringBuilder sb)
        {
            string tag = unknownName ?? TagName;
            if (tag != null)
                sb.Append('<').Append(tag).Append('>');
            base.ToFormattedString(sb);
            if (tag != null)
                sb.Append("</").Append(tag).Append('>');
        }

        private string TagName
        {
            get
            {
                switch (htmlType)
                {
                    case HtmlTextBlockType.Regular: return "r";
                    case HtmlTextBlockType.Bold: return "b";
                    case HtmlTextBlockType.Italic: return "i";
                    case HtmlTextBlockType.Underline: return "u";
                    default: return null;
                }
            }
        }
    }

    /// <summary>
    /// The "(0:...)" system format of a value: the value formatted by the inner string, padded to Pad characters
    /// with Rep. Written from its callers (TextBlockParserCompact, ComplexFormat).
    /// </summary>
    public class SysFormatTextBlock : TextBlock
    {
        private readonly int pad;
        private readonly string rep;
        private readonly TextBlock str;
        private string displayed = string.Empty;

        public SysFormatTextBlock(int pad, string rep, TextBlock str)
            : base(TextBlockType.SysFormat)
        {
            this.pad = pad;
            this.rep = rep;
            this.str = str;
        }

        /// <summary>
        /// The value being formatted; ComplexFormat sets it before each refresh.
        /// </summary>
        public object Value { get; set; }

        public override string DisplayedText
        {
            get { return displayed; }
        }

        protected override bool RefreshImpl(object source, Alnotor.Parsing.ILocalScope localScope, Alnotor.Parsing.IGlobalScope globalScope, IMath math)
        {
            string format = str == null ? null : str.ToString();
            string text = Value == null ? string.Empty
                : string.IsNullOrEmpty(format) ? Value.ToString() : string.Format("{0:" + format + "}", Value);
            if (pad > 0 && !string.IsNullOrEmpty(rep))
                while (text.Length < pad)
                    text = rep + text;
            bool changed = text != displayed;
            displayed = text;
            return changed;
        }
    }

    /// <summary>
    /// The hr tag: a horizontal rule of the given colour and thickness. Written from its caller, the parser.
    /// </summary>
    public class HrTextBlock : TextBlock
    {
        public HrTextBlock()
            : base(TextBlockType.Hr)
        {
            Width = 1;
            Color = System.Drawing.Color.Black;
        }

        public float Width { get; set; }

        public Color Color { get; private set; }

        public void SetColor(string value)
        {
            Color = ColorConverter.ConvertFromString(value);
        }

        public override string DisplayedText
        {
            get { return "\n"; }
        }

        public override bool IsBreakLine
        {
            get { return true; }
        }
    }
}
