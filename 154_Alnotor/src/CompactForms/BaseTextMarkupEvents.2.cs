using System.Drawing;
using System.Windows.Forms;
using Alnotor.CompactForms;

namespace Alnotor.CompactForms
{
    public abstract class BaseTextMarkupEvents : ITextMarkupEvents
    {
        /// <summary>
        /// The instance pair and the static pair are always written together through
        /// LastPushedBlock and LastPushedGri, so the static copy names the block most recently
        /// pressed by any instance.
        /// </summary>
        protected object _lastPushedBlock;
        protected ITextMarkupGraphics _lastPushedGri;

        private static object _lastPushedBlockStatic;
        private static ITextMarkupGraphics _lastPushedGriStatic;

        /// <summary>
        /// Returns the last pressed block to its released look from outside any instance, but only
        /// when that block is an IInplaceHardBlock and a graphics source was stored with it.
        /// </summary>
        public static void UpdateToUpLastPushedBlock()
        {
            if ((_lastPushedBlockStatic == null) || (_lastPushedGriStatic == null))
                return;

            var iihb = _lastPushedBlockStatic as IInplaceHardBlock;

            if (iihb == null)
                return;

            iihb.ReleasePushedState(_lastPushedGriStatic);
        }

        protected abstract void GetActiveBlockAtPoint(int x, int y, out object block, out Rectangle rect);
        protected abstract void NoBlockMouseDown(object sender, MouseEventArgs e);
        protected abstract void NoBlockMouseUp(object sender, MouseEventArgs e);
        protected abstract void NoBlockMouseMove(object sender, MouseEventArgs e);

        /// <summary>
        /// Null means no override was set, so the lock follows FormStack.UserInputLocked; any
        /// assigned value wins over the global lock from then on.
        /// </summary>
        private bool? _uiLocked;
        public bool UILocked
        {
            get
            {
                return _uiLocked ?? FormStack.UserInputLocked;
            }
            set
            {
                _uiLocked = value;
            }
        }

        private object LastPushedBlock
        {
            get
            {
                return _lastPushedBlock;
            }
            set
            {
                _lastPushedBlock = value;
                _lastPushedBlockStatic = value;
            }
        }

        private ITextMarkupGraphics LastPushedGri
        {
            get
            {
                return _lastPushedGri;
            }
            set
            {
                _lastPushedGri = value;
                _lastPushedGriStatic = value;
            }
        }

        private void SetNewInplaceHardBlock(IInplaceHardBlock newHardBlock, 
                            object sender, MouseEventArgs ea, Rectangle rect,
                                    ITextMarkup markuper, ITextMarkupGraphics gri)
        {
        }

        /// <summary>
        /// Interactable blocks are drawn pushed here and do nothing more until mouse up; other
        /// blocks get the down event only when they are IInplaceHardBlock.
        /// </summary>
        protected virtual void OnActiveBlockMouseDown(object sender, MouseEventArgs ea, object textBlock, Rectangle rect,
                                            ITextMarkupGraphics gri, ITextMarkup markuper)
        {
            if (textBlock is IInteractableBlock)
            {
                SetNewInplaceHardBlock(null, sender, ea, rect, markuper, gri);
                RepaintHardBlock(textBlock as IHardBlock, gri, rect, true);
                return;
            }

            var iib = textBlock as IInplaceHardBlock;

            SetNewInplaceHardBlock(iib, sender, ea, rect, markuper, gri);

            if (iib != null)
                iib.OnMouseDown(sender, ea, rect, markuper, gri);
        }

        /// <summary>
        /// Moving over an interactable block repaints the remembered pressed block as released, so
        /// a press that slides off does not stay drawn pushed.
        /// </summary>
        protected virtual void OnActiveBlockMouseMove(object sender, MouseEventArgs ea, object textBlock, Rectangle rect,
                                    ITextMarkupGraphics gri, ITextMarkup markuper)
        {
            if (textBlock is IInteractableBlock)
            {
                SetNewInplaceHardBlock(null, sender, ea, rect, markuper, gri);
                ReleasePushed();
                return;
            }

            var iib = textBlock as IInplaceHardBlock;

            SetNewInplaceHardBlock(iib, sender, ea, rect, markuper, gri);

            if (iib != null)
                iib.OnMouseMove(sender, ea, rect, markuper, gri);
        }

        /// <summary>
        /// The pressed record is cleared first, so later moves do not repaint this block. The
        /// action runs only when the button is released over an interactable block.
        /// </summary>
        protected virtual void OnActiveBlockMouseUp(object sender, MouseEventArgs ea, object textBlock, Rectangle rect,
                                        ITextMarkupGraphics gri, ITextMarkup markuper)
        {
            LastPushedBlock = null;
            LastPushedGri = null;

            if (textBlock is IInteractableBlock)
            {
                SetNewInplaceHardBlock(null, sender, ea, rect, markuper, gri);
                RepaintHardBlock(textBlock as IHardBlock, gri, rect, false);
                ExecuteBox(textBlock as IHardBlock);
                return;
            }

            var iib = textBlock as IInplaceHardBlock;

            if (iib == null)
                return;

            SetNewInplaceHardBlock(iib, sender, ea, rect, markuper, gri);

            if (iib != null)
                iib.OnMouseUp(sender, ea, rect, markuper, gri);
        }

