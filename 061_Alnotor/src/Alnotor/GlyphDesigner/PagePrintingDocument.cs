/*
 * Prints a label page by taking its printer and page settings, zeroing the margins, and rendering
 * the page into each print page's bounds.
 */
using System;
using System.Drawing.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Alnotor.GlyphDesigner
{
    public class PagePrintingDocument : PrintDocument
    {
        private GlyphDesignerPage designPage;

        public PagePrintingDocument(GlyphDesignerPage designPage)
            : base(designPage, 1, null, true)
        {
            if (designPage == null)
                throw new ArgumentNullException("designPage");

            this.designPage = designPage;

            PrinterSettings = this.designPage.PrintingPage.PrinterSettings;
            DefaultPageSettings = this.designPage.PrintingPage.PageSettings;
            // With zero margins and OriginAtMargins, the drawing origin is the page corner and
            // MarginBounds covers the whole page.
            DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
            DocumentName = MultiLang.TR.Translate("BLNGng-122", "ZalvaVik - Label");
            OriginAtMargins = true;
        }

        public GlyphDesignerPage DesignPage
        {
            get { return designPage; }
        }

        protected override void OnPrintPage(System.Drawing.Printing.PrintPageEventArgs e)
        {
            base.OnPrintPage(e);

            // The base handler runs first, then the page is drawn into the margin bounds.
            designPage.RenderPage(e.Graphics, e.MarginBounds);
        }
    }
}
