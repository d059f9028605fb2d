// Stand-in for DevExpress.XtraReports (DevExpress reporting): only the members the label designer (061) calls.
// A report control measures in the report's units: hundredths of an inch (100 dpi), as a control outside a report does.
// Its style holds the font; a label's text is laid out by its alignment, wrap and multiline settings. The controls are
// serializable, as the label glyphs save them (DevXGlyph.Save through XRSerializer: each control writes its properties,
// a derived control its own values by name). A table (XRTable) is rows of cells; its drawing (OnDrawContent, which
// 061's TableXRControl reaches by reflection with the control's view data) fills the given rectangle with the rows, each
// in proportion to its height, and the cells' text and borders.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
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

        Size size;

        /// <summary>A new width is told to OnSizeChanged (the cells of a table follow it).</summary>
        public Size Size
        {
            get { return size; }
            set
            {
                Size oldSize = size;
                size = value;
                if (oldSize.Height != value.Height)
                    OnHeightChanged(oldSize.Height);
                if (oldSize.Width != value.Width)
                    OnSizeChanged(new ChangeEventArgs());
            }
        }

        public int Width
        {
            get { return Size.Width; }
            set { Size = new Size(value, Size.Height); }
        }

        public int Height
        {
            get { return Size.Height; }
            set { Size = new Size(Size.Width, value); }
        }

        public Color ForeColor { get; set; } = Color.Black;

        public Color BackColor { get; set; } = Color.Transparent;

        public Color BorderColor { get; set; } = Color.Black;

        public int BorderWidth { get; set; } = 1;

        public BorderSide Borders { get; set; }

        public StyleUsing ParentStyleUsing { get; } = new StyleUsing();

        protected virtual void OnSizeChanged(ChangeEventArgs e)
        {
        }

        internal virtual void OnHeightChanged(int oldHeight)
        {
        }

        public void SuspendLayout()
        {
        }

        public void ResumeLayout()
        {
        }

        /// <summary>The control's own fields (those of the report classes) by name.</summary>
        protected internal virtual void SerializeProperties(Serialization.XRSerializer serializer)
        {
            for (Type type = GetType(); type != null; type = type.BaseType)
                if (type.Assembly == typeof(XRControl).Assembly)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        serializer.SerializeValue(type.Name + "." + field.Name, field.GetValue(this));
        }

        protected internal virtual void DeserializeProperties(Serialization.XRSerializer serializer)
        {
            for (Type type = GetType(); type != null; type = type.BaseType)
                if (type.Assembly == typeof(XRControl).Assembly)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        field.SetValue(this, serializer.DeserializeValue(type.Name + "." + field.Name, field.FieldType, field.GetValue(this)));
        }

        /// <summary>The control's box in screen pixels and a copy of its style.</summary>
        protected internal ControlViewData GetViewData()
        {
            return new ControlViewData(Rectangle.Round(new RectangleF(PointF.Empty, GraphicsUnitConverter.Convert((SizeF)Size, Dpi, GraphicsDpi.Pixel))), new XRControlStyle { Font = Font });
        }

        protected internal virtual void OnDrawContent(IGraphics graphics, RectangleF rect, ControlViewData viewData)
        {
        }

        Point location;

        /// <summary>The control's place in its band and its size.</summary>
        public Rectangle Bounds
        {
            get { return new Rectangle(location, Size); }
            set
            {
                location = value.Location;
                Size = value.Size;
            }
        }
    }

    public class Band
    {
        public List<XRControl> Controls { get; } = new List<XRControl>();
    }

    public class DetailBand : Band
    {
    }

    /// <summary>
    /// A report: its bands of controls on a page of its paper, orientation and margins. ShowPreview shows the page in
    /// a print preview window, each control drawn (OnDrawContent) in its bounds from the margins' corner; the printing
    /// system tells StartPrint as the document begins to print.
    /// </summary>
    public class XtraReport : XRControl
    {
        public PrintingSystem PrintingSystem { get; } = new PrintingSystem();

        public List<Band> Bands { get; } = new List<Band>();

        public System.Drawing.Printing.PaperKind PaperKind { get; set; }

        public string PaperName { get; set; }

        public int PageWidth { get; set; }

        public int PageHeight { get; set; }

        public bool ShowPreviewMarginLines { get; set; }

        public bool Landscape { get; set; }

        public System.Drawing.Printing.Margins Margins { get; set; } = new System.Drawing.Printing.Margins();

        public void ShowPreview()
        {
            var document = new System.Drawing.Printing.PrintDocument();
            document.DefaultPageSettings.PaperSize = new System.Drawing.Printing.PaperSize(PaperName, PageWidth, PageHeight);
            document.DefaultPageSettings.Landscape = Landscape;
            document.DefaultPageSettings.Margins = Margins;
            document.BeginPrint += (sender, e) => PrintingSystem.OnStartPrint(document);
            document.PrintPage += (sender, e) =>
            {
                foreach (Band band in Bands)
                    foreach (XRControl control in band.Controls)
                        control.OnDrawContent(new GdiGraphics(e.Graphics), new RectangleF(control.Bounds.X + e.MarginBounds.X, control.Bounds.Y + e.MarginBounds.Y, control.Width, control.Height), control.GetViewData());
            };
            using (var dialog = new System.Windows.Forms.PrintPreviewDialog { Document = document })
                dialog.ShowDialog();
        }
    }

    /// <summary>Whether a control takes each part of its style from its parent.</summary>
    [Serializable]
    public class StyleUsing
    {
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseBorders { get; set; }
        public bool UseBorderWidth { get; set; }
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseTextAlignment { get; set; }
    }

    public class ChangeEventArgs : EventArgs
    {
    }

    /// <summary>What a control is drawn with: its box in pixels, its style and font.</summary>
    public class ControlViewData
    {
        internal ControlViewData(Rectangle pixelBounds, XRControlStyle style)
        {
            PixelBounds = pixelBounds;
            Style = style;
        }

        internal Rectangle PixelBounds { get; private set; }

        public XRControlStyle Style { get; private set; }

        public Font Font
        {
            get { return Style.Font; }
        }
    }

    [Serializable]
    public class XRTableCell : XRControl
    {
        public TextAlignment TextAlignment { get; set; }
    }

    [Serializable]
    public class XRTableRow : XRControl
    {
        public List<XRTableCell> Cells { get; } = new List<XRTableCell>();
    }

    /// <summary>
    /// A table: its rows fill its height in proportion to theirs (equally while they have none), its cells lie side by
    /// side in their widths, scaled to the table's (a new width is told to OnSizeChanged, a new height to the rows); each cell's text is drawn in the table's font (its size in points, whatever the graphics' unit, zoomed by its transform) and colour by the
    /// cell's alignment, inside the table's borders, which each cell has too.
    /// </summary>
    [Serializable]
    public class XRTable : XRControl
    {
        public List<XRTableRow> Rows { get; } = new List<XRTableRow>();

        /// <summary>A new row below the given one, as high, with as many cells in the same widths; the table grows by it.</summary>
        public void InsertRowBelow(XRTableRow row)
        {
            var newRow = new XRTableRow { Height = row.Height };
            foreach (XRTableCell cell in row.Cells)
                newRow.Cells.Add(new XRTableCell { Width = cell.Width });
            Rows.Insert(Rows.IndexOf(row) + 1, newRow);
            Height += newRow.Height;
        }

        /// <summary>The rows keep filling the table: their heights in proportion to theirs, equal while they have none.</summary>
        internal override void OnHeightChanged(int oldHeight)
        {
            int rowsHeight = 0;
            foreach (XRTableRow row in Rows)
                rowsHeight += row.Height;
            if (rowsHeight != Height)
                foreach (XRTableRow row in Rows)
                    row.Height = rowsHeight > 0 ? row.Height * Height / rowsHeight : Height / Rows.Count;
        }

        protected internal override void OnDrawContent(IGraphics graphics, RectangleF rect, ControlViewData viewData)
        {
            Graphics g = ((GdiGraphics)graphics).Graphics;
            float rowsHeight = 0;
            foreach (XRTableRow row in Rows)
                rowsHeight += row.Height;
            float y = rect.Y;
            float[] m = g.Transform.Elements; // the text grows with the transform's zoom, as the cells do
            using (Pen pen = new Pen(BorderColor, BorderWidth))
            using (Brush brush = new SolidBrush(ForeColor))
            using (Font font = new Font(viewData.Font.FontFamily, viewData.Font.SizeInPoints * g.DpiY / 72 * (float)Math.Sqrt(Math.Abs(m[0] * m[3] - m[1] * m[2])), viewData.Font.Style, GraphicsUnit.Pixel))
                foreach (XRTableRow row in Rows)
                {
                    float height = rowsHeight > 0 ? rect.Height * row.Height / rowsHeight : rect.Height / Rows.Count;
                    float x = rect.X;
                    foreach (XRTableCell cell in row.Cells)
                    {
                        var cellRect = new RectangleF(x, y, Width > 0 ? rect.Width * cell.Width / Width : 0, height);
                        if (cellRect.Width > 0 && height > 0)
                        {
                            DrawText(g, cell, font, brush, cellRect);
                            if (Borders != BorderSide.None)
                                g.DrawRectangle(pen, cellRect.X, cellRect.Y, cellRect.Width, cellRect.Height);
                        }
                        x += cellRect.Width;
                    }
                    y += height;
                }
        }

        /// <summary>
        /// A cell's text in its rectangle, drawn in device pixels (libgdiplus places text drawn in another page unit
        /// wrongly): the rectangle through the graphics' transform and its page (in documents, as the table draws, or
        /// in pixels).
        /// </summary>
        static void DrawText(Graphics g, XRTableCell cell, Font font, Brush brush, RectangleF rect)
        {
            PointF[] corners = { rect.Location, new PointF(rect.Right, rect.Bottom) };
            g.Transform.TransformPoints(corners);
            float scale = g.PageScale * (g.PageUnit == GraphicsUnit.Document ? g.DpiX / GraphicsDpi.Document : 1);
            for (int i = 0; i < corners.Length; i++)
                corners[i] = new PointF(corners[i].X * scale, corners[i].Y * scale);
            var state = g.Save();
            g.ResetTransform();
            g.PageUnit = GraphicsUnit.Pixel;
            g.PageScale = 1;
            using (var format = new StringFormat { Alignment = GraphicsUnitConverter.ToHorzStringAlignment(cell.TextAlignment), LineAlignment = GraphicsUnitConverter.ToVertStringAlignment(cell.TextAlignment) })
                g.DrawString(cell.Text, font, brush, RectangleF.FromLTRB(corners[0].X, corners[0].Y, corners[1].X, corners[1].Y), format);
            g.Restore(state);
        }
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

namespace DevExpress.XtraReports.Serialization
{
    /// <summary>
    /// A report control's saved form: its type and its values by name, written and read as one binary-formatted
    /// object (Save, Load).
    /// </summary>
    [Serializable]
    public class XRSerializer
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        string typeName;

        public void SerializeValue(string name, object value)
        {
            values[name] = value;
        }

        public object DeserializeValue(string name, Type type, object defaultValue)
        {
            object value;
            return values.TryGetValue(name, out value) && (value == null || type.IsInstanceOfType(value)) ? value : defaultValue;
        }

        public static void Save(DevExpress.XtraReports.UI.XRControl control, System.IO.Stream stream)
        {
            var serializer = new XRSerializer { typeName = control.GetType().AssemblyQualifiedName };
            control.SerializeProperties(serializer);
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, serializer);
        }

        public static DevExpress.XtraReports.UI.XRControl Load(System.IO.Stream stream)
        {
            var serializer = (XRSerializer)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(stream);
            var control = (DevExpress.XtraReports.UI.XRControl)Activator.CreateInstance(Type.GetType(serializer.typeName, true), true);
            control.DeserializeProperties(serializer);
            return control;
        }
    }
}