        /// <summary>
        /// Any exception from drawing is swallowed, so a failed repaint never interrupts input
        /// handling. Disabled blocks are never redrawn.
        /// </summary>
        protected virtual void RepaintHardBlock(IInteractableBlock hb, ITextMarkupGraphics gri, Rectangle rect, bool pushed)
        {
            try
            {
                if (hb == null)
                    return;

                if (!hb.Enabled)
                    return;

                // An empty rectangle means the caller has no position, so the block's last drawn
                // rectangle is used.
                if (rect.IsEmpty)
                    rect = hb.LastRectangle;

                hb.RefreshContent();

                // The face is drawn off screen first and then copied onto the control in one step,
                // so the update appears at once.
                using (var mg = gri.CreateBackgroundMemoryGraphics(rect))
                {
                    if (pushed)
                        hb.DrawPushed(mg, rect);
                    else
                        hb.DrawNotPushed(mg, rect);
                }

                using (var g = gri.CreateControlGraphics(Rectangle.Empty))
                    g.DrawImage(gri.GetMemoryImage(), rect.X, rect.Y, rect, GraphicsUnit.Pixel);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only interactable blocks are repainted, but the record is cleared for any block type.
        /// </summary>
        protected virtual void ReleasePushed()
        {
            if (LastPushedBlock == null)
                return;

            if (LastPushedBlock is IInteractableBlock)
                RepaintHardBlock(LastPushedBlock as IInteractableBlock, LastPushedGri, Rectangle.Empty, false);

            LastPushedGri = null;
            LastPushedBlock = null;
        }

        protected virtual void ExecuteBox(IHardBlock tb)
        {
            if (tb == null)
                return;

            TextBlock.OnClick(tb);
        }

        protected virtual void ReleasePushedState()
        {
        }

        #region ITextMarkupEvents Members

        public virtual object OnMouseDown(object sender, MouseEventArgs e, 
                                            ITextMarkupGraphics gri, ITextMarkup markuper, 
                                            Rectangle sourceRect)
        {
            return OnMouseDown(sender, e, gri, markuper, sourceRect, null);
        }
        public virtual object OnMouseUp(object sender, MouseEventArgs e, 
                                            ITextMarkupGraphics gri, ITextMarkup markuper, 
                                            Rectangle sourceRect)
        {
            return OnMouseUp(sender, e, gri, markuper, sourceRect, null);
        }
        public virtual object OnMouseMove(object sender, MouseEventArgs e, 
                                            ITextMarkupGraphics gri, ITextMarkup markuper, 
                                            Rectangle sourceRect)
        {
            return OnMouseMove(sender, e, gri, markuper, sourceRect, null);
        }


        /// <summary>
        /// Locked input returns null without touching the pressed state and without calling
        /// nextHandler.
        /// </summary>
        public virtual object OnMouseDown(object sender, MouseEventArgs e, ITextMarkupGraphics gri, ITextMarkup markuper,
                                 Rectangle sourceRect, MouseEventHandler nextHandler)
        {
            if ((UILocked))
                return null;

            object block;
            Rectangle rect;

            GetActiveBlockAtPoint(e.X, e.Y, out block, out rect);

            // GetActiveBlockAtPoint gives a rectangle relative to the markup, and the offset moves
            // it into control coordinates. For example, a block at 10,5 inside a source rectangle
            // at 20,40 becomes 30,45.
            rect.X += sourceRect.Left;
            rect.Y += sourceRect.Top;

            if (block != null)
            {
                LastPushedBlock = block;
                LastPushedGri = gri;
                OnActiveBlockMouseDown(sender, e, block, rect, gri, markuper);
            }
            else
            {
                SetNewInplaceHardBlock(null, sender, e, rect, markuper, gri);
                NoBlockMouseDown(sender, e);
            }

            // The next handler runs after this one on both paths, whether or not a block was hit.
            if (nextHandler != null)
                nextHandler(e);

            return block;
        }

        public virtual object OnMouseUp(object sender, MouseEventArgs e, ITextMarkupGraphics gri, ITextMarkup markuper, 
                            Rectangle sourceRect, MouseEventHandler nextHandler)
        {
            if (UILocked)
                return null;

            object block;
            Rectangle rect;

            GetActiveBlockAtPoint(e.X, e.Y, out block, out rect);

            rect.X += sourceRect.Left;
            rect.Y += sourceRect.Top;

            if (block != null)
            {
                OnActiveBlockMouseUp(sender, e, block, rect, gri, markuper);
            }
            else
            {
                SetNewInplaceHardBlock(null, sender, e, rect, markuper, gri);
                NoBlockMouseUp(sender, e);
            }

            if (nextHandler != null)
                nextHandler(e);

            return block;
        }

        public virtual object OnMouseMove(object sender, MouseEventArgs e, ITextMarkupGraphics gri, ITextMarkup markuper, 
                                Rectangle sourceRect, MouseEventHandler nextHandler)
        {
            if (UILocked)
                return null;

            object block;
            Rectangle rect;

            GetActiveBlockAtPoint(e.X, e.Y, out block, out rect);

            rect.X += sourceRect.Left;
            rect.Y += sourceRect.Top;

            if (block != null)
            {
                OnActiveBlockMouseMove(sender, e, block, rect, gri, markuper);
            }
            else
            {
                SetNewInplaceHardBlock(null, sender, e, rect, markuper, gri);
                NoBlockMouseMove(sender, e);
            }

            if (nextHandler != null)
                nextHandler(e);

            return block;
        }

        #endregion
    }
}
