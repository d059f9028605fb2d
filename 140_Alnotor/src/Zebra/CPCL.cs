using System.Drawing;
using System.Globalization;
using System.Text;

namespace Zebra
{
    /// <summary>
    /// Builds the CPCL commands of a text label (in no part; written from its caller Alnotor.Printing.Commands.CPCL,
    /// whose methods a label template calls). BeginLabel starts a label; the setting methods keep the font, its style
    /// (the font's "*BOLD" or "*ITALIC" form), underline and alignment, and gather the commands they need; each Text
    /// returns the gathered commands and its own TEXT command, so the template prints them in order. In line print mode
    /// the commands are one-line utility commands ("! U1 ..."), the line spacing is SETLP's unit height and a text
    /// without a position is the next line; in label mode such a text is placed below the previous one. The width is
    /// the field the alignment justifies the text in.
    /// </summary>
    public static class CPCL
    {
        // CPCL's font 7 at size 0, the printers' default font, and its line height in dots.
        static string font = "7";
        static float size;
        static string style = "";
        static bool underline;
        static string align = "LEFT";
        static int lineHeight = 24;
        static int y;
        static bool linePrint;
        static readonly StringBuilder pending = new StringBuilder();

        public static void BeginLabel()
        {
            font = "7";
            size = 0;
            style = "";
            underline = false;
            align = "LEFT";
            lineHeight = 24;
            y = 0;
            linePrint = false;
            pending.Length = 0;
        }

        public static void LinePrintMode()
        {
            linePrint = true;
            pending.Append("! U1 setvar \"device.languages\" \"line_print\"\r\n");
        }

        public static void SetFont(string fontName, float fontSize)
        {
            font = fontName;
            size = fontSize;
        }

        public static void LeftAlign()
        {
            align = "LEFT";
        }

        public static void CenterAlign()
        {
            align = "CENTER";
        }

        public static void RightAlign()
        {
            align = "RIGHT";
        }

        public static void SetAlign(ContentAlignment alignment)
        {
            if ((alignment & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
                CenterAlign();
            else if ((alignment & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
                RightAlign();
            else
                LeftAlign();
        }

        public static void SetBold()
        {
            style = "*BOLD";
        }

        public static void SetRegular()
        {
            style = "";
            underline = false;
        }

        public static void SetItalic()
        {
            style = "*ITALIC";
        }

        public static void SetUnderline()
        {
            underline = true;
        }

        public static void SetLP(int before)
        {
            SetLP(before, lineHeight);
        }

        /// <summary>
        /// An empty line <paramref name="before"/> dots below the previous one; the following lines are
        /// <paramref name="after"/> dots apart.
        /// </summary>
        public static void SetLP(int before, int after)
        {
            if (linePrint)
                pending.Append(Command("SETLP " + Font + " " + Size + " " + before)).Append("\r\n");
            y += before;
            lineHeight = after;
            if (linePrint)
                pending.Append(Command("SETLP " + Font + " " + Size + " " + after));
        }

        public static string Text(string text, int width)
        {
            if (linePrint)
                return Flush(Command("SETLP " + Font + " " + Size + " " + lineHeight) + Justify(width) + Underlined(text + "\r\n"));
            string command = Text(0, y, text, width);
            y += lineHeight;
            return command;
        }

        public static string Text(int x, int y, string text, int width)
        {
            string position = linePrint ? Command("XY " + x + " " + y) : "";
            return Flush(position + Justify(width) + Underlined(Command("TEXT " + Font + " " + Size + " " + x + " " + y + " " + text)));
        }

        public static string Text(string fontName, float fontSize, string text, int width)
        {
            SetFont(fontName, fontSize);
            return Text(text, width);
        }

        public static string Text(string fontName, float fontSize, int x, int y, string text, int width)
        {
            SetFont(fontName, fontSize);
            return Text(x, y, text, width);
        }

        static string Font
        {
            get { return font + style; }
        }

        static string Size
        {
            get { return size.ToString(CultureInfo.InvariantCulture); }
        }

        static string Command(string command)
        {
            return (linePrint ? "! U1 " : "") + command + "\r\n";
        }

        static string Justify(int width)
        {
            return Command(width > 0 ? align + " " + width : align);
        }

        static string Underlined(string text)
        {
            return underline ? Command("UNDERLINE ON") + text + Command("UNDERLINE OFF") : text;
        }

        static string Flush(string command)
        {
            string result = pending + command;
            pending.Length = 0;
            return result;
        }
    }
}
