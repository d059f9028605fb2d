/*
 * Implements a clickable button embedded in text markup, whose label is its own markup template.
 * The template is parsed lazily into a text block and laid out with a measuring font chosen from
 * CSS button properties. Measure sizes the button through TextBlockSizeHelper and caches the
 * result, while Draw paints the control face, picks a text colour and centres the label
 * vertically. Visibility comes from an optional expression that is compiled once and evaluated on
 * each query. ToFormattedString writes the block back out as a button tag with its attributes and
 * template.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Alnotor.Barcoding;
using System.Text;
using Alnotor.Parsing;
using Alnotor.Parsing.Parsers;
using Alnotor.DataCollection;

namespace Alnotor.CompactForms
{
    public class ButtonBlock : TextBlock, IHardBlock, IInteractableBlock
    {
        TextBlock tb;
        CompiledExpression visibleCE;
        ITextMarkup markup;
        Font fnt;
        Font _measureDrawFont;

        AnchorStyles valign = AnchorStyles.Bottom;
        AnchorStyles halign = AnchorStyles.Left;

        /// <summary>
        /// Result of the last Measure call; Size.Empty means nothing usable is cached.
        /// </summary>
        Size lastMeasure = Size.Empty;
        int lmW = -1;
        int lmH = -1;
        /// <summary>
        /// Where the button was last drawn through Draw or DrawHover; repaints fall back to it when
        /// they are given an empty rectangle.
        /// </summary>
        Rectangle lastRectangle = Rectangle.Empty;

        public ITextMarkup RootMarkuper { get; set; }

        public string Direction { get; set; }
        public string ButtonTemplate { get; set; }

        /// <summary>
        /// The template is parsed on first access and kept, so a later change to ButtonTemplate
        /// does not reach the cached block.
        /// </summary>
        protected TextBlock TemplateTb
        {
            get
            {
                if (tb == null)
                    tb = TextBlock.Parse(this.ButtonTemplate);

                return tb;
            }
        }

        public string VisibleStr { get; set; }
        /// <summary>
        /// A null or empty VisibleStr means visible. A string wrapped in braces is parsed as a
        /// template and its first shallow expr node is compiled; anything else is parsed as a plain
        /// expression. The compiled expression is kept. When parsing or compiling fails, the button
        /// counts as visible and compiling is tried again on the next query. An evaluation that
        /// throws also counts as visible.
        /// </summary>
        public bool Visible
        {
            get
            {
                if (string.IsNullOrEmpty(VisibleStr))
                    return true;

                if (visibleCE == null)
                {
                    try
                    {
                        CodeItem cd;
                        if (VisibleStr[0] == '{' && VisibleStr[VisibleStr.Length - 1] == '}')
                            cd = TemplatesParser.Parse(VisibleStr).Body.FindFirstShallow("expr");
                        else
                            cd = ExpressionsParser.Parse(VisibleStr).Body;

                        visibleCE = CompiledExpression.Compile(cd);
                    }
                    catch
                    {
                    }
                }

                if (visibleCE == null)
                    return true;

                try
                {
                    return Convertion.ToBoolean(visibleCE.Evaluate(CompiledExpression.DefaultLocalScope));
                }
                catch
                {
                    return true;
                }
            }
        }

        public Length Width { get; set; }
        public Length Height { get; set; }

        public AnchorStyles VerticalAlignment
        {
            get
            {
                return valign;
            }
            set
            {
                valign = value;
            }
        }

        public AnchorStyles HAlignment
        {
            get
            {
                return halign;
            }
            set
            {
                halign = value;
            }
        }

        /// <summary>
        /// Uses the current style's large font when there is one, otherwise Tahoma 9 pt. A zero
        /// pixel width and height mean no explicit size, which ToFormattedString leaves out.
        /// </summary>
        public ButtonBlock()
            : base(TextBlockType.Button)
        {
            if (FormStyle.CurrentStyle.LargeFont != null)
                this.fnt = FormStyle.CurrentStyle.LargeFont;
            else
                this.fnt = new Font("Tahoma", 9.0f, FontStyle.Regular);

            Width = new Length(0, LengthUnits.Pixels);
            Height = new Length(0, LengthUnits.Pixels);
        }

        public override string DisplayedText
        {
            get
            {
                return "¶";
            }
        }

        public override string TemplatedText
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                ToFormattedString(sb);
                return sb.ToString();
            }
        }

        public override bool IsWhitespace
        {
            get
            {
                return false;
            }
        }

        public override void ToFormattedString(StringBuilder sb)
        {
            if (trimmedOut)
                return;

            sb.Append("<button");

            // Bottom is the default vertical alignment and writes no align attribute; only Top and
            // None write one.
            if (this.VerticalAlignment == AnchorStyles.Top)
                sb.Append(" align=\"top\"");
            else if (this.VerticalAlignment == AnchorStyles.None)
                sb.Append(" align=\"center\"");

            if (Direction != null)
                sb.Append(" direction=\"").Append(Direction).Append("\"");

            if (EnabledStr != null)
                sb.Append(" enabled=\"").Append(EnabledStr).Append("\"");

            if (VisibleStr != null)
                sb.Append(" visible=\"").Append(VisibleStr).Append("\"");

            // Lengths are converted to pixels against the primary screen size and written only
            // when nonzero, so a size given in another unit is written back as a pixel count.
            if (Width.ConvertToPixels(Screen.PrimaryScreen.Bounds.Width) != 0)
                sb.Append(" width=\"").Append(Width.ConvertToPixels(Screen.PrimaryScreen.Bounds.Width)).Append("\"");

            if (Height.ConvertToPixels(Screen.PrimaryScreen.Bounds.Height) != 0)
                sb.Append(" height=\"").Append(Height.ConvertToPixels(Screen.PrimaryScreen.Bounds.Height)).Append("\"");

            sb.Append(">");

            if (ButtonTemplate != null)
                sb.Append(ButtonTemplate);

            sb.Append("</button>");
        }

        /// <summary>
        /// Combines the settings with a multiply-by-37 scheme starting at 23: an alignment hash of
        /// 4 gives 23 * 37 + 4 = 855 before the next term. Null strings add no term. The template
        /// is parsed afresh and refreshed, with refresh errors ignored, so the hash also covers the
        /// parsed content.
        /// </summary>
        public override int GetHashCode()
        {
            int res = 23;
            res = res * 37 + this.VerticalAlignment.GetHashCode();

            if (Direction != null)
                res = res * 37 + Direction.GetHashCode();
            if (ButtonTemplate != null)
                res = res * 37 + ButtonTemplate.GetHashCode();

            if (EnabledStr != null)
                res = res * 37 + EnabledStr.GetHashCode();

            if (VisibleStr != null)
                res = res * 37 + VisibleStr.GetHashCode();

            res = res * 37 + Width.GetHashCode();
            res = res * 37 + Height.GetHashCode();

            var tb = TextBlock.Parse(ButtonTemplate);
            if (tb != null)
            {
                try
                {
                    tb.Refresh(null);
                }
                catch
                {
                }

                res = res * 37 + tb.GetHashCode();
            }

            return res;
        }

        public Size Measure(int width)
        {
            return Measure(width, -1);
        }
        public Size Measure(int width, int maxHeight)
        {
            return Measure(width, maxHeight, -1);
        }

        /// <summary>
        /// Invisible buttons measure as zero. A cached size is returned when one exists and either
        /// the limits match or width is int.MinValue.
        /// </summary>
        public Size Measure(int width, int maxHeight, int heightHundreedPercent)
        {
            Size res = new Size();

            if (Visible)
            {
                if ((lastMeasure != Size.Empty) &&
                    ((width == lmW && maxHeight == lmH) || width == int.MinValue))
                {
                    return lastMeasure;
                }

                // Widths over 2000 or below zero return Size.Empty and drop the cache, for example
                // 2500 or -1. int.MaxValue is the only out-of-range width that goes on to a real
                // measurement.
                if ((width > 2000) || (width < 0))
                {
                    // Расчет только по высоте, то есть запрашивают минимально возможную ширину
                    if (width != int.MaxValue)
                    {
                        // Слишком широкая кнопка | или подана случайная белиберда
                        lastMeasure = Size.Empty;
                        return Size.Empty;
                    }
                }

                // The markup must exist and be refreshed for the current form and font before the
                // size helper reads it.
                ValidateMarkuper();

                res = TextBlockSizeHelper.CalcButtonSizeSuggestion(
                            markup, Width, Height,
                            width, maxHeight, heightHundreedPercent);

                // The height suggestion is then corrected against the requested Height, using the
                // width just found.
                res.Height = TextBlockSizeHelper.CorrectButtonHeightSuggestion(Height,
                                res.Width, maxHeight, heightHundreedPercent, res.Height); 
            }
            else
            {
                res.Width = 0;
                res.Height = 0;
            }

            lastMeasure = res;
            return res;
        }

        /// <summary>
        /// Uses the current form from FormStack or, when there is none, its owner form. The markup
        /// is built from the template on first use and refreshed on every call.
        /// </summary>
        private void ValidateMarkuper()
        {
            System.Windows.Forms.Control ownerForMarkup = FormStack.Current;

            if (ownerForMarkup == null)
                ownerForMarkup = FormStack.OwnerForm;

            if (markup == null)
            {
                markup = TextMarkup.Markup(this.TemplateTb, GetMeasureDrawFont(),
                                                        ownerForMarkup, true);
                markup.Refresh(ownerForMarkup, GetMeasureDrawFont());
            }
            else
            {
                markup.Refresh(ownerForMarkup, GetMeasureDrawFont());
            }
        }

        public Rectangle LastRectangle
        {
            get
            {
                return lastRectangle;
            }
        }

        /// <summary>
        /// With rememberPosition set, the full rectangle is stored as LastRectangle before the
        /// inset. The face is then drawn one pixel inside, so (10, 20, 100, 30) becomes (11, 21,
        /// 98, 28).
        /// </summary>
        private void Draw(Graphics g, Rectangle rect, 
            bool pushed, bool hovered, bool rememberPosition)
        {
            if (!Visible)
                return;

            if (rememberPosition)
                lastRectangle = rect;

            rect = new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 2);

            var enabled = this.Enabled;
            var sclass = GetAttribute("class");

            // Рисуем точно также как и кнопки по-умолчанию
            TextMarkup.DrawControlFace(MarkuperDrawSource.Block, g, rect,
                                        sclass,
                                        enabled, pushed, hovered);

            // Цвет в перечисленном формате
            string scolor = GetAttribute("color");
            // The colour starts as the style's focus fore colour, or LightGray when disabled. A
            // color attribute that parses replaces it, and one that fails to parse leaves it.
            // Without that attribute, the CSS colour for the current class, style and state
            // replaces it, whether enabled or not.
            var c = FormStyle.CurrentStyle.ButtonFocusForeColor;

            if (!enabled)
                c = Color.LightGray;

            if (!string.IsNullOrEmpty(scolor))
            {
                try
                {
                    c = ColorConverter.ConvertFromString(scolor);
                }
                catch
                {
                }
            }
            else
            {
                // Обрабатываем CSS 3
                var cp = TextMarkup.GetCssButtonProperties(
                                                        sclass,
                                                        GetAttribute("style"),
                                                        enabled,
                                                        pushed, hovered);
                c = cp.Color;
            }

            if (markup != null)
            {
                // The label gets 3 pixels of padding on each side. It is measured in that width
                // and moved down by half the spare height, so a face 28 high with text 14 high
                // starts 7 pixels lower.
                SizeF mt = markup.MeasureText(rect.Width - 6, rect.Height);
                int midHeight = (int)(rect.Height - mt.Height) / 2;
                if (enabled)
                {
                    markup.DrawText(g, c,
                        new Rectangle(rect.Left + 3, rect.Top + midHeight,
                            rect.Width - 6, rect.Height - 6),
                        ContentAlignment.TopCenter);
                }
                else
                {
                    markup.DrawText(g, c,
                        new Rectangle(rect.Left + 3, rect.Top + midHeight,
                            rect.Width - 6, rect.Height - 6),
                        ContentAlignment.TopCenter);
                }
            }
        }

        /// <summary>
        /// Draw and DrawHover record the rectangle as LastRectangle, but DrawPushed and
        /// DrawNotPushed do not. Pushed repaints from BaseTextMarkupEvents therefore keep the
        /// position set by the last normal paint.
        /// </summary>
        public void Draw(Graphics g, Rectangle rect)
        {
            Draw(g, rect, false, false, true);
        }
        
        public void DrawNotPushed(Graphics g, Rectangle rect)
        {
            Draw(g, rect, false, false, false);
        }
        
        public void DrawPushed(Graphics g, Rectangle rect)
        {
            Draw(g, rect, true, false, false);
        }

        public void DrawHover(Graphics g, Rectangle rect)
        {
            Draw(g, rect, false, true, true);
        }

        /// <summary>
        /// The setter ignores null and the current font. A new font drops the markup, so
        /// ValidateMarkuper rebuilds it on its next call.
        /// </summary>
        public Font Font
        {
            private get
            {
                return fnt;
            }
            set
            {
                if ((fnt != value) && (value != null))
                {
                    fnt = value;
                    markup = null;
                }
            }
        }

        /// <summary>
        /// The font is worked out on the first call and then reused. If the CSS properties for the
        /// enabled, unpushed state give a font size different from Font's, a new font is made with
        /// that size cut to a whole number, so 10.5 becomes 10. Otherwise Font itself is used.
        /// </summary>
        private Font GetMeasureDrawFont()
        {
            if (_measureDrawFont != null)
                return _measureDrawFont;

            var cmProperties = TextMarkup.GetCssButtonProperties(
                                                    GetAttribute("class"),
                                                    GetAttribute("style"),
                                                    true, false, false);
            if (cmProperties.FontSize.HasValue)
            {
                if ((_measureDrawFont != null &&
                        _measureDrawFont.Size != cmProperties.FontSize.Value) ||
                        Font.Size != cmProperties.FontSize.Value)
                {
                    _measureDrawFont = new Font(Font.Name, 
                            (float)(int)cmProperties.FontSize.Value, Font.Style);
                }
                else
                {
                    _measureDrawFont = Font;
                }
            }
            else
                _measureDrawFont = this.Font;

            return _measureDrawFont;
        }

        /// <summary>
        /// Refreshes only markup that has already been built, against the current form or else the
        /// owner form; before the first Measure it does nothing.
        /// </summary>
        public void RefreshContent()
        {
            if (markup != null)
            {
                System.Windows.Forms.Control ownerForMarkup = FormStack.Current;

                if (ownerForMarkup == null)
                    ownerForMarkup = FormStack.OwnerForm;

                markup.Refresh(ownerForMarkup, GetMeasureDrawFont());
            }
        }

        /// <summary>
        /// A keycode wrapped in braces loses them, so {F1} gives F1 and {} gives an empty string.
        /// Null, empty and unbraced values come back unchanged.
        /// </summary>
        public string UnescapedKeycode
        {
            get
            {
                var keycode = GetAttribute("keycode");

                if (String.IsNullOrEmpty(keycode))
                    return keycode;

                if (keycode[0] == '{' && keycode[keycode.Length - 1] == '}')
                    return keycode.Substring(1, keycode.Length - 2);
                else
                    return keycode;
            }
        }
    }
}
