/*
 * Shows one list row as several text columns side by side, each measured and drawn through its own
 * text markup. The row has two modes: fixed texts given to the constructor, or templates bound by
 * DataBind and evaluated against an ActionSession; the templates field being null selects the
 * first mode. RefreshMarkups builds or refreshes the per-column markups only while needRefresh is
 * set, and the size field caches the measured size until ClearAllCacheData or
 * OnParentPropertiesChanged clears it. GetItemSize measures through InternalGetItemSize and adds
 * the column borders, and PaintItem walks the columns left to right drawing background, text and
 * borders. Mouse events go to each markup's EventsInterface until one of them handles it.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Alnotor.CompactForms;
using static Alnotor.CompactForms.ListBox;
using Alnotor.Warehouse.Compact.Forms.ListItems;

#endregion

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Строка списка из нескольких колонок
    /// </summary>
    public class MulticolumnListItem : ListItem
    {
        /// <summary>
        /// Added to the tallest column's height in InternalGetItemSize; at 0 the row is exactly as
        /// tall as its tallest column.
        /// </summary>
        private const int TopBottomSpan = 0;
        /// <summary>
        /// Subtracted from each column width to get the text width, e.g. a column of 80 gives 78
        /// for text; DrawBorders gets it added back so borders cover the whole column.
        /// </summary>
        private const int ColumnSpan = 2;

        /// <summary>
        /// Gate for RefreshMarkups; starting true means the first measure builds the markups.
        /// </summary>
        private bool needRefresh = true;
        /// <summary>
        /// Set only by DataBind; being non-null switches RefreshMarkups to evaluating templates
        /// against the session.
        /// </summary>
        private string[] templates;
        /// <summary>
        /// One parsed block per value or template; while null, InternalGetItemSize reports zero
        /// height.
        /// </summary>
        private List<TextBlock> templBlocks;
        /// <summary>
        /// One markup per column, indexed in step with columnWidths and columns when measuring and
        /// painting.
        /// </summary>
        private List<ITextMarkup> markups = new List<ITextMarkup>();
        /// <summary>
        /// Per-column sizes from the last InternalGetItemSize, padded with empty sizes up to the
        /// column count.
        /// </summary>
        private List<SizeF> _lastMeasuredMarkups = new List<SizeF>();

        private ActionSession session;

        /// <summary>
        /// Borders, alignment and back color per column, read with the same index as columnWidths.
        /// </summary>
        private ItemsColumnCollection columns;
        private int[] columnWidths;

        /// <summary>
        /// Fixed texts of the row; DataBind sets this to null when switching to template mode.
        /// </summary>
        private string[] values;
        /// <summary>
        /// Cached size without borders; null means the next GetItemSize must measure again.
        /// </summary>
        private SizeF? size;

        /// <summary>
        /// Конструктор с явным набором колонок и их ширины
        /// </summary>
        /// <param name="columns">Описание колонок</param>
        /// <param name="columnWidths">ширина колонок</param>
        /// <param name="values">Текст в колонках</param>
        public MulticolumnListItem(ItemsColumnCollection columns, int[] columnWidths, string[] values)
        {
            // Columns and widths are required because measuring and painting index into both
            // without further checks.
            if (columns == null) {
                throw new ArgumentNullException("columns");
            }

            if (columnWidths == null) {
                throw new ArgumentNullException("columnWidths");
            }

            this.columns = columns;
            this.columnWidths = columnWidths;

            // Values may be null; then templBlocks stays null and the row measures as zero height
            // until DataBind supplies templates.
            this.values = values;
            if (values != null) {
                templBlocks = new List<TextBlock>();
                foreach (string templ in values) {
                    templBlocks.Add(TextBlock.Parse(templ));
                }
            }
        }

        /// <summary>
        /// Конструктор с явным набором колонок и их ширины
        /// </summary>
        /// <param name="columns">Описание колонок</param>
        /// <param name="columnWidths">Ширина колонок</param>
        public MulticolumnListItem(ItemsColumnCollection columns, int[] columnWidths)
            : this(columns, columnWidths, null)
        {
        }

        /// <summary>
        /// Привязать значения строки списка к переменным/выражениям
        /// </summary>
        /// <param name="session">Сессия, относительно которой вычисляются выражения, null, если выражения не нужны</param>
        /// <param name="templates">Список выражений, может содержать тексты, если они содержат спецсимволы разметки текста, например ${...}, они будут распарсены, остальной текст не будет</param>
        public void DataBind(ActionSession session, string[] templates)
        {
            // Template mode requires Tag to be set before binding.
            if (Tag == null) {
                throw new Exception("Tag cannot be null for databinding mode.");
            }

            // Dropping values makes RefreshMarkups take the template branch; templates itself must
            // be non-null since its Length is read next.
            values = null;
            this.session = session;
            this.templates = templates;
            templBlocks = new List<TextBlock>(templates.Length);
            foreach (string templ in templates) {
                templBlocks.Add(TextBlock.Parse(templ));
            }

            // Clears the cached size and view cache and raises needRefresh so the next measure
            // evaluates the new templates.
            ClearAllCacheData();
        }

        /// <summary>
        /// Связанная с элементом сессия в режиме привязки
        /// </summary>
        public ActionSession Session
        {
            get { return session; }
            set {
                // Only a different session raises needRefresh; the cached size is kept, unlike
                // RefreshBinding which clears it.
                if (session != value) {
                    session = value;
                    needRefresh = true;
                }
            }
        }

        /// <summary>
        /// Признак необходимости обновления событиями (сработавшими на сессии), вычисленные по выражениям/сессиям тексты этого блока.
        /// Если свойство сброшено в false после установки в true, то контрол обновляется
        /// </summary>
        public bool NeedRefresh
        {
            get { return needRefresh; }
            set { needRefresh = value; }
        }

        /// <summary>
        /// Обновить связывание по сессии со значениями
        /// </summary>
        protected void RefreshBinding()
        {
            // Clears caches but keeps the current session.
            ClearAllCacheData();
        }

        /// <summary>
        /// Обновить связывание по сессии со значениями
        /// </summary>
        /// <param name="session"></param>
        public void RefreshBinding(ActionSession session)
        {
            RefreshBinding(session, false);
        }

        /// <summary>
        /// Обновить связывание по сессии со значениями
        /// </summary>
        /// <param name="session">Сессия</param>
        /// <param name="invalidate">считать элемент невалидным и перерисовать</param>
        public void RefreshBinding(ActionSession session, bool invalidate)
        {
            // Stores the session, drops all cached data and only repaints the row when asked and a
            // host list is present.
            this.session = session;
            ClearAllCacheData();
            needRefresh = true;
            if (invalidate && HostListBox != null)
            {
                HostListBox.Invalidate(this);
            }
        }

        /// <summary>
        /// Обновить разметку
        /// </summary>
        /// <param name="fnt"></param>
        private void RefreshMarkups(Font fnt)
        {
            // Skipping here keeps markups from being rebuilt on every measure.
            if (!needRefresh) {
                return;
            }
            if (this.templates == null) {
                // не биндинг на переменные, значит просто обновить разметку в режиме сравнения
                if (this.values == null) {
                    return;
                }
                // In fixed-text mode markups are rebuilt only when their count differs from the
                // value count, e.g. three values and three markups keeps the existing markups.
                if (markups.Count != this.values.Length) {
                    markups.Clear();
                    foreach (string value in this.values) {
                        this.markups.Add(TextMarkup.Markup(value, fnt, HostListBox));
                    }
                }
            } else {
                // Иначе мы в биндинге по значениям, то вычислить значения и обновить разметку
                if (session == null) {
                    // если в сессии еще не начато действие, то установится NeedRefresh
                    return;
                }
                // With no session the method returns before clearing needRefresh, so a later call
                // retries; otherwise markups are built and refreshed inside the session
                // calculation wrapper.
                ListItemExpressionCalc.ExecuteListItemSessionCalcs(this, session, delegate() {
                    if (markups.Count != templBlocks.Count) {
                        markups.Clear();
                        foreach (TextBlock block in templBlocks) {
                            this.markups.Add(TextMarkup.Markup(block, fnt, HostListBox, null, true));
                        }
                    }
                    // Every markup is refreshed, including reused ones, so evaluated texts pick up
                    // current session values.
                    foreach (ITextMarkup markup in markups) {
                        markup.Refresh(HostListBox, fnt);
                    }
                });
            }
            // Cleared only after the work ran; the early returns above leave the flag raised.
            needRefresh = false;
        }

        /// <summary>
        /// Колонки элемента, содержат ширины границ каждой колонки
        /// </summary>
        public ItemsColumnCollection Columns
        {
            get { return columns; }
        }

        /// <summary>
        /// Ширины каждой колонки
        /// </summary>
        public int[] ColumnWidths
        {
            get { return columnWidths; }
        }


        public string[] Values
        {
            get { return values; }
        }

        /// <summary>
        /// Resets the cached size, the host view cache and the markup gate together so measuring
        /// and markups are redone.
        /// </summary>
        private void ClearAllCacheData()
        {
            size = null;
            DeleteViewCache();
            needRefresh = true;
        }

        private SizeF GetItemSizeCommon(PaintItemData pd)
        {
            // A non-positive width yields an empty size and caches nothing.
            if (pd.ItemWidth <= 0) {
                return SizeF.Empty;
            }
            // Cached height is raised to PreferedHeight, compared after truncating to int: a
            // cached 19.6 with preferred 20 returns height 20 and the cached width.
            if (size != null) {
                if ((int)size.Value.Height < pd.PreferedHeight) {
                    return new SizeF(size.Value.Width, pd.PreferedHeight);
                }
                return size.Value;
            }

            // Measuring runs through the session calculation wrapper and stores its result in size
            // for later calls.
            ListItemExpressionCalc.ExecuteListItemSessionCalcs(
                this, 
                session, 
                delegate() {
                    size = InternalGetItemSize(HostListBox, pd);
                });

            if ((int)size.Value.Height < pd.PreferedHeight) {
                return new SizeF(size.Value.Width, pd.PreferedHeight);
            }
            return size.Value;
        }

        /// <summary>
        /// Sums left and right borders of every column, e.g. two columns with 1 and 1 give 4.
        /// </summary>
        private float GetColumnsSumBorderWidth()
        {
            float border = 0;
            foreach (ItemsColumn column in columns) {
                border += column.RealLeftBorder + column.RealRightBorder;
            }
            return border;
        }
        /// <summary>
        /// Sums top and bottom borders of every column, so two columns each with 1 and 1 add 4 to
        /// the height.
        /// </summary>
        private float GetColumnsSumBorderHeight()
        {
            float border = 0;
            foreach (ItemsColumn column in columns) {
                border += column.RealTopBorder + column.RealBottomBorder;
            }
            return border;
        }

        /// <summary>
        /// Получить размер строки в указанном графическом контексте. Вызывается перед отрисовкой
        /// </summary>
        /// <param name="pd">Данные для отрисовки</param>
        /// <returns></returns>
        public override SizeF GetItemSize(PaintItemData pd)
        {
            // The cached size excludes borders, so the border sums are added on each call.
            SizeF size = GetItemSizeCommon(pd);

            size.Width += GetColumnsSumBorderWidth();
            size.Height += GetColumnsSumBorderHeight();
            return size;
        }

        /// <summary>
        /// Вызывается, когда у любого свойства какого-либо из родителей этого итема (и он сам, если у него поменялось такое свойство) вызвалось Invalidate
        /// </summary>
        public override void OnParentPropertiesChanged()
        {
            // Only the size cache is dropped; markups and needRefresh are left as they are.
            size = null;
        }

        /// <summary>
        /// Не для вызова пользовательским кодом
        /// </summary>
        /// <param name="c"></param>
        /// <param name="pd"></param>
        /// <returns></returns>
        internal SizeF InternalGetItemSize(Alnotor.CompactForms.ListBox c, PaintItemData pd)
        {
            // Recalc sizes

            if (this.templBlocks == null) {
                // No parsed content means full item width and zero height.
                return new SizeF(pd.ItemWidth, 0);
            }

            // When hosted with headers, header widths replace the constructor widths and are
            // stored so PaintItem uses the same widths.
            if (this.HostListBox != null && HostListBox.Headers != null) {
                this.columnWidths = this.HostListBox.Headers.TotalWidths;
            }

            // The item's own Font wins; otherwise the list's main font is used.
            Font fnt = Font == null ? pd.MainFont : Font;
            float h = 0;
            float w = 0;

            // Markups must exist before the loop indexes markups by column.
            RefreshMarkups(fnt);

            // Pads the list so each column index can be assigned below.
            while (_lastMeasuredMarkups.Count < this.columnWidths.Length) {
                _lastMeasuredMarkups.Add(SizeF.Empty);
            }

            for (int i = 0; i < this.columnWidths.Length; i++) {
                // Text width is the column width less ColumnSpan, capped at the item width, e.g.
                // 120 gives 118, capped to 100 when ItemWidth is 100.
                int cw = columnWidths[i] - ColumnSpan;
                if (cw > pd.ItemWidth) {
                    cw = pd.ItemWidth;
                }

                SizeF size = markups[i].MeasureText(cw);

                _lastMeasuredMarkups[i] = size;

                // Height and width are maxima over columns, so the width is the widest single
                // column rather than the sum.
                if (h < size.Height) {
                    h = size.Height;
                }
                if (w < size.Width) {
                    w = size.Width;
                }
            }
            
            return new SizeF(
                w, 
                h + TopBottomSpan);
        }

        /// <summary>
        /// Отрисовать строку в указанном графическом контексте
        /// </summary>
        /// <param name="g">Графический контекст</param>
        /// <param name="pd">Данные для отрисовки</param>
        /// <param name="selected">Строка является выбранной</param>
        /// <param name="pushed">Строка является нажатой</param>
        /// <param name="itemLocation">Положение текста в списке</param>
        public override void PaintItem(
            Graphics g,
            PaintItemData pd,
            Point itemLocation,
            bool pushed,
            bool? selected)
        {
            // Painting needs the host list for selection state, markups and invalidation.
            if (HostListBox == null)
                throw new ApplicationException("HostListBox");

            // The host's selected item decides selection unless the caller passes an explicit
            // value.
            bool isSelected = (HostListBox.SelectedItem == this);
            if (selected.HasValue)
            {
                isSelected = selected.Value;
            }

            ListItemExpressionCalc.ExecuteListItemSessionCalcs(
                this, 
                session, 
                delegate() {
                    // This size includes borders, so the selection fill and borders use the
                    // bordered height.
                    SizeF itemSize = GetItemSize(pd);
                    Color foreColor;
                    // Pushed rows use the style's pushed colors, otherwise the highlight back
                    // color and focus fore color; the fill spans the full item width.
                    if (isSelected) {
                        SolidBrush selectionBrush;
                        if (pushed) {
                            selectionBrush = new SolidBrush(FormStyle.CurrentStyle.ListPushedBackColor);
                            foreColor = FormStyle.CurrentStyle.ListPushedForeColor;
                        } else {
                            selectionBrush = new SolidBrush(HighlightBackColor);
                            foreColor = FormStyle.CurrentStyle.ListFocusForeColor;
                        }
                        g.FillRectangle(selectionBrush, new Rectangle(itemLocation.X, itemLocation.Y, pd.ItemWidth, (int)itemSize.Height));
                        selectionBrush.Dispose();
                    } else {
                        foreColor = pd.ForeColor;
                    }

                    Font fnt = Font == null ? pd.MainFont : Font;
                    // Forcing the gate each paint makes RefreshMarkups run before drawing, so in
                    // template mode texts are re-evaluated on every paint.
                    needRefresh = true;
                    RefreshMarkups(fnt);

                    // int.MaxValue leaves text unbounded when every column is top-aligned;
                    // otherwise the item height bounds the text so it can be aligned vertically.
                    float suggestedHeight = int.MaxValue;
                    if (NeedCalcSuggestedHeight()) {
                        suggestedHeight = itemSize.Height;
                    }

                    // currPos advances by the full column width, ColumnSpan included, e.g. widths
                    // 60 and 80 from X 0 place columns at 0 and 60.
                    int currPos = itemLocation.X;
                    for (int i = 0; i < columnWidths.Length; i++) {
                        int cw = columnWidths[i] - ColumnSpan; 
                        if (cw > pd.ItemWidth) {
                            cw = pd.ItemWidth;
                        }
                        // The text rectangle starts inside the column's left and top borders.
                        RectangleF pos = new RectangleF(
                            currPos + columns[i].RealLeftBorder, 
                            itemLocation.Y + columns[i].RealTopBorder, 
                            cw,
                            suggestedHeight);
                        // A column back color is painted only on unselected rows and only when it
                        // differs from the row BackColor and is neither transparent nor white.
                        if (!isSelected && columns[i].BackColor != BackColor && columns[i].BackColor != Color.Transparent && columns[i].BackColor != Color.White) {
                            SolidBrush brush = new SolidBrush(columns[i].BackColor);
                            g.FillRectangle(brush, new Rectangle(currPos + columns[i].RealLeftBorder, itemLocation.Y + columns[i].RealTopBorder, cw, (int)itemSize.Height));
                            brush.Dispose();
                        }
                        this.markups[i].DrawText(g, foreColor, pos, columns[i].GetAlign());

                        // Borders get the column width back from cw, and the last flag moves the
                        // right border one pixel in.
                        DrawBorders(g, columns[i], i == columnWidths.Length - 1, Color.DarkGray, cw + ColumnSpan, (int)itemSize.Height, currPos, itemLocation.Y);

                        currPos += columnWidths[i];
                    }
                });
        }

        /// <summary>
        /// Нужно ли при рендере расширять, если есть яйчейки с grow==true. 
        /// Если яйчеек между верхом и низом с grow нет то расширить не 
        /// весь list потому что суджестед больше нулля, а минимализировать рендер
        ///  </summary>
        private bool NeedCalcSuggestedHeight()
        {
            // Returns true at the first column whose alignment is not one of the three top
            // alignments; all top-aligned or no columns gives false.
            for (int i = 0; i < this.columnWidths.Length; i++)
            {
                ContentAlignment alignment = columns[i].GetAlign();
                if (alignment != ContentAlignment.TopCenter
                    && alignment != ContentAlignment.TopLeft
                    && alignment != ContentAlignment.TopRight)
                {
                    return true;
                }
            }

            return false;
        }

        private void DrawBorders(
            Graphics g,
            ItemsColumn column,
            bool last,
            Color color,
            int width,
            int height,
            int x,
            int y)
        {
            // Nothing is drawn when all four borders are zero or negative.
            if (column.RealLeftBorder <= 0
                && column.RealRightBorder <= 0
                && column.RealTopBorder <= 0
                && column.RealBottomBorder <= 0) {
                return;
            }

            if (column.RealLeftBorder > 0) {
                DrawVerticalLine(g, x, y, height, column.RealLeftBorder, color);
            }
            if (column.RealRightBorder > 0) {
                // Right border starts inside the column, e.g. x 100, width 80, border 2 on the
                // last column gives 100+80-2-1 = 177, lines at 177 and 178.
                DrawVerticalLine(
                    g,
                    x + width - column.RealRightBorder - (last ? 1 : 0),
                    y,
                    height,
                    column.RealRightBorder,
                    color);
            }
            if (column.RealTopBorder > 0) {
                DrawHorizontalLine(g, x, y, width, column.RealTopBorder, color);
            }
            if (column.RealBottomBorder > 0) {
                // Bottom border sits inside the row: y plus height less the border thickness.
                DrawHorizontalLine(
                    g,
                    x,
                    y + height - column.RealBottomBorder,
                    width,
                    column.RealBottomBorder,
                    color);
            }
        }

        private void DrawHorizontalLine(
            Graphics g,
            float x,
            float y,
            float lineWidth,
            int penWidth,
            Color color)
        {
            // Draws penWidth one-pixel lines stepping down; ending at x + lineWidth - 1 makes each
            // line cover exactly lineWidth pixels.
            using (Pen pen = new Pen(color, 1)) {
                for (int i = 0; i < penWidth; i++) {
                    g.DrawLine(
                        pen,
                        (int)x,
                        (int)(y + i),
                        (int)(x + lineWidth - 1),
                        (int)(y + i));
                }
            }
        }
        private void DrawVerticalLine(
            Graphics g,
            float x,
            float y,
            float lineHieght,
            int penWidth,
            Color color)
        {
            // Same as the horizontal case, stepping right one pixel per unit of border thickness.
            using (Pen pen = new Pen(color, 1)) {
                for (int i = 0; i < penWidth; i++) {
                    g.DrawLine(
                        pen,
                        (int)(x + i),
                        (int)y,
                        (int)(x + i),
                        (int)(y + lineHieght - 1));
                }
            }
        }

        /// <summary>
        /// Проверяет, не является ли точка кнопкой и возвращает кнопку, если это так (если есть кнопка работающая в этой точке)
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public override IHardBlock GetButtonForPosition(Point p)
        {
            // Markups are checked in column order and the first button found wins; no match or no
            // markups gives null.
            foreach (ITextMarkup markup in markups) {
                IHardBlock button = markup.GetButtonForPosition(p);
                if (button != null)
                    return button;
            }
            return null;
        }

        /// <summary>
        /// Обработчик события нажатия мыши
        /// </summary>
        /// <param name="e">Данные события</param>
        /// <param name="sourceItemRect">Прямоугольная область итема</param>
        /// <returns>True если обработано действие</returns>
        public override bool OnMouseDown(MouseEventArgs e, Rectangle sourceItemRect)
        {
            // Set inside the delegate and returned after the wrapper call.
            bool bres = false;

            ListItemExpressionCalc.ExecuteListItemSessionCalcs(
                this, 
                session,
                delegate() {
                    bool bHandled = false;
                    // Markups without an EventsInterface are skipped; the loop stops at the first
                    // handler returning non-null.
                    foreach (ITextMarkup markup in markups) {
                        if (markup.EventsInterface != null)
                            if (markup.EventsInterface.OnMouseDown(HostListBox, e, HostListBox.MarkupGraphics, markup, sourceItemRect) != null) {
                                bHandled = true;
                                break;
                            }
                    }
                    bres = bHandled;
                });
           
            return bres;
        }
        /// <summary>
        /// Обработчик события отпускания кнопки мыши
        /// </summary>
        /// <param name="e">Данные события</param>
        /// <param name="sourceItemRect">Прямоугольная область итема</param>
        /// <returns>True если была обработана нажатая кнопка</returns>
        public override bool OnMouseUp(MouseEventArgs e, Rectangle sourceItemRect)
        {
            bool bres = false;
            ListItemExpressionCalc.ExecuteListItemSessionCalcs(
                this,
                session,
                delegate() {
                    bool bHandled = false;
                    foreach (ITextMarkup markup in markups) {
                        if (markup.EventsInterface != null) {
                            object res = markup.EventsInterface.OnMouseUp(HostListBox, e, HostListBox.MarkupGraphics, markup, sourceItemRect);
                            // Each markup with events overwrites the flag; the loop breaks as soon
                            // as one returns non-null.
                            bHandled = (res != null);

                            // An inplace block asking for refresh drops the host's cache for this
                            // row and repaints the whole list, before the break check.
                            var inpHardBlock = res as IInplaceHardBlock;
                            if (inpHardBlock != null && inpHardBlock.NeedRefreshListItem && HostListBox != null)
                            {
                                HostListBox.DeleteItemCache(this);
                                this.HostListBox.Invalidate();
                            }

                            if (bHandled)
                                break;
                        }
                    }
                    bres = bHandled;
                });

            return bres;
        }
    }
}
