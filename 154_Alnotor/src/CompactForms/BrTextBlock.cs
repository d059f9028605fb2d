/*
 * Represents a line break in the text markup: it shows as a newline, serializes as a <br/> tag and
 * counts as a break line but not as whitespace.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Alnotor.Barcoding;
using System.Text;

namespace Alnotor.CompactForms
{
    #region TextBlock Classes

    public class BrTextBlock : TextBlock
    {
        public BrTextBlock()
            : base(TextBlockType.Br)
        {
        }

        public override string DisplayedText
        {
            get
            {
                return "\n";
            }
        }

        public override string TemplatedText
        {
            get
            {
                return "<br/>";
            }
        }

        /// <summary>
        /// A trimmed-out block writes nothing, not even its inner blocks; otherwise the tag comes
        /// first and the inner blocks follow in order.
        /// </summary>
        public override void ToFormattedString(StringBuilder sb)
        {
            if (trimmedOut)
                return;

            sb.Append(TemplatedText);
            foreach (TextBlock item in this.EnumerateInnerBlocks())
                item.ToFormattedString(sb);
        }

        public override bool IsWhitespace
        {
            get
            {
                return false;
            }
        }

        public override bool IsBreakLine
        {
            get { return true; }
        }
    }
    #endregion
}
