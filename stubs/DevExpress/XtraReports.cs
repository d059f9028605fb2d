// Stand-in for DevExpress.XtraReports (DevExpress reporting): only the members the label designer (061) calls.
// A report control measures in the report's units: hundredths of an inch (100 dpi), as a control outside a report does.
// Its style holds the font; a label's text is laid out by its alignment, wrap and multiline settings. The controls are
// serializable, as the label glyphs save them (DevXGlyph.Save).
using System;
using System.Drawing;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    [Serializable]
    public class XRControlStyle
    {
        public Font Font { get; set; } = new Font(FontFamily.GenericSansSerif, 9.75f);
    }

    [Serializable]
    public class XRControl
    {
        public float Dpi
        {
            get { return 100f; }
        }

        public XRControlStyle Style { get; } = new XRControlStyle();

        public Font Font
        {
            get { return Style.Font; }
            set { Style.Font = value; }
        }

        string text = "";

        /// <summary>No text is empty text.</summary>
        public string Text
        {
            get { return text; }
            set { text = value ?? ""; }
        }

        public Size Size { get; set; }

        public Color ForeColor { get; set; } = Color.Black;

        public Color BackColor { get; set; } = Color.Transparent;

        public Color BorderColor { get; set; } = Color.Black;

        public int BorderWidth { get; set; } = 1;

        public BorderSide Borders { get; set; }
    }

    [Serializable]
    public class XRLabel : XRControl
    {
        public TextAlignment TextAlignment { get; set; }

        public bool WordWrap { get; set; } = true;

        public bool Multiline { get; set; }
    }

    public enum XRBarCodeOrientation
    {
        Normal,
        RotateClockwise,
        UpsideDown,
        RotateCounterclockwise
    }

    /// <summary>A barcode control: its text shown under the bars or not, turned by its orientation.</summary>
    [Serializable]
    public class XRBarCode : XRControl
    {
        public XRBarCodeOrientation Orientation { get; set; }

        public bool ShowText { get; set; } = true;
    }

    [Serializable]
    public class XRPictureBox : XRControl
    {
        public Image Image { get; set; }
    }
}
