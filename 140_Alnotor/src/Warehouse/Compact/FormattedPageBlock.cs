/*
 * Serves as the base of every page block: it holds colors, font, borders, the owning page action
 * and the session, and paints the background and the border strips. BindBlocks calls Initialize,
 * then Bind, then GetBlockHeight and Paint, so subclasses can rely on the session during
 * measuring. Clicks are turned into a finish of the parent action when GetButtonForPosition
 * returns an inner button with a direction.
 */
namespace Alnotor.Warehouse.Compact
{
    using System.Drawing;
    using Alnotor.CompactForms;

    public abstract class FormattedPageBlock
    {
        /// <summary>
        /// Возвращает высоту блока при отображении в прямоугольнике указанной ширины
        /// </summary>
        /// <param name="width"></param>
        /// <returns></returns>
        public abstract int GetBlockHeight(int width);

        /// <summary>
        /// The font starts as the current style's normal font and can be replaced before measuring.
        /// </summary>
        public FormattedPageBlock()
        {
            font = FormStyle.CurrentStyle.NormalFont;
        }

        private Color backColor = Color.White;
        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; }
        }
        private Color foreColor = Color.Black;
        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; }
        }

        private Font font;

        public Font Font
        {
            get { return font; }
            set { font = value; }
        }

        private FormattedPageAction parentAction;

        public FormattedPageAction ParentAction
        {
            get { return parentAction; }
        }

        private int leftBorder;

        public int LeftBorder
        {
            get { return leftBorder; }
            set { leftBorder = value; }
        }
        private int rightBorder;

        public int RightBorder
        {
            get { return rightBorder; }
            set { rightBorder = value; }
        }
        private int topBorder;

        public int TopBorder
        {
            get { return topBorder; }
            set { topBorder = value; }
        }
        private int bottomBorder;

        public int BottomBorder
        {
            get { return bottomBorder; }
            set { bottomBorder = value; }
        }
        private int allBorder;

        public int AllBorder
        {
            get { return allBorder; }
            set { allBorder = value; }
        }

        /// <summary>
        /// A positive AllBorder overrides every single side, e.g. AllBorder 2 with TopBorder 5
        /// gives 2 for the top.
        /// </summary>
        protected int RealTopBorder
        {
            get
            {
                if (allBorder > 0)
                    return allBorder;

                return topBorder;
            }
        }

        protected int RealBottomBorder
        {
            get
            {
                if (allBorder > 0)
                    return allBorder;

                return bottomBorder;
            }
        }

        protected int RealLeftBorder
        {
            get
            {
                if (allBorder > 0)
                    return allBorder;

                return leftBorder;
            }
        }

        protected int RealRightBorder
        {
            get
            {
                if (allBorder > 0)
                    return allBorder;

                return rightBorder;
            }
        }

        /// <summary>
        /// Null until Bind runs.
        /// </summary>
        ActionSession session;
        protected ActionSession Session { get { return session; } }

        /// <summary>
        /// Инициализация блока страницы
        /// </summary>
        public void Initialize(FormattedPageAction action)
        {
            // Links the block to the page so ProcessClick can finish it.
            parentAction = action;
        }
        /// <summary>
        /// Связывание с бизнес объектом?
        /// </summary>
        public virtual void Bind(ActionSession session)
        {
            this.session = session;
        }

        /// <summary>
        /// The height comes from GetBlockHeight for this width, and the border strips are drawn in
        /// ForeColor.
        /// </summary>
        public virtual int Paint(Graphics g, int width, Point offset, bool mouseDown)
        {
            int height = GetBlockHeight(width);

            // заполняем цветом фона
            if (ParentAction == null || ParentAction.BackColor != backColor)
            {
                // The background is filled only when it differs from the page color, so a matching
                // block leaves the page background, including a copied image, visible.
                g.FillRectangle(new SolidBrush(backColor), new Rectangle(offset.X, offset.Y, width, height));
            }

            Brush brush = new SolidBrush(foreColor);
            if (allBorder > 0)
            {
                Rectangle rect = new Rectangle(offset.X, offset.Y, width - allBorder, allBorder);
                g.FillRectangle(brush, rect);
                rect = new Rectangle(offset.X, offset.Y + height, width - allBorder, allBorder);
                g.FillRectangle(brush, rect);
                rect = new Rectangle(offset.X, offset.Y, allBorder, height + allBorder);
                g.FillRectangle(brush, rect);
                // The right strip's x is taken from offset.X, so it sits at the block's right edge.
                rect = new Rectangle(offset.X + width - allBorder, offset.Y, allBorder, height + allBorder);
                g.FillRectangle(brush, rect);
            }
            else
            {
                // Without AllBorder, each side is drawn only when its width is positive, and all
                // of them are drawn inside the block's rectangle.
                if (topBorder > 0)
                    g.FillRectangle(brush, new Rectangle(offset.X, offset.Y, width, topBorder));
                if (bottomBorder > 0)
                    g.FillRectangle(brush, new Rectangle(offset.X, offset.Y + height - bottomBorder, width, bottomBorder));
                if (leftBorder > 0)
                    g.FillRectangle(brush, new Rectangle(offset.X, offset.Y, leftBorder, height));
                if (rightBorder > 0)
                    g.FillRectangle(brush, new Rectangle(offset.X + width - rightBorder, offset.Y, rightBorder, height));
            }
            return height;
        }

        /// <summary>
        /// Клик по блоку
        /// </summary>
        public virtual void ProcessClick(Point pt)
        {
            // Does nothing on a block that was never initialized, or on a position without an
            // inner button that has a non-empty direction.
            if (ParentAction == null)
                return;

            IHardBlock button = GetButtonForPosition(pt);
            if (button != null && !string.IsNullOrEmpty(button.Direction))
            {
                ParentAction.Finish(button.Direction);
            }
        }

        /// <summary>
        /// The base block has no inner buttons, so clicks on it never finish the page.
        /// </summary>
        public virtual IHardBlock GetButtonForPosition(Point p)
        {
            return null;
        }
    }
}
