using System;
using System.Linq;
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

        /// <summary>
        /// A text label (DevXLabelGlyph over its report label) draws its background, its text in black and its
        /// border inside its box, and keeps its font through the fitting; a bound object not found blanks its text.
        /// </summary>
        [Fact]
        public void TextLabelDrawsItsTextAndBlanksWhenNotFound()
        {
            var label = new Alnotor.GlyphDesigner.LabelDesign.DevXLabelGlyph { Version = 1, Size = new System.Drawing.Size(120, 40) };
            label.FitText = Alnotor.GlyphDesigner.LabelDesign.FitText.OnlyDecrease;
            label.Label.Text = "WWWW WWWW WWWW WWWW";
            label.Label.BackColor = System.Drawing.Color.White;
            label.Label.Borders = DevExpress.XtraPrinting.BorderSide.All;
            var font = label.Label.Font;
            using (var bitmap = new System.Drawing.Bitmap(200, 100))
            using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
            {
                label.ReceivePaint(new Special.Gui.RenderingPaintEventArgs(
                    new Special.Drawing.Surface(graphics), Special.Drawing.Rectangle.Infinite));
                Assert.Equal(System.Drawing.Color.White.ToArgb(), bitmap.GetPixel(100, 38).ToArgb());
                Assert.Equal(System.Drawing.Color.Black.ToArgb(), bitmap.GetPixel(60, 0).ToArgb());
                Assert.Equal(0, bitmap.GetPixel(150, 50).ToArgb());
                bool dark = false;
                for (int x = 2; x < 118; x++)
                    for (int y = 2; y < 38; y++)
                        dark |= bitmap.GetPixel(x, y).GetBrightness() < 0.5f;
                Assert.True(dark);
            }
            Assert.Equal(font, label.Label.Font);

            DataBinder.BindData(label, "Label.Text", "7");
            Assert.Equal("7", label.Label.Text);
            label.NotFoundObject = new NotFoundObject("Code");
            Assert.Equal("", label.Label.Text);
        }

        /// <summary>
        /// A barcode (ZintBarcodeGlyph) placed on a label page is saved with its panel (TransformationPanelInfo, the
        /// page template's part; the whole DesignPageInfo reads the page's printer settings, which Mono refuses with no
        /// printer installed): the symbology and text that the template's XML leaves out come back from its saved
        /// data, and the barcode draws its DataMatrix bars, Module pixels a module, at its box's left.
        /// </summary>
        [Fact]
        public void BarcodeComesBackWithItsPanelAndDrawsItsBars()
        {
            var app = new GlyphDesignerApp();
            app.AddDesignerProviders(typeof(Alnotor.GlyphDesigner.LabelDesign.ZintBarcodeGlyph), typeof(GlyphModelDesigner), typeof(GlyphVisualDesigner));
            var page = new GlyphDesignerPage(app);
            var barcode = new Alnotor.GlyphDesigner.LabelDesign.ZintBarcodeGlyph(ZintNet.Symbology.DataMatrix)
            {
                TextToEncode = "4601234567893", Module = 4, Size = new System.Drawing.Size(100, 100)
            };
            page.Place(barcode, 10, 10);

            var info = new TransformationPanelInfo((TransformationHostPanel)barcode.Parent, page);
            // as the template's XML gives the glyph back: without the settings it leaves out
            info.GlyphInfo.Glyph = new Alnotor.GlyphDesigner.LabelDesign.ZintBarcodeGlyph();
            var read = (Alnotor.GlyphDesigner.LabelDesign.ZintBarcodeGlyph)info.Restore();

            Assert.Equal(ZintNet.Symbology.DataMatrix, read.SymbolID);
            Assert.Equal("4601234567893", read.TextToEncode);
            Assert.Equal(barcode.Size, read.Size);
            using (var bitmap = new System.Drawing.Bitmap(100, 100))
            using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
            {
                read.ReceivePaint(new Special.Gui.RenderingPaintEventArgs(
                    new Special.Drawing.Surface(graphics), Special.Drawing.Rectangle.Infinite));
                Assert.Equal(System.Drawing.Color.Black.ToArgb(), bitmap.GetPixel(1, 20).ToArgb());
                Assert.Equal(0, bitmap.GetPixel(90, 20).ToArgb());
            }
        }

        /// <summary>
        /// A label page printed (PagePrintingDocument over the page's print document): each printed page draws the
        /// label's glyphs in the page's units from the margins' corner, a rectangle at 10,10 of 50 x 30 in its colour
        /// and nothing beside it; a print document needs its page. Mono's PrintDocument.Print refuses with no printer
        /// installed (PageSettings.PaperSize), so the page is printed on the Graphics a print controller hands over,
        /// a bitmap's.
        /// </summary>
        [Fact]
        public void PrintedPageDrawsTheLabel()
        {
            var app = new GlyphDesignerApp();
            app.AddDesignerProviders(typeof(RectangleGlyph), typeof(ShapeGlyphModelDesigner), typeof(GlyphVisualDesigner));
            var page = new GlyphDesignerPage(app);
            page.Place(new RectangleGlyph { BrushColor = System.Drawing.Color.Red, Size = new System.Drawing.Size(50, 30) }, 10, 10);
            var document = new PrintedPage(page);
            using (var bitmap = new System.Drawing.Bitmap(200, 100))
            using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
            {
                var bounds = new System.Drawing.Rectangle(0, 0, 200, 100);
                document.PrintOn(new System.Drawing.Printing.PrintPageEventArgs(graphics, bounds, bounds, new System.Drawing.Printing.PageSettings()));
                Assert.Equal(System.Drawing.Color.Red.ToArgb(), bitmap.GetPixel(34, 24).ToArgb());
                Assert.NotEqual(System.Drawing.Color.Red.ToArgb(), bitmap.GetPixel(64, 24).ToArgb());
                Assert.NotEqual(System.Drawing.Color.Red.ToArgb(), bitmap.GetPixel(34, 44).ToArgb());
            }
            Assert.Throws<ArgumentNullException>(() => new PagePrintingDocument(null));
        }

        /// <summary>
        /// A label page's print preview (PrintingService.ShowPrintPreview over the report stand-in's preview window), on
        /// a machine with a printer (a CUPS queue, LabelPrinter; a page reads its printer's paper): the template's text
        /// bound to a value shows the value on the previewed page at its place at the page's top left, the page's right part and
        /// bottom stay blank, and the previewed document bears the page's name. Closing the window leaves nothing modal open.
        /// </summary>
        [Fact]
        public void PrintPreviewShowsTheBoundLabel()
        {
            string name = null;
            System.Drawing.Bitmap shown = null;
            Exception failed = null;
            using (var printer = new LabelPrinter())
            {
                var thread = new System.Threading.Thread(() =>
                {
                    try
                    {
                        using (var service = new PrintingService())
                        {
                            service.DesignerApp.AddDesignerProviders(typeof(Alnotor.GlyphDesigner.LabelDesign.DevXLabelGlyph), typeof(Alnotor.GlyphDesigner.LabelDesign.DevXGlyphModelDesigner), typeof(GlyphVisualDesigner));
                            service.DesignerApp.AddDesignerProviders(typeof(Alnotor.GlyphDesigner.LabelDesign.ZintBarcodeGlyph), typeof(GlyphModelDesigner), typeof(GlyphVisualDesigner));
                            using (var page = service.DeserializePage(PrintServerGraphicLabelTests.MakeTemplate("Label")))
                            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
                            {
                                page.DocumentName = "Shelf label";
                                page.BindData(new[] { "Barcode" }, new object[] { "4601234567890" });
                                timer.Tick += (s, e) =>
                                {
                                    // the preview window alone shown (Mono's printing status window hidden again): what it shows is taken, then it is closed
                                    var dialog = System.Windows.Forms.Application.OpenForms.OfType<System.Windows.Forms.PrintPreviewDialog>().FirstOrDefault();
                                    if (dialog == null || !dialog.Visible || System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>()
                                        .Any(f => f.Visible && f.GetType().DeclaringType == typeof(System.Windows.Forms.PrintControllerWithStatusDialog)))
                                        return;
                                    timer.Stop();
                                    try
                                    {
                                        var preview = dialog.PrintPreviewControl;
                                        shown = new System.Drawing.Bitmap(preview.Width, preview.Height);
                                        preview.DrawToBitmap(shown, new System.Drawing.Rectangle(0, 0, shown.Width, shown.Height));
                                        name = dialog.Document.DocumentName;
                                    }
                                    finally
                                    {
                                        dialog.Close();
                                    }
                                };
                                timer.Start();
                                PrintingService.ShowPrintPreview(page);
                            }
                            if (System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Any(f => f.Visible && f.Modal))
                                throw new InvalidOperationException("a window stayed open");
                        }
                    }
                    catch (Exception e)
                    {
                        failed = e;
                    }
                });
                thread.SetApartmentState(System.Threading.ApartmentState.STA);
                thread.IsBackground = true;
                // the preview's thread asks CUPS for the first time: it reads the printer's server
                System.Environment.SetEnvironmentVariable("CUPS_SERVER", printer.Server);
                try
                {
                    thread.Start();
                    Assert.True(thread.Join(TimeSpan.FromMinutes(2)), "the preview did not close");
                }
                finally
                {
                    System.Environment.SetEnvironmentVariable("CUPS_SERVER", null);
                }
            }
            Assert.Null(failed);
            Assert.Equal("Shelf label", name);
            using (shown)
            {
                // the page: the white box on the preview's grey ground, its 300 x 200 units drawn at the preview's scale
                var white = Enumerable.Range(0, shown.Width).SelectMany(x => Enumerable.Range(0, shown.Height).Select(y => new System.Drawing.Point(x, y)))
                    .Where(p => shown.GetPixel(p.X, p.Y).ToArgb() == System.Drawing.Color.White.ToArgb()).ToArray();
                int left = white.Min(p => p.X), top = white.Min(p => p.Y);
                float scale = (white.Max(p => p.X) - left + 1) / 300f;
                System.Func<int, int, int, int, int> dark = (x0, y0, x1, y1) => Enumerable.Range(left + (int)(x0 * scale), (int)((x1 - x0) * scale))
                    .SelectMany(x => Enumerable.Range(top + (int)(y0 * scale), (int)((y1 - y0) * scale)).Select(y => shown.GetPixel(x, y)))
                    .Count(c => c.GetBrightness() < 0.5f);
                // the bound value's digits in the text's box (10,10 180 x 30), on past the template's own one-character text
                Assert.True(dark(10, 10, 60, 40) > 10, "the text is not shown");
                Assert.True(dark(60, 10, 110, 40) > 10, "the bound value is not shown");
                Assert.Equal(0, dark(200, 5, 295, 195));
                Assert.Equal(0, dark(5, 150, 295, 195));
            }
        }

        class PrintedPage : PagePrintingDocument
        {
            public PrintedPage(GlyphDesignerPage page) : base(page) { }

            public void PrintOn(System.Drawing.Printing.PrintPageEventArgs e)
            {
                OnPrintPage(e);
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
