using System.Drawing;
using DevExpress.XtraReports.UI;

namespace Alnotor.GlyphDesigner.LabelDesign
{
    /// <summary>
    /// The older barcode glyph over a report barcode control, which a saved page may still hold (a turned one is
    /// restored as a rotated panel). Written from its callers (GlyphInfo, TransformationPanelInfo): its barcode
    /// control and the measure of its text.
    /// </summary>
    public class DevXBarCodeGlyph : DevXGlyph
    {
        public XRBarCode BarCode
        {
            get { return XrControl as XRBarCode; }
        }

        protected override XRControl CreateXRControl()
        {
            return new XRBarCode();
        }

        /// <summary>
        /// As the text label's: the text measured against a 1000 width, the height of one line through iOneLineHeight.
        /// </summary>
        internal SizeF GetMeasureString(string text, Graphics g, Font font, out float iOneLineHeight)
        {
            StringFormat sf = StringFormat.GenericTypographic;
            iOneLineHeight = g.MeasureString("Z", font, 1000, sf).Height;
            return g.MeasureString(text, font, 1000, sf);
        }
    }
}
