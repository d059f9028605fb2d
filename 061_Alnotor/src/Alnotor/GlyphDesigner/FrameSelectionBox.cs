/*
 * Selection box for frame glyphs that cannot be rotated, is drawn as a thick gray border and
 * reacts to the pointer only near its edge.
 */
using Special.Design;
using Special.Gui;
using Special.Drawing;

namespace Alnotor.GlyphDesigner
{
    /// <summary>
    /// Represents tuned SelectionBox for frame selector (for layouter)
    /// </summary>
    public class FrameSelectionBox : SelectionBox
    {
        public FrameSelectionBox(Glyph component, TransformationHostPanel pad, GlyphDesignerPage designPage)
            : base(component, pad, designPage)
        {
            this.EnableRotating = false;
        }

        protected override void Render(RenderingPaintEventArgs e)
        {
            e.Surface.DrawRectangle(new Pen(System.Drawing.Color.DarkGray, 8.0f), this.ClientRectangle);
        }

        /// <summary>
        /// A point is a hit only when it lies inside the rectangle grown by BorderWidth but not
        /// inside the one shrunk by BorderWidth, so the interior of the frame never counts as a
        /// hit.
        /// </summary>
        public override bool ContainsPoint(System.Drawing.Point point)
        {
            Rectangle rect = ClientRectangle;
            Rectangle rect2 = ClientRectangle;

            rect.Inflate(BorderWidth, BorderWidth);
            rect2.Inflate(-BorderWidth, -BorderWidth);

            if (rect.Contains(point) && !rect2.Contains(point))
                return true;

            return false;
        }
    }
}
