using System;
using System.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Alnotor.GlyphDesigner.LabelDesign
{
    /// <summary>
    /// The report label a DevXLabelGlyph shows, drawn onto the glyph's graphics. Written from its callers: the box
    /// its text is fitted in (CalcSize) and its drawing (the text in its font, colour and alignment; a label that is
    /// not multiline drops its line breaks, as the glyph's fitting does).
    /// </summary>
    [Serializable]
    public class PageLabelXRControl : XRLabel, IPageControl
    {
        /// <summary>
        /// As the glyph's: version 0 sizes are in the label's dpi units, others in pixels.
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// The label's box in pixels.
        /// </summary>
        public SizeF CalcSize(Graphics g)
        {
            return Version == 0 ? GraphicsUnitConverter.Convert(Size, Dpi, GraphicsDpi.Pixel) : Size;
        }

        public void DrawGraphics(Graphics g)
        {
            string text = Multiline ? Text : Text.Replace("\r\n", "").Replace("\r", "").Replace("\n", "");
            using (StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone())
            using (Brush brush = new SolidBrush(ForeColor))
            {
                if (!WordWrap)
                    format.FormatFlags |= StringFormatFlags.NoWrap;
                format.Alignment = GraphicsUnitConverter.ToHorzStringAlignment(TextAlignment);
                format.LineAlignment = GraphicsUnitConverter.ToVertStringAlignment(TextAlignment);
                g.DrawString(text, Font, brush, new RectangleF(PointF.Empty, CalcSize(g)), format);
            }
        }
    }
}
