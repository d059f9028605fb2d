/*
 * A view block that holds a SpannableStringBuilder, taken as given or built from a plain string;
 * ToString returns its plain text.
 */
using Android.Text;

namespace Alnotor.CompactForms
{
    internal class NewTextBlock : ViewBlock
    {

        public SpannableStringBuilder SSB;

        public NewTextBlock(SpannableStringBuilder ssb)
        {
            SSB = ssb;
        }

        public NewTextBlock(string strText)
        {
            SSB = new SpannableStringBuilder(strText);
        }

        public override string ToString()
        {
            return SSB.ToString();
        }
    }
}
