/*
 * Shows a bound collection as a bordered table with an optional title row. Bind resolves ViewItems
 * through the session to either a DocumentTable's rows or a collection. It then builds one markup
 * per cell from each column's Format while the session's Items and Item values point at the
 * collection and the current item, and restores the earlier values afterwards. GetBlockHeight
 * splits the width into column widths and measures each row with GetItemHeight, storing both
 * arrays. Paint reads those arrays without recomputing them, so GetBlockHeight must have run for
 * the same width after the latest Bind.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Динамическая таблица
    /// </summary>
    public class DynamicTableBlock : FormattedPageBlock
    {
        private int lastHeight;
        private int lastWidth = -1;
        private ItemsColumnCollection columns = new ItemsColumnCollection();
        private string viewItems = "";
        /// <summary>
        /// One markup array per row, with one entry per column. Index 0 is the title row when
        /// titlesAvaible is set.
        /// </summary>
        private List<ITextMarkup[]> markups;
        /// <summary>
        /// Filled by GetBlockHeight and read by both GetItemHeight and Paint.
        /// </summary>
        private int[] columnWidths;
        private int[] rowHeights;
        private bool titlesAvaible;
        /// <summary>
        /// Height of row 0 when it is the title row. It sets the height of the grey title
        /// background.
        /// </summary>
        private int titleHeight;
        public static int nImage;
        /// <summary>
        /// Динамическая таблица
        /// </summary>
        public DynamicTableBlock()
            : base()
        {
        }

        public ItemsColumnCollection Columns
        {
            get { return columns; }
        }
        /// <summary>
        /// Данные для таблицы
        /// </summary>
        public string ViewItems
        {
            get
            {
                return viewItems;
            }
            set
            {
                this.viewItems = value;
            }
        }

        public override int GetBlockHeight(int width)
        {
            // A null list means Bind found no collection. A bound but empty collection still keeps
            // the title row, if there is one.
            if (this.markups == null || this.markups.Count == 0)
                return 0;

            if (this.lastWidth == width)
                return lastHeight;

            int realWidth = width;
            // Pixel columns keep their width, and percent columns share what remains. Example:
            // width 240, pixel columns totalling 40 and a 50 % column out of 100 % total give (200
            // * 50) / 100 = 100 px. Integer division drops any remainder.
            int percents = columns.GetTotalPercents();
            int total = columns.GetTotalPixels();

            this.columnWidths = new int[columns.Count];
            int i = 0;
            foreach (ItemsColumn column in columns)
            {
                if (column.Width.Units == Alnotor.CompactForms.LengthUnits.Pixels)
                    columnWidths[i] = column.Width.Value;
                else
                    columnWidths[i] = ((realWidth - total) * column.Width.Value) / percents;

                i++;
            }

            this.rowHeights = new int[markups.Count];
            this.lastHeight = 0;
            for (int j = 0; j < this.markups.Count; j++)
            {
                // Row 0 is measured as the first row, counting both its top and bottom borders,
                // whether or not it holds titles.
                rowHeights[j] = this.GetItemHeight(width, markups[j], j == 0);

                if (j == 0 && titlesAvaible)
                    titleHeight = rowHeights[j];

                lastHeight += rowHeights[j];
            }

            return lastHeight;
        }

        public override void Bind(ActionSession session)
        {
            base.Bind(session);

            titlesAvaible = false;
            this.markups = null;
            CollectionBase items;

            object o = Session.FindTemplateValue(viewItems, true);
            // Anything that is neither a DocumentTable nor a CollectionBase leaves items null, so
            // the table stays empty.
            if (o is DocumentTable)
            {
                items = (o as DocumentTable).Rows;
            }
            else
            {
                items = (o as CollectionBase);
            }

            if (items != null)
            {
                // The outer Items and Item values are saved so the finally block can restore them
                // even if building a markup throws.
                object parentItems = Session["Items"];
                object parentItem = Session["Item"];

                try
                {
                    markups = new List<ITextMarkup[]>();
                    // Title markups are built for every column, but the row is kept only if at
                    // least one title is non-empty.
                    ITextMarkup[] titles = new ITextMarkup[columns.Count];
                    for (int j = 0; j < columns.Count; j++)
                    {
                        titles[j] = TextMarkup.Markup(
                            columns[j].Title,
                            Font,
                            Session.WorkspaceForm);
                        titles[j].Refresh(Session.WorkspaceForm, Font);

                        if (!string.IsNullOrEmpty(this.columns[j].Title))
                            this.titlesAvaible = true;
                    }

                    if (this.titlesAvaible)
                        markups.Add(titles);

                    Session.SetWithoutEvent("Items", items);
                    foreach (object item in items)
                    {
                        // Each row's cell markups are built and refreshed while Item holds that
                        // row's object, so the Format templates work against the current item.
                        Session.SetWithoutEvent("Item", item);
                        ITextMarkup[] values = new ITextMarkup[columns.Count];
                        for (int i = 0; i < values.Length; i++)
                        {
                            values[i] = TextMarkup.Markup(
                                columns[i].Format,
                                Font,
                                Session.WorkspaceForm);
                            values[i].Refresh(Session.WorkspaceForm, Font);
                        }

                        markups.Add(values);
                    }

                }
                finally
                {
                    Session.SetWithoutEvent("Items", parentItems);
                    Session.SetWithoutEvent("Item", parentItem);
                }
            }

            lastWidth = -1;
        }

        public override int Paint(Graphics g, int width, Point offset, bool mouseDown)
        {
            // While pressed, the table draws nothing and only reports its height.
            if (mouseDown)
                return this.GetBlockHeight(width);

            int height = base.Paint(g, width, offset, mouseDown);

            int y = offset.Y;
            if (this.markups == null || this.markups.Count == 0)
                return height;

            // The grey title band spans the inner width minus offset.X. It is drawn before the
            // borders and text, so they paint over it.
            if (this.titlesAvaible && this.titleHeight > 0)
            {
                Rectangle rect = new Rectangle(
                    offset.X + RealLeftBorder,
                    offset.Y + RealTopBorder,
                    width - RealRightBorder - RealLeftBorder - offset.X,
                    titleHeight);

                g.FillRectangle(new SolidBrush(Color.Gainsboro), rect);
            }

            SolidBrush borderBack = new SolidBrush(this.ForeColor);
            for (int j = 0; j < this.markups.Count; j++)
            {
                int x = offset.X;

                ITextMarkup[] values = markups[j];

                for (int i = 0; i < columnWidths.Length; i++)
                {
                    Rectangle rect;
                    ItemsColumn column = columns[i];


                    // Border widths default to AllBorder and are replaced by the column's own
                    // border wherever it draws one. They inset the cell background and text.
                    int nTop = this.AllBorder;
                    if (column.RealTopBorder > 0)
                    {
                        // A top line is drawn only on the first row, or when the column has no
                        // bottom border. Otherwise the previous row's bottom line already
                        // separates the rows.
                        if (j == 0 || columns[i].RealBottomBorder == 0)
                        {
                            rect = new Rectangle(x, y, columnWidths[i] + column.RealRightBorder - column.RealLeftBorder, column.RealTopBorder);
                            g.FillRectangle(borderBack, rect);
                            nTop = column.RealTopBorder;
                        }
                    }

                    int nBottom = this.AllBorder;
                    if (column.RealBottomBorder > 0)
                    {
                        // The bottom line is shifted down one pixel, so its last line lands on the
                        // first pixel of the next row.
                        rect = new Rectangle(x, y + rowHeights[j] - column.RealBottomBorder + 1, columnWidths[i] + column.RealRightBorder - column.RealLeftBorder, column.RealBottomBorder);
                        g.FillRectangle(borderBack, rect);
                        nBottom = column.RealBottomBorder;
                    }

                    int nLeft = this.AllBorder;
                    int nRight = this.AllBorder;
                    if (column.RealLeftBorder > 0)
                    {
                        if (i == 0)
                        {
                            rect = new Rectangle(x, y, column.RealLeftBorder, rowHeights[j]);
                        }
                        else
                        {
                            // For later columns, the left line is moved back by the previous
                            // column's right border, so it overlaps that border instead of
                            // doubling the line.
                            rect = new Rectangle(x - columns[i - 1].RealRightBorder, y, column.RealLeftBorder, rowHeights[j]);
                        }
                        g.FillRectangle(borderBack, rect);
                        nLeft = column.RealLeftBorder;

                    }

                    if (column.RealRightBorder > 0)
                    {
                        rect = new Rectangle(x + columnWidths[i] - column.RealLeftBorder, y, column.RealRightBorder, rowHeights[j]);
                        g.FillRectangle(borderBack, rect);
                        nRight = column.RealRightBorder;
                    }

                    // The title row keeps the grey band. Other cells are filled only when the
                    // column's color differs from the block's and is not transparent.
                    if (j > 0 || !this.titlesAvaible)
                        if (column.BackColor != this.BackColor && column.BackColor != Color.Transparent)
                            g.FillRectangle(new SolidBrush(column.BackColor),
                                new Rectangle(x + nLeft, y + nTop, columnWidths[i] - nLeft - nRight, rowHeights[j] - nTop - nBottom));

                    ContentAlignment align;
                    if (j == 0 && this.titlesAvaible)
                        align = ContentAlignment.TopCenter;
                    else
                        align = column.GetAlign();

                    // Text is inset 2 px inside the borders and has unlimited height, because the
                    // row height was already measured to fit it.
                    rect = new Rectangle(x + 2 + nLeft, y + 2 + nTop, columnWidths[i] - 4 - nLeft - nRight, int.MaxValue);
                    values[i].DrawText(g, this.ForeColor, rect, align);

                    x += columnWidths[i];
                }
                y += rowHeights[j];
            }

            return height;
        }

        /// <summary>
        /// Получить высоту элемента таблицы
        /// </summary>
        /// <param name="values">Значения</param>
        /// <returns>Высота</returns>
        private int GetItemHeight(int width, ITextMarkup[] values, bool first)
        {
            float height = 0;
            for (int i = 0; i < this.columnWidths.Length; i++)
            {
                // The first column counts both side borders. A later column with both borders
                // counts only its right one, matching Paint's overlap.
                int totalBorders = 0;
                if (i == 0)
                    totalBorders = columns[i].RealLeftBorder + columns[i].RealRightBorder;
                else if (columns[i].RealLeftBorder > 0 && columns[i].RealRightBorder > 0)
                    totalBorders = columns[i].RealRightBorder;
                else
                    totalBorders = columns[i].RealLeftBorder + columns[i].RealRightBorder;


                // Text width is the column width minus the borders and 4 px of padding, which
                // matches the 2 px inset on each side in Paint.
                SizeF size = values[i].MeasureText(this.columnWidths[i] - totalBorders - 4);
                float cellHeight = size.Height;

                // Border heights are added per column, and the tallest column sets the row height.
                if (first)
                    cellHeight += columns[i].RealTopBorder + columns[i].RealBottomBorder;
                else if (columns[i].RealBottomBorder > 0 && columns[i].RealTopBorder > 0)
                    cellHeight += columns[i].RealBottomBorder;
                else
                    cellHeight += columns[i].RealTopBorder + columns[i].RealBottomBorder;

                if (height < cellHeight)
                    height = cellHeight;
            }
            // Example: cells measuring 14 and 28 px with no borders give a row of 28 + 4 = 32.
            return (int)height + 4;
        }
    }
}
