using System.Text;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// A block of marked-up text that the client builds from templates (TextBlockCollection holds them). The model's
    /// caller (SQLiteHybridMath) stores a block as its text, ToString: the displayed text, which the client's block
    /// kinds (TextTextBlock, BrTextBlock, ExpressionTextBlock...) give by overriding DisplayedText and
    /// ToString(StringBuilder). Written from those callers; the rest of the base class (children, attributes, drawing,
    /// Parse) comes with the handheld client, which builds the block kinds.
    /// </summary>
    public class TextBlock
    {
        public virtual string DisplayedText
        {
            get { return string.Empty; }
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
        /// CDATA(...) form); a plain block is its text. The templated form is the same unless a kind writes its
        /// template in place of its value.
        /// </summary>
        public virtual void ToFormattedString(StringBuilder sb)
        {
            sb.Append(DisplayedText);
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
    }
}
