using System.Drawing;
using System.Drawing.Printing;

namespace Alnotor.GlyphDesigner
{
    /// <summary>
    /// Serializable snapshot of a page's printing settings (PrintingPage is not serialized): the printer, the paper
    /// and its orientation. Written from its callers: DesignPageInfo collects and restores it, the printing reads the
    /// label's size and orientation.
    /// </summary>
    public class PrintingPageInfo
    {
        public PrintingPageInfo()
        {
        }

        public PrintingPageInfo(PrintingPage printingPage)
        {
            PrinterName = printingPage.SelectedPrinter;
            PaperSize paperSize = printingPage.PageSettings.PaperSize;
            PaperName = paperSize.PaperName;
            Width = paperSize.Width;
            Height = paperSize.Height;
            Landscape = printingPage.PageSettings.Landscape;
        }

        public string PrinterName { get; set; }

        public string PaperName { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public bool Landscape { get; set; }

        /// <summary>
        /// The label's size in hundredths of an inch as it is printed: a landscape paper's sides are swapped, as
        /// PrintingPage.PageSize does.
        /// </summary>
        public Size GetRealSize()
        {
            return Landscape ? new Size(Height, Width) : new Size(Width, Height);
        }

        public void Restore(GlyphDesignerPage designPage)
        {
            PrintingPage printingPage = designPage.PrintingPage;
            printingPage.SelectedPrinter = PrinterName;
            printingPage.PageSettings.PaperSize = new PaperSize(PaperName, Width, Height);
            printingPage.PageSettings.Landscape = Landscape;
        }
    }
}
