using System.Drawing.Printing;
using Alnotor.ZalvaVik.Printing;

namespace Alnotor.GlyphDesigner
{
    /// <summary>
    /// A label page's print document (written from its callers, PagePrintingDocument, MultiPrintDocument and PrintingService): the page
    /// on its own printer and paper (when asked), the printer's saved settings (a DEVMODE) and the copies; each
    /// printed page draws the label in the margins.
    /// </summary>
    public class PrintDocument : System.Drawing.Printing.PrintDocument
    {
        private readonly GlyphDesignerPage page;

        public PrintDocument(GlyphDesignerPage designPage, int copies, byte[] printerSetting, bool usePageSettings)
        {
            page = designPage;
            if (designPage != null && usePageSettings)
            {
                PrinterSettings = designPage.PrintingPage.PrinterSettings;
                DefaultPageSettings = designPage.PrintingPage.PageSettings;
            }
            if (printerSetting != null)
                PrinterSettings.SetDevModeData(printerSetting);
            PrinterSettings.Copies = (short)copies;
        }

        /// <summary>
        /// A document of no page of its own (MultiPrintDocument) prints what its PrintPage handlers draw.
        /// </summary>
        public PrintDocument()
        {
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            if (page != null)
                page.RenderPage(e.Graphics, e.MarginBounds);
        }
    }
}
