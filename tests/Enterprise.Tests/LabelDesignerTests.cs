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
