using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Services.Protocols;
using Alnotor.GlyphDesigner;
using Alnotor.GlyphDesigner.LabelDesign;
using Alnotor.Infrastructure;
using Xunit;

namespace Enterprise.Tests
{
    // The print server's graphic labels (131's PrintingRaw over the label graphics): a designer's page template with
    // a text and a DataMatrix barcode, both bound to the field Barcode, printed through the print service on a ZPL
    // printer model (PrinterModels.xml of the instance the service was initialized with) lands as one raw job, the
    // page a ^GF graphic field at 203 dpi with the field's value in the barcode, and the copies in ^PQ; on a printer of
    // no model the printer's driver prints the page (061's PrintingService: a CUPS queue here), and a printer of no model
    // that the machine does not know fails the call.
    public class PrintServerGraphicLabelTests
    {
        [Fact]
        public void GraphicLabelIsOneZplJobWithTheFieldRendered()
        {
            string xml = MakeTemplate();
            OnZplPrinter((service, root) =>
            {
                Assert.True(service.PrintLabelFromXml("Label printer", xml, new[] { "Barcode" }, new object[] { "4601234567890" }, 2, null));
                using (var page = ZplPage(root, "609", "406", 2))
                {
                    var reader = new ZXing.BarcodeReader();
                    reader.Options.PossibleFormats = new[] { ZXing.BarcodeFormat.DATA_MATRIX };
                    reader.Options.TryHarder = true;
                    var read = reader.Decode(page.Clone(new Rectangle(5, 105, 200, 200), page.PixelFormat)); // the barcode's corner
                    Assert.NotNull(read);
                    Assert.Equal("4601234567890", read.Text);
                    Assert.True(Dark(page, new Rectangle(20, 20, 380, 60)));
                }

                Assert.Throws<SoapException>(() => service.PrintLabelFromXml("Office", xml, new[] { "Barcode" }, new object[] { "1" }, 1, null));
                Assert.False(File.Exists(Path.Combine(root, "winspool", "jobs", "Office-1.prn")));
            });
        }

        /// <summary>
        /// A table (TableGlyph, its columns' titles in its header) on a graphic label printed by the print server on a ZPL
        /// printer: the job's page holds the table at the designer's place (its host panel's on the page panel) and size, at
        /// the page's zoom to the printer's dots as the other glyphs, the first title's text inside its cell, nothing
        /// around the table.
        /// </summary>
        [Fact]
        public void GraphicLabelWithATableDrawsTheTableOnTheZplPage()
        {
            var app = new GlyphDesignerApp();
            app.AddDesignerProviders(typeof(TableGlyph), typeof(GlyphModelDesigner), typeof(GlyphVisualDesigner));
            var designPage = new GlyphDesignerPage(app);
            var table = new TableGlyph { Size = new Size(200, 60) };
            table.Table.Columns[0].Title = "Товар";
            table.Table.Columns[1].Title = "Кол-во";
            table.Table.BuildTable();
            designPage.NamingService.AddName(table, "Table1");
            designPage.Place(table, 50, 50);
            var info = new DesignPageInfo
            {
                Panels = new[] { new TransformationPanelInfo((TransformationHostPanel)table.Parent, designPage) },
                PrintingPageInfo = new PrintingPageInfo { PaperName = "Label", Width = 300, Height = 200 }
            };
            string xml = ToXml(info);
            OnZplPrinter((service, root) =>
            {
                Assert.True(service.PrintLabelFromXml("Label printer", xml, new string[0], new object[0], 1, null));
                using (var page = ZplPage(root, "609", "406", 1))
                {
                    Assert.True(Dark(page, new Rectangle(105, 105, 185, 50))); // the first title, inside its cell's borders
                    Assert.True(Dark(page, new Rectangle(105, 118, 80, 6))); // its letters zoomed as the table (9.75 pt: 19 dots tall)
                    Assert.False(Dark(page, new Rectangle(0, 0, 609, 90)));
                    // its designed size in dots (200 x 60 at 203 dpi: 406 x 122 from 101, 101), less the 4% of the table
                    // drawing's page scale that Mono's libgdiplus leaves out: its right and bottom borders, nothing past them
                    Assert.True(Dark(page, new Rectangle(480, 110, 30, 90)));
                    Assert.True(Dark(page, new Rectangle(110, 208, 370, 20)));
                    Assert.False(Dark(page, new Rectangle(512, 0, 97, 406)));
                    Assert.False(Dark(page, new Rectangle(0, 228, 609, 178)));
                }
            });
        }

