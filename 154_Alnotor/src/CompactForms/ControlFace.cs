using System.Drawing;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// A frame image drawn around a control (the focus and error borders of the forms), stretched to any
    /// size: the image's corners stay as drawn, its edges and middle stretch. Margins is the part of the
    /// image that stretches (its left/top offsets and size). Written from its callers.
    /// </summary>
    public class ControlFace
    {
        private readonly Bitmap image;
        private readonly Rectangle margins;

        public ControlFace(Bitmap image, Rectangle margins)
        {
            this.image = image;
            this.margins = margins;
        }

        public void Render(Graphics g, Rectangle bounds)
        {
            int left = margins.Left, top = margins.Top;
            int right = image.Width - margins.Right, bottom = image.Height - margins.Bottom;
            int[] sx = { 0, left, margins.Right, image.Width };
            int[] sy = { 0, top, margins.Bottom, image.Height };
            int[] dx = { bounds.Left, bounds.Left + left, bounds.Right - right, bounds.Right };
            int[] dy = { bounds.Top, bounds.Top + top, bounds.Bottom - bottom, bounds.Bottom };
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                {
                    Rectangle src = Rectangle.FromLTRB(sx[i], sy[j], sx[i + 1], sy[j + 1]);
                    Rectangle dst = Rectangle.FromLTRB(dx[i], dy[j], dx[i + 1], dy[j + 1]);
                    if (src.Width > 0 && src.Height > 0 && dst.Width > 0 && dst.Height > 0)
                        g.DrawImage(image, dst, src, GraphicsUnit.Pixel);
                }
        }
    }
}
