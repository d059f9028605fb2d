/*
 * Draws a small caption tab beside a section band, showing "Fixed section" on a sky-blue fill or
 * "Repetitive section" on a rosy-brown fill, depending on the owner's state. The tab measures its
 * text once, at construction, with the supplied graphics. It keeps itself at the owner's right
 * edge on every paint, and it widens the clip while drawing so that the part right of the current
 * clip area stays visible.
 */
using System.Drawing;
using Special.Gui;

namespace Alnotor.GlyphDesigner.LabelDesign
{
    public class RepetitivePartHelperGlyph : Glyph
    {
        private readonly RepetitivePartGlyph owner;

        private static readonly Font defaultFont = new Font("Tahoma", 10f);
        private static readonly Color onePartBackColor = Color.SkyBlue;
        private static readonly Color multiPartBackColor = Color.RosyBrown;

        private readonly string text;

        /// <summary>
        /// The caption and colour reflect the owner's IsOnePart value at the time of construction.
        /// </summary>
        public RepetitivePartHelperGlyph(RepetitivePartGlyph owner, RenderingPaintEventArgs e)
        {
            this.owner = owner;
            Parent = owner;
            Font = defaultFont;

            if (owner.IsOnePart)
            {
                BackColor = onePartBackColor;
            }
            else
            {
                BackColor = multiPartBackColor;
            }

            text = owner.IsOnePart ? LR.Get("Fixed section") : LR.Get("Repetitive section");
            var s = e.Surface.RealSurface as Graphics;
            var textSize = s.MeasureString(text, Font);
            // The 4 extra pixels of width make room for the text's 4-pixel offset in Render.
            Size = new Size((int)textSize.Width + 4, (int)textSize.Height);
        }

        private void CheckLocation()
        {
            // An X equal to the owner's width puts the tab just past the owner's right edge, at
            // its top; Location is assigned only when it differs.
            var expectedLocation = new Point(owner.Width, 0);
            if (expectedLocation.X != Location.X || expectedLocation.Y != Location.Y)
            {
                Location = expectedLocation;
            }
        }

        protected override void Render(RenderingPaintEventArgs e)
        {
            CheckLocation();
            Special.Drawing.Point location = this.Location;
            Graphics s = e.Surface.RealSurface as Graphics;
            Size nsize = Size;
            var clipBounds = s.Clip;
            var oldBounds = clipBounds.GetBounds(s);
            // The clip rectangle is extended to the right by the tab's width, so the tab is not
            // cut off.
            var newBounds = new RectangleF(oldBounds.X, oldBounds.Y, oldBounds.Width + nsize.Width, oldBounds.Height);
            s.SetClip(newBounds);
            try
            {
                // The fill is one pixel smaller than the outline in each dimension, so the border
                // drawn next covers its edges.
                e.Surface.FillRectangle(new Special.Drawing.Brush(BackColor),
                    new Rectangle(location.X, location.Y, nsize.Width - 1, nsize.Height - 1));
                e.Surface.DrawRectangle(new Special.Drawing.Pen(Color.Black, 1.4f),
                    new Rectangle(location.X, location.Y, nsize.Width, nsize.Height));
                s.DrawString(text, Font, new SolidBrush(Color.Black), location.X + 4, location.Y);
            }
            finally
            {
                // Restoring in finally means later painting does not keep the widened clip, even
                // if drawing throws.
                s.SetClip(oldBounds);
            }
            
        }
    }
}
