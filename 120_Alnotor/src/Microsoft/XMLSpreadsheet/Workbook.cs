using System.Collections.Generic;
using Alnotor.Xml;

namespace Microsoft.XMLSpreadsheet
{
    /// <summary>
    /// The root of an XML Spreadsheet 2003 workbook: its styles by ID and its worksheets.
    /// </summary>
    public class Workbook
    {
        private StyleCollection styles = new StyleCollection();
        private List<Worksheet> worksheets = new List<Worksheet>();

        public StyleCollection Styles
        {
            get { return this.styles; }
        }

        [XmlSerializable(XmlSerializationType.EmbeddedList)]
        public List<Worksheet> Worksheets
        {
            get { return this.worksheets; }
        }
    }

    /// <summary>
    /// A style's alignment; WrapText is 1 when the cell text wraps.
    /// </summary>
    public class Alignment
    {
        public HorizontalAlignment Horizontal { get; set; }

        public VerticalAlignment Vertical { get; set; }

        public int WrapText { get; set; }

        public System.Windows.TextAlignment GetTextAlignment()
        {
            switch (Horizontal)
            {
                case HorizontalAlignment.Center:
                case HorizontalAlignment.CenterAcrossSelection:
                    return System.Windows.TextAlignment.Center;
                case HorizontalAlignment.Right:
                    return System.Windows.TextAlignment.Right;
                case HorizontalAlignment.Justify:
                    return System.Windows.TextAlignment.Justify;
                default:
                    return System.Windows.TextAlignment.Left;
            }
        }
    }

    /// <summary>
    /// One side's border of a style; Weight is its width.
    /// </summary>
    public class Border
    {
        public BorderPosition Position { get; set; }

        public BorderLineStyle LineStyle { get; set; }

        public double Weight { get; set; }
    }
}
