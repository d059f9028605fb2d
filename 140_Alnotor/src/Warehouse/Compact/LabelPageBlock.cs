/*
 * Shows a text block measured and drawn through a text markup object, and forwards taps on inner
 * buttons of that markup to the page. The markup is built when the block is first bound, and later
 * binds refresh it. Height is cached per width and reset by Bind.
 */
namespace Alnotor.Warehouse.Compact
{
    using System.Drawing;
    using Alnotor.CompactForms;
    using TextBlock = Alnotor.CompactForms.TextBlock;

    public class LabelPageBlock : FormattedPageBlock
    {
        /// <summary>
        /// Высота в последний раз возвращенная GetBlockHeight
        /// </summary>
        private int lastHeight;

        public LabelPageBlock()
        {
        }

        #region Текст

        private string text = "";
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        private ContentAlignment align = ContentAlignment.TopCenter;

        public ContentAlignment Align
        {
            get { return align; }
            set { align = value; }
        }

        #endregion

        /// <summary>
        /// Возвращает высоту блока
        /// </summary>
        /// <param name="width"></param>
        /// <returns></returns>
        public override int GetBlockHeight(int width)
        {
            // Высота последней отрисовки, высоту пересчитываем только если ширина изменилась
            if (lastWidth != width)
            {
                // The cache is keyed only by width; Bind sets lastWidth to -1 to force a new
                // measure after the font or form changes.
                lastWidth = width;

                // The markup is normally created by Bind; here it is built from processTextBlock
                // only if measuring comes first.
                if (markup == null)
                    markup = TextMarkup.Markup(processTextBlock, Font, Session.WorkspaceForm);

                var size = markup.MeasureText(width, -1, ForeColor, align);

                // Height is the measured text plus the top and bottom borders plus 2, e.g. text 40
                // high with AllBorder 3 gives 40 + 6 + 2 = 48.
                lastHeight = RealTopBorder + RealBottomBorder;
                lastHeight = (int)size.Height + lastHeight + 2;
                return lastHeight;
            }
            else
                return lastHeight;
        }

        public override void Bind(ActionSession session)
        {
            base.Bind(session);
            // The markup is created once from Text, and every later bind only refreshes it for the
            // current form and font.
            if (markup == null)
            {
                markup = TextMarkup.Markup(text, Font, Session.WorkspaceForm, null, true);
                markup.Refresh(Session.WorkspaceForm, Font);
            }
            else
                markup.Refresh(Session.WorkspaceForm, Font);
            lastWidth = -1;
        }

        private ITextMarkup markup;
        private TextBlock processTextBlock = TextBlock.Empty;

        private int lastWidth = -1;

        public override int Paint(Graphics g, int width, Point offset, bool mouseDown)
        {
            // The pushed state leaves the label untouched and returns only its height, so a redraw
            // with pushed = true changes no pixels.
            if (mouseDown)
                return GetBlockHeight(width);

            base.Paint(g, width, offset, mouseDown);

            int height = GetBlockHeight(width);

            // Text is drawn inside the borders, e.g. width 200 with left 4 and right 6 leaves 190.
            Rectangle rect = new Rectangle(offset.X + RealLeftBorder, offset.Y + RealTopBorder, width - RealRightBorder - RealLeftBorder, height - RealTopBorder - RealBottomBorder);

            if (markup != null)
                markup.DrawText(g, ForeColor, rect, align);

            return height;
        }

        /// <summary>
        /// Without markup there are no inner buttons to hit.
        /// </summary>
        public override IHardBlock GetButtonForPosition(Point p)
        {
            if (markup == null)
                return null;
            return markup.GetButtonForPosition(p);
        }

        /// <summary>
        /// Finishes the page only on a hit inner button with a non-empty direction, the same as the
        /// base.
        /// </summary>
        public override void ProcessClick(Point pt)
        {
            if (ParentAction == null)
                return;

            IHardBlock button = GetButtonForPosition(pt);
            if (button != null && !string.IsNullOrEmpty(button.Direction))
            {
                ParentAction.Finish(button.Direction);
            }
        }
    }
}
