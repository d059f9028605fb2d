using DevExpress.XtraReports.UI;

namespace Alnotor.GlyphDesigner.LabelDesign
{
    /// <summary>
    /// The picture glyph over a report picture box. Written from its callers (GlyphInfo saves its image's
    /// resolution): its picture box.
    /// </summary>
    public class DevXImageGlyph : DevXGlyph
    {
        public XRPictureBox Picture
        {
            get { return XrControl as XRPictureBox; }
        }

        protected override XRControl CreateXRControl()
        {
            return new XRPictureBox();
        }
    }
}
