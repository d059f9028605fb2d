/*
 * Draws a DevExpress label as a designer glyph and fits its font to the glyph's box before
 * painting. Render clones the current font, and CheckFontSize may shrink or grow it in half-point
 * steps between MinSizeFont and MaxSizeFont. The fitting follows the FitText mode, and
 * WordWrapEntirely adds a pass that shrinks the font until each word fits on one line. The label
 * then draws itself, and the cloned font is put back so that the fitted size lasts only for that
 * paint. FitTextEditor and FitTextPropertySetter let a property grid show and set FitText, and
 * MeasureStringData holds a text with its measured size.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using Alnotor.GlyphDesigner;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Special.Design;
using Special.Gui;
using System.ComponentModel;
using MultiLang;

namespace Alnotor.GlyphDesigner.LabelDesign
{
    [DefaultProperty("Label")]
    public class DevXLabelGlyph : DevXGlyph, IFontInfo
    {
        #region Fields

        /// <summary>
        /// Lower and upper point sizes used by the fitting methods. The MinSizeFont and MaxSizeFont
        /// setters clamp them to at least 4 and at most 40.
        /// </summary>
        int minSizeFont = 4;
        int maxSizeFont = 40;

        /// <summary>
        /// Font in use before Render starts fitting, kept so the paint can restore it.
        /// [NonSerialized] keeps it out of binary serialization.
        /// </summary>
        [NonSerialized]
        Font oldFont = null;

        #endregion

        #region Constructor

        public DevXLabelGlyph()
            : base()
        {
        }

        #endregion

        #region Properties

        public XRLabel Label
        {
            // Returns null when XrControl is not an XRLabel, and every member below dereferences
            // it.
            get { return XrControl as XRLabel; }
        }

        protected override XRControl CreateXRControl()
        {
            // Render and CheckFontSize cast XrControl to PageLabelXRControl, so the control
            // created here has to stay of that type.
            XRLabel xRLabel = new PageLabelXRControl();
            xRLabel.Text = TR.Translate("BLLsuw-24", "Text");
            return xRLabel;
        }

        protected override void OnSetNotFoundObject(NotFoundObject notFoundObject)
        {
            if (notFoundObject != null)
            {
                // Empty text makes CheckFontSize return at once, so a missing object is drawn
                // without any font fitting.
                Label.Text = "";
            }
        }

        /// <summary>
        /// The fitting methods write their chosen size through this property, straight into the
        /// label's style, and [XmlIgnore] keeps it from being serialized a second time.
        /// </summary>
        [XmlIgnore]
        Font Font
        {
            get { return Label.Style.Font; }
            set { Label.Style.Font = value; }
        }

        Font IFontInfo.Font
        {
            get
            {
                return Label.Style.Font;
            }
        }

        /// <summary>
        /// When 0, Render treats Size as being in the label's Dpi units and converts it to pixels.
        /// The value is also copied to the PageLabelXRControl.
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// Builds the format used for every measurement. It starts from a clone of
        /// GenericTypographic and clears LineLimit so that a partly visible last line is still
        /// counted in the height. NoWrap is added when the label does not wrap. The tab stop is
        /// eight widths of "Q" in this font.
        /// </summary>
        internal StringFormat CreateStringFormat(Font font)
        {
            TextAlignment textAlignment = Label.TextAlignment;
            bool wordWrap = Label.WordWrap;
            StringFormat stringFormat = (StringFormat.GenericTypographic.Clone() as StringFormat);
            stringFormat.FormatFlags &= ~StringFormatFlags.LineLimit;
            if (!wordWrap)
            {
                stringFormat.FormatFlags |= StringFormatFlags.NoWrap;
            }
            stringFormat.Alignment = DevExpress.XtraPrinting.GraphicsUnitConverter.ToHorzStringAlignment(textAlignment);
            stringFormat.LineAlignment = DevExpress.XtraPrinting.GraphicsUnitConverter.ToVertStringAlignment(textAlignment);
            stringFormat.SetTabStops(0.0f, new float[]
            {
                DevExpress.XtraPrinting.Native.Measurement.MeasureString("Q", font, 0, stringFormat, GraphicsUnit.Document).Width * 8f
            });
            return stringFormat;
        }

        /// <summary>
        /// Shrinks from the given font by 0.5 pt until the text, wrapped to the box width, is no
        /// taller than the box. For example, 12 pt tries 11.5 pt, 11 pt and so on. If the next step
        /// would go below minSizeFont, for example 3.5 when the minimum is 4, the minimum size is
        /// used instead.
        /// </summary>
        void DecreaseFont(Graphics g, Font font, SizeF size, string text)
        {
            float fontSize = font.Size;
            Font tmpFont;
            SizeF s;
            do
            {
                fontSize -= 0.5f;
                if (fontSize < minSizeFont)
                {
                    Font = new Font(font.Name, minSizeFont, font.Style);
                    return;
                }
                tmpFont = new Font(font.Name, fontSize, font.Style);
                var sf = CreateStringFormat(tmpFont);
                s = g.MeasureString(text, tmpFont, (int)size.Width, sf);
                sf.Dispose();
            } while (s.Height > size.Height);
            Font = tmpFont;
        }

        /// <summary>
        /// Measures against a fixed width of 1000 and also returns the height of one line, taken
        /// from "Z" in the same font and format.
        /// </summary>
        internal SizeF GetMeasureString(string text, Graphics g, Font font, out float iOneLineHeight)
        {
            var sf = CreateStringFormat(font);
            var size = g.MeasureString(text, font, 1000, sf);
            iOneLineHeight = g.MeasureString("Z", font, 1000, sf).Height;
            return size;
        }

        /// <summary>
        /// Grows from the given font by 0.5 pt while the wrapped text stays shorter than the box.
        /// For example, with a 10 pt start and a box height of 30: if 10.5 pt measures 28 and 11 pt
        /// measures 31, the loop keeps 10.5 pt. A height exactly equal to the box stops at that
        /// size, and going past maxSizeFont uses the maximum.
        /// </summary>
        void IncreaseFont(Graphics g, Font font, SizeF size, string text)
        {
            float fontSize = font.Size;
            Font fTmp = font;
            while (true)
            {
                fontSize += 0.5f;
                if (fontSize > maxSizeFont)
                {
                    Font = new Font(font.Name, maxSizeFont, font.Style);
                    return;
                }
                var tmpFont = new Font(font.Name, fontSize, font.Style);
                var sf = CreateStringFormat(tmpFont);
                var s = g.MeasureString(text, tmpFont, (int)size.Width, sf);
                sf.Dispose();
                if (s.Height == size.Height)
                {
                    Font = tmpFont;
                    return;
                }

                //размер больше -  возвращаемся к прежнему шрифту
                if (s.Height > size.Height)
                {
                    Font = fTmp;
                    return;
                }

                fTmp = tmpFont;
            }
        }

        /// <summary>
        /// Starts from Label.Font and lowers it by 0.5 pt until the single word w takes one line.
        /// That means its wrapped height is no more than one line of "Z", and either its unwrapped
        /// width fits the box or its wrapped width is below it. If nothing fits before minSizeFont,
        /// the minimum size is used.
        /// </summary>
        void DecreaseFontForWord(Graphics g, string w, SizeF size)
        {
            Font fInit = Label.Font;
            float fontSize = fInit.Size;
            Font tmpFont = fInit;
            while (true)
            {
                if (fontSize < minSizeFont)
                {
                    Font = new Font(fInit.Name, minSizeFont, fInit.Style);
                    return;
                }

                var sf = CreateStringFormat(tmpFont);
                var size0 = g.MeasureString(w, tmpFont);
                float iOneLineHeight = g.MeasureString("Z", tmpFont, (int)size.Width, sf).Height;
                var s = g.MeasureString(w, tmpFont, (int)size.Width, sf);
                float heightLine = Math.Min(size.Height, iOneLineHeight);
                sf.Dispose();

                if (s.Height <= iOneLineHeight)
                {
                    if (size0.Width <= size.Width || s.Width < size.Width)
                    {
                        // Compares references, so the font is only assigned when the loop created
                        // a smaller one.
                        if (Font != tmpFont)
                            Font = tmpFont;

                        return;
                    }
                }

                fontSize -= 0.5f;
                tmpFont = new Font(fInit.Name, fontSize, fInit.Style);
            }
        }

        /// <summary>
        /// Splits the text into the pieces that must not break: words when the label wraps, lines
        /// when it is multiline, and otherwise the whole text with its line breaks removed. Each
        /// trimmed, non-empty piece goes through DecreaseFontForWord.
        /// </summary>
        bool CheckWordWrapEntirely(Graphics g, string text, SizeF size)
        {
            bool bFit = true; ;
            if (NotMultiLine)
            {
                text = text.Replace("\r\n", "").Replace("\r", "").Replace("\n", "");
            }

            string[] strs = new string[] { text };
            if (Label.WordWrap)
            {
                strs = text.Split(new string[] { " ", "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            }
            else if (!NotMultiLine)
            {
                strs = text.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            }
            foreach (string w in strs.Select((s) => s.Trim()))
            {
                if (!string.IsNullOrEmpty(w))
                {
                    Font f = Label.Font;
                    DecreaseFontForWord(g, w, size);
                }
            }

            return bFit;
        }

        /// <summary>
        /// Uses the size from PageLabelXRControl.CalcSize as the target box. The word pass runs
        /// before the FitText check, so WordWrapEntirely can shrink the font even in NotFit mode.
        /// </summary>
        void CheckFontSize(Graphics g)
        {
            XRLabel xrLabel = Label;
            string text = xrLabel.Text;
            if (string.IsNullOrEmpty(text))
                return;

            var size = (Label as PageLabelXRControl).CalcSize(g);
            float iOneLineHeight = size.Height;
            bool bFit = true;

            if (WordWrapEntirely)
            {
                bFit = CheckWordWrapEntirely(g, text, size);
            }

            if (FitText == FitText.NotFit)
                return;

            Font fInit = Font;
            var sf = CreateStringFormat(fInit);
            var size2 = g.MeasureString(text, fInit, (int)size.Width, sf);
            sf.Dispose();
            // Text taller than the box is shrunk. Shorter text is grown only in
            // IncreaseAndDecrease mode. The word check then runs again, because a larger font can
            // push a long word past the box width.
            if (size2.Height > iOneLineHeight)
            {
                DecreaseFont(g, fInit, size, text);
            }
            else if (bFit && size2.Height < iOneLineHeight && FitText == FitText.IncreaseAndDecrease)
            {
                IncreaseFont(g, fInit, size, text);
                if (WordWrapEntirely)
                {
                    CheckWordWrapEntirely(g, text, size);
                }
            }
        }

        /// <summary>
        /// The pen is centred on the stroke, so each line is moved half the border width inward to
        /// keep it inside the box. bw / 2 is integer division: a width of 3 moves it by 1.
        /// </summary>
        void DrawBorder(Graphics g, SizeF size)
        {
            int bw = Label.BorderWidth;
            if (Label.Borders == DevExpress.XtraPrinting.BorderSide.None || bw == 0)
                return;

            var brs = Label.Borders;

            Pen p = new Pen(Color.Black, bw);
            p.DashStyle = DashStyle.Solid;
            p.Alignment = System.Drawing.Drawing2D.PenAlignment.Center;
            if ((Label.Borders & DevExpress.XtraPrinting.BorderSide.Top) == DevExpress.XtraPrinting.BorderSide.Top)
            {
                g.DrawLine(p, 0, bw / 2, size.Width, bw / 2);
            }

            if ((Label.Borders & DevExpress.XtraPrinting.BorderSide.Bottom) == DevExpress.XtraPrinting.BorderSide.Bottom)
            {
                g.DrawLine(p, 0, size.Height - bw / 2, size.Width, size.Height - bw / 2);
            }

            if ((Label.Borders & DevExpress.XtraPrinting.BorderSide.Left) == DevExpress.XtraPrinting.BorderSide.Left)
            {
                g.DrawLine(p, bw / 2, 0, bw / 2, size.Height);
            }

            if ((Label.Borders & DevExpress.XtraPrinting.BorderSide.Right) == DevExpress.XtraPrinting.BorderSide.Right)
            {
                g.DrawLine(p, size.Width - bw / 2, 0, size.Width - bw / 2, size.Height);
            }
        }

        #endregion

        #region Methods


        protected override void Render(RenderingPaintEventArgs e)
        {
            // The lock serializes renders, because fitting changes the label's font in place and
            // restores it only when drawing is done.
            lock (LockForRender)
            {

                // A clone is kept rather than the reference, since the fitting methods replace
                // Label.Style.Font.
                oldFont = (Font)Font.Clone();
                var g = e.Surface.RealSurface as Graphics;
                var size = Size;
                if (Version == 0)
                {
                    size = DevExpress.XtraPrinting.GraphicsUnitConverter.Convert(
                        Size, Label.Dpi, DevExpress.XtraPrinting.GraphicsDpi.Pixel);
                }

                var lab = XrControl as PageLabelXRControl;

                lab.Version = Version;

                CheckFontSize(g);

                if (Label.BackColor != Color.Transparent)
                {
                    var brBack = new SolidBrush(Label.BackColor);
                    g.FillRectangle(brBack, 0, 0, size.Width, size.Height);
                }

                lab.DrawGraphics(g);
                DrawBorder(g, new RectangleF(new PointF(0, 0), size), new SolidBrush(Label.BorderColor), Label.BorderWidth, Label.Borders);

                // Restores the pre-fit font so the size chosen for this paint is not kept in the
                // label's style.
                if (oldFont != null && Font != oldFont)
                {
                    Font = oldFont;
                }
            }
        }

        public FitText FitText { get; set; }

        public int MinSizeFont
        {
            get { return minSizeFont; }
            set 
            {
                // Values below 4 are raised to 4. No check is made against MaxSizeFont.
                if (value < 4)//в тестах 8, но не масштабируется ни на телефоне ни с iPhone7+ 
                {
                    value = 4;
                }
                minSizeFont = value; 
            }
        }

        public int MaxSizeFont
        {
            get { return maxSizeFont; }
            set 
            {
                // Values above 40 are lowered to 40.
                if (value > 40)
                {
                    value = 40;
                }
                maxSizeFont = value; 
            }
        }

        public bool WordWrapEntirely { get; set; }

        /// <summary>
        /// Stored as the inverse of the label's Multiline flag. When true, CheckWordWrapEntirely
        /// removes line breaks before splitting.
        /// </summary>
        public bool NotMultiLine

        {
            get { return !Label.Multiline; }
            set { Label.Multiline = !value; }
        }


        #endregion
    }

    public class FitTextEditor : System.ComponentModel.Design.ObjectSelectorEditor
    {
        public FitTextEditor()
            : base()
        {
        }

        /// <summary>
        /// Lists every FitText member except the enum's backing field value__ and Invalid, labelled
        /// by its DescriptionAttribute or else by its name. The node matching the owning glyph's
        /// current mode is selected, or NotFit when the owner is not a DevXLabelGlyph.
        /// </summary>
        protected override void FillTreeWithData(
            Selector selector, System.ComponentModel.ITypeDescriptorContext context,
            IServiceProvider provider)
        {
            base.FillTreeWithData(selector, context, provider);

            var dxLabel = (context.PropertyDescriptor as Special.Design.PropertyDescriptor)?.PropertyOwner as DevXLabelGlyph;

            var m = FitText.NotFit;
            if (dxLabel != null)
            {
                 m = dxLabel.FitText;
            }

            SelectorNode findNode = null;
            var t = typeof(FitText);
            foreach (var f in t.GetFields())
            {
                var n = f.Name;
                if (n == "value__" || n == "Invalid")
                    continue;

                var da = (System.ComponentModel.DescriptionAttribute)
                System.Attribute.GetCustomAttribute(f, typeof(System.ComponentModel.DescriptionAttribute));
                if (da != null)
                {
                    n = da.Description;
                }

                var m2 = (FitText)Enum.Parse(t, f.Name);
                var node = selector.AddNode(n, m2, null);
                if (m2 == m)
                {
                    findNode = node;
                }
            }
            selector.Sorted = true;

            if (findNode != null)
            {
                selector.SelectedNode = findNode;
            }
        }
    }

    public class FitTextPropertySetter : IPropertySetter
    {
        public FitTextPropertySetter()
            : base()
        {
        }

        /// <summary>
        /// The component must be a DevXLabelGlyph and newValue a boxed FitText. Any other
        /// component, or a null value, throws.
        /// </summary>
        public void SetProperty(object component, string propertyName, object newValue)
        {
            var g = component as DevXLabelGlyph;
            var m = (FitText)newValue;
            g.FitText = m;
        }
    }

    /// <summary>
    /// Plain serializable holder of a text and its measured width and height. Either constructor
    /// fills all three properties.
    /// </summary>
    [Serializable]
    public class MeasureStringData
    {
        public MeasureStringData(string text, float width, float height)
        {
            Text = text;
            Width = width;
            Height = height;
        }

        public MeasureStringData(string text, SizeF size)
        {
            Text = text;
            Width = size.Width;
            Height = size.Height;
        }

        public string Text { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
    }
}
