using System.Windows.Forms;
using Special.Gui;

namespace Alnotor.GlyphDesigner
{
    /// <summary>
    /// The layer that takes the mouse while the middle button pans the page: each move tells how far the mouse went
    /// from the last point (PickPoint, set where the pan began). Written from its callers.
    /// </summary>
    public class PanGlyph : Glyph
    {
        public event PanEventHandler Pan;

        public Special.Drawing.Point PickPoint { get; set; }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (Pan != null)
                Pan(this, new PanEventArgs(e.X - PickPoint.X, e.Y - PickPoint.Y));
            PickPoint = new Special.Drawing.Point(e.X, e.Y);
        }
    }
}
