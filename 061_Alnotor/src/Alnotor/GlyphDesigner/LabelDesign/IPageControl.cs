/*
 * Implemented by anything that paints itself onto a given Graphics surface.
 */
using System.Drawing;

namespace Alnotor.GlyphDesigner.LabelDesign
{
    public interface IPageControl
    {
        void DrawGraphics(Graphics g);
    }
}
