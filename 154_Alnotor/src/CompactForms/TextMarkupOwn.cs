using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// The client's own text markup (written from its callers: the forms, the list items, OwnTextMarkupEvents and 142's
    /// TextMarkupCss, which derives from it): the plainest layout of a block tree with System.Drawing. The blocks give
    /// characters with the font, colour and align of their tags (b, i, u, r, a colour, size, align); br and hr break the
    /// line; button, image and input blocks are boxes they measure and draw themselves. Lines wrap at spaces (at a
    /// character where a word is wider than the line). No CSS layout: that is 142's TextMarkupCss over the HtmlRenderer
    /// fork, not built.
    /// </summary>
    public class TextMarkupOwn : ITextMarkup
    {
        private struct Line
        {
            public int Start, End;
            public float Width, Height;
        }

        private static readonly Bitmap measureBitmap = new Bitmap(1, 1);
        private static readonly Graphics measureGraphics = Graphics.FromImage(measureBitmap);
        private static readonly Dictionary<Font, Dictionary<char, float>> measureTables = new Dictionary<Font, Dictionary<char, float>>();
        private static StringFormat measureFormat;

        private readonly TextBlock rootTextBlock;
        private readonly bool trimmed;
        private Font font;
        private System.Windows.Forms.Control control;
        private readonly List<MarkupCharStyle> chars = new List<MarkupCharStyle>();
        private readonly List<ContentAlignment?> aligns = new List<ContentAlignment?>();
        private readonly List<KeyValuePair<IHardBlock, Rectangle>> drawnBlocks = new List<KeyValuePair<IHardBlock, Rectangle>>();
        private readonly OwnTextMarkupEvents events = new OwnTextMarkupEvents();
        private InplaceContextStorage contextStorage;
        private string text;

        public TextMarkupOwn(TextBlock textBlock, Font font, System.Windows.Forms.Control control, bool trim)
        {
            rootTextBlock = textBlock ?? new TextTextBlock(string.Empty);
            trimmed = trim;
            if (trim)
            {
                rootTextBlock.BeforeTrim();
                rootTextBlock.TrimStart();
                rootTextBlock.TrimEnd();
            }
            events.SetMarkup(this);
            Refresh(control, font);
        }

        public bool Trimmed { get { return trimmed; } }

        public uint MaxLinesCount { get; set; }

        public bool CharWrapEnabled { get; set; }

        public TextBlock RootTextBlock { get { return rootTextBlock; } }

        public string ParsedTemplate { get { return rootTextBlock.TemplatedText; } }

        public System.Windows.Forms.Control MarkuperControl { get { return control; } }

        public ITextMarkupEvents EventsInterface { get { return events; } }

        public InplaceContextStorage ContextStorage
        {
            get
            {
                if (contextStorage == null)
                    contextStorage = new InplaceContextStorage(this);
                return contextStorage;
            }
        }

        public MarkupCharStyle this[int charIndex] { get { return chars[charIndex]; } }

        /// <summary>
        /// The characters of the blocks as they show now (after their refresh); true when the text changed.
        /// </summary>
        public virtual bool Refresh(System.Windows.Forms.Control control, Font font)
        {
            this.control = control;
            this.font = font;
            chars.Clear();
            aligns.Clear();
            StringBuilder sb = new StringBuilder();
            AddBlock(rootTextBlock, font, Color.Empty, null, sb);
            string newText = sb.ToString();
            bool changed = newText != text;
            text = newText;
            return changed;
        }

        private void AddBlock(TextBlock block, Font blockFont, Color color, ContentAlignment? align, StringBuilder sb)
        {
            HtmlTextBlock html = block as HtmlTextBlock;
            if (html != null)
            {
                blockFont = HtmlFont(html, blockFont);
                if (html.Color.HasValue)
                    color = html.Color.Value;
                if (html.HasAlign)
                    align = html.ContentAlign;
            }
            if (block is IHardBlock || block is IInplaceHardBlock)
            {
                AddChar('\uFFFC', blockFont, color, align, block, sb);
                return;
            }
            if (block.ChildCount > 0)
            {
                foreach (TextBlock child in block.EnumerateInnerBlocks())
                    AddBlock(child, blockFont, color, align, sb);
                return;
            }
            HrTextBlock hr = block as HrTextBlock;
            if (hr != null)
            {
                AddChar('\n', blockFont, hr.Color, align, hr, sb);
                return;
            }
            foreach (char c in block.DisplayedText)
                if (c != '\r')
                    AddChar(c, blockFont, color, align, null, sb);
        }

        private static Font HtmlFont(HtmlTextBlock html, Font baseFont)
        {
            FontStyle style = baseFont.Style;
            switch (html.HtmlType)
            {
                case HtmlTextBlockType.Regular: style = FontStyle.Regular; break;
                case HtmlTextBlockType.Bold: style |= FontStyle.Bold; break;
                case HtmlTextBlockType.Italic: style |= FontStyle.Italic; break;
                case HtmlTextBlockType.Underline: style |= FontStyle.Underline; break;
            }
            float size = html.FontSize.HasValue ? html.CalcFontSize(baseFont.Size) : baseFont.Size;
            if (size <= 0)
                size = baseFont.Size;
            if (style == baseFont.Style && size == baseFont.Size)
                return baseFont;
            return new Font(baseFont.FontFamily, size, style);
        }

        private void AddChar(char c, Font charFont, Color color, ContentAlignment? align, object tag, StringBuilder sb)
        {
            MarkupCharStyle cs = new MarkupCharStyle();
            cs.font = charFont;
            cs.color = color;
            cs.tag = tag;
            cs.isHardBlock = tag is IHardBlock;
            cs.height = charFont.GetHeight(measureGraphics);
            cs.width = c == '\n' ? 0 : CharWidth(charFont, c);
            chars.Add(cs);
            aligns.Add(align);
            sb.Append(c);
        }

        private static Dictionary<char, float> GetMeasureTable(Font font)
        {
            Dictionary<char, float> table;
            lock (measureTables)
                if (!measureTables.TryGetValue(font, out table))
                    measureTables[font] = table = new Dictionary<char, float>();
            return table;
        }

        /// <summary>
        /// A character's width in the font, measured the first time it is asked for.
        /// </summary>
        private static float CharWidth(Font font, char c)
        {
            Dictionary<char, float> table = GetMeasureTable(font);
            float w;
            lock (measureGraphics)
            {
                if (!table.TryGetValue(c, out w))
                {
                    if (measureFormat == null)
                    {
                        measureFormat = new StringFormat(StringFormat.GenericTypographic);
                        measureFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                    }
                    table[c] = w = measureGraphics.MeasureString(c.ToString(), font, PointF.Empty, measureFormat).Width;
                }
            }
            return w;
        }

        public Dictionary<char, float> MeasureTable(Font font, System.Windows.Forms.Control control)
        {
            return GetMeasureTable(font);
        }

        private SizeF HardBlockSize(int index, int width)
        {
            object tag = chars[index].tag;
            IInteractableBlock interactable = tag as IInteractableBlock;
            if (interactable != null)
            {
                interactable.Font = chars[index].font;
                return interactable.Measure(width);
            }
            IInplaceHardBlock inplace = tag as IInplaceHardBlock;
            if (inplace != null)
                return inplace.Measure(width, int.MaxValue, ((TextBlock)tag).GetAttribute("id"), ContextStorage, false);
            return SizeF.Empty;
        }

        private bool IsBox(int index)
        {
            return chars[index].tag is IInteractableBlock || chars[index].tag is IInplaceHardBlock;
        }

        /// <summary>
        /// Breaks the characters into lines no wider than width (no limit when width is not positive).
        /// </summary>
        private List<Line> Layout(int width)
        {
            List<Line> lines = new List<Line>();
            float limit = width > 0 ? width : float.MaxValue;
            int start = 0;
            while (start < chars.Count || lines.Count == 0)
            {
                Line line = new Line { Start = start, End = start };
                int lastSpace = -1;
                float x = 0, h = font.GetHeight(measureGraphics);
                int i = start;
                for (; i < chars.Count; i++)
                {
                    char c = text[i];
                    if (c == '\n')
                        break;
                    SizeF size = IsBox(i) ? HardBlockSize(i, width) : new SizeF(chars[i].width, chars[i].height);
                    if (x + size.Width > limit && i > start)
                    {
                        if (lastSpace > start && !CharWrapEnabled)
                            i = lastSpace + 1;
                        break;
                    }
                    if (c == ' ')
                        lastSpace = i;
                    x += size.Width;
                    h = Math.Max(h, size.Height);
                }
                line.End = i;
                line.Width = 0;
                for (int j = start; j < i; j++)
                    line.Width += IsBox(j) ? HardBlockSize(j, width).Width : chars[j].width;
                line.Height = h;
                lines.Add(line);
                start = i < chars.Count && text[i] == '\n' ? i + 1 : i;
                if (start >= chars.Count && !(i < chars.Count && text[i] == '\n'))
                    break;
                if (MaxLinesCount > 0 && lines.Count >= MaxLinesCount)
                    break;
            }
            return lines;
        }

        public virtual SizeF MeasureText(int width)
        {
            return MeasureText(width, 0);
        }

        public virtual SizeF MeasureText(int width, int maxHeight)
        {
            float w = 0, h = 0;
            foreach (Line line in Layout(width))
            {
                if (maxHeight > 0 && h > 0 && h + line.Height > maxHeight)
                    break;
                w = Math.Max(w, line.Width);
                h += line.Height;
            }
            return new SizeF(w, h);
        }

        public virtual SizeF MeasureText(int width, int maxHeight, Color foreColor, ContentAlignment sf)
        {
            return MeasureText(width, maxHeight);
        }

        public virtual SizeF MeasureText(Color foreColor, RectangleF rect, ContentAlignment sf)
        {
            return MeasureText((int)rect.Width, (int)rect.Height);
        }

        public virtual SizeF MeasureText(int width, int maxHeight, int padLeft, int padRight, int padTop, int padBottom)
        {
            SizeF size = MeasureText(width - padLeft - padRight, maxHeight > 0 ? maxHeight - padTop - padBottom : maxHeight);
            return new SizeF(size.Width + padLeft + padRight, size.Height + padTop + padBottom);
        }

        public virtual void DrawText(Graphics g, Color foreColor, RectangleF rect, ContentAlignment sf)
        {
            List<Line> lines = Layout((int)rect.Width);
            float total = 0;
            foreach (Line line in lines)
                total += line.Height;
            float y = rect.Top;
            if ((sf & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0)
                y += (rect.Height - total) / 2;
            else if ((sf & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
                y += rect.Height - total;
            drawnBlocks.Clear();
            foreach (Line line in lines)
            {
                if (rect.Height > 0 && y > rect.Bottom)
                    break;
                ContentAlignment align = line.End > line.Start && aligns[line.Start].HasValue ? aligns[line.Start].Value : sf;
                float x = rect.Left;
                if ((align & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
                    x += (rect.Width - line.Width) / 2;
                else if ((align & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
                    x += rect.Width - line.Width;
                DrawLine(g, foreColor, line, x, y, rect);
                y += line.Height;
            }
        }

        private void DrawLine(Graphics g, Color foreColor, Line line, float x, float y, RectangleF rect)
        {
            int i = line.Start;
            if (i < chars.Count && i == line.End && chars[i].tag is HrTextBlock)
            {
                HrTextBlock hr = (HrTextBlock)chars[i].tag;
                using (Pen pen = new Pen(hr.Color, hr.Width))
                    g.DrawLine(pen, rect.Left, y + line.Height / 2, rect.Right, y + line.Height / 2);
            }
            while (i < line.End)
            {
                if (IsBox(i))
                {
                    SizeF size = HardBlockSize(i, (int)rect.Width);
                    Rectangle r = new Rectangle((int)x, (int)y, (int)size.Width, (int)size.Height);
                    if (chars[i].tag is IInteractableBlock)
                    {
                        ((IInteractableBlock)chars[i].tag).Draw(g, r);
                        if (chars[i].tag is IHardBlock)
                            drawnBlocks.Add(new KeyValuePair<IHardBlock, Rectangle>((IHardBlock)chars[i].tag, r));
                    }
                    else
                        ((IInplaceHardBlock)chars[i].tag).Draw(g, r, ContextStorage);
                    x += size.Width;
                    i++;
                    continue;
                }
                // one run of characters of the same font and colour
                int j = i;
                float w = 0;
                while (j < line.End && !IsBox(j) && chars[j].font == chars[i].font && chars[j].color == chars[i].color)
                    w += chars[j++].width;
                Color c = chars[i].color.IsEmpty ? foreColor : chars[i].color;
                using (SolidBrush brush = new SolidBrush(c))
                    g.DrawString(text.Substring(i, j - i), chars[i].font, brush, x, y, measureFormat);
                x += w;
                i = j;
            }
        }

        public virtual IHardBlock GetButtonForPosition(Point pt)
        {
            IHardBlock block;
            Rectangle rect;
            GetButtonForPosition(pt, out block, out rect);
            return block;
        }

        /// <summary>
        /// The button or image block drawn last at the point, with its rectangle.
        /// </summary>
        public void GetButtonForPosition(Point pt, out IHardBlock block, out Rectangle rect)
        {
            foreach (KeyValuePair<IHardBlock, Rectangle> drawn in drawnBlocks)
                if (drawn.Value.Contains(pt))
                {
                    block = drawn.Key;
                    rect = drawn.Value;
                    return;
                }
            block = null;
            rect = Rectangle.Empty;
        }

        public virtual void UpdateContextClass(IInplaceControlContext ctx, string pseduClass)
        {
        }

        public virtual void UpdateCssBoxPseudoClass(string normalClass, string pseduClass)
        {
        }

        public virtual void ResetAfterLayoutControls()
        {
        }

        public override string ToString()
        {
            return text;
        }

        /// <summary>
        /// The static face of the own markup (TextMarkup.Markuper): makes TextMarkupOwn markups, measures plain text
        /// and keeps the CSS classes the client defines (name → property → value; no cascade, no selectors but the
        /// class name). 142's TextMarkupCssStatic derives from it.
        /// </summary>
        public class TextMarkupOwnStatic : CompactForms.TextMarkupOwnStatic
        {
            private static readonly Dictionary<string, Dictionary<string, string>> cssClasses =
                new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

            public TextMarkupOwnStatic()
            {
            }

            public override SizeF MeasureTextOnlyText(string text, Font font, System.Windows.Forms.Control control, Graphics g, int width)
            {
                lock (measureGraphics)
                    return (g ?? measureGraphics).MeasureString(text, font, width);
            }

            public override ITextMarkup Markup(TextBlock textBlock, Font font, System.Windows.Forms.Control control, Graphics g, bool trim)
            {
                return new TextMarkupOwn(textBlock, font, control, trim);
            }

            public override ITextMarkup Markup(string text, Font font, System.Windows.Forms.Control control, bool trim)
            {
                return Markup(text, font, control, null, trim);
            }

            public override ITextMarkup Markup(TextBlock textBlock, Font font, System.Windows.Forms.Control control, bool trim)
            {
                return Markup(textBlock, font, control, null, trim);
            }

            public override Dictionary<char, float> GetMeasureTable(Font font, System.Windows.Forms.Control control)
            {
                return TextMarkupOwn.GetMeasureTable(font);
            }

            /// <summary>
            /// The face of a button or control: the class's background (or the one given, or the style's) in a frame.
            /// </summary>
            public override void DrawControlFace(MarkuperDrawSource src, Graphics g, Rectangle rect, string faceStyle, Color backgroundColor)
            {
                if (backgroundColor.IsEmpty)
                {
                    IDictionary<string, string> props = GetClassCssProperties(faceStyle ?? string.Empty);
                    string value;
                    backgroundColor = props != null && props.TryGetValue("background-color", out value)
                        ? GetCssColor(value) : FormStyle.CurrentStyle.MainBackColor;
                }
                using (SolidBrush brush = new SolidBrush(backgroundColor))
                    g.FillRectangle(brush, rect);
                using (Pen pen = new Pen(FormStyle.CurrentStyle.ButtonForeColor))
                    g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }

            public override string GetControlClassName(string controlClass, string defaultClass, bool enabled, bool pushed, bool hover)
            {
                string name = string.IsNullOrEmpty(controlClass) ? defaultClass : controlClass;
                string suffix = TextMarkup.GetPseudoClassSuffix(enabled, pushed, hover);
                return suffix.Length > 0 && HasGlobalCssStyle(name + ":" + suffix) ? name + ":" + suffix : name;
            }

            public override bool HasGlobalCssStyle(string className)
            {
                return className != null && cssClasses.ContainsKey(className.TrimStart('.'));
            }

            /// <summary>
            /// Rules of the form ".name { property: value; ... }".
            /// </summary>
            public override void DefineCssStyle(string styleDef)
            {
                foreach (string rule in styleDef.Split('}'))
                {
                    int open = rule.IndexOf('{');
                    if (open < 0)
                        continue;
                    foreach (string name in rule.Substring(0, open).Split(','))
                    {
                        Dictionary<string, string> props;
                        string key = name.Trim().TrimStart('.');
                        if (!cssClasses.TryGetValue(key, out props))
                            cssClasses[key] = props = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        ParseStyle(rule.Substring(open + 1), props);
                    }
                }
            }

            private static void ParseStyle(string style, IDictionary<string, string> props)
            {
                foreach (string decl in style.Split(';'))
                {
                    int colon = decl.IndexOf(':');
                    if (colon > 0)
                        props[decl.Substring(0, colon).Trim()] = decl.Substring(colon + 1).Trim();
                }
            }

            public override IDictionary<string, string> GetClassCssProperties(string className)
            {
                Dictionary<string, string> props;
                return className != null && cssClasses.TryGetValue(className.TrimStart('.'), out props) ? props : null;
            }

            /// <summary>
            /// The class's properties with the inline style over them; null when there are none.
            /// </summary>
            public override IDictionary<string, object> GetGlobalCssStyleProperties(string className, string styleAttribute)
            {
                Dictionary<string, string> props = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                IDictionary<string, string> classProps = GetClassCssProperties(className);
                if (classProps != null)
                    foreach (KeyValuePair<string, string> p in classProps)
                        props[p.Key] = p.Value;
                if (!string.IsNullOrEmpty(styleAttribute))
                    ParseStyle(styleAttribute, props);
                if (props.Count == 0)
                    return null;
                Dictionary<string, object> result = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                foreach (KeyValuePair<string, string> p in props)
                    result[p.Key] = p.Value;
                return result;
            }

            public override Color GetCssColor(string strColor)
            {
                return ColorConverter.ConvertFromString(strColor.Trim());
            }

            public override void ResetCssStyles()
            {
                cssClasses.Clear();
            }
        }
    }

    /// <summary>
    /// The graphics a markup draws into for a control (written from its caller, TemplateController): the control's
    /// own, or a memory image of the rectangle.
    /// </summary>
    public class TextMarkupGraphicsCommon : ITextMarkupGraphics
    {
        private readonly System.Windows.Forms.Control control;
        private Bitmap memoryImage;

        public TextMarkupGraphicsCommon(System.Windows.Forms.Control control)
        {
            this.control = control;
        }

        public System.Windows.Forms.Control InplaceParentControl { get { return control; } }

        public Graphics CreateBackgroundMemoryGraphics(Rectangle r)
        {
            return CreateMemoryGraphics(r, true);
        }

        public Graphics CreateMemoryGraphics(Rectangle r)
        {
            return CreateMemoryGraphics(r, false);
        }

        public Graphics CreateMemoryGraphics(Rectangle r, bool paintBackgorund)
        {
            if (memoryImage != null)
                memoryImage.Dispose();
            memoryImage = new Bitmap(Math.Max(1, r.Width), Math.Max(1, r.Height));
            Graphics g = Graphics.FromImage(memoryImage);
            if (paintBackgorund)
                g.Clear(control.BackColor.IsEmpty ? FormStyle.CurrentStyle.MainBackColor : control.BackColor);
            return g;
        }

        public Image GetMemoryImage()
        {
            return memoryImage;
        }

        public Graphics CreateControlGraphics(Rectangle r)
        {
            Graphics g = control.CreateGraphics();
            g.SetClip(r);
            return g;
        }
    }
}
