/*
 * Models a horizontal band of a label or receipt layout that is either fixed or repeated for each
 * item of a data source. The fixed or repetitive state lives in one field, which two inverse
 * properties expose. Contained glyphs are held as live references in Childs but are saved as
 * names, so FillChildNames must run before saving and Restore after loading. Both resolve names
 * through the naming service of the page that hosts the band. CreateLocationAndSize computes the
 * bounding box of a group of host panels, SetNewLocationHeigh shifts the band and its children
 * vertically, and Render draws a dashed separator along the band's lower edge.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;
using DevExpress.XtraPrinting;
using Special.Gui;

namespace Alnotor.GlyphDesigner.LabelDesign
{
    public class RepetitivePartGlyph : Glyph
    {
        private bool isOnePart;

        public RepetitivePartGlyph() { }
        public RepetitivePartGlyph(bool isOnePart) : this()
        {
            this.isOnePart = isOnePart;
        }

        public bool IsOnePart
        {
            get { return isOnePart; }
            set { isOnePart = value; }
        }
        /// <summary>
        /// Inverse view of IsOnePart; XmlSerializer ignores it, so the state is stored only once,
        /// through IsOnePart.
        /// </summary>
        [XmlIgnore]
        public bool IsRepetitivePart
        {
            get { return !isOnePart; }
            set { isOnePart = !value; }
        }

        /// <summary>
        /// Names of the contained glyphs, which is the form in which Childs is saved;
        /// FillChildNames writes it and Restore reads it.
        /// </summary>
        public string[] ChildNames { get; set; }

        private readonly List<Glyph> childs = new List<Glyph>();

        /// <summary>
        /// Live child references, which are not serialized; Restore rebuilds them from ChildNames.
        /// </summary>
        [XmlIgnore]
        public List<Glyph> Childs
        {
            get { return childs; }
        }

        private string variableName = "строка";
        private string sourcePath = string.Empty;

        public string VariableName
        {
            get => variableName;
            set
            {
                if (variableName == value)
                {
                    return;
                }

                variableName = value;
            }
        }

        public string SourcePath
        {
            get => sourcePath;
            set
            {
                if (sourcePath == value)
                {
                    return;
                }

                sourcePath = value;
            }
        }

        private readonly Pen blackPen = new Pen(Color.Black, 1.0f);

        [XmlIgnore]
        public SizeF SizeInMillimeter
        {
            get
            {
                // Size is held in units of 100 per inch and converted to millimetres, so 100 units
                // read as 25.4 mm.
                return (SizeF) GraphicsUnitConverter.Convert(Size, 100, GraphicsDpi.Millimeter);
            }
            set 
            {
                // The int casts truncate the converted size, so setting 25.45 mm gives 100.19
                // units, stores 100, and reads back as 25.4 mm.
                SizeF size = GraphicsUnitConverter.Convert(value, GraphicsDpi.Millimeter, 100);
                Size = new Size((int)size.Width, (int)size.Height); 
            }
        }

        /// <summary>
        /// The glyph must sit in a TransformationHostPanel, because that is how the design page and
        /// its naming service are found.
        /// </summary>
        public void FillChildNames()
        {
            var designPage = (Parent as TransformationHostPanel).GetDesignerPage();
            ChildNames = Childs.Select(c => designPage.NamingService.GetName(c)).ToArray();
        }

        /// <summary>
        /// Childs is cleared first so that repeated calls do not duplicate entries. ChildNames must
        /// already be set, and a name whose component is not a Glyph adds a null entry.
        /// </summary>
        public void Restore()
        {
            Childs.Clear();
            var designPage = (Parent as TransformationHostPanel).GetDesignerPage();
            foreach (var name in ChildNames)
            {
                Childs.Add(designPage.NamingService.GetComponent(name) as Glyph);
            }
        }

        protected override void Render(RenderingPaintEventArgs e)
        {
            Graphics s = e.Surface.RealSurface as Graphics;
            // Dashes of 5 units drawn and 3 skipped; the pattern is set on the shared pen on every
            // paint before the line is drawn.
            float[] pattern = { 5, 3, 5, 3 };
            blackPen.DashPattern = pattern;
            s.DrawLine(blackPen, new Point(0, Height), new Point(Width, Height));
        }

        /// <summary>
        /// Returns the top-left corner of the smallest rectangle that encloses all the panels and
        /// passes its size out; width and height first hold the largest right and bottom edges.
        /// Example: panels at (10,20) sized 30x40 and at (5,50) sized 10x10 give location (5,20),
        /// right edge 40 and bottom edge 60, hence size 35x40.
        /// </summary>
        public static Special.Drawing.Point CreateLocationAndSize(List<TransformationHostPanel> childs, out Size size)
        {
            int x = int.MaxValue, y = int.MaxValue;
            int width = int.MinValue, height = int.MinValue;
            foreach (TransformationHostPanel child in childs)
            {
                Special.Drawing.Point childLocation = child.Location;
                Size childSize = child.Size;
                if (x > childLocation.X)
                {
                    x = childLocation.X;
                }
                int right = childLocation.X + childSize.Width;
                if (width < right)
                {
                    width = right;
                }
                int bottom = childLocation.Y + childSize.Height;
                if (y > childLocation.Y)
                {
                    y = childLocation.Y;
                }
                if (height < bottom)
                {
                    height = bottom;
                }
            }

            Special.Drawing.Point locationResult = new Special.Drawing.Point(x, y);
            size = new Size(width - x, height - y);
            return locationResult;
        }

        private void SetNewLocation(Glyph glyph, int delta)
        {
            // A glyph's position is that of its host panel, so the panel is moved rather than the
            // glyph.
            var parent = glyph.Parent as TransformationHostPanel;
            Special.Drawing.Point previousLocation = parent.Location;
            // Section bands are also pinned to the left edge (X = 0), while other glyphs keep
            // their X.
            if (glyph is RepetitivePartGlyph)
            {
                parent.Location = new Point(0, previousLocation.Y + delta);
            }
            else
            {
                parent.Location = new Point(previousLocation.X, previousLocation.Y + delta);
            }
        }

        /// <summary>
        /// Moves every child first and then the band itself by the same delta; a negative delta
        /// moves them up.
        /// </summary>
        public void SetNewLocationHeigh(int delta)
        {
            foreach (var child in childs)
            {
                SetNewLocation(child, delta);
            }

            SetNewLocation(this, delta);
        }
    }
}
