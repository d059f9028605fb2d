/*
 * Renders a list of page blocks into one bitmap, shows it in a scrollable control on the flow
 * panel, and turns keys, digit shortcuts and taps into a finish direction. Begin builds or reuses
 * the control, lays it out and calls BindBlocks, which numbers up to nine buttons, measures and
 * paints every block, and records each block's start and height. The mouse handlers, focus moves
 * and redraws all rely on those recorded positions and repaint parts of the same bitmap in place.
 * BeforeLeave with a non-temporary leave detaches handlers and releases the bitmap, so Begin must
 * run again before the page is usable.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
    public class FormattedPageAction : VisualAction
    {
        public FormattedPageAction()
        { }

        private Color backColor = Color.White;
        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; }
        }

        private FormattedPageBlockCollection blocks = new FormattedPageBlockCollection();

        public FormattedPageBlockCollection Blocks
        {
            get { return blocks; }
        }

        /// <summary>
        /// Created once by SetControls and kept across Begin calls; OnStartupInitialize and
        /// DisposeInternalResources drop it so the next SetControls creates a new one.
        /// </summary>
        private PageScrollableControl contentControl;

        public override bool NeedScanner
        {
            get { return false; }
        }

        /// <summary>
        /// Нужно ли на самом деле включать сканер? Только если есть в KeyJumps
        /// цели with Barcode
        /// </summary>
        private bool ReallyNeedScanner
        {
            get
            {
                foreach (KeyToAction t in KeyJumps)
                {
                    if (!string.IsNullOrEmpty(t.Barcode))
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// When set, the bitmap is sized to the visible control whatever the blocks need, so
        /// anything below the control's height is not painted.
        /// </summary>
        private bool singlePage;

        public bool SinglePage
        {
            get { return singlePage; }
            set { singlePage = value; }
        }

        public override bool Interactive
        {
            get { return true; }
        }

        public override bool ReallyFullscreen
        {
            get { return true; }
        }

        public override void Begin()
        {
            Begin(false);
        }

        public override void Begin(bool repeatedly)
        {
            base.Begin();
            // A first Begin replaces all position tables; a repeated Begin clears and reuses them
            // and keeps the existing control when it is still there.
            if (!repeatedly)
            {
                blockLocations = new Hashtable();
                blockStarts = new ArrayList();
                blockHeights = new ArrayList();
                buttonDirections = new Hashtable();
                if (focusedButton != null)
                    focusedButton.Focused = false;
                focusedButton = null;
                focusedButtonIndex = -1;
                SetControls();
                LocateControls();

                contentControl.Image = BindBlocks();
                contentControl.Invalidate();
            }
            else
            {
                // когда вызвали Repeat
                blockLocations.Clear();
                blockStarts.Clear();
                blockHeights.Clear();
                buttonDirections.Clear();
                if (focusedButton != null)
                    focusedButton.Focused = false;
                focusedButton = null;
                focusedButtonIndex = -1;
                if (contentControl == null)
                {
                    SetControls();
                    LocateControls();
                }
                else
                {
                    LocateControls();
                }

                // The old bitmap is disposed before BindBlocks allocates a new one, since each
                // render creates a fresh bitmap.
                if (renderBitmap != null)
                    renderBitmap.Dispose();

                contentControl.Image = BindBlocks();
                contentControl.Invalidate();
            }

            // The scanner is switched on here only when some key jump has a barcode, which keeps
            // it off for pages that cannot use it.
            if (ReallyNeedScanner)
                CommonDevice.Current.TurnOnScanner();
        }

        protected override void OnStartupInitialize()
        {
            base.OnStartupInitialize();
            contentControl = null;
        }

        public override void BeforeLeave()
        {
            BeforeLeave(false);
        }

        public override void BeforeLeave(bool temporarily)
        {
            base.BeforeLeave();
            // A temporary leave keeps the scanner, handlers and bitmap, so the page can resume
            // without a full Begin(false).
            if (!temporarily)
            {

                TurnOffScanner();
                RemoveControls();
            }
        }

        protected override void DisposeInternalResources()
        {
            contentControl = null;
        }

        /// <summary>
        /// Добавляем необходимые контролы на формочку
        /// </summary>
        private void SetControls()
        {
            // This suspend is matched by the ResumeLayout at the end of this method.
            Session.WorkspaceForm.SuspendLayout();
            // The control is added to the flow panel only once; later calls reuse it, clear its
            // image and make it visible again.
            if (contentControl == null)
            {
                contentControl = new PageScrollableControl();
                contentControl.BackColor = backColor;
                Flow.Controls.Add(contentControl);
            }

            contentControl.Image = null;
            contentControl.Visible = true;

            if (!Flow.Focused)
                Flow.Focus();

            // The handlers are attached on every call, so RemoveControls must run between two
            // SetControls calls or each event would fire twice. Key presses reach the same handler
            // from both the control and the flow panel.
            contentControl.KeyDown += contentControl_KeyDown;
            Flow.KeyDown += contentControl_KeyDown;
            contentControl.MouseMove += contentControl_MouseMove;
            contentControl.MouseDown += contentControl_MouseDown;
            contentControl.MouseUp += contentControl_MouseUp;
            Session.WorkspaceForm.ResumeLayout();
        }

        /// <summary>
        /// Leaves a 2 pixel margin on each side, e.g. a 240 wide flow gives a 236 wide control at x
        /// = 2.
        /// </summary>
        public override void LocateControls()
        {
            Session.WorkspaceForm.SuspendLayout();
            contentControl.Location = new Point(2, 0);
            contentControl.Size = new Size(Flow.Size.Width - 4, Flow.Size.Height);
            Session.WorkspaceForm.ResumeLayout();
        }

        /// <summary>
        /// Undoes SetControls: detaches the handlers, hides the control and disposes the bitmap. It
        /// is safe to call when no control exists.
        /// </summary>
        protected void RemoveControls()
        {
            if (contentControl != null)
            {
                contentControl.KeyDown -= contentControl_KeyDown;
                if (Flow != null)
                    Flow.KeyDown -= contentControl_KeyDown;
                contentControl.MouseMove -= contentControl_MouseMove;
                contentControl.MouseDown -= contentControl_MouseDown;
                contentControl.MouseUp -= contentControl_MouseUp;
                contentControl.Visible = false;
                contentControl.Image = null;
            }
            if (renderBitmap != null)
                renderBitmap.Dispose();
            renderBitmap = null;
        }

        /// <summary>
        /// The bitmap built by BindBlocks; focus changes and clicks repaint blocks directly onto it
        /// and then invalidate the control.
        /// </summary>
        private Bitmap renderBitmap;

        /// <summary>
        /// Index in blocks of the focused button, or -1 when none has focus; the up and down
        /// searches start next to it.
        /// </summary>
        private int focusedButtonIndex = -1;

        /// <summary>
        /// Прорисовать все блоки на Bitmap
        /// </summary>
        private Image BindBlocks()
        {
            try
            {
                // сначала расставляем горячие клавиши, устанавливаем
                // ширину и высоту
                int counter = 1;
                // Quick numbers go to ButtonBlocks in order, starting at 1 and stopping after 9.
                // For example, the third button gets 3, and digit key 3 later looks up its
                // direction in buttonDirections.
                for (int i = 0; i < blocks.Count; i++)
                {
                    FormattedPageBlock block = blocks[i];
                    if (block is ButtonBlock)
                    {
                        ((ButtonBlock)block).SetQuickStart(counter);
                        buttonDirections[counter] = ((ButtonBlock)block).Direction;
                        ++counter;
                        if (counter > 9)
                            break;
                    }
                }

                // Every block is bound to the session before it is measured, because a block may
                // need its session to compute its height. The height is the sum of all block
                // heights at the control's content width.
                int height = 0;
                int width = contentControl.ContentWidth;
                foreach (FormattedPageBlock block in blocks)
                {
                    block.Initialize(this);
                    block.Bind(Session);
                    height += block.GetBlockHeight(width);
                }

                int streamWidth;
                // Three sizes are possible. A single page uses the full control size. A page that
                // fits, such as blocks of 100 and 150 in a content height of 300, gets full width
                // and a height padded to 300. A taller page gets content width and its summed
                // height.
                if (singlePage)
                {
                    streamWidth = contentControl.Width;
                    height = contentControl.Height;
                }
                else
                {
                    if (height <= contentControl.ContentHeight)
                    {
                        streamWidth = contentControl.Width;
                        height = contentControl.ContentHeight;
                    }
                    else
                        streamWidth = contentControl.ContentWidth;
                }

                renderBitmap = new Bitmap(streamWidth, height);

                using (Graphics g = Graphics.FromImage(renderBitmap))
                {
                    // используем фон как подложку
                    Image sessionBackground = contentControl.ParentBackground;
                    // The session background is copied under the page only for a white or
                    // transparent page color; any other color, or no background, fills the bitmap
                    // with that color.
                    if (sessionBackground == null || (BackColor != Color.White && BackColor != Color.Transparent))
                    {
                        g.Clear(backColor);
                    }
                    else
                    {
                        Point bp = contentControl.BackgroundPoint;
                        ImageAttributes imageAttrs = new ImageAttributes();
                        g.DrawImage(sessionBackground, 0, 0, new Rectangle(bp.X, bp.Y, streamWidth, height), GraphicsUnit.Pixel);
                    }

                    Point pt = new Point(0, 0);
                    int counterBl = -1;
                    foreach (FormattedPageBlock block in blocks)
                    {
                        counterBl++;
                        // после нарисовки уже не рисуем
                        if (pt.Y > height)
                            break;

                        // The start and the height of each painted block are appended at the same
                        // index. FindDownBlock and GetBlockRect read both lists with that index,
                        // and blockLocations keeps the same start keyed by block.
                        blockStarts.Add(pt.Y);
                        blockLocations[block] = pt.Y;
                        // The first button that starts inside the visible content height receives
                        // focus when nothing is focused yet.
                        if (block is ButtonBlock && focusedButton == null && pt.Y < contentControl.ContentHeight)
                        {
                            focusedButton = block as ButtonBlock;
                            focusedButtonIndex = counterBl;
                            focusedButton.Focused = true;
                        }

                        pt.X = 0;
                        // Each block paints at x = 0 with the content width, and the returned
                        // height moves the pen down for the next block.
                        int curBlockHeight = block.Paint(g, width, pt, false);
                        pt.Y += curBlockHeight;
                        blockHeights.Add(curBlockHeight);

                    }
                }

                return renderBitmap;
            }
            catch (Exception x)
            {
                // The failure is logged and then rethrown, so Begin does not proceed with a
                // missing image.
                Alnotor.Log.Write("Render page", x);
                throw;
            }
        }

        private void contentControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Both the configured enter key and Keys.Return finish with the focused button's
            // direction, or with NextDirection when no button has focus.
            if (e.KeyCode == FormOptions.EnterKey)
            {
                if (focusedButton != null)
                    OnFinished(focusedButton.Direction);
                else
                    OnFinished(NextDirection);
                return;
            }
            else
            {
                switch (e.KeyCode)
                {
                    case Keys.Return:
                        if (focusedButton != null)
                            OnFinished(focusedButton.Direction);
                        else
                            OnFinished(NextDirection);
                        return;

                    // Down and Up move focus to the next or previous visible button when that
                    // button is on screen; otherwise they scroll by 10 pixels.
                    case Keys.Down:
                        if (!TryToChangeFocusedButton(true))
                            contentControl.CurrentPosition += 10;
                        break;
                    case Keys.Up:
                        if (!TryToChangeFocusedButton(false))
                            contentControl.CurrentPosition -= 10;
                        break;
                    // Right and Left try the same focus move but scroll a third of the control
                    // height when it fails.
                    case Keys.Right:
                        // прыгаем обязательно на следующее серъезоное место
                        if (!TryToChangeFocusedButton(true))
                            contentControl.CurrentPosition += (contentControl.Height / 3);
                        break;
                    case Keys.Left:
                        // прыгаем обязательно на следующее серъезоное место
                        if (!TryToChangeFocusedButton(false))
                            contentControl.CurrentPosition -= (contentControl.Height / 3);
                        break;
                    // Tab only tries to move focus forward and never scrolls.
                    case Keys.Tab:
                        TryToChangeFocusedButton(true);
                        break;
                }
            }
            // Reached for every key except the two finishing keys, so digit shortcuts are checked
            // after any navigation.
            CheckQuickSelect(e.KeyValue);
        }

        private void contentControl_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Maps each painted block to its top y in bitmap coordinates; MouseUp repaints a button
        /// there.
        /// </summary>
        private Hashtable blockLocations;

        /// <summary>
        /// Maps quick numbers 1 to 9 to the directions of the matching buttons.
        /// </summary>
        private Hashtable buttonDirections;

        /// <summary>
        /// The y passed in is in bitmap coordinates, i.e. the control y plus the scroll position.
        /// It returns the first block whose recorded range contains y, e.g. starts 0 and 40 with
        /// heights 40 and 60 put y = 70 in the second block.
        /// </summary>
        private FormattedPageBlock FindDownBlock(int y)
        {
            clickBlock = null;

            for (var i = 0; i < blockStarts.Count; i++)
            {
                var start = (int)blockStarts[i];
                var height = (int)blockHeights[i];

                if (y >= start && y < start + height)
                    return blocks[i];
            }

            return null;
        }

        /// <summary>
        /// Находит по блоку бокс, в котором блок нарисован
        /// </summary>
        private Rectangle GetBlockRect(FormattedPageBlock block)
        {
            // The rectangle spans the full bitmap width and the recorded start and height;
            // Rectangle.Empty means no bitmap or a block not in the collection.
            if (renderBitmap == null)
                return Rectangle.Empty;

            for (int i = 0; i < blocks.Count; i++)
            {
                if (blocks[i] == block)
                    return new Rectangle(0, (int)blockStarts[i], renderBitmap.Width, (int)blockHeights[i]);
            }

            return Rectangle.Empty;
        }

        /// <summary>
        /// Находит по блоку индекс
        /// </summary>
        private int GetBlockIndex(FormattedPageBlock block)
        {
            for (int i = 0; i < blocks.Count; i++)
            {
                if (blocks[i] == block)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Перерисовывает блок
        /// </summary>
        private void RedrawBlock(FormattedPageBlock block, bool pushed)
        {
            try
            {
                // The block is repainted at its recorded rectangle, and painting errors are logged
                // rather than thrown.
                if (renderBitmap == null)
                    return;
                Rectangle rect = GetBlockRect(block);
                if (rect == Rectangle.Empty)
                    return;
                using (Graphics g = Graphics.FromImage(renderBitmap))
                {
                    block.Paint(g, rect.Width, rect.Location, pushed);
                }
            }
            catch (Exception x)
            {
                Log.Write(LR.Get("Redrawing a report element"), x);
            }
        }

        private void RedrawBlock(FormattedPageBlock block)
        {
            RedrawBlock(block, false);
        }

        /// <summary>
        /// Перерисовывает блок
        /// </summary>
        protected void RedrawBlock(IHardBlock b, bool pushed)
        {
            // Inner buttons are redrawn in the rectangle they last reported. Any exception is
            // swallowed, so a failed redraw leaves the previous pixels in place.
            try
            {
                if (renderBitmap == null)
                    return;

                using (Graphics g = Graphics.FromImage(renderBitmap))
                {
                    if (pushed)
                        b.DrawPushed(g, b.LastRectangle);
                    else
                        b.DrawNotPushed(g, b.LastRectangle);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Смотрит, если возможно, перескакивает на следующую кнопку
        /// если перескочит, то вернет true, иначе false
        /// </summary>
        private bool TryToChangeFocusedButton(bool down)
        {
            // Only buttons with a positive LastHeight count, so buttons that were never laid out
            // are skipped. A target off screen returns false and the caller scrolls instead of
            // moving focus.
            if (down)
            {
                // вниз
                int index = focusedButtonIndex + 1;
                // With no focused button, the index is -1 + 1 = 0, so the downward search starts
                // at the first block.
                if (index < 0) index = 0;
                int finalI = -1;
                for (int i = index; i < blocks.Count; i++)
                {
                    if (blocks[i] is ButtonBlock && (blocks[i] as ButtonBlock).LastHeight > 0)
                    {
                        finalI = i;
                        break;
                    }
                }

                if (finalI != -1)
                {
                    Rectangle rect = GetBlockRect(blocks[finalI]);
                    if (!contentControl.OnScreen(rect))
                        return false;


                    ButtonBlock oldButton = focusedButton;
                    focusedButton = blocks[finalI] as ButtonBlock;
                    focusedButtonIndex = finalI;
                    focusedButton.Focused = true;
                    if (oldButton != null)
                    {
                        oldButton.Focused = false;
                        RedrawBlock(oldButton);
                    }
                    RedrawBlock(focusedButton);
                    contentControl.Invalidate();
                    return true;
                }
            }
            else
            {
                // вверх
                int index = focusedButtonIndex - 1;
                // With no focused button, the index is -2 and the loop does not run, so Up only
                // scrolls.
                int finalI = -1;
                for (int i = index; i >= 0; i--)
                {
                    if (blocks[i] is ButtonBlock && (blocks[i] as ButtonBlock).LastHeight > 0)
                    {
                        finalI = i;
                        break;
                    }
                }

                if (finalI != -1)
                {
                    Rectangle rect = GetBlockRect(blocks[finalI]);
                    if (!contentControl.OnScreen(rect))
                        return false;

                    ButtonBlock oldButton = focusedButton;
                    focusedButton = blocks[finalI] as ButtonBlock;
                    focusedButtonIndex = finalI;
                    focusedButton.Focused = true;
                    if (oldButton != null)
                    {
                        oldButton.Focused = false;
                        RedrawBlock(oldButton);
                    }
                    RedrawBlock(focusedButton);
                    contentControl.Invalidate();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// lastY is the control y of the last press; buttonPress makes sure one press gives at most
        /// one ProcessClick on release.
        /// </summary>
        private int lastY = -1;
        private bool buttonPress;

        /// <summary>
        /// Block under the last press, found by MouseDown and used by MouseUp for the repaint and
        /// the click.
        /// </summary>
        private FormattedPageBlock clickBlock;

        /// <summary>
        /// Inner button drawn pushed by MouseDown, restored and cleared on MouseUp.
        /// </summary>
        private IHardBlock pushed;

        private void contentControl_MouseDown(object sender, MouseEventArgs e)
        {
            RestartTimer();

            // The press point is shifted by the scroll position so it matches the bitmap
            // coordinates recorded in blockStarts.
            lastY = e.Y;
            buttonPress = true;
            clickBlock = FindDownBlock(lastY + contentControl.CurrentPosition);
            if (clickBlock != null && renderBitmap != null)
            {
                if (blockLocations.ContainsKey(clickBlock))
                {
                    // A pressed ButtonBlock takes focus from the previous one and is drawn pushed.
                    // For other blocks, only an inner button with a non-empty direction is drawn
                    // pushed.
                    if (clickBlock is ButtonBlock)
                    {
                        ButtonBlock newbutton = clickBlock as ButtonBlock;
                        if (focusedButton != null)
                        {
                            focusedButton.Focused = false;
                            RedrawBlock(focusedButton);
                        }
                        newbutton.Focused = true;
                        focusedButton = newbutton;
                        focusedButtonIndex = GetBlockIndex(newbutton);
                        RedrawBlock(clickBlock, true);
                    }
                    else
                    {
                        // посмотреть, может клик был внутри кнопки
                        IHardBlock b = clickBlock.GetButtonForPosition(new Point(e.X, e.Y + contentControl.CurrentPosition));
                        if (b != null && !string.IsNullOrEmpty(b.Direction))
                        {
                            pushed = b;
                            RedrawBlock(b, true);
                        }
                    }
                    contentControl.Invalidate();
                }
            }
        }

        private void contentControl_MouseUp(object sender, MouseEventArgs e)
        {
            // The pushed inner button is restored first. A ButtonBlock is then repainted unpushed
            // at its recorded y before the click is processed.
            if (pushed != null)
            {
                RedrawBlock(pushed, false);
                pushed = null;
            }
            if (clickBlock != null && renderBitmap != null)
            {
                if (blockLocations.ContainsKey(clickBlock))
                {
                    using (Graphics g = Graphics.FromImage(renderBitmap))
                    {
                        int y = (int)blockLocations[clickBlock];
                        Point pt = new Point(0, y);

                        if (clickBlock is ButtonBlock)
                        {
                            // для кнопки - перерисовываем без pushed - если закнутота, то она все равно замажется
                            clickBlock.Paint(g, renderBitmap.Width, pt, false);
                        }
                    }
                    contentControl.Invalidate();
                }
            }

            // The click goes to the block with content coordinates, and the block decides whether
            // to finish the action.
            if (!buttonPress)
                return;
            buttonPress = false;
            if (clickBlock != null)
            {
                clickBlock.ProcessClick(new Point(e.X, e.Y + contentControl.CurrentPosition));
            }
        }

        /// <summary>
        /// Parallel lists of block top and block height in bitmap coordinates, filled in paint
        /// order by BindBlocks.
        /// </summary>
        private ArrayList blockStarts;
        private ArrayList blockHeights;

        /// <summary>
        /// Lets blocks end the page with a chosen direction through OnFinished.
        /// </summary>
        public void Finish(string name)
        {
            OnFinished(name);
        }

        private ButtonBlock focusedButton;

        /// <summary>
        /// Key values 49 to 57 and 97 to 105 both map to button numbers 1 to 9, e.g. 51 gives 51 +
        /// 1 - 49 = 3 and 97 gives 1. A number with a direction starts a one-shot 300 ms timer. Any
        /// key pressed while that timer is pending sets toQuick instead.
        /// </summary>
        private void CheckQuickSelect(int keyValue)
        {
            if (isQuickKey)
            {
                toQuick = true;
                return;
            }
            else if ((keyValue > 48 && keyValue <= 57) || (keyValue > 96 && keyValue <= 105))  // WinCE /CF code difference
            {
                // после Compact Framework 3.5 - юзается еще и новый код - "1"=97
                int buttonNumber = 0;
                if (keyValue > 48 && keyValue <= 57)
                {
                    buttonNumber = keyValue + 1 - 49;
                    quickOpNum = keyValue + 1 - 49;
                }
                else if (keyValue > 96 && keyValue <= 105)
                {
                    buttonNumber = keyValue + 1 - 97;
                    quickOpNum = keyValue + 1 - 97;
                }
                if (buttonDirections.ContainsKey(buttonNumber))
                {
                    isQuickKey = true;
                    // A period of -1 makes the timer fire once.
                    buttonTimer = new System.Threading.Timer(PostQuickKey, null, 300, -1);
                }
            }
        }

        /// <summary>
        /// One-shot timer started by a digit shortcut and disposed in its own callback.
        /// </summary>
        private System.Threading.Timer buttonTimer;

        /// <summary>
        /// Set when another key arrives during the 300 ms wait, which cancels the pending shortcut.
        /// </summary>
        private bool toQuick = false;

        /// <summary>
        /// True from a recognized digit until the timer callback runs, which blocks a second
        /// shortcut from starting.
        /// </summary>
        private bool isQuickKey = false;

        /// <summary>
        /// Button number of the pending shortcut, read when the timer fires.
        /// </summary>
        private int quickOpNum;

        /// <summary>
        /// Runs on a thread-pool thread after 300 ms. It finishes with the stored direction through
        /// FormStack.Invoke unless another key cancelled it, and then resets both flags for the
        /// next shortcut.
        /// </summary>
        private void PostQuickKey(object st)
        {
            if (buttonTimer != null)
                buttonTimer.Dispose();

            if (!toQuick)
            {
                FormStack.Invoke(() => { OnFinished(buttonDirections[quickOpNum] as string); });
            }

            toQuick = false;
            isQuickKey = false;
        }
        
    }
}
