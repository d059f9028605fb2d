/*
 * TextColorizer is the abstract base for turning script fragments into colored markup. It holds
 * shared colors and the keyword and important-variable lists, and its static constructor sets
 * Current to an RtfTextColorizer. ColorizeVarAuto classifies a trimmed token as quoted text, a
 * brace-wrapped value (colored recursively), an important variable or a keyword, and falls back to
 * plain text through TemplateTextBox.GetRtfString. Overloads without a prepare argument pass true.
 * RtfSelector carries a start and length that can be passed to RenderImage.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
    public abstract class TextColorizer
    {
        /// <summary>
        /// These colors are mutable static fields, so changing one affects every colorizer.
        /// </summary>
        public static Color ImportantVarColor = Color.DarkBlue;
        public static Color KeywordColor = Color.Blue;
        public static Color TextInQuotesColor = Color.DarkRed;
        public static Color BraceColor = Color.DarkRed;
        public static Color ErrorColor = Color.Red;
        public static Color DefaultColor = Color.Black;
        public static Color FunctionColor = ColorTranslator.FromHtml("#74531F");
        public static Color TypeColor = ColorTranslator.FromHtml("#3E92A1");
        public static Color ParamColor = ColorTranslator.FromHtml("#703782");

        /// <summary>
        /// ColorizeVarAuto compares the whole trimmed token for an exact, case-sensitive match. A
        /// phrase such as "group by" matches only when the token is exactly that phrase.
        /// </summary>
        public static string[] keywords = new[]
            {
                "null", "true", "false", 
                "if", "else", "while",
                "empty", 
                "select", "first", "select first", "from", "where", "group by", "sort by", "asc", "desc",
                "global", "write", "read", "lock",
                "in"
            };

        public static string[] importantVars = new[]
            {
                "BarcodeData", "ScannedBarcode", 
                "SelectedProduct", "SelectedItem", "SelectedLine",
                "Item", "Product", "LastChangedCurrentItems", "LastChangedDeclaredItems", "Document",
                "FirstStorage", "SecondStorage", "GO",
                "GlobalVars", 
                "ScannedTag", "ScannedTags", "tagid", "tid", "uii"
            };

        public abstract string FinalizeText(string text);
        public abstract string PrepareText(string text);
        public abstract string ColorizeImportantVar(string text, bool prepare);
        public abstract string ColorizeKeyword(string text, bool prepare);
        public abstract string ColorizeError(string text, bool prepare);
        public abstract string ColorizeTextInQuotes(string text, bool prepare);
        public abstract string ColorizeBrace(string text, bool prepare);
        public abstract string ColorizeFunction(string text, bool prepare = true);
        public abstract string ColorizeBold(string text, Color color, bool prepare);
        public abstract string ColorizeText(string text, Color color);
        public abstract Image RenderImage(string text, int width, Color backColor, RtfSelector rtfSelector = null);

        /// <summary>
        /// Each instance starts with the system message-box font.
        /// </summary>
        public TextColorizer()
        {
            Font = SystemFonts.MessageBoxFont;
        }

        public Font Font { get; set; }
        public static TextColorizer Current { get; private set; }

        /// <summary>
        /// Runs once, before the type is first used; the private setter means only this class can
        /// replace Current.
        /// </summary>
        static TextColorizer()
        {
            Current = new RtfTextColorizer();
        }

        public string ColorizeImportantVar(string text)
        {
            return ColorizeImportantVar(text, true);
        }
        public string ColorizeKeyword(string text)
        {
            return ColorizeKeyword(text, true);
        }
        public string ColorizeError(string text)
        {
            return ColorizeError(text, true);
        }
        public string ColorizeTextInQuotes(string text)
        {
            return ColorizeTextInQuotes(text, true);
        }
        public string ColorizeBrace(string text)
        {
            return ColorizeBrace(text, true);
        }
        /// <summary>
        /// Null or empty input is returned unchanged; anything else is trimmed first, so
        /// surrounding whitespace is lost. For "{Item}", both braces are colored and "Item" is
        /// recursed into and colored as an important variable. A lone quote character both starts
        /// and ends with a quote, so it is treated as quoted text, and "{}" yields colored braces
        /// around an empty string.
        /// </summary>
        public string ColorizeVarAuto(string text, bool prepare = true)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            text = text.Trim();

            if (text.StartsWith("\"") && text.EndsWith("\""))
                return ColorizeTextInQuotes(text, prepare);

            if (text.StartsWith("{") && text.EndsWith("}"))
                return $"{ColorizeBrace("{", prepare)}{ColorizeVarAuto(text.Substring(1, text.Length - 2), prepare)}{ColorizeBrace("}", prepare)}";

            if (importantVars.Contains(text))
                return ColorizeImportantVar(text, prepare);
            if (keywords.Contains(text))
                return ColorizeKeyword(text, prepare);

            // The prepare flag decides whether PrepareText runs before the plain-text conversion.
            return TemplateTextBox.GetRtfString(prepare ? PrepareText(text) : text, true);
        }
        public string ColorizeVarAuto(string text)
        {
            return ColorizeVarAuto(text, true);
        }
        public string ColorizeBold(string text, bool prepare = true)
        {
            // Passes Color.Empty, so the color choice is left to the implementation.
            return ColorizeBold(text, Color.Empty, prepare);
        }
    }

    /// <summary>
    /// Holds a start and length pair, and ToString formats both for display.
    /// </summary>
    public class RtfSelector
    {
        public RtfSelector(int start, int length)
        {
            Start = start;
            Length = length;
        }

        public int Start { get; set; }
        public int Length { get; set; }

        public override string ToString()
        {
            return $"Start={Start}; Length={Length};";
        }
    }
}
