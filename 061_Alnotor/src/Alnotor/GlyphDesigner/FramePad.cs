/*
 * Draws a closed outline through a list of points with a hatched pen, and ignores the mouse so
 * clicks pass to whatever lies beneath it. Setting FrameCorners replaces the point array, and each
 * Render pass redraws the outline from that array in FrameColor.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Special.Design;
using Special.Gui;

namespace Alnotor.GlyphDesigner
{
    public class FramePad : Glyph
    {
        private Point[] corners = new Point[] { };
        private Color frameColor = Color.Lime;
        public bool allowRealloc = true;

        public FramePad()
        {
            MouseTransparent = true;
        }

        public Point[] FrameCorners
        {
            get { return corners; }
            set
            {
                // Null is rejected so Render can read corners.Length without a check; an empty
                // array is allowed and draws nothing.
                if (value == null)
                    throw new System.ArgumentNullException("FrameCorners");

                corners = value;
            }
        }

        public Color FrameColor
        {
            get { return frameColor; }
            set { frameColor = value; }
        }

        protected override void Render(RenderingPaintEventArgs e)
        {
            if (corners.Length == 0)
                return;

            var pen = new Special.Drawing.Pen(new Special.Drawing.HatchBrush(this.frameColor, HatchStyle.WideDownwardDiagonal), 1.0f);

            // Joins each point to the next one; with corners A, B and C this draws A-B and B-C.
            for (int i = 0; i < corners.Length - 1; i++)
                e.Surface.DrawLine(pen, corners[i], corners[i + 1]);

            // Closes the outline by joining the first and last point, which gives A-C in the
            // three-point case; a single point yields a zero-length line.
            e.Surface.DrawLine(pen, corners[0], corners[corners.Length - 1]);
        }
    }
}
