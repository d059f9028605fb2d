/*
 * Turns coloured text fragments into RTF. Each colorize method returns a fragment that switches to
 * a colour table index and back to the default colour, and FinalizeText prepends a single header
 * holding the font table, the colour table and default settings. The header is built lazily on
 * first use and fixes which colours have indexes, so later colour and font lookups must find their
 * entries there. Type and parameter colours are in the table only when the header was built with
 * them, through ColorizeType, ColorizeParam or CreateHeaderTypeAndParam.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace Alnotor.Warehouse.Design
{
    public class RtfTextColorizer : TextColorizer
    {
        /// <summary>
        /// Font name to index in the RTF font table, filled by AddFontToTable.
        /// </summary>
        private Dictionary<String, int> fonts = new Dictionary<string, int>();
        /// <summary>
        /// Colour to index in the RTF colour table; rebuilt with the header and read by SetColor.
        /// </summary>
        private Dictionary<Color, int> colors = new Dictionary<Color, int>();

        /// <summary>
        /// Selects the size factor used by SetFontSize.
        /// </summary>
        internal bool UseOrigSize = false;

        /// <summary>
        /// Empty until CreateHeader runs; each colorize method checks it, so the first call decides
        /// whether type and parameter colours get table entries.
        /// </summary>
        private string headerRtf = "";

        #region Processing RTF

        public RtfTextColorizer()
        {
        }

        public override string ColorizeBold(string text, Color color, bool prepare)
        {
            if (String.IsNullOrEmpty(headerRtf)) CreateHeader(false);
            if (prepare)
                text = PrepareText(text);
            // \b turns bold on and \b0 turns it off around the text; \f0 selects the first font
            // table entry, the only one the header adds.
            return @"\b\f0" + TemplateTextBox.GetRtfString(text, true) + @"\b0 ";
        }

        public override string ColorizeBrace(string text, bool prepare)
        {
            if (String.IsNullOrEmpty(headerRtf)) CreateHeader(false);
            if (prepare)
                text = PrepareText(text);
            return SetColor(TextColorizer.BraceColor, colors) + TemplateTextBox.GetRtfString(text, true) + SetColor(TextColorizer.DefaultColor, colors);
        }

        public override string ColorizeFunction(string text, bool prepare)
        {
            if (String.IsNullOrEmpty(headerRtf)) CreateHeader(false);
            if (prepare)
                text = PrepareText(text);
            return SetColor(TextColorizer.FunctionColor, colors) + TemplateTextBox.GetRtfString(text, true) + SetColor(TextColorizer.DefaultColor, colors);
        }

        public override string ColorizeImportantVar(string text, bool prepare)
        {
            if (String.IsNullOrEmpty(headerRtf)) CreateHeader(false);
            if (prepare)
                text = PrepareText(text);
            return SetColor(TextColorizer.ImportantVarColor, colors) + TemplateTextBox.GetRtfString(text, true) + SetColor(TextColorizer.DefaultColor, colors);
        }

        public override string ColorizeError(string text, bool prepare)
        {
            if (String.IsNullOrEmpty(headerRtf)) CreateHeader(false);
            if (prepare)
                text = PrepareText(text);
            return SetColor(TextColorizer.ErrorColor, colors) + TemplateTextBox.GetRtfString(text, true) + SetColor(TextColorizer.DefaultColor, colors);
        }

        public override string ColorizeKeyword(string text, bool prepare)
        {
            if (String.IsNullOrEmpty(headerRtf)) CreateHeader(false);
            if (prepare)
                text = PrepareText(text);
            return SetColor(TextColorizer.KeywordColor, colors) + TemplateTextBox.GetRtfString(text, true) +  SetColor(TextColorizer.DefaultColor, colors);
        }

        public override string ColorizeTextInQuotes(string text, bool prepare)
        {
            if (String.IsNullOrEmpty(headerRtf)) CreateHeader(false);
            if (prepare)
                text = PrepareText(text);
            return SetColor(TextColorizer.TextInQuotesColor, colors) + TemplateTextBox.GetRtfString(text, true) + SetColor(TextColorizer.DefaultColor, colors);
        }

        public override string ColorizeText(string text, Color color)
        {
            if (String.IsNullOrEmpty(headerRtf)) CreateHeader();
            return SetColor(color, colors) + TemplateTextBox.GetRtfString(text, true) + SetColor(TextColorizer.DefaultColor, colors);
        }

        public string ColorizeType(string text)
        {
            // If the header already exists without type and parameter colours, SetColor finds no
            // entry for TypeColor and the dictionary indexer throws KeyNotFoundException.
            if (String.IsNullOrEmpty(headerRtf)) CreateHeader(true);
            return SetColor(TextColorizer.TypeColor, colors) + TemplateTextBox.GetRtfString(text, true) + SetColor(TextColorizer.DefaultColor, colors);
        }

        public string ColorizeParam(string text)
        {
            if (String.IsNullOrEmpty(headerRtf)) CreateHeader(true);
            return SetColor(TextColorizer.ParamColor, colors) + TemplateTextBox.GetRtfString(text, true) + SetColor(TextColorizer.DefaultColor, colors);
        }

        public void CreateHeaderTypeAndParam()
        {
            CreateHeader(true);
        }

        private void CreateHeader(bool addTypeAndParamColor = false)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@"{\rtf1\fbidis\ansi\ansicpg1251\deff0\deflang1049{\fonttbl"); //шапка

            int fcounter = 0;
            AddFontToTable(sb, this.Font, ref fcounter, fonts); //шрифт формы

            sb.Append("}\n");

            sb.Append(@"{\colortbl ;"); //перечень цветов

            // colors is replaced on every rebuild; fonts is not, and AddFontToTable overwrites its
            // entry by name.
            colors = new Dictionary<Color, int>();
            // Index 0 is the empty entry written by the ";" right after \colortbl, which RTF
            // treats as the automatic colour, so real colours start at 1: DefaultColor gets \cf1,
            // White \cf2, and so on.
            int counter = 1; //т.к. в редакторе первый индекс = 0, но это не цвет

            // A colour equal to one already added is skipped without using an index, so two roles
            // with the same colour share one index.
            AddColorToTable(sb, TextColorizer.DefaultColor, ref counter, colors);  //цвет текста по умолчанию
            AddColorToTable(sb, Color.White, ref counter, colors);  //задний фон этого рта всегда белый
            AddColorToTable(sb, TextColorizer.BraceColor, ref counter, colors);
            AddColorToTable(sb, TextColorizer.ImportantVarColor, ref counter, colors);
            AddColorToTable(sb, TextColorizer.KeywordColor, ref counter, colors);
            AddColorToTable(sb, TextColorizer.TextInQuotesColor, ref counter, colors);
            AddColorToTable(sb, TextColorizer.ErrorColor, ref counter, colors);
            AddColorToTable(sb, TextColorizer.FunctionColor, ref counter, colors);
            if (addTypeAndParamColor)
            {
                AddColorToTable(sb, TextColorizer.TypeColor, ref counter, colors);
                AddColorToTable(sb, TextColorizer.ParamColor, ref counter, colors);
            }

            sb.Append("}\n");

            sb.Append(@"\viewkind4\uc1\pard\ltrpar");
            SetDefaultSettings(sb, colors, fonts);
            headerRtf = sb.ToString();
        }

        public override string FinalizeText(string text)
        {
            if (text.StartsWith(@"{\rtf1")) return text;
            if (String.IsNullOrEmpty(headerRtf)) CreateHeader();

            // \r is dropped and each \n becomes \par plus a newline, so "a\r\nb" becomes
            // "a\par\nb"; text already starting with {\rtf1 was returned unchanged above.
            text = text.Replace("\r", "").Replace("\n", AddNewLine());
            return headerRtf + text;
        }

        public override string PrepareText(string text)
        {
            // Escapes braces for RTF; the second and fourth replacements collapse a doubled
            // escape, so "{" becomes "\{" and an already escaped "\{" stays "\{". Other
            // backslashes are left as they are.
            return text.Replace(@"{", @"\{").Replace(@"\\{", @"\{").Replace("}", @"\}").Replace(@"\\}", @"\}");
        }

        public override Image RenderImage(string text, int width, Color backColor, RtfSelector rtfSelector = null)
        {
            return Graphics_DrawRtfText.RtfToBitmap(text, this.Font, width, backColor, rtfSelector);
        }

        protected void SetDefaultSettings(StringBuilder sb, Dictionary<Color, int> colors, Dictionary<string, int> fonts)
        {
            sb.Append(SetColor(Color.Black, colors))
                .Append(SetFont(this.Font, fonts))
                .Append(SetFontSize((int)this.Font.Size));
            EndTags(sb);
        }

        protected string SetColor(Color color, Dictionary<Color, int> colors)
        {
            // The dictionary indexer throws KeyNotFoundException for a colour that is not in the
            // table.
            return "\\cf" + colors[color] + " ";
        }

        protected string SetBackColor(Color color, Dictionary<Color, int> colors)
        {
            return "\\cb" + colors[color] + " ";
        }

        protected string SetFont(Font font, Dictionary<string, int> fonts)
        {
            if (font == null) return "";
            return "\\f" + fonts[font.Name];
        }

        protected string SetFontSize(int size)
        {
            // RTF \fs counts half points, so the normal path doubles the size, e.g. 10 pt gives
            // \fs20; with UseOrigSize the factor is 1.5, giving \fs15. The caller passes Font.Size
            // cast to int, so 8.25 pt becomes 8 and then \fs16.
            if (UseOrigSize)
            return @"\fs" + (int)(size * 1.5);
            return @"\fs" + size*2;
        }

        protected string AddNewLine()
        {
            return @"\par" + "\n";
        }

        protected void EndTags(StringBuilder sb)
        {
            sb.Append(' ');
        }

        private void AddFontToTable(StringBuilder sb, Font font, ref int counter, Dictionary<string, int> fonts)
        {
            // Writes an entry such as "{\f0\fnil\fcharsetN" followed by the font name and ";}",
            // where N is the font's GDI character set.
            sb.Append("{\\f").Append(counter).Append("\\fnil\\fcharset").Append(font.GdiCharSet)
                .Append(font.Name).Append(";}");
            fonts[font.Name] = counter++;
        }

        private void AddColorToTable(StringBuilder sb, Color color, ref int counter, Dictionary<Color, int> colors)
        {
            if (colors.ContainsKey(color)) return;
            // Writes the colour as its red, green and blue components; alpha is not written.
            sb.Append(@"\red").Append(color.R).Append(@"\green").Append(color.G).Append(@"\blue").Append(color.B).Append(";");
            colors[color] = counter++;
        }
        #endregion
    }
}
