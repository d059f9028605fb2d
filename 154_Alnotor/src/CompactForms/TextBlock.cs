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
