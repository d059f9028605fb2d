using System.Drawing;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// The client's entry to the markup parser (written from its callers): the characters that make a text markup
    /// rather than plain text, and the parser that turns markup into blocks (the Windows CE client's
    /// TextBlockParserCompact over the templates grammar).
    /// </summary>
    public static class TextBlockParser
    {
        /// <summary>
        /// A value or tag begins at '{' or '<'; '}' and '\' are escaped ("}}", "\\") in the grammar's text.
        /// </summary>
        public static readonly char[] ImportantChars = { '{', '}', '<', '\\' };

        public static ITextBlockParser Parser = new TextBlockParserCompact();

        public static TextBlock Parse(string str)
        {
            return Parse(str, false, true);
        }

        public static TextBlock Parse(string str, bool throwExp, bool trim)
        {
            return Parser.Parse(str, throwExp, trim);
        }
    }

    public partial class TextBlock
    {
        public static TextBlock Parse(string str)
        {
            return TextBlockParser.Parse(str);
        }

        public static TextBlock Parse(string str, bool throwExp, bool trim)
        {
            return TextBlockParser.Parse(str, throwExp, trim);
        }

        /// <summary>
        /// A click on a button or image block of any markup (the forms subscribe to it).
        /// </summary>
        public static event HardBlockEventHandler Click;

        public static void OnClick(IHardBlock block)
        {
            if (Click != null)
                Click(block);
        }
    }
}
