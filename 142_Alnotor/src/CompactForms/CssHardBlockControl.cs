/*
 * Lets an inplace hard block act as a custom control inside an HtmlRenderer box. Measure turns the
 * layout's available width and height into integer constraints, optionally resolving the box's CSS
 * sizes and removing the parent's padding and borders. It then asks the block for its size and
 * clamps an overflowing result when the block shows it can shrink. Draw passes the rounded
 * rectangle to the block. Both calls hand the block the markup's ContextStorage, where control
 * state is kept.
 */
using TheArtOfDev.HtmlRenderer.Core.Dom;
using TheArtOfDev.HtmlRenderer.Adapters;
using TheArtOfDev.HtmlRenderer.Adapters.Entities;
using TheArtOfDev.HtmlRenderer.Core;
using System.Drawing;

namespace Alnotor.CompactForms
{
    public class CssHardBlockControl : ICssBoxCustomControl
    {
        private IInplaceHardBlock _hardBlock = null;
        private ITextMarkup _markup = null;
        public CssHardBlockControl(IInplaceHardBlock hardBlock, ITextMarkup markup)
        {
            _markup = markup;
            _hardBlock = hardBlock;
        }


        /// <summary>
        /// Resolves explicit CSS width and height with the available size as the 100% reference,
        /// e.g. 50% of 200 gives 100. A zero or negative size, or an empty or auto CSS value,
        /// leaves the value alone.
        /// </summary>
        private void AdjustActualSizes(ref double width, ref double height, CssBox box)
        {
            if (width > 0 && !string.IsNullOrEmpty(box.Width) && box.Width != "auto") {
                width = TheArtOfDev.HtmlRenderer.Core.Parse.CssValueParser.ParseLength(box.Width, width, box);
            }
            if (height > 0 && !string.IsNullOrEmpty(box.Height) && box.Height != "auto") {
                height = TheArtOfDev.HtmlRenderer.Core.Parse.CssValueParser.ParseLength(box.Height, height, box);
            }
        }

        public RSize Measure(double width, double height, CssBox box, bool ignoreConstraint)
        {
            var sz = System.Drawing.Size.Empty;
            string ID = "";
            var otb = box.TagObject as TextBlock;
            // The id from the box's text block keys the control's state in the context storage;
            // without a text block, an empty id is passed.
            if (otb != null)
            {
                ID = otb.GetAttribute("id");
            }
            // CSS sizes are resolved unless the parent is the wrapper made for a selectable
            // border, and each resolved size is used only if the block asks for it.
            if (box.ParentBox == null || !box.ParentBox.IsInlineParent)
            {
                double vw = width;
                double vh = height;
                AdjustActualSizes(ref vw, ref vh, box);
                if (_hardBlock.NeedAdjustCssWidth) width = vw;
                if (_hardBlock.NeedAdjustCssHeight) height = vh;
            }
            if (box.ParentBox!=null)
            {
                // The available width is reduced by the parent's horizontal padding and borders,
                // e.g. 200 minus 4+4 padding and 1+1 border gives 190.
                if (width >= 0)
                {
                    width -= box.ParentBox.ActualPaddingLeft + box.ParentBox.ActualPaddingRight + box.ParentBox.ActualBorderLeftWidth + box.ParentBox.ActualBorderRightWidth;
                }
            }
            int iWidth = RPoint.RoundSize(width);
            int iHeight = RPoint.RoundSize(height);
            sz = _hardBlock.Measure(iWidth, iHeight, ID, _markup.ContextStorage, ignoreConstraint);
            // Blocks that measure without paddings get the box's own padding added.
            if (!_hardBlock.IsMeasureWithPaddings)
            {
                sz.Width += RPoint.RoundPosition(box.ActualPaddingLeft + box.ActualPaddingRight);
                sz.Height += RPoint.RoundPosition(box.ActualPaddingTop + box.ActualPaddingBottom);
            }

            bool wcl = ((sz.Width > width) && (width > 0));
            bool hcl = ((sz.Height > height) && (height > 0));
            if (!ignoreConstraint)
            {
                // An overflowing result is tested by remeasuring one pixel smaller. If the block
                // then shrinks in an overflowing dimension, it follows the constraint, so that
                // dimension is clamped to it. For example, width 100 measured at 120 and
                // remeasured at 110 becomes 100; remeasured at 120 it stays 120.
                if (wcl || hcl)
                {
                    if (iWidth > 0)
                        iWidth--;
                    if (iHeight > 0)
                        iHeight--;
                    var sz2 = _hardBlock.Measure(iWidth, iHeight, ID, _markup.ContextStorage, false);
                    if (sz2.Width > 0)
                    {
                        if (wcl && (sz2.Width < sz.Width))
                            sz.Width = RPoint.RoundSize(width);
                    }
                    if (sz2.Height > 0)
                    {
                        if (hcl && (sz2.Height < sz.Height))
                            sz.Height = RPoint.RoundSize(height);
                    }
                }
            }

            return new RSize(sz.Width, sz.Height);

        }

        /// <summary>
        /// Draws only when the renderer's graphics wraps a System.Drawing Graphics; otherwise
        /// nothing is drawn.
        /// </summary>
        public void Draw(RGraphics g, RRect rect, CssBox box)
        {
            System.Drawing.Graphics gg = g.GetGraphicsObject() as Graphics;
            if (gg == null)
            {
                return;
            }
            _hardBlock.Draw(gg, new Rectangle(RPoint.RoundPosition(rect.X), RPoint.RoundPosition(rect.Y), RPoint.RoundSize(rect.Width), RPoint.RoundSize(rect.Height)), _markup.ContextStorage);
        }
    }
}
