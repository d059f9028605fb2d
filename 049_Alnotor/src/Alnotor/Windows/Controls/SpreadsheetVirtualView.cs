/*
 * Shows a scrolling window onto a Spreadsheet by reusing a small pool of virtual row and column
 * elements, which are rebound to new indexes as ScrollToRow and ScrollToColumn change.
 * ArrangeOverride is the core pass: it places columns (frozen ones first), then rows from Y=24
 * down, then ghost rows, the selection frame and any open cell editor, and it writes the read-only
 * index and count properties that the keyboard, scrolling and selection code read afterwards.
 * Mouse events arrive through the Accept* methods and keys through OnKeyDown; both turn input into
 * Selection calls on the spreadsheet and into scroll changes, which in turn trigger a new arrange
 * pass. One cell editor at a time lives as a direct child of the panel: EditAt creates it, and
 * EndEdit removes it without applying the value. ApplySpreadsheet must be called before any input
 * or selection method, because they all dereference the spreadsheet field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Media;
using Alnotor.StockTaking;

namespace Alnotor.Windows.Controls
{
    /// <summary>
    /// Panel whose four fixed children are the row, column and cell containers and a transparency
    /// layer on top that holds column splitters and the selection frame; virtual rows and columns
    /// are created on demand and hidden rather than removed when not needed, so later arrange
    /// passes can reuse them.
    /// </summary>
    public class SpreadsheetVirtualView : Panel
    {

        /// <summary>
        /// Ключ для свойства <see cref="LastVisibleRowIndex"/>
        /// </summary>
        private static DependencyPropertyKey LastVisibleRowIndexPropertyKey =
            DependencyProperty.RegisterReadOnly
            (
                "LastVisibleRowIndex",
                typeof(int),
                typeof(SpreadsheetVirtualView),
                new FrameworkPropertyMetadata(-1)
            );
        /// <summary>
        /// Ключ для свойства <see cref="LastSpreadsheetRowIndex"/>
        /// </summary>
        private static DependencyPropertyKey LastSpreadsheetRowIndexPropertyKey =
            DependencyProperty.RegisterReadOnly
            (
                "LastSpreadsheetRowIndex",
                typeof(int),
                typeof(SpreadsheetVirtualView),
                new FrameworkPropertyMetadata(-1)
            );
        /// <summary>
        /// Ключ для свойства <see cref="VisibleRowsCount"/>
        /// </summary>
        private static DependencyPropertyKey VisibleRowsCountPropertyKey =
            DependencyProperty.RegisterReadOnly
            (
                "VisibleRowsCount",
                typeof(int),
                typeof(SpreadsheetVirtualView),
                new FrameworkPropertyMetadata(0)
            );
        /// <summary>
        /// Ключ для свойства <see cref="HorizontalViewportSize"/>
        /// </summary>
        private static DependencyPropertyKey HorizontalViewportSizeKey =
            DependencyProperty.RegisterReadOnly
            (
                "HorizontalViewportSize",
                typeof(int),
                typeof(SpreadsheetVirtualView),
                new FrameworkPropertyMetadata(0)
            );
        /// <summary>
        /// Ключ для свойства <see cref="LastVisibleColumnIndex"/>
        /// </summary>
        private static DependencyPropertyKey LastVisibleColumnIndexPropertyKey =
            DependencyProperty.RegisterReadOnly
            (
                "LastVisibleColumnIndex",
                typeof(int),
                typeof(SpreadsheetVirtualView),
                new FrameworkPropertyMetadata(-1)
            );
        /// <summary>
        /// Ключ для свойства <see cref="LastSpreadsheetColumnIndex"/>
        /// </summary>
        private static DependencyPropertyKey LastSpreadsheetColumnIndexPropertyKey =
            DependencyProperty.RegisterReadOnly
            (
                "LastSpreadsheetColumnIndex",
                typeof(int),
                typeof(SpreadsheetVirtualView),
                new FrameworkPropertyMetadata(-1)
            );
        /// <summary>
        /// Ключ для свойства <see cref="VisibleColumnsCount"/>
        /// </summary>
        private static DependencyPropertyKey VisibleColumnsCountPropertyKey =
            DependencyProperty.RegisterReadOnly
            (
                "VisibleColumnsCount",
                typeof(int),
                typeof(SpreadsheetVirtualView),
                new FrameworkPropertyMetadata(0)
            );
        /// <summary>
        /// Ключ для свойства <see cref="VerticalViewportSize"/>
        /// </summary>
        private static DependencyPropertyKey VerticalViewportSizeKey =
            DependencyProperty.RegisterReadOnly
            (
                "VerticalViewportSize",
                typeof(int),
                typeof(SpreadsheetVirtualView),
                new FrameworkPropertyMetadata(0)
            );

        /// <summary>
        /// Ключ для свойства <see cref="ScrollToColumn"/>
        /// </summary>
        public static DependencyProperty ScrollToColumnProperty =
            DependencyProperty.Register("ScrollToColumn",
                typeof(int),
                typeof(SpreadsheetVirtualView),
                new FrameworkPropertyMetadata(0, OnScrollToColumnPropertyChanged)
            );

        /// <summary>
        /// Ключ для свойства <see cref="ScrollToRow"/>
        /// </summary>
        public static DependencyProperty ScrollToRowProperty =
            DependencyProperty.Register("ScrollToRow",
                typeof(int),
                typeof(SpreadsheetVirtualView),
                new FrameworkPropertyMetadata(0, OnScrollToRowPropertyChanged)
            );

        /// <summary>Виртуальный контейнер - прозрачность</summary>
        private SpreadsheetVirtualViewTransparency transparency =
            new SpreadsheetVirtualViewTransparency();
        /// <summary>Виртуальный контейнер - строки</summary>
        private SpreadsheetVirtualViewTransparency virtualRowsContainer =
            new SpreadsheetVirtualViewTransparency();
        /// <summary>Виртуальный контейнер - столбцы</summary>
        private SpreadsheetVirtualViewTransparency virtualColumnsContainer =
            new SpreadsheetVirtualViewTransparency();
        /// <summary>Виртуальный контейнер - ячейки</summary>
        private SpreadsheetVirtualViewTransparency virtualCellsContainer =
            new SpreadsheetVirtualViewTransparency();
        /// <summary>Виртуальный элемент - выделение</summary>
        private SpreadsheetVirtualSelection virtualSelection =
            new SpreadsheetVirtualSelection();

        /// <summary>
        /// Список видимых виртуальных столбцов
        /// </summary>
        internal List<SpreadsheetVirtualColumn> virtualColumns = new List<SpreadsheetVirtualColumn>();

        /// <summary>
        /// Список видимых виртуальных строк
        /// </summary>
        private List<SpreadsheetVirtualRow> virtualRows = new List<SpreadsheetVirtualRow>();

        /// <summary>
        /// Текущий редактор
        /// </summary>
        private SpreadsheetVirtualCellEditor currentEditor;

        /// <summary>
        /// Fixed corner for Shift+arrow range selection: it is set from FirstSelectedCell on the
        /// first Shift move and reset to None by a mouse press or by any key pressed without Shift.
        /// </summary>
        private CellIndex startShiftIndex = CellIndex.None;

        /// <summary>
        /// True from a left press that hit a cell until the button is released; AcceptMouseMove
        /// extends the drag range only while it is set.
        /// </summary>
        private bool cellRangeSelect_leftMouseButtonDown;
        private Point cellRangeSelect_selectionFrom;
        /// <summary>
        /// Row and column of the cell where the drag began; SelectRange uses them as the fixed
        /// corner while the mouse moves.
        /// </summary>
        private int cellRangeSelect_selectionRowIndex;
        private int cellRangeSelect_selectionColIndex;

        /// <summary>
        /// ClipToBounds stops the last row and column, which are placed past the bottom and right
        /// edges, from drawing outside the panel.
        /// </summary>
        public SpreadsheetVirtualView()
        {
            this.ClipToBounds = true;
            this.Focusable = true;

            // Later children draw on top in a Panel, so this order puts the transparency layer
            // (splitters and selection frame) above rows, column headers and cells.
            this.Children.Add(virtualRowsContainer);
            this.Children.Add(virtualColumnsContainer);
            this.Children.Add(virtualCellsContainer);
            this.Children.Add(transparency);
        }

        /// <summary>
        /// Грид, который отображается виртуально
        /// </summary>
        public Spreadsheet Spreadsheet
        {
            get
            {
                return this.spreadsheet;
            }

        }
        /// <summary>
        /// Null until ApplySpreadsheet runs; ArrangeOverride returns early while it is null, but
        /// most other methods dereference it directly.
        /// </summary>
        internal Spreadsheet spreadsheet;

        internal void ApplySpreadsheet(Spreadsheet spreadsheet)
        {
            // Each call adds another SelectionChanged handler to the given spreadsheet's
            // selection.
            this.spreadsheet = spreadsheet;
            this.spreadsheet.Selection.SelectionChanged += new EventHandler(Selection_SelectionChanged);
        }

        /// <summary>
        /// Событие возникающее при изменении выделения
        /// </summary>
        void Selection_SelectionChanged(object sender, EventArgs e)
        {
            // Any open editor is closed before the frame moves, so it never stays over a cell the
            // selection has left; per EndEdit, the typed value is dropped.
            this.EndEdit();
            this.ArrangeSelection();
        }

        /// <summary>
        /// Выделить ряды
        /// </summary>
        internal void SelectRows(int fromIndex, double toY)
        {
            // The loop runs over a snapshot of the virtual rows rather than the live list.
            List<SpreadsheetVirtualRow> vRows = new List<SpreadsheetVirtualRow>(this.virtualRows);
            // The selection is cleared up front, so if no visible row contains toY, the result is
            // an empty selection.
            this.spreadsheet.Selection.ClearSelection();

            // Rows start at Y=24 in ArrangeOverride, so a point above that is over the header
            // strip; the range is then extended to the row just above the top row and scrolled up,
            // e.g. fromIndex=15 and ScrollToRow=10 selects rows 15 down to 9.
            if (toY < 24)
            {
                this.spreadsheet.Selection.SelectRow(fromIndex, SelectionAction.Override);
                this.spreadsheet.Selection.SelectRow(this.ScrollToRow - 1, SelectionAction.AddShift);
                this.ScrollRowIntoView(this.ScrollToRow - 1);
            }
            else if (toY > this.Height)
            {
                // Below the panel the range grows to the row after the visible ones; with
                // ScrollToRow=10 and VisibleRowsCount=20 it runs from fromIndex to row 31, and
                // that row is scrolled into view.
                this.spreadsheet.Selection.SelectRow(fromIndex, SelectionAction.Override);
                this.spreadsheet.Selection.SelectRow(this.ScrollToRow + this.VisibleRowsCount + 1, SelectionAction.AddShift);
                this.ScrollRowIntoView(this.ScrollToRow + this.VisibleRowsCount + 1);
            }
            else
            {
                // Inside the panel the first visible row whose vertical span contains toY ends the
                // range; the shift selection runs from fromIndex to that row's spreadsheet index.
                for (int i = 0; i < vRows.Count; i++)
                {
                    SpreadsheetVirtualRow svr = vRows[i];

                    if (svr.Visibility == Visibility.Visible)
                    {
                        if (svr.Bounds.Top <= toY && svr.Bounds.Bottom >= toY)
                        {
                            this.spreadsheet.Selection.SelectRow(fromIndex, SelectionAction.Override);
                            this.spreadsheet.Selection.SelectRow(svr.SpreadsheetRow.Index, SelectionAction.AddShift);
                            this.ScrollRowIntoView(svr.SpreadsheetRow.Index);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Выделить диапазон
        /// </summary>
        internal void SelectRange(int fromRowIndex, int fromColIndex, Point to)
        {
            // The drag point is hit-tested against row bounds and FindVirtualColumn; outside every
            // cell the current range stays unchanged.
            var vRow = this.virtualRows.Find(vr => vr.Bounds.Contains(to));
            var vColumn = this.FindVirtualColumn(to);

            if (vRow == null || vColumn == null)
            {
                return;
            }

            // fromRowIndex and fromColIndex are the fixed corner recorded on mouse down; the far
            // corner is the cell under the cursor.
            this.spreadsheet.Selection.SelectRange(
                fromRowIndex,
                vRow.SpreadsheetRow.Index,
                fromColIndex,
                vColumn.SpreadsheetColumn.Index,
                SelectionAction.AutoDetermine
            );
        }

        /// <summary>
        /// Обновить позицию прокрутки чтобы строка появилась в поле зрения.
        /// </summary>
        public void ScrollRowIntoView(int rowIndex)
        {

            // A negative index stops here without scrolling. A row above the window becomes the
            // new top row. A row below it is centred, e.g. ScrollToRow=10, VisibleRowsCount=20,
            // rowIndex=40 gives ScrollToRow=40-10=30, never below 0. A row already inside the
            // window causes no change.
            if (rowIndex < 0)
                rowIndex = 0;
            else if (rowIndex < this.ScrollToRow)
                this.ScrollToRow = rowIndex;

            else if (rowIndex >= ScrollToRow + VisibleRowsCount)
                this.ScrollToRow = Math.Max(rowIndex - VisibleRowsCount / 2, 0);
        }

        /// <summary>
        /// Обновить позицию прокрутки чтобы ячейка появилась в поле зрения.
        /// </summary>
        public void ScrollColumnIntoView(int colIndex)
        {
            // Same rule as ScrollRowIntoView with columns, e.g. ScrollToColumn=2,
            // VisibleColumnsCount=6, colIndex=12 gives ScrollToColumn=12-3=9.
            if (colIndex < 0)
                colIndex = 0;
            else if (colIndex < this.ScrollToColumn)
                this.ScrollToColumn = colIndex;

            else if (colIndex >= ScrollToColumn + VisibleColumnsCount)
                this.ScrollToColumn = Math.Max(colIndex - VisibleColumnsCount / 2, 0);
        }

        /// <summary>
        /// Выделить ячейку и перейти на не
        /// </summary>
        public void MoveSelectionToCell(int rowIndex, int columnIndex, SelectionAction action)
        {
            // Defaults: search rightwards, accept read-only columns, and never wrap to the next
            // row.
            MoveSelectionToCell(rowIndex, columnIndex, action, true, false, false);
        }

        /// <summary>
        /// Выделить ячейку и перейти на не
        /// </summary>
        public void MoveSelectionToCell(int rowIndex, int columnIndex, SelectionAction action, bool rightPriority, bool skipReadonly, bool lineFolding)
        {
            // The requested position is first moved to the nearest selectable column, so a hidden
            // target column is never selected when a visible one is found in the search direction.
            this.FindNextAvaiblePosition(rowIndex, columnIndex, rightPriority, skipReadonly, lineFolding, out rowIndex, out columnIndex);
            this.spreadsheet.Selection.SelectCell(rowIndex, columnIndex, action);

            // LastVisibleRowIndex comes from the previous arrange pass. A row at or past it
            // scrolls down just far enough, e.g. LastVisibleRowIndex=29 and rowIndex=29 adds 1 to
            // ScrollToRow; a row above the top becomes the new top.
            if (rowIndex >= this.LastVisibleRowIndex)
                ScrollToRow += rowIndex - this.LastVisibleRowIndex + 1;
            else if (rowIndex < this.ScrollToRow)
                ScrollToRow = rowIndex;

            // Same minimal scroll for columns; changing ScrollToColumn calls InvalidateSpreadsheet
            // through its property-changed callback.
            if (columnIndex >= this.LastVisibleColumnIndex)
                ScrollToColumn += columnIndex - this.LastVisibleColumnIndex + 1;
            else if (columnIndex < this.ScrollToColumn)
                ScrollToColumn = columnIndex;
        }

        /// <summary>
        /// Ищет первую доступную для выделения позицию 
        /// с заданными условиями в заданном направлении
        /// </summary>
        private void FindNextAvaiblePosition(int rowIndex, int columnIndex, bool rightPriority, bool skipReadonly, bool lineFolding, out int newRowIndex, out int newColIndex)
        {
            // The starting cell is returned unchanged when it is already acceptable. Columns are
            // walked by display index, and each is checked through GetDataSourceColumnIndex
            // against its definition's Visible and, when skipReadonly is set, ReadOnly.
            newRowIndex = rowIndex;
            newColIndex = columnIndex;
            // Records that the search has already wrapped once past the last column onto the next
            // row.
            bool isLineFolding = false;

            while (true)
            {
                // With no column definitions there is nothing to check, so the starting position
                // is returned as is.
                if (this.spreadsheet.ColumnDefinitions.Count == 0)
                {
                    return;
                }

                // Walking past the last column either ends the search with the column index still
                // out of range (no lineFolding) or wraps to column 0. The first wrap also moves
                // down one row. A second overflow stays on that row and turns off both
                // skipReadonly and lineFolding, so the next pass takes the first visible column
                // even if it is read-only.
                if (newColIndex >= this.spreadsheet.ColumnDefinitions.Count)
                {
                    if (lineFolding)
                    {
                        if (!isLineFolding)
                        {
                            newColIndex = 0;
                            newRowIndex++;
                            isLineFolding = true;
                        }
                        else
                        {
                            newColIndex = 0;
                            skipReadonly = false;
                            lineFolding = false;
                        }
                        continue;//не прерываем, потому чтобы обработать условия ниже
                    }
                    else
                    {
                        return;
                    }
                }

                int dsIndex = this.spreadsheet.GetDataSourceColumnIndex(newColIndex);

                // Acceptance test, e.g. columns 0..4 with column 2 hidden and rightPriority set: a
                // start at column 2 fails here and the loop moves on to column 3, which is
                // returned.
                if (this.spreadsheet.ColumnDefinitions[dsIndex].Visible && (!skipReadonly || !this.spreadsheet.ColumnDefinitions[dsIndex].ReadOnly))
                    break;

                // With lineFolding, reaching LastSpreadsheetColumnIndex from the last arrange
                // moves the search to column 0 of the next row instead of one column right.
                if (lineFolding && newColIndex >= this.LastSpreadsheetColumnIndex)
                {
                    newRowIndex++;
                    newColIndex = 0;
                }
                else
                {

                    // Leftward search stops at column 0 and returns it even if that column fails
                    // the test.
                    if (rightPriority)
                        newColIndex++;
                    else
                    {
                        if (newColIndex == 0)
                            return;
                        else
                            newColIndex--;
                    }
                }
            }
        }

        /// <summary>
        /// Найти виртуальную колонку по точке
        /// </summary>
        private SpreadsheetVirtualColumn FindVirtualColumn(Point pt)
        {
            // More than one virtual column's Bounds can contain the point. A single hit is
            // returned directly; otherwise the first hit whose column name matches a visible
            // definition wins, and if none match, the first hit is used.
            List<SpreadsheetVirtualColumn> columns = this.virtualColumns.FindAll(vc => vc.Bounds.Contains(pt));

            if (columns.Count == 0)
                return null;
            else if (columns.Count == 1)
                return columns[0];

            foreach (var vColumn in columns)
            {
                // Columns with no spreadsheet column or no name cannot be matched to a definition
                // and are passed over.
                if (vColumn.SpreadsheetColumn == null || vColumn.SpreadsheetColumn.Name.IsEmptyOrNull())
                    continue;

                // The definition is found by Name, not by index; with duplicate names the first
                // definition in ColumnDefinitions decides.
                SpreadsheetColumnDefinition definition = this.spreadsheet.ColumnDefinitions
                    .FirstOrDefault(cd => cd.Name == vColumn.SpreadsheetColumn.Name);

                if (definition == null || !definition.Visible)
                    continue;

                return vColumn;
            }

            return columns[0];
        }

        /// <summary>
        /// Получить номер последней видимой строки
        /// </summary>
        public int LastVisibleRowIndex
        {
            // Written only by ArrangeOverride as ScrollToRow plus rows placed minus one; until the
            // first arrange it reads the metadata default of -1.
            get
            {
                return (int)GetValue(LastVisibleRowIndexPropertyKey.DependencyProperty);
            }
        }

        /// <summary>
        /// Получить номер последней строки таблицы
        /// </summary>
        public int LastSpreadsheetRowIndex
        {
            // The larger of the data source's last row index and LastVisibleRowIndex, so it never
            // falls below the last row on screen; ArrangeOverride sizes the row-number box from
            // it.
            get
            {
                return (int)GetValue(LastSpreadsheetRowIndexPropertyKey.DependencyProperty);
            }
        }

        /// <summary>
        /// Получить количество видимых рядов
        /// </summary>
        public int VisibleRowsCount
        {
            // Set to one less than the number of rows placed in the last arrange pass, e.g. 21
            // placed rows give 20.
            get
            {
                return (int)GetValue(VisibleRowsCountPropertyKey.DependencyProperty);
            }
        }

        /// <summary>
        /// Получить размер горизонтальной прокрутки
        /// </summary>
        public int HorizontalViewportSize
        {
            // Number of virtual columns placed in the last arrange pass, including frozen columns
            // placed before the scrolled ones.
            get
            {
                return (int)GetValue(HorizontalViewportSizeKey.DependencyProperty);
            }
        }

        /// <summary>
        /// Получить номер последней видимой колонки
        /// </summary>
        public int LastVisibleColumnIndex
        {
            // ScrollToColumn plus the number of placed virtual columns minus one, taken from the
            // last arrange pass.
            get
            {
                return (int)GetValue(LastVisibleColumnIndexPropertyKey.DependencyProperty);
            }
        }

        /// <summary>
        /// Получить номер последней видимой колонки таблицы
        /// </summary>
        public int LastSpreadsheetColumnIndex
        {
            // The larger of the data source's last column index and LastVisibleColumnIndex;
            // FindNextAvaiblePosition uses it as the wrap point when lineFolding is on.
            get
            {
                return (int)GetValue(LastSpreadsheetColumnIndexPropertyKey.DependencyProperty);
            }
        }

        /// <summary>
        /// Получить количество видимых колонок
        /// </summary>
        public int VisibleColumnsCount
        {
            // One less than HorizontalViewportSize.
            get
            {
                return (int)GetValue(VisibleColumnsCountPropertyKey.DependencyProperty);
            }
        }

        /// <summary>
        /// Получить размер вертикальной прокрутки
        /// </summary>
        public int VerticalViewportSize
        {
            // Equals the number of rows placed in the last arrange pass, one more than
            // VisibleRowsCount.
            get
            {
                return (int)GetValue(VerticalViewportSizeKey.DependencyProperty);
            }
        }

        /// <summary>
        /// Найти виртуальный ряд по номеру
        /// </summary>
        internal SpreadsheetVirtualRow FindVirtualRow(int rowIndex)
        {
            // Hidden rows keep their last SpreadsheetRow after recycling, so only visible ones are
            // matched; null means the row is not on screen.
            foreach (var vr in this.virtualRows)
            {
                if (vr.SpreadsheetRow.Index == rowIndex && vr.Visibility == Visibility.Visible)
                    return vr;
            }
            return null;
        }

        /// <summary>
        /// Найти виртуальную колнку по номеру
        /// </summary>
        private SpreadsheetVirtualColumn FindVirtualColumn(int columnIndex)
        {
            // As FindVirtualRow, only visible virtual columns count; a collapsed column with the
            // index gives null.
            foreach (var vr in this.virtualColumns)
            {
                if (vr.SpreadsheetColumn.Index == columnIndex && vr.Visibility == Visibility.Visible)
                    return vr;
            }
            return null;
        }

        /// <summary>
        /// Инвалидировать всю таблицу
        /// </summary>
        public void InvalidateSpreadsheet()
        {
            // Each row re-renders, and the arrange pass rebinds rows and columns to spreadsheet
            // indexes and recomputes every read-only property.
            foreach (var cr in this.virtualRows)
                cr.InvalidateVisual();

            this.InvalidateArrange();
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // Without a spreadsheet nothing is placed and the read-only properties keep their
            // defaults.
            if (this.spreadsheet == null)
                return finalSize;

            // The row-number box is sized to fit LastSpreadsheetRowIndex as text in the
            // spreadsheet's font. That value is still the one from the previous pass, because it
            // is written later in this method.
            Typeface typeface =
                new Typeface(
                    this.spreadsheet.FontFamily,
                    this.spreadsheet.FontStyle,
                    this.spreadsheet.FontWeight,
                    this.spreadsheet.FontStretch);

            FormattedText ftext = new FormattedText(
                this.LastSpreadsheetRowIndex.ToString(),
                System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection,
                typeface,
                this.spreadsheet.FontSize, Brushes.Black);

            double rowIndexBoxWidth = 0;
            // Text width plus 10, with a minimum of 28: a 30-pixel wide number gives 40, while a
            // 12-pixel one gives 22, which is raised to 28.
            rowIndexBoxWidth = ftext.BuildGeometry(new Point()).Bounds.Width + 10;
            if (rowIndexBoxWidth < 28)
                rowIndexBoxWidth = 28;

            // Columns are placed first because the selection frame, the ghost rows and the editor
            // depend on their rects; e.g. ScrollToColumn=3 and 6 placed virtual columns give
            // lastVisibleColumnIndex=8, VisibleColumnsCount=5 and HorizontalViewportSize=6.
            List<Rect> columnsRects = new List<Rect>();
            int scrollToColumn = this.ScrollToColumn;
            int visibleColumnsCount = ArrangeColumns(ref finalSize, rowIndexBoxWidth, columnsRects);
            int lastVisibleColumnIndex = visibleColumnsCount + scrollToColumn - 1;
            int lastSpreadsheetColumnIndex = this.spreadsheet.LastDataSourceColumnIndex;

            // Keeps the spreadsheet's last column index at least as large as the last column
            // shown.
            if (lastSpreadsheetColumnIndex < lastVisibleColumnIndex)
                lastSpreadsheetColumnIndex = lastVisibleColumnIndex;

            this.SetValue(LastVisibleColumnIndexPropertyKey, lastVisibleColumnIndex);
            this.SetValue(LastSpreadsheetColumnIndexPropertyKey, lastSpreadsheetColumnIndex);
            this.SetValue(VisibleColumnsCountPropertyKey, visibleColumnsCount - 1);
            this.SetValue(HorizontalViewportSizeKey, visibleColumnsCount);

            // Every existing virtual row starts in the pool. Sorting it by bound index puts the
            // lowest at position 0 and the highest at the end, which the reuse rule below relies
            // on.
            List<Rect> rowRects = new List<Rect>();
            List<SpreadsheetVirtualRow> notArrangedVirturlRows = this.virtualRows.ToList();
            notArrangedVirturlRows.Sort(
                (vr1, vr2) =>
                    vr1.SpreadsheetRow.Index.CompareTo(vr2.SpreadsheetRow.Index)
                );

            int scrollToRow = this.ScrollToRow;
            int currentRow = 0;

            // Rows are stacked from Y=24, below the header strip, until the bottom edge is
            // reached. A virtual row already showing the wanted index keeps it; otherwise the
            // lowest-index row is reused if it lies above the new top, else the highest. New rows
            // are created only when the pool is empty. E.g. scrolling from 10 to 12 with rows
            // 10..29 cached keeps 12..29 in place and gives slot 30 to row 10.
            for (double currentY = 24; currentY < finalSize.Height; )
            {
                int currentRowIndex = currentRow + scrollToRow;
                SpreadsheetVirtualRow vr = null;

                if (notArrangedVirturlRows.Count > 0)
                {
                    vr = notArrangedVirturlRows.Find(r => r.SpreadsheetRow.Index == currentRowIndex);

                    if (vr == null)
                    {
                        if (notArrangedVirturlRows[0].SpreadsheetRow.Index < scrollToRow)
                            vr = notArrangedVirturlRows[0];
                        else
                            vr = notArrangedVirturlRows[notArrangedVirturlRows.Count - 1];
                    }

                    notArrangedVirturlRows.Remove(vr);
                }
                else
                {
                    vr = new SpreadsheetVirtualRow(this);
                    virtualRowsContainer.Children.Add(vr);
                    this.virtualRows.Add(vr);
                }

                // The reused element is rebound to the data row for this slot, with height
                // RowHeight and full panel width.
                SpreadsheetRow sr = this.spreadsheet.GetRowAt(currentRowIndex);
                vr.SpreadsheetRow = sr;
                Rect rowRect = new Rect(0, currentY, finalSize.Width, this.spreadsheet.RowHeight);

                if (rowRect.Width < 0) rowRect.Width = 0;
                if (rowRect.Height < 0) rowRect.Height = 0;

                rowRects.Add(rowRect);
                vr.Arrange(rowRect);
                vr.Visibility = Visibility.Visible;
                // The loop advances by the arranged row's rendered height, so the last row may
                // extend past the bottom edge, where ClipToBounds cuts it off.
                currentY += vr.RenderSize.Height;
                vr.RowIndexBoxWidth = rowIndexBoxWidth;

                currentRow++;
            }

            // Hidden pooled rows also get the new box width, so a row reused in a later pass does
            // not carry an old width.
            foreach (var vr in this.virtualRows)
                vr.RowIndexBoxWidth = rowIndexBoxWidth;

            // E.g. ScrollToRow=10 with 21 rows placed gives lastVisibileRow=30;
            // LastSpreadsheetRowIndex becomes max(LastDataSourceRowIndex, 30).
            int lastVisibileRow = currentRow + scrollToRow - 1;
            int lastSpreadsheetRow = this.spreadsheet.LastDataSourceRowIndex;

            if (lastSpreadsheetRow < lastVisibileRow)
                lastSpreadsheetRow = lastVisibileRow;

            this.SetValue(LastVisibleRowIndexPropertyKey, lastVisibileRow);
            this.SetValue(LastSpreadsheetRowIndexPropertyKey, lastSpreadsheetRow);
            this.SetValue(VisibleRowsCountPropertyKey, currentRow - 1);
            // The vertical viewport size reported is the number of rows placed.
            this.SetValue(VerticalViewportSizeKey, currentRow);

            // Rows left in the pool are hidden, not removed, so later passes can reuse them.
            foreach (var vr in notArrangedVirturlRows)
                vr.Visibility = Visibility.Hidden;

            // Slot in rowRects just below the last data row: LastDataSourceRowIndex=25 and
            // ScrollToRow=10 give slot 16. A negative value means the data ends above the window,
            // e.g. last row 8 with ScrollToRow=10 gives -1.
            int ghostRowIndex = this.spreadsheet.LastDataSourceRowIndex - this.ScrollToRow + 1;

            // Ghost rows are shown only when the slot after the data lies on screen; otherwise all
            // of them are hidden.
            if (ghostRowIndex < 0 || lastVisibileRow < this.spreadsheet.LastDataSourceRowIndex)
            {
                foreach (var gr in this.spreadsheet.GhostRows)
                {
                    gr.UIElementVisibility = Visibility.Hidden;
                }
            }
            else
            {
                // Ghost-row width: 0 when every data column is scrolled off to the left, and the
                // full width right of the number box when data columns reach the right edge.
                // Otherwise it is the Right of columnsRects entry
                // LastDataSourceColumnIndex-ScrollToColumn+1 minus the box width, e.g. entry 4 for
                // last data column 5 and ScrollToColumn 2.
                double width;
                if (this.spreadsheet.LastDataSourceColumnIndex < this.ScrollToColumn)
                {
                    width = 0;
                }
                else if (lastVisibleColumnIndex <= this.spreadsheet.LastDataSourceColumnIndex)
                {
                    width = this.RenderSize.Width - rowIndexBoxWidth;
                }
                else
                {
                    width = columnsRects[this.spreadsheet.LastDataSourceColumnIndex - this.ScrollToColumn + 1].Right - rowIndexBoxWidth;
                }

                // All ghost rows are hidden first, so any not reached by the loop below stay
                // hidden.
                foreach (SpreadsheetGhostRow gr in this.spreadsheet.GhostRows)
                {
                    gr.UIElementVisibility = Visibility.Hidden;
                }

                foreach (SpreadsheetGhostRow gr in this.spreadsheet.GhostRows)
                {

                    // Placement stops when the slots run out, or, in a read-only spreadsheet, at
                    // the first ghost row not flagged to show in that mode; ghost rows after it
                    // are not placed either.
                    if (ghostRowIndex >= rowRects.Count || (!gr.IsVisibleIfSpreadsheetIsReadOnly && this.spreadsheet.IsReadOnly))
                        break;


                    // Ghost rows join the rows container the first time they are placed.
                    if (!this.virtualRowsContainer.Children.Contains(gr))
                        this.virtualRowsContainer.Children.Add(gr);

                    // UIElementVisibility follows the ghost row's own Visibility; RenderGhostRows
                    // draws only rows where both are Visible.
                    if (gr.Visibility == Visibility.Visible)
                        gr.UIElementVisibility = Visibility.Visible;

                    // The ghost row sits right of the row-number box at the slot's top, both
                    // shifted by its Margin, and takes the slot's height.
                    Rect ghostRowRect = new Rect(
                        rowIndexBoxWidth + gr.Margin.Left,
                        rowRects[ghostRowIndex].Top + gr.Margin.Top,
                        width < 0 ? 0 : width,
                        rowRects[ghostRowIndex].Height
                        );

                    if (ghostRowRect.Width < 0) ghostRowRect.Width = 0;
                    if (ghostRowRect.Height < 0) ghostRowRect.Height = 0;

                    gr.Arrange(ghostRowRect);

                    // Each later ghost row takes the next row slot; placement ends after the last
                    // slot.
                    ghostRowIndex++;
                    if (ghostRowIndex == rowRects.Count)
                        break;
                }
            }

            // Virtual columns beyond those placed this pass are hidden together with their
            // splitters and kept in the list for reuse.
            while (visibleColumnsCount < virtualColumns.Count)
            {
                this.virtualColumns[visibleColumnsCount].Visibility = Visibility.Hidden;
                this.virtualColumns[visibleColumnsCount++].Splitter.Visibility = Visibility.Hidden;
            }

            // The selection frame is placed after rows and columns, since it is built from their
            // bounds.
            ArrangeSelection();

            Rect graphicalArea = new Rect(0, 0, finalSize.Width, finalSize.Height);
            if (graphicalArea.Width < 0) graphicalArea.Width = 0;
            if (graphicalArea.Height < 0) graphicalArea.Height = 0;
            this.virtualRowsContainer.Arrange(graphicalArea);
            this.virtualColumnsContainer.Arrange(graphicalArea);
            this.virtualCellsContainer.Arrange(graphicalArea);
            this.transparency.Arrange(graphicalArea);

            // The open editor follows its cell to the new position; if the cell no longer maps to
            // a virtual row and column, the edit is closed.
            if (this.currentEditor != null)
            {
                Rect r = GetCellBounds(this.currentEditor.SpreadsheetCell.RowIndex, this.currentEditor.SpreadsheetCell.ColumnIndex);

                if (r.IsEmpty)
                    EndEdit();
                else
                {
                    Rect rect = r;

                    if (rect.Width < 0) rect.Width = 0;
                    if (rect.Height < 0) rect.Height = 0;

                    currentEditor.Arrange(rect);
                }
            }

            return finalSize;
        }

        /// <summary>
        /// Расположить колнки
        /// </summary>
        public void ArrangeColumns()
        {
            // Re-places only the columns at the current render size, without touching rows or the
            // read-only properties; the box width is recovered as the largest among visible rows.
            Size size = this.RenderSize;
            double rowIndexBoxWidth = 0;

            foreach (var vr in this.virtualRows)
                if (vr.Visibility == Visibility.Visible)
                    if (vr.RowIndexBoxWidth > rowIndexBoxWidth)
                        rowIndexBoxWidth = vr.RowIndexBoxWidth;

            this.ArrangeColumns(ref size, rowIndexBoxWidth, new List<Rect>());
        }

        /// <summary>
        /// Расположить колонки
        /// </summary>
        private int ArrangeColumns(ref Size finalSize, double rowIndexBoxWidth, List<Rect> columnRects)
        {
            // Columns start at the right edge of the row-number box. Frozen columns with an index
            // below ScrollToColumn are placed first, then columns from ScrollToColumn onwards
            // until the width is filled. The return value is the number of virtual columns used,
            // e.g. box 28, frozen column 0 and ScrollToColumn=4 gives 0, 4, 5, ... from x=28.
            double currentX = rowIndexBoxWidth;
            int scrollToColumn = this.ScrollToColumn;
            int currentVirtualColumn = 0;
            int currentColumn = 0;

            while (currentX < finalSize.Width && currentColumn < scrollToColumn)
            {
                if (this.spreadsheet.GetColumnFreezed(currentColumn))
                {
                    // Определяем позицию и положение отображаемого столбца
                    Rect colRect = ArrangeColumn(currentX, finalSize.Height, currentColumn, currentVirtualColumn++);
                    // В массив, в который сохраняется информация о позиционировании всех столбцов
                    // записываем информацию о текущем столбце
                    columnRects.Add(colRect);
                    currentX += colRect.Width;
                }
                currentColumn++;
            }
            // The scrolled part begins at ScrollToColumn whether or not any frozen columns were
            // placed.
            currentColumn = scrollToColumn;
            while (currentX < finalSize.Width)
            {
                // Определяем позицию и положение отображаемого столбца
                Rect colRect = ArrangeColumn(currentX, finalSize.Height, currentColumn++, currentVirtualColumn++);
                // В массив, в который сохраняется информация о позиционировании всех столбцов
                // записываем информацию о текущем столбце
                columnRects.Add(colRect);
                currentX += colRect.Width;
            }

            return currentVirtualColumn;
        }

        /// <summary>
        /// Расположить столбец на канве
        /// </summary>
        private Rect ArrangeColumn(double x, double columnHeight, int cIndex, int vcIndex)
        {
            SpreadsheetVirtualColumn vc;
            
            // A virtual column is created only when the pool is too short. Its splitter goes into
            // the transparency layer so it sits above the headers, and the header context menu is
            // copied from the spreadsheet only at creation.
            if (virtualColumns.Count <= vcIndex)
            {
                vc = new SpreadsheetVirtualColumn(this);
                vc.HeaderContextMenu = spreadsheet.ColumnHeaderContextMenu;
                virtualColumnsContainer.Children.Add(vc);
                transparency.Children.Add(vc.Splitter);
                virtualColumns.Add(vc);
            }
            else
            {
                vc = virtualColumns[vcIndex];
            }


            SpreadsheetColumn sc = spreadsheet.GetColumnAt(cIndex);
            vc.SpreadsheetColumn = sc;
            // The element is arranged at the column's full width even when hidden; only the
            // returned rect is zero width, so the next column starts at the same x.
            Rect r = new Rect(x, 0, sc.Width, columnHeight);
            vc.Arrange(r);

            if (sc.Visible)
                vc.Visibility = Visibility.Visible;
            else
                vc.Visibility = Visibility.Collapsed;

            // The splitter is centred on the column's right border and spans the 24-pixel header
            // strip, e.g. x=100, width 80 and splitter width 6 put it at x=177.
            vc.Splitter.Arrange(
                new Rect(
                    x + sc.Width - vc.Splitter.Width / 2d,
                    0,
                    vc.Splitter.Width,
                    24));

            if (sc.Visible)
                vc.Splitter.Visibility = Visibility.Visible;
            else
                vc.Splitter.Visibility = Visibility.Collapsed;

            if (!sc.Visible)
                r.Width = 0;

            return r;
        }

        /// <summary>
        /// Расположить выделение на канве
        /// </summary>
        private void ArrangeSelection()
        {
            // The frame is added to the transparency layer on the first call.
            if (virtualSelection.Parent == null)
                transparency.Children.Add(virtualSelection);

            // Half the border width is used as an outward margin, so the border straddles the cell
            // edges instead of covering the cell.
            double borderWidth = spreadsheet.SelectionBorderWidth;
            double margin = borderWidth / 2d;

            // The frame starts hidden and is shown only if one case below finds its target on
            // screen. Whole rows take priority over whole columns, then a range, then single
            // cells.
            virtualSelection.Visibility = Visibility.Hidden;

            if (this.spreadsheet.Selection.SelectedRows.Count > 0)
            {
                // The last entry in SelectedRows is framed as a band starting at x=28 and running
                // to int.MaxValue wide, cut by clipping. The 0.01 side thickness leaves only top
                // and bottom borders visible.
                int rowIndex = this.spreadsheet.Selection.SelectedRows[this.spreadsheet.Selection.SelectedRows.Count - 1];
                SpreadsheetVirtualRow vr = this.FindVirtualRow(rowIndex);

                if (vr != null)
                {
                    virtualSelection.Arrange(new Rect(28, vr.Bounds.Top - margin, int.MaxValue, vr.Bounds.Height + borderWidth));
                    virtualSelection.BorderThickness = new Thickness(0.01, borderWidth, 0.01, borderWidth);
                    virtualSelection.Visibility = Visibility.Visible;
                }
            }
            else if (this.spreadsheet.Selection.SelectedColumns.Count > 0)
            {
                // The last selected column is framed from the header's bottom (Y=24) downward,
                // with only side borders visible.
                int colIndex = this.spreadsheet.Selection.SelectedColumns[this.spreadsheet.Selection.SelectedColumns.Count - 1];
                SpreadsheetVirtualColumn vc = this.FindVirtualColumn(colIndex);

                if (vc != null)
                {
                    virtualSelection.Arrange(new Rect(vc.Bounds.Left - margin, 24, vc.Bounds.Width + borderWidth, int.MaxValue));
                    virtualSelection.Visibility = Visibility.Visible;
                    virtualSelection.BorderThickness = new Thickness(borderWidth, 0.01, borderWidth, 0.01);
                }
            }
            else if (this.spreadsheet.Selection.SelectedRange.IsSelected)
            {
                int rowFrom = this.spreadsheet.Selection.SelectedRange.RowFrom;
                int rowTo = this.spreadsheet.Selection.SelectedRange.RowTo;
                int columnFrom = this.spreadsheet.Selection.SelectedRange.ColumnFrom;
                int columnTo = this.spreadsheet.Selection.SelectedRange.ColumnTo;

                // The range is framed only if it overlaps the visible window; its ends are then
                // clamped to the window, e.g. ScrollToRow=10 and VisibleRowsCount=20 turn rows
                // 5..50 into 10..30.
                if (rowFrom <= this.ScrollToRow + this.VisibleRowsCount && rowTo >= this.ScrollToRow && 
                    columnFrom <= this.ScrollToColumn + this.VisibleColumnsCount && columnTo >= this.ScrollToColumn)
                {
                    if (rowFrom < this.ScrollToRow) rowFrom = this.ScrollToRow;
                    if (rowFrom > this.ScrollToRow + this.VisibleRowsCount) rowFrom = this.ScrollToRow + this.VisibleRowsCount;
                    if (rowTo < this.ScrollToRow) rowTo = this.ScrollToRow;
                    if (rowTo > this.ScrollToRow + this.VisibleRowsCount) rowTo = this.ScrollToRow + this.VisibleRowsCount;
                    if (columnFrom < this.ScrollToColumn) columnFrom = this.ScrollToColumn;
                    if (columnFrom > this.ScrollToColumn + this.VisibleColumnsCount) columnFrom = this.ScrollToColumn + this.VisibleColumnsCount;
                    if (columnTo < this.ScrollToColumn) columnTo = this.ScrollToColumn;
                    if (columnTo > this.ScrollToColumn + this.VisibleColumnsCount) columnTo = this.ScrollToColumn + this.VisibleColumnsCount;                

                    // The frame spans from the top-left of the first clamped corner cell to the
                    // bottom-right of the last; if a corner cell has no virtual row or column, the
                    // bounds are empty and the frame stays hidden.
                    Rect boundsFrom = GetCellBounds(rowFrom, columnFrom);
                    Rect boundsTo = GetCellBounds(rowTo, columnTo);

                    Rect bounds = new Rect(
                        boundsFrom.Left,
                        boundsFrom.Top,
                        boundsTo.Right - boundsFrom.Left,
                        boundsTo.Bottom - boundsFrom.Top);

                    if (!bounds.IsEmpty)
                    {
                        bounds.Inflate(margin, margin);
                        virtualSelection.Arrange(bounds);
                        virtualSelection.BorderThickness = new Thickness(borderWidth);
                        virtualSelection.Visibility = Visibility.Visible;
                    }
                }
            }
            else if (this.spreadsheet.Selection.SelectedCells.Count > 0)
            {
                // Only the most recently selected cell is framed.
                CellIndex ci = this.spreadsheet.Selection.SelectedCells[this.spreadsheet.Selection.SelectedCells.Count - 1];
                Rect cellBounds = this.GetCellBounds(ci.RowIndex, ci.ColumnIndex);

                if (!cellBounds.IsEmpty)
                {
                    cellBounds.Inflate(margin, margin);
                    virtualSelection.Arrange(cellBounds);
                    virtualSelection.BorderThickness = new Thickness(borderWidth);
                    virtualSelection.Visibility = Visibility.Visible;
                }
           }

            this.InvalidateVisual();
        }

        /// <summary>
        /// Заново расположить колонку (определить нужеы ли изменения)
        /// </summary>        
        internal void ReorderColumn(int columnIndex, double columnX, double columnWidth)
        {
            // columnX and columnWidth give the dragged header's current position. The first
            // visible column it has passed decides the swap: a lower-index column whose left edge
            // now lies to the right of columnX, or a higher-index column whose right edge lies
            // left of the dragged right edge.
            foreach (SpreadsheetVirtualColumn vc in this.virtualColumns)
            {
                if (vc.Visibility == Visibility.Visible)
                {
                    if (vc.SpreadsheetColumn.Index == columnIndex)
                    {
                        continue;
                    }

                    if (vc.SpreadsheetColumn.Index < columnIndex && vc.Bounds.Left > columnX)
                    {
                        // At most one reorder happens per call, against the first passed column
                        // found in virtualColumns order.
                        this.spreadsheet.ReorderColumn(columnIndex, vc.SpreadsheetColumn.Index);
                        break;
                    }
                    else if (vc.SpreadsheetColumn.Index > columnIndex && vc.Bounds.Right < columnX + columnWidth)
                    {
                        this.spreadsheet.ReorderColumn(columnIndex, vc.SpreadsheetColumn.Index);
                        break;
                    }
                }
            }

            // The view is invalidated whether or not a reorder happened.
            this.InvalidateSpreadsheet();
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // The selection frame shows only while the panel has focus, but the next
            // ArrangeSelection sets its visibility again from the selection alone.
            virtualSelection.Visibility = Visibility.Visible;
            base.OnGotKeyboardFocus(e);
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            virtualSelection.Visibility = Visibility.Hidden;
            base.OnLostFocus(e);
        }

        protected override void OnRender(DrawingContext dc)
        {
            // Grid lines are drawn under the child elements, since OnRender output lies beneath a
            // panel's children.
            Pen pen = new Pen(new SolidColorBrush(Color.FromRgb(213, 214, 230)), 1);
            // The row-number box width is not stored on the panel, so it is taken as the largest
            // among visible rows.
            double rowIndexBoxWidth = 0;

            foreach (var vr in this.virtualRows)
            {
                if (vr.Visibility == Visibility.Visible)
                    if (vr.RowIndexBoxWidth > rowIndexBoxWidth)
                        rowIndexBoxWidth = vr.RowIndexBoxWidth;
            }

            // Column backgrounds are filled over each virtual column's bounds, skipping null and
            // Transparent brushes.
            foreach (var col in this.virtualColumns)
            {
                Brush brush = spreadsheet.GetColumnBackground(col.SpreadsheetColumn.Index);

                if (brush != null && brush != Brushes.Transparent)
                    dc.DrawRectangle(brush, null, col.Bounds);
            }

            // One horizontal line under each visible row, from the box edge to the right edge.
            foreach (var vr in this.virtualRows)
            {
                if (vr.Visibility == Visibility.Visible)
                    dc.DrawLine(pen, new Point(rowIndexBoxWidth, vr.Bounds.Bottom), new Point(this.RenderSize.Width, vr.Bounds.Bottom));
            }

            // One vertical line one pixel left of each visible column, from the header's bottom to
            // the panel's bottom.
            foreach (var col in this.virtualColumns)
            {
                if (col.Visibility == Visibility.Visible)
                    dc.DrawLine(pen, new Point(col.Bounds.Left - 1, 24), new Point(col.Bounds.Left - 1, this.RenderSize.Height));
            }

            Brush headerBackgroundBrush = new SolidColorBrush(Color.FromRgb(172, 198, 238));
            // Fills the corner cell above the row numbers, box width by header height.
            dc.DrawRectangle(headerBackgroundBrush, 
                new Pen(), new Rect(0, 0, rowIndexBoxWidth, 24));

            if (this.spreadsheet == null)
                return;

            RenderGhostRows(dc);

            // Each render pass resets any application-wide cursor override.
            Mouse.OverrideCursor = null;
        }

        private void RenderGhostRows(DrawingContext dc)
        {
            // Each drawn ghost row shows its own Text across its bounds with an ellipsis, then
            // per-column values over it; text is centred vertically, e.g. bounds height 24 and
            // text height 16 draw at top + 4.
            foreach (SpreadsheetGhostRow gr in this.spreadsheet.GhostRows)
            {
                Typeface typeface =
                    new Typeface(
                        gr.FontFamily,
                        gr.FontStyle,
                        gr.FontWeight,
                        gr.FontStretch);

                if (gr.Visibility == Visibility.Visible && gr.UIElementVisibility == Visibility.Visible)
                {
                    FormattedText ft = new FormattedText(
                        gr.Text,
                        System.Globalization.CultureInfo.InvariantCulture,
                        System.Windows.FlowDirection.LeftToRight,
                        typeface,
                        gr.FontSize,
                        gr.Foreground);

                    // Ghost rows with zero-size bounds are skipped before MaxTextWidth and
                    // MaxTextHeight are set from them.
                    if (gr.Bounds.Height <= 0 || gr.Bounds.Width <= 0)
                    {
                        continue;
                    }

                    ft.MaxTextWidth = gr.Bounds.Width;
                    ft.MaxTextHeight = gr.Bounds.Height;
                    ft.Trimming = TextTrimming.CharacterEllipsis;
                    ft.TextAlignment = gr.Alignment;

                    dc.DrawText(ft, new Point(gr.Bounds.Left,
                        gr.Bounds.Top + (gr.Bounds.Height - ft.Height) / 2));

                    foreach (SpreadsheetVirtualColumn vc in this.virtualColumns)
                    {
                        if (vc.Visibility == Visibility.Visible)
                        {
                            // Each value is drawn in the column's x-range at the ghost row's
                            // height, inset 4 pixels on every side, and formatted with the
                            // column's format.
                            Rect ghostBounds = new Rect(vc.Bounds.Left, gr.Bounds.Top, vc.Bounds.Width, gr.Bounds.Height);
                            ghostBounds.Inflate(-4, -4);

                            object data = gr.GetDataAt(this.spreadsheet, vc.SpreadsheetColumn.Index);

                            string text = Spreadsheet.GetFormattedData(data, this.spreadsheet.GetColumnFormat(vc.SpreadsheetColumn.Index));

                            FormattedText textData = new FormattedText(
                                text,
                                System.Globalization.CultureInfo.InvariantCulture,
                                System.Windows.FlowDirection.LeftToRight,
                                typeface,
                                gr.FontSize,
                                gr.Foreground);

                            textData.MaxTextWidth = ghostBounds.Width;
                            textData.MaxTextHeight = ghostBounds.Height;
                            // Column values are not trimmed; MaxTextWidth and MaxTextHeight alone
                            // limit them.
                            textData.Trimming = TextTrimming.None;
                            textData.TextAlignment = gr.GetAlignment(this.spreadsheet, vc.SpreadsheetColumn.Index);

                            dc.DrawText(textData, new Point(ghostBounds.Left,
                                ghostBounds.Top + (ghostBounds.Height - textData.Height) / 2));
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Редактируемая в данный момент ячейка
        /// </summary>
        public SpreadsheetCell EditingCell
        {
            get
            {
                // Null whenever no editor is open; callers compare a clicked cell against it.
                if (this.currentEditor == null)
                    return null;
                else
                    return this.currentEditor.SpreadsheetCell;
            }
        }
                       
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // When focus arrives with nothing selected, cell (0,0) is selected so keyboard
            // navigation has a starting cell.
            if (!this.spreadsheet.Selection.IsSomethingSelected)
                this.spreadsheet.Selection.SelectCell(0, 0, SelectionAction.Override);

            e.Handled = true;
            base.OnGotFocus(e);
        }
                        
        /// <summary>
        /// Начать редактирование ячейки
        /// </summary>
        public bool EditAt(int rowIndex, int columnIndex, InputDevice device)
        {
            // False means editing was refused; AcceptMouseDoubleClick then raises the
            // spreadsheet's double-click handling instead.
            if (!this.spreadsheet.CanSetDataAt(rowIndex, columnIndex))
               return false;

            // Only one editor exists at a time, so an open editor is closed, and its value
            // dropped, before the new one is made.
            this.EndEdit();
            this.currentEditor = new SpreadsheetVirtualCellEditor();            
            DataTemplate templateToDisplay = null;

            SpreadsheetCell sc = new SpreadsheetCell(this.spreadsheet, rowIndex, columnIndex);
            int dsColumnIndex = this.spreadsheet.GetDataSourceColumnIndex(columnIndex);
            // The column definition's CellEditorTemplate is used when the data-source index is
            // within range; otherwise, or when it is null, the spreadsheet's template selector
            // chooses by the cell's value.
            if (dsColumnIndex < this.spreadsheet.ColumnDefinitions.Count)
                templateToDisplay = this.spreadsheet.ColumnDefinitions[dsColumnIndex].CellEditorTemplate;

            if (templateToDisplay == null)
            {
                if (this.spreadsheet.CellEditorTemplateSelector != null)
                    templateToDisplay = this.spreadsheet.CellEditorTemplateSelector.SelectTemplate(sc.Value, currentEditor);
            }

            this.currentEditor.ContentTemplate = templateToDisplay;
            // The editor becomes a direct child of the panel, above the containers, and is placed
            // over the cell's bounds before BeginEdit; device is null when editing starts from F2.
            this.Children.Add(this.currentEditor);
            this.currentEditor.SpreadsheetCell = sc;
            this.currentEditor.EditComplete += new EventHandler(editor_EditComplete);
            this.currentEditor.Arrange(this.GetCellBounds(rowIndex, columnIndex));
            this.currentEditor.BeginEdit(device);
            return true;
        }

        /// <summary>
        /// Successfully complete the edit operation. Close editor, and apply moving to other cell (horizontal or vertical, depended on enter pressed)
        /// </summary>
        void editor_EditComplete(object sender, EventArgs e)
        {
            // The editor is removed first; if Return is still held, the caret then moves from the
            // last selected cell.
            this.EndEdit();

            var enterState = Keyboard.GetKeyStates(Key.Return);
            // Or-ing in Down leaves the state unchanged only when the Down flag is already set,
            // i.e. Return is pressed.
            if ((enterState | KeyStates.Down) == enterState)
            {
                CellIndex ci = this.spreadsheet.Selection.LastSelectedCell;

                // NextRow moves straight down; otherwise the caret moves right, wrapping to column
                // 0 of the next row once LastDataSourceColumnIndex is reached.
                if (this.spreadsheet.CaretReturnDirection == SpreadsheetCaretReturnDirection.NextRow)
                    MoveSelectionToCell(ci.RowIndex + 1, ci.ColumnIndex, SelectionAction.Override);
                else
                {
                    if (this.spreadsheet.LastDataSourceColumnIndex > ci.ColumnIndex)
                        MoveSelectionToCell(ci.RowIndex, ci.ColumnIndex + 1, SelectionAction.Override);
                    else
                        MoveSelectionToCell(ci.RowIndex + 1, 0, SelectionAction.Override);
                }
            }

            // Focus returns to the panel so the next keys reach OnKeyDown.
            this.Focus();
        }

        /// <summary>
        /// Закрыть редактирование проигнорировав текущее введенное значение
        /// </summary>
        internal void EndEdit()
        {
            // The editor is removed without applying its value, and the row it sat on is
            // re-rendered if still on screen so the cell's display is redrawn.
            if (this.currentEditor != null)
            {
                this.Children.Remove(this.currentEditor);
                var vr = FindVirtualRow(this.currentEditor.SpreadsheetCell.RowIndex);

                if (vr != null)
                    vr.InvalidateVisual();
            }

            this.currentEditor = null;
        }

        /// <summary>
        /// Получить границы конкретной ячейки
        /// </summary>
        public Rect GetCellBounds(int rowIndex, int columnIndex)
        {
            // The cell rect is the virtual column's x-range crossed with the virtual row's
            // y-range; Rect.Empty when either is missing, which callers test with IsEmpty.
            var virtualRow = this.virtualRows.Find(vr => vr.SpreadsheetRow != null && vr.SpreadsheetRow.Index == rowIndex);
            var virtualColumn = this.virtualColumns.Find(vc => vc.SpreadsheetColumn != null && vc.SpreadsheetColumn.Index == columnIndex);

            if (virtualRow == null || virtualColumn == null)
                return Rect.Empty;

            return new Rect(virtualColumn.Bounds.Left, virtualRow.Bounds.Top, virtualColumn.Bounds.Width, virtualRow.Bounds.Height);
        }


        /// <summary>
        /// Обработчик изменения свойства столбца таблицы
        /// </summary>
       internal void AcceptSpreadsheetColumnPropertyChanged(object sender, SpreadsheetPropertyChangedEventArgs e)
       {
       }

       /// <summary>
       /// Значение прокрутки по горизонтали
       /// </summary>
        public int ScrollToColumn
        {
            get
            {
                // Any int is accepted without clamping; changing it calls InvalidateSpreadsheet,
                // which also re-renders the rows.
                return (int)GetValue(SpreadsheetVirtualView.ScrollToColumnProperty);
            }
            set
            {
                SetValue(SpreadsheetVirtualView.ScrollToColumnProperty, value);
            }
        }

        /// <summary>
        /// Значение прокрутки по вертикали
        /// </summary>
        public int ScrollToRow
        {
            get
            {
                // Any int is accepted without clamping; changing it only invalidates arrange, and
                // ArrangeOverride rebinds the rows.
                return (int)GetValue(ScrollToRowProperty);
            }
            set
            {
                SetValue(ScrollToRowProperty, value);
            }
        }

        /// <summary>
        /// Row scrolling only needs a new arrange pass, because ArrangeOverride rebinds rows to
        /// indexes.
        /// </summary>
        private static void OnScrollToRowPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var virtualView = obj as SpreadsheetVirtualView;

            if (virtualView == null)
                return;

            virtualView.InvalidateArrange();
        }

        /// <summary>
        /// Событие возникающее при изменении <see cref="ScrollToColumn"/>
        /// </summary>
        private static void OnScrollToColumnPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // Column scrolling re-renders every row as well as re-arranging, through
            // InvalidateSpreadsheet.
            var virtualView = obj as SpreadsheetVirtualView;

            if (virtualView == null)
                return;

            virtualView.InvalidateSpreadsheet();
        }        

        internal void AcceptMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // The panel takes focus only when no editor is open; every press clears the Shift
            // anchor.
            if (this.currentEditor == null) this.Focus();
            this.startShiftIndex = CellIndex.None;
            var pt = e.GetPosition(this);

            // A press outside every cell returns before the drag flag is set.
            var vRow = this.virtualRows.Find(vr => vr.Bounds.Contains(pt));
            var vColumn = this.FindVirtualColumn(pt);

            if (vRow == null || vColumn == null)
                return;

            int rowIndex = 0;
            int colIndex = 0;

            // The clicked position snaps rightwards to the nearest visible column.
            this.FindNextAvaiblePosition(vRow.SpreadsheetRow.Index, vColumn.SpreadsheetColumn.Index, true, false, false, out rowIndex, out colIndex);

            // The drag flag is set before the editing-cell check, but AcceptMouseMove ignores
            // drags while an editor is open.
            cellRangeSelect_leftMouseButtonDown = true;

            SpreadsheetCell selectCell = new SpreadsheetCell(
                this.spreadsheet,
                rowIndex,
                colIndex);
            
            // A press on the cell being edited, compared by SpreadsheetCell equality, leaves
            // selection and drag anchor untouched.
            if (selectCell == this.EditingCell)
                return;

            // An already selected cell keeps the current selection; either way the drag anchor is
            // recorded below.
            if (!selectCell.Selected)
            {
                selectCell.SetSelected(SelectionAction.AutoDetermine);
                this.spreadsheet.AcceptCellSelect(selectCell);
                e.Handled = true;
            }
            // Определяем позицию на которой была нажата ЛКМ, для выделения диапазона
            cellRangeSelect_selectionFrom = e.GetPosition(this);
            cellRangeSelect_selectionRowIndex = selectCell.RowIndex;
            cellRangeSelect_selectionColIndex = selectCell.ColumnIndex;
        }

        internal void AcceptMouseMove(MouseEventArgs e)
        {
            // Range dragging is ignored while an editor is open and outside a press that started
            // on a cell.
            if (this.EditingCell != null)
                return;

            if (!cellRangeSelect_leftMouseButtonDown)
                return;

            // The button state is checked again, since the release may have happened where
            // AcceptMouseLeftButtonUp did not run.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // При перемещении мышью в рамках канвы
                // во время выделения диапазона - производим его расширение.
                Point pt = e.GetPosition(spreadsheet.virtualView);
                spreadsheet.virtualView.SelectRange(cellRangeSelect_selectionRowIndex, cellRangeSelect_selectionColIndex, pt);
            }
        }

        internal void AcceptMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            if (cellRangeSelect_leftMouseButtonDown)
            {
                // Ends range dragging; the selection made so far stays.
                cellRangeSelect_leftMouseButtonDown = false;
            }
        }


        internal void AcceptMouseDoubleClick(MouseButtonEventArgs e)
        {
            var pt = e.GetPosition(this);
            var vRow = this.virtualRows.Find(vr => vr.Bounds.Contains(pt));
            var vColumn = this.FindVirtualColumn(pt);

            if (vRow == null || vColumn == null)
                return;

            int rowIndex = 0;
            int colIndex = 0;

            // Double-clicks snap rightwards to the nearest visible column, the same way as single
            // presses.
            this.FindNextAvaiblePosition(vRow.SpreadsheetRow.Index, vColumn.SpreadsheetColumn.Index, true, false, false, out rowIndex, out colIndex);

            var doubleClickCell = new SpreadsheetCell(this.spreadsheet, rowIndex, colIndex);

            // Если ячейка уже редактируется
            if (doubleClickCell == this.EditingCell)
            {
                return;
            }

            bool result = false;
            if (e.ChangedButton == MouseButton.Left)
            {
                // Двойной щелчок по ячейке
                // начинаем редактирования
                result = EditAt(doubleClickCell.RowIndex, doubleClickCell.ColumnIndex, Mouse.PrimaryDevice);
            }

            // The event is marked handled for every button, though only the left button does
            // anything.
            e.Handled = true;

            // When EditAt refuses the cell, the spreadsheet's double-click handling runs instead.
            if (e.ChangedButton == MouseButton.Left && !result)
                spreadsheet.AcceptCellDoubleClick(doubleClickCell);
        }

        internal void AcceptMouseRightButtonClick(MouseButtonEventArgs e)
        {
            var pt = e.GetPosition(this);
            var vRow = this.virtualRows.Find(vr => vr.Bounds.Contains(pt));
            var vColumn = this.FindVirtualColumn(pt);
            // Focus is taken before the hit test, so even a right click outside the cells focuses
            // the panel; the selection is not changed.
            Focus();

            if (vRow == null || vColumn == null)
                return;

            // The menu comes from the spreadsheet's resources under the key "ContextMenu" and
            // opens only if that resource is a ContextMenu and the click hit a cell.
            object contextMenu = spreadsheet.Resources["ContextMenu"];
            ContextMenu menu = contextMenu as ContextMenu;

            if (menu != null)
            {
                menu.PlacementTarget = this;
                menu.IsOpen = true;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            bool rightPriority = true;

            // While an editor is open no key is handled here; keys pass straight to
            // base.OnKeyDown.
            if (currentEditor == null)
            {
                // Or-ing a flag into Modifiers leaves it unchanged only when that flag is already
                // held; isHotKey covers Alt or Ctrl.
                bool isAlt = (Keyboard.Modifiers | ModifierKeys.Alt) == Keyboard.Modifiers;
                bool isControl = (Keyboard.Modifiers | ModifierKeys.Control) == Keyboard.Modifiers;
                bool isShift = (Keyboard.Modifiers | ModifierKeys.Shift) == Keyboard.Modifiers;
                bool isHotKey = isAlt || isControl;

                // Any key without Shift ends a Shift range, so the next Shift move starts a new
                // anchor.
                if (!isShift)
                    startShiftIndex = CellIndex.None;
                
                // Cell keys need a selected cell; the last one in SelectedCells is the caret.
                if (spreadsheet.Selection.SelectedCells.Count > 0)
                {
                    CellIndex ci = this.spreadsheet.Selection.SelectedCells[this.spreadsheet.Selection.SelectedCells.Count - 1];

                    if (e.Key == Key.F2 && !e.IsRepeat)
                    {
                        this.EditAt(ci.RowIndex, ci.ColumnIndex, null);
                        e.Handled = true;
                    }
                    else if (e.Key == Key.Return && !e.IsRepeat && !isHotKey)
                    {
                        if (this.spreadsheet.CaretReturnDirection == SpreadsheetCaretReturnDirection.NextRow)
                            MoveSelectionToCell(ci.RowIndex + 1, ci.ColumnIndex, SelectionAction.Override);
                        else
                        {
                            if (this.spreadsheet.LastDataSourceColumnIndex > ci.ColumnIndex)
                                MoveSelectionToCell(ci.RowIndex, ci.ColumnIndex + 1, SelectionAction.Override, true, true, true);
                            else
                                MoveSelectionToCell(ci.RowIndex + 1, 0, SelectionAction.Override, true, true, true);
                        }

                        e.Handled = true;
                    }                    
                    else if (e.Key == Key.Tab && !e.IsRepeat && Keyboard.Modifiers == ModifierKeys.None)
                    {                        
                        // Tab moves right and opens the editor on the cell that
                        // MoveSelectionToCell settled on.
                        MoveSelectionToCell(ci.RowIndex, ci.ColumnIndex + 1, SelectionAction.Override);
                        // The target is re-read after the move, because the search may have landed
                        // on a later column or stopped short.
                        CellIndex next = this.spreadsheet.Selection.LastSelectedCell;

                        if (!this.spreadsheet.IsReadOnly)
                            this.EditAt(next.RowIndex, next.ColumnIndex, Keyboard.PrimaryDevice);

                        e.Handled = true;
                    }
                    else if (Keys.IsCharKey(e.Key) && !isHotKey)
                        this.EditAt(ci.RowIndex, ci.ColumnIndex, Keyboard.PrimaryDevice);
                    else if (Keyboard.Modifiers == ModifierKeys.None &&
                        (e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Down))
                    {
                        // Plain arrows only (no modifiers); Left at column 0 and Up at row 0 keep
                        // the position, and Left searches leftwards for a visible column, e.g.
                        // Left from column 3 with column 2 hidden lands on column 1.
                        int newCol = ci.ColumnIndex;

                        if (e.Key == Key.Left && newCol > 0)
                        {
                            newCol--;
                            rightPriority = false;
                        }
                        else if (e.Key == Key.Right)
                            newCol++;

                        int newRow = ci.RowIndex;

                        if (e.Key == Key.Up && newRow > 0)
                            newRow--;
                        else if (e.Key == Key.Down)
                            newRow++;

                        this.MoveSelectionToCell(newRow, newCol, SelectionAction.AutoDetermine, rightPriority, false, false);
                        e.Handled = true;
                    }
                    else if (isShift && (e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Down))
                    {
                        // Shift+arrows extend a range from the anchor instead of moving a single
                        // cell.
                        MoveSelectionWithShift(e.Key);
                        e.Handled = true;
                    }
                }

                // Independently of the cell keys, Up and Down move a whole-row selection by one
                // from its first selected row and scroll that row into view.
                if ((e.Key == Key.Up || e.Key == Key.Down) && this.spreadsheet.Selection.SelectedRows.Count > 0)
                {
                    int newRow = this.spreadsheet.Selection.SelectedRows[0];

                    if (e.Key == Key.Up && newRow > 0)
                        newRow--;
                    else if (e.Key == Key.Down)
                        newRow++;

                    this.spreadsheet.Selection.SelectRow(newRow, SelectionAction.Override);
                    this.ScrollRowIntoView(newRow);
                    e.Handled = true;
                }

                // Home and End jump to the first or last data row, keeping the column when cells
                // rather than rows are selected.
                if (e.Key == Key.Home)
                {
                    if (this.spreadsheet.Selection.SelectedRows.Count > 0)
                        this.spreadsheet.Selection.SelectRow(0, SelectionAction.Override);
                    else
                        this.spreadsheet.Selection.SelectCell(0, this.spreadsheet.Selection.LastSelectedCell.ColumnIndex, SelectionAction.Override);

                    this.ScrollRowIntoView(0);
                    e.Handled = true;
                }
                else if (e.Key == Key.End)
                {
                    if (this.spreadsheet.Selection.SelectedRows.Count > 0)
                        this.spreadsheet.Selection.SelectRow(this.spreadsheet.LastDataSourceRowIndex, SelectionAction.Override);
                    else
                        this.spreadsheet.Selection.SelectCell(this.spreadsheet.LastDataSourceRowIndex, this.spreadsheet.Selection.LastSelectedCell.ColumnIndex, SelectionAction.Override);

                    ScrollRowIntoView(this.spreadsheet.LastDataSourceRowIndex);
                    e.Handled = true;
                }
                else if (e.Key == Key.Next)
                {
                    // Page Down selects the last visible row, or the last data row if that is
                    // earlier, then scrolls to a row a page further. E.g. LastVisibleRowIndex=30,
                    // VisibleRowsCount=20, ScrollToRow=10 and 100 data rows: row 30 is selected
                    // and row 49 scrolled to, so ScrollToRow becomes 39.
                    int sel = this.spreadsheet.LastDataSourceRowIndex > this.LastVisibleRowIndex ? this.LastVisibleRowIndex : this.spreadsheet.LastDataSourceRowIndex;
                    int last = sel + this.VisibleRowsCount - 1 > this.spreadsheet.LastDataSourceRowIndex ? this.spreadsheet.LastDataSourceRowIndex : sel + this.VisibleRowsCount - 1;
                   
                    if (this.spreadsheet.Selection.SelectedRows.Count > 0)
                       this.spreadsheet.Selection.SelectRow(sel, SelectionAction.Override);
                    else
                       this.spreadsheet.Selection.SelectCell(sel, this.spreadsheet.Selection.LastSelectedCell.ColumnIndex, SelectionAction.Override);

                    ScrollRowIntoView(last);                  
                    e.Handled = true;

                }
                else if (e.Key == Key.Prior)
                {
                    // Page Up selects LastVisibleRowIndex minus two pages, floored at 0, e.g.
                    // 70-40=30, or 0 when LastVisibleRowIndex is 30.
                    int sel = this.LastVisibleRowIndex - this.VisibleRowsCount * 2 >= 0 ? this.LastVisibleRowIndex - this.VisibleRowsCount * 2 : 0;

                    if (this.spreadsheet.Selection.SelectedRows.Count > 0)
                        this.spreadsheet.Selection.SelectRow(sel, SelectionAction.Override);
                    else
                        this.spreadsheet.Selection.SelectCell(sel, this.spreadsheet.Selection.LastSelectedCell.ColumnIndex, SelectionAction.Override);

                    this.ScrollRowIntoView(sel);

                    e.Handled = true;
                }

                // Return is marked handled here even when no cell was selected.
                if (e.Key == Key.Return && !e.IsRepeat)
                {
                    EndEdit();
                    e.Handled = true;
                }
                else if (e.Key == Key.Delete && !e.IsRepeat)
                {
                    // Delete does nothing in a read-only spreadsheet; Shift+Delete copies first,
                    // then clears each selected cell, and without selected cells it runs the
                    // Delete command on this panel.
                    if (!this.spreadsheet.IsReadOnly)
                    {
                        if (isShift)
                            spreadsheet.Copy();

                        if (this.spreadsheet.Selection.SelectedCells.Count > 0)
                        {
                            foreach (var index in this.spreadsheet.Selection.SelectedCells)
                                this.spreadsheet.ClearDataAt(index.RowIndex, index.ColumnIndex);

                        }
                        else
                        {
                            ApplicationCommands.Delete.Execute(null, this);
                        }

                        e.Handled = true;
                    }
                }
            }

            // The base handler runs for every key, whether or not the key was handled above.
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Функция перемещения выделения с зажатой кнопкой Shift
        /// </summary>
        private void MoveSelectionWithShift(Key k)
        {
            // The moving end is the last selected cell, and the anchor stays fixed from the first
            // Shift move. E.g. anchor (2,3), last (4,3) and Up give a new end (3,3) and a selected
            // range of rows 2..3, column 3.
            CellIndex ci = this.spreadsheet.Selection.LastSelectedCell;
            int rowIndex = 0;
            int colIndex = 0;


            if (startShiftIndex == CellIndex.None)
                startShiftIndex = this.spreadsheet.Selection.FirstSelectedCell;
            
            rowIndex = startShiftIndex.RowIndex;
            colIndex = startShiftIndex.ColumnIndex;

            int newCol = ci.ColumnIndex;
            int newRow = ci.RowIndex;

            // Horizontal moves snap to a visible column in the direction of travel, left for Left
            // and right for Right.
            if (k == Key.Left && newCol > 0)
            {
                newCol--;
                FindNextAvaiblePosition(newRow, newCol, false, false, false, out newRow, out newCol);
            }
            else if (k == Key.Right)
            {
                newCol++;
                FindNextAvaiblePosition(newRow, newCol, true, false, false, out newRow, out newCol);
            }

            if (k == Key.Up && newRow > 0)
                newRow--;
            else if (k == Key.Down)
                newRow++;

            int from, to, start, end;

            // The range ends are sorted so from is at most to and start is at most end, whichever
            // side of the anchor the end lies on.
            if (newRow < rowIndex)
            {
                from = newRow;
                to = rowIndex;
            }
            else
            {
                from = rowIndex;
                to = newRow;
            }
            if (newCol < colIndex)
            {
                start = newCol;
                end = colIndex;
            }
            else
            {
                start = colIndex;
                end = newCol;
            }

            this.spreadsheet.Selection.SelectRange(from, to, start, end, SelectionAction.Override);
            // After the range is set, the end cell is selected with AutoDetermine, which also
            // scrolls it into view.
            this.MoveSelectionToCell(newRow, newCol, SelectionAction.AutoDetermine);
        }
    }
}
