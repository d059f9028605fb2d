/*
 * Printing brick that draws the label page in a single piece. It reports itself as never
 * separable, so it is not split across pages.
 */
using System.Drawing;
using DevExpress.XtraPrinting;
using System.Drawing.Printing;

namespace Alnotor.GlyphDesigner
{
    public class PrintBrick : VisualBrick
    {
        private GlyphDesignerPage designPage;

        public PrintBrick(GlyphDesignerPage designPage)
            : base()
        {
            this.designPage = designPage;
        }

        public override bool Separable
        {
            get { return false; }
            // Assignments are ignored, so the value always stays false.
            set { }
        }

        public override bool SeparableHorz
        {
            get { return false; }
            set { }
        }

        public override bool SeparableVert
        {
            get { return false; }
            set { }
        }

        protected override void DrawObject(IGraphics gr, RectangleF rect)
        {
            // Only GDI targets get the page's own rendering, in display units, and the given
            // rectangle isn't used; any other target falls back to the base drawing.
            var graphics = gr as GdiGraphics;
            if (graphics == null)
            {
                base.DrawObject(gr, rect);
                return;
            }
            graphics.Graphics.PageUnit = GraphicsUnit.Display;
            designPage.RenderPage(graphics.Graphics);
        }
    }
}
