/*
 * Hit-tests for BaseTextMarkupEvents against a TextMarkupOwn, asking it for the block and
 * rectangle under a point. Until SetMarkup receives a markup, every point reports no block and an
 * empty rectangle. Mouse events that hit no block are ignored.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Обработчик нажатия на элементы управления, реализованные внутри TextMarkupOwn
    /// </summary>
    public class OwnTextMarkupEvents : BaseTextMarkupEvents
    {
        private TextMarkupOwn _ownMarkup;

        public void SetMarkup(TextMarkupOwn own)
        {
            _ownMarkup = own;
        }

        protected override void GetActiveBlockAtPoint(int x, int y, out object textBlock, out Rectangle rect)
        {
            if (_ownMarkup != null)
            {
                IHardBlock blk;
                _ownMarkup.GetButtonForPosition(new Point(x, y), out blk, out rect);
                // The block is passed out as object, whatever GetButtonForPosition returned.
                textBlock = blk;
            }
            else
            {
                textBlock = null;
                rect = Rectangle.Empty;
            }
        }

        protected override void NoBlockMouseDown(object sender, MouseEventArgs e)
        {
        }

        protected override void NoBlockMouseUp(object sender, MouseEventArgs e)
        {
        }

        protected override void NoBlockMouseMove(object sender, MouseEventArgs e)
        {
        }
    }
}
