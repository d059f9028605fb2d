using System;
using Alnotor.GlyphDesigner;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The label designer (Alnotor.LabelDesigner, 061).
    /// </summary>
    public class LabelDesignerTests
    {
        /// <summary>
        /// Label data binding (DataBinder, as a bound glyph takes its field's value): a template's {x.Path} parts read
        /// the bound object's properties and a date comes out dd/MM/yyyy; a value bound to a property inside a
        /// structure is converted to the property's type and written back into its owner.
        /// </summary>
        [Fact]
        public void BindingFillsTemplatesAndNestedProperties()
        {
            var product = new { Name = "Молоко", Made = new DateTime(2026, 12, 1) };
            Assert.Equal("Молоко от 01/12/2026", DataBinder.ProcessTemplate(product, "{x.Name} от {x.Made}"));

            var glyph = new Glyph();
            DataBinder.BindData(glyph, "Size.Width", "120");
            Assert.Equal(120, glyph.Size.Width);
        }

        /// <summary>
        /// A shape placed on a label page (through its visual designer, as the designer registers the shapes) sits in
        /// its transformation host panel on the page and is drawn through the glyph panel's zoom and pan: a red
        /// rectangle at 10,10 is drawn at half size from the page origin, on the panel's grey ground.
        /// </summary>
        [Fact]
        public void PlacedShapeIsShownZoomedAndPanned()
        {
            var app = new GlyphDesignerApp();
            app.AddDesignerProviders(typeof(RectangleGlyph), typeof(ShapeGlyphModelDesigner), typeof(GlyphVisualDesigner));
            var page = new GlyphDesignerPage(app);
            page.DesignSurface.Bounds = new System.Drawing.Rectangle(0, 0, 400, 300);
            var shape = new RectangleGlyph { BrushColor = System.Drawing.Color.Red, Size = new System.Drawing.Size(50, 30) };
            page.Place(shape, 10, 10);
            page.SelectionService.Select(shape);
            page.DesignPanel.GlyphPanel.PageScale = 0.5f;
            page.DesignPanel.GlyphPanel.PageOrigin = new System.Drawing.Point(20, 10);

            Assert.IsType<TransformationHostPanel>(page.ComponentService.Visuals[shape].Visual);
            using (var bitmap = new System.Drawing.Bitmap(400, 300))
            using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
            {
                page.DesignSurface.ReceivePaint(new Special.Gui.RenderingPaintEventArgs(
                    new Special.Drawing.Surface(graphics), Special.Drawing.Rectangle.Infinite));
                Assert.Equal(System.Drawing.Color.LightGray.ToArgb(), bitmap.GetPixel(2, 2).ToArgb());
                Assert.Equal(System.Drawing.Color.Red.ToArgb(), bitmap.GetPixel(20 + 17, 10 + 12).ToArgb());
                Assert.NotEqual(System.Drawing.Color.Red.ToArgb(), bitmap.GetPixel(20 + 32, 10 + 12).ToArgb());
            }
        }

        public struct GlyphSize
        {
            public int Width { get; set; }
        }

        public class Glyph
        {
            public GlyphSize Size { get; set; }
        }
    }
}
