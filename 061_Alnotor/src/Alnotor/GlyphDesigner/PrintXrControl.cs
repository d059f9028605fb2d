using System.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Alnotor.GlyphDesigner
{
	/// <summary>
	/// The report control of a label page's print preview (in no part; written from its caller, PrintingService's
	/// ShowPrintPreview, which puts it in the report's detail band in the page's bounds): it draws the page there.
	/// </summary>
	public class PrintXrControl : XRControl
	{
		private readonly GlyphDesignerPage designPage;

		public PrintXrControl(GlyphDesignerPage designPage)
		{
			this.designPage = designPage;
		}

		protected override void OnDrawContent(IGraphics graphics, RectangleF rect, ControlViewData viewData)
		{
			designPage.RenderPage(((GdiGraphics)graphics).Graphics, Rectangle.Round(rect));
		}
	}
}
