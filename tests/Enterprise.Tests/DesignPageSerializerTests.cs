using System;
using System.Drawing;
using Alnotor.GlyphDesigner;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The label designer's page template (061's DesignPageSerializer) with a table (TableGlyph over its report table),
    /// printed through the printing service.
    /// </summary>
    public class DesignPageSerializerTests
    {
        /// <summary>
        /// A table's panel saved in the template's XML comes back with its columns; placed on a page and bound to a
        /// list, the printing service's label drawing (PrintPageToGraphics, a label of a multi-print) fills it a row
        /// an item under its header, grows it to fit and draws the rows; a broken template is refused.
        /// </summary>
        [Fact]
        public void SavedTableComesBackAndPrintsARowAnItem()
        {
            var app = new GlyphDesignerApp();
            app.AddDesignerProviders(typeof(TableGlyph), typeof(GlyphModelDesigner), typeof(GlyphVisualDesigner));
            var page = new GlyphDesignerPage(app);
            var table = new TableGlyph();
            table.Table.Columns[0].Format = "{x.Name}";
            table.Table.Columns[1].Format = "{x.Qty}";
            page.Place(table, 0, 0);
            var serializer = new DesignPageSerializer();
            string xml = serializer.Serialize(new[] { (TransformationHostPanel)table.Parent }, page);

            var back = (TableGlyph)serializer.DeserializeVisuals(xml)[0].Restore();
            Assert.Equal("{x.Qty}", back.Table.Columns[1].Format);
            var printed = new GlyphDesignerPage(app);
            printed.NamingService.AddName(back, "Table1");
            printed.Place(back, 0, 0);
            printed.BindingTable.Add("Table1", new TableDataBinding("Table1", "Items"));
            var items = new[] { new { Name = "Молоко", Qty = 2 }, new { Name = "Хлеб", Qty = 5 } };
            using (var service = new PrintingService())
            using (var bitmap = new Bitmap(700, 300))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                service.PrintPageToGraphics(graphics, new Rectangle(0, 0, 700, 300), printed, new[] { "Items" }, new object[] { items });
                Assert.Equal("Column 1", back.Table.Rows[0].Cells[0].Text); // a new table's column title, from the caption table
                Assert.Equal("Хлеб", back.Table.Rows[2].Cells[0].Text);
                Assert.Equal("5", back.Table.Rows[2].Cells[1].Text);
                Assert.Equal(180, back.Height);
                bool dark = false; // the second item's name in the third row
                for (int x = 2; x < 60; x++)
                    for (int y = 117; y < 135; y++)
                        dark |= bitmap.GetPixel(x, y).GetBrightness() < 0.5f;
                Assert.True(dark);
            }
            Assert.Throws<InvalidOperationException>(() => serializer.DeserializeVisuals("<Alnotor xmlns=\"Alnotor.GlyphDesigner\"><TransformationPanelInfo>"));
        }

        /// <summary>
        /// The table's designer verb "Add a line" (TableVisualDesigner, with the table's model designer as the designer
        /// registers them) adds a row as high as the last one below it and grows the table and its glyph by it; a verb
        /// it does not know changes nothing.
        /// </summary>
        [Fact]
        public void AddLineVerbGrowsTheTableByARow()
        {
            var app = new GlyphDesignerApp();
            app.AddDesignerProviders(typeof(TableGlyph), typeof(TableModelDesigner), typeof(TableVisualDesigner));
            var page = new GlyphDesignerPage(app);
            var table = new TableGlyph();
            page.Place(table, 0, 0);
            var designer = (TableVisualDesigner)page.GetDesignBlockByVisual(table.Parent).VisualDesigner;

            designer.ExecuteCommand("AddRow");
            Assert.Equal(3, table.Table.Rows.Count);
            Assert.Equal(2, table.Table.Rows[2].Cells.Count);
            Assert.Equal(180, table.Height);
            designer.ExecuteCommand("AddColumn");
            Assert.Equal(3, table.Table.Rows.Count);
        }

        /// <summary>
        /// A table filled with its items (its rows close with an empty one) follows a new width of its glyph, as a
        /// label's panels are resized for another paper: its columns, half of it each, take their new widths.
        /// </summary>
        [Fact]
        public void FilledTableFollowsANewWidth()
        {
            var table = new TableGlyph();
            table.Table.FillTable(new[] { new { Name = "Молоко" } });
            table.Size = new Size(400, table.Height);
            Assert.Equal(200, table.Table.Rows[1].Cells[1].Width);
        }
    }
}