        /// <summary>
        /// Runs print against the print server (PrintService /debug), its instance initialized with a PrinterModels.xml
        /// that makes "Label printer" a 203 dpi ZPL model; "Office" is a spooler printer of no model.
        /// </summary>
        static void OnZplPrinter(Action<Alnotor.Infrastructure.PrintingService.PrintingService, string> print)
        {
            int port;
            string root = CassiniTests.CopyPrintServer(out port);
            string printers = Directory.CreateDirectory(Path.Combine(root, "winspool", "printers")).FullName;
            File.WriteAllText(Path.Combine(printers, "Label printer"), "ZDesigner\nUSB001\n");
            File.WriteAllText(Path.Combine(printers, "Office"), "Generic / Text Only\nUSB002\n");
            // the instance's folder, outside the web root (the service writes its Web.config there)
            string database = Path.Combine(Path.GetTempPath(), "printdb-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(database, "PrintService"));
            string documents = Directory.CreateDirectory(Path.Combine(database, "Documents")).FullName;
            File.WriteAllText(Path.Combine(documents, "PrinterModels.xml"),
                "<PrinterModels><PrinterModel Name=\"Label printer\" Language=\"ZPL\" DpiX=\"203\" DpiY=\"203\" /></PrinterModels>");
            using (var server = CassiniTests.StartPrintServer(root, port))
            {
                try
                {
                    var service = new Alnotor.Infrastructure.PrintingService.PrintingService();
                    service.Url = "http://127.0.0.1:" + port + "/Zalvavik/PrintingService.asmx";
                    service.Proxy = null;
                    var instance = new AppInstance { Id = Guid.NewGuid().ToString(), Name = "test", Folder = database };
                    CassiniTests.Send(service.Url, "<?xml version=\"1.0\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                        "<InitializeService xmlns=\"http://alnotor.ru/EasyWarehousePrinting\"><strAppInstance>" + System.Security.SecurityElement.Escape(instance.Serialize()) +
                        "</strAppInstance></InitializeService></soap:Body></soap:Envelope>", "\"http://alnotor.ru/EasyWarehousePrinting/InitializeService\"");

                    print(service, root);
                }
                finally
                {
                    CassiniTests.Stop(server, root);
                    Directory.Delete(database, true);
                }
            }
        }

        /// <summary>
        /// A graphic label on a printer whose name is no model of PrinterModels.xml (a CUPS queue, LabelPrinter) is
        /// printed by the printer's driver (061's PrintingService, as ThreadPrint hands it over): the queue gets one
        /// job, the label's page.
        /// </summary>
        [Fact]
        public void GraphicLabelOnAPrinterOfNoModelIsAJobOfItsQueue()
        {
            string xml = MakeTemplate();
            int port;
            string root = CassiniTests.CopyPrintServer(out port);
            using (var printer = new LabelPrinter())
            using (var server = CassiniTests.StartPrintServer(root, port, printer.Server))
            {
                try
                {
                    var service = new Alnotor.Infrastructure.PrintingService.PrintingService();
                    service.Url = "http://127.0.0.1:" + port + "/Zalvavik/PrintingService.asmx";
                    service.Proxy = null;
                    Assert.True(service.PrintLabelFromXml("Label", xml, new[] { "Barcode" }, new object[] { "4601234567890" }, 1, null));
                    string job = File.ReadAllText(Assert.Single(printer.Jobs));
                    // cairo's PostScript of the page: the label's own paper (3 x 2 inches), the text shown, the barcode's modules filled
                    Assert.Contains("%%DocumentMedia: 76x51mm 216 144", job);
                    Assert.Equal("4601234567890", Regex.Replace(Regex.Match(job, @"\[(.*)\]TJ").Groups[1].Value, @"\)?-?[\d.]*\(|\)$", ""));
                    float[][] modules = Regex.Matches(job, @"([\d.]+) ([\d.]+) m ([\d.]+) [\d.]+ l [\d.]+ ([\d.]+) l").Cast<Match>()
                        .Select(m => new[] { 1, 2, 3, 4 }.Select(n => 4 * float.Parse(m.Groups[n].Value, CultureInfo.InvariantCulture)).ToArray()).ToArray();
                    using (var barcode = new Bitmap(260, 260))
                    {
                        using (var g = Graphics.FromImage(barcode))
                        {
                            g.Clear(Color.White);
                            g.TranslateTransform(40 - modules.Min(v => v[0]), 40 - modules.Min(v => v[1]));
                            foreach (float[] v in modules)
                                g.FillRectangle(Brushes.Black, v[0], v[1], v[2] - v[0], v[3] - v[1]);
                        }
                        var reader = new ZXing.BarcodeReader();
                        reader.Options.PossibleFormats = new[] { ZXing.BarcodeFormat.DATA_MATRIX };
                        Assert.Equal("4601234567890", reader.Decode(barcode)?.Text);
                    }
                }
                finally
                {
                    CassiniTests.Stop(server, root);
                }
            }
        }

        /// <summary>
        /// A 3 x 2 inch page (the designer's hundredths of an inch) with a text and a DataMatrix barcode, each bound
        /// to the field Barcode, in the template's XML (on the printer named, if one is).
        /// </summary>
        internal static string MakeTemplate(string printerName = null)
        {
            var app = new GlyphDesignerApp();
            app.AddDesignerProviders(typeof(DevXLabelGlyph), typeof(GlyphModelDesigner), typeof(GlyphVisualDesigner));
            app.AddDesignerProviders(typeof(ZintBarcodeGlyph), typeof(GlyphModelDesigner), typeof(GlyphVisualDesigner));
            var page = new GlyphDesignerPage(app);
            var text = new DevXLabelGlyph { Version = 1, Size = new Size(180, 30) };
            text.Label.Text = "?";
            var barcode = new ZintBarcodeGlyph(ZintNet.Symbology.DataMatrix) { TextToEncode = "0", Module = 4, Size = new Size(80, 80) };
            page.NamingService.AddName(text, "Text1");
            page.NamingService.AddName(barcode, "Barcode1");
            page.Place(text, 10, 10);
            page.Place(barcode, 10, 60);
            var info = new DesignPageInfo
            {
                Panels = new[] { TextPanel(text, "Text1"), new TransformationPanelInfo((TransformationHostPanel)barcode.Parent, page) },
                PrintingPageInfo = new PrintingPageInfo { PaperName = "Label", Width = 300, Height = 200, PrinterName = printerName }
            };
            info.BindingCollection.Add(new DataBinding("Text1", "Label.Text", "Barcode"));
            info.BindingCollection.Add(new DataBinding("Barcode1", "TextToEncode", "Barcode"));
            return ToXml(info);
        }

        /// <summary>
        /// The page's template XML, as the designer saves it.
        /// </summary>
        static string ToXml(DesignPageInfo info)
        {
            string file = Path.GetTempFileName();
            new DesignPageSerializer().SaveToFile(file, info);
            string xml = File.ReadAllText(file);
            File.Delete(file);
            return xml;
        }

        /// <summary>
        /// A text label's panel as the designer saves it (TransformationPanelInfo of its host panel), less the font's
        /// file name, which the save looks up through WPF (FontInfoForAndroid), which Mono does not run.
        /// </summary>
        static TransformationPanelInfo TextPanel(DevXLabelGlyph text, string name)
        {
            var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            var bounds = new MemoryStream();
            formatter.Serialize(bounds, text.Bounds);
            var control = new MemoryStream();
            text.Save(control);
            return new TransformationPanelInfo
            {
                Bounds = text.Parent.Bounds, MatrixElements = new System.Drawing.Drawing2D.Matrix().Elements, ComponentName = name,
                GlyphInfo = new GlyphInfo { Glyph = text, SerializableData = new[] { new SerializableInfo("Bounds", bounds.ToArray()) }, ComponentInfo = control.ToArray() }
            };
        }

        /// <summary>
        /// The spooler's first job of "Label printer": one ZPL page of the given width and height in dots, a ^GF graphic
        /// field printed copies times, read back as a bitmap.
        /// </summary>
        static Bitmap ZplPage(string root, string width, string height, int copies)
        {
            string job = File.ReadAllText(Path.Combine(root, "winspool", "jobs", "Label printer-1.prn"));
            var zpl = Regex.Match(job, @"^\^XA\^PW(\d+)\^LL(\d+).*\^FO0,0\^GFA,(\d+),\d+,(\d+),([0-9A-F]+)\^FS\^PQ" + copies + @"\^XZ$");
            Assert.True(zpl.Success, job.Substring(0, Math.Min(job.Length, 200)));
            Assert.Equal(width, zpl.Groups[1].Value);
            Assert.Equal(height, zpl.Groups[2].Value);
            return FromGraphicField(int.Parse(width), int.Parse(height), int.Parse(zpl.Groups[4].Value), zpl.Groups[5].Value);
        }

        static bool Dark(Bitmap page, Rectangle area)
        {
            for (int x = area.Left; x < area.Right; x++)
                for (int y = area.Top; y < area.Bottom; y++)
                    if (page.GetPixel(x, y).GetBrightness() < 0.5f)
                        return true;
            return false;
        }

        static Bitmap FromGraphicField(int width, int height, int bytesPerRow, string hex)
        {
            var page = new Bitmap(width, height);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int b = Convert.ToInt32(hex.Substring((y * bytesPerRow + x / 8) * 2, 2), 16);
                    page.SetPixel(x, y, (b & (0x80 >> (x % 8))) != 0 ? Color.Black : Color.White);
                }
            return page;
        }
    }
}
