using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace System.Windows.Documents
{
    /// <summary>
    /// Helpers of the report designer and the report builder over FlowDocuments: text change
    /// notification, search, element walks, tables (rows, columns, cells, borders) and pages.
    /// </summary>
    public static class FlowDocument_ExternalMethods
    {
        #region Text changes

        class TextChangeSubscription
        {
            public FlowDocument Document;
            public TextChangedEventHandler Handler;

            // The document's text container raises Changed with the changes of one edit; they are
            // handed on as the TextChangedEventArgs a RichTextBox gives.
            public void OnChanged(object sender, EventArgs e)
            {
                var changes = e.GetType().GetProperty("Changes", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.GetValue(e, null);
                var list = new List<TextChange>();
                if (changes is IDictionary dict)
                    foreach (var change in dict.Values) list.Add((TextChange)change);
                else if (changes is IEnumerable seq)
                    foreach (var change in seq) list.Add((TextChange)change);
                Handler(Document, new TextChangedEventArgs(TextBoxBase.TextChangedEvent, UndoAction.None, list));
            }
        }

        static readonly Dictionary<TextChangedEventHandler, TextChangeSubscription> subscriptions = new Dictionary<TextChangedEventHandler, TextChangeSubscription>();

        static object GetTextContainer(FlowDocument document, out EventInfo changed)
        {
            object container = typeof(FlowDocument).GetProperty("TextContainer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(document, null);
            changed = container.GetType().GetEvent("Changed", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return container;
        }

        /// <summary>Calls the handler with every change of the document's text.</summary>
        public static void AddTextChange(FlowDocument document, TextChangedEventHandler handler)
        {
            var subscription = new TextChangeSubscription { Document = document, Handler = handler };
            object container = GetTextContainer(document, out EventInfo changed);
            var method = typeof(TextChangeSubscription).GetMethod("OnChanged");
            changed.GetAddMethod(true).Invoke(container, new object[] { Delegate.CreateDelegate(changed.EventHandlerType, subscription, method) });
            subscriptions[handler] = subscription;
        }

        public static void RemoveTextChange(FlowDocument document, TextChangedEventHandler handler)
        {
            if (!subscriptions.TryGetValue(handler, out TextChangeSubscription subscription)) return;
            subscriptions.Remove(handler);
            object container = GetTextContainer(document, out EventInfo changed);
            var method = typeof(TextChangeSubscription).GetMethod("OnChanged");
            changed.GetRemoveMethod(true).Invoke(container, new object[] { Delegate.CreateDelegate(changed.EventHandlerType, subscription, method) });
        }

        #endregion

        #region Search and walks

        /// <summary>The first occurrence of text between start and end, or null.</summary>
        public static TextRange Find(TextPointer start, TextPointer end, string text)
        {
            for (TextPointer p = start; p != null && p.CompareTo(end) < 0; p = p.GetNextContextPosition(LogicalDirection.Forward))
            {
                if (p.GetPointerContext(LogicalDirection.Forward) != TextPointerContext.Text) continue;
                string run = p.GetTextInRun(LogicalDirection.Forward);
                int index = run.IndexOf(text, StringComparison.Ordinal);
                if (index < 0) continue;
                TextPointer from = p.GetPositionAtOffset(index);
                TextPointer to = from.GetPositionAtOffset(text.Length);
                if (to.CompareTo(end) > 0) return null;
                return new TextRange(from, to);
            }
            return null;
        }

        /// <summary>Every element of the document and every UI element hosted in it, in document order.</summary>
        public static IEnumerable<object> Enumerate(FlowDocument document)
        {
            return EnumerateElements(new TextRange(document.ContentStart, document.ContentEnd));
        }

        /// <summary>The elements that start inside the range, and the UI elements they host.</summary>
        public static IEnumerable<object> EnumerateElements(this TextRange range)
        {
            var result = new List<object>();
            for (TextPointer p = range.Start; p != null && p.CompareTo(range.End) < 0; p = p.GetNextContextPosition(LogicalDirection.Forward))
            {
                var context = p.GetPointerContext(LogicalDirection.Forward);
                if (context == TextPointerContext.ElementStart)
                {
                    var element = p.GetAdjacentElement(LogicalDirection.Forward);
                    result.Add(element);
                    if (element is InlineUIContainer inline && inline.Child != null) result.Add(inline.Child);
                    if (element is BlockUIContainer block && block.Child != null) result.Add(block.Child);
                }
                else if (context == TextPointerContext.EmbeddedElement)
                    result.Add(p.GetAdjacentElement(LogicalDirection.Forward));
            }
            return result;
        }

        /// <summary>True when the element lies wholly inside the range.</summary>
        public static bool ContainsElement(this TextRange range, TextElement element)
        {
            return range.Start.CompareTo(element.ElementStart) <= 0 && range.End.CompareTo(element.ElementEnd) >= 0;
        }

        public static FlowDocument GetDocument(this TextPointer tp)
        {
            for (DependencyObject o = tp.Parent; o != null; o = LogicalTreeHelper.GetParent(o))
                if (o is FlowDocument document) return document;
            return null;
        }

        /// <summary>The nearest element of type T that holds the position.</summary>
        public static T FindParent<T>(this TextPointer tp) where T : class
        {
            for (DependencyObject o = tp.Parent; o != null; o = LogicalTreeHelper.GetParent(o))
                if (o is T found) return found;
            return null;
        }

        public static T FindElement<T>(this TextPointer tp) where T : TextElement
        {
            return tp.FindParent<T>();
        }

        /// <summary>The 1-based page the position falls on when the document is paginated.</summary>
        public static int GetPageNumber(this TextPointer tp)
        {
            FlowDocument document = tp.GetDocument();
            if (document == null) return 1;
            DocumentPaginator paginator = ((IDocumentPaginatorSource)document).DocumentPaginator;
            paginator.ComputePageCount();
            var dynamicPaginator = paginator as DynamicDocumentPaginator;
            if (dynamicPaginator == null) return 1;
            ContentPosition position = tp;
            return dynamicPaginator.GetPageNumber(position) + 1;
        }

        public static int GetOffset(this TextPointer tp)
        {
            return tp.DocumentStart.GetOffsetToPosition(tp);
        }

        /// <summary>
        /// The markup with every escaped "{}{path}" placeholder (as XamlWriter writes a value that
        /// starts with a brace) written as "[path]", which reads back as plain text; the report
        /// builder takes both brackets alike.
        /// </summary>
        public static string ReplaceBrackets(this string xaml)
        {
            return Regex.Replace(xaml, @"\{\}\{([^{}""]*)\}", "[$1]");
        }

        #endregion

        #region Inserting

        /// <summary>
        /// Inserts a copy of the saved range markup at the position: as copies of the saved table
        /// rows when the range covered rows of table, else as the XAML fragment. Returns the new range.
        /// </summary>
        public static TextRange Insert(this TextPointer position, object unused, byte[] xamlData, List<KeyValuePair<TableRow, byte[]>> rows, Table table)
        {
            if (table != null && rows != null && rows.Count > 0)
            {
                TableRowGroup group = table.RowGroups.FirstOrDefault();
                TableRow after = position.FindParent<TableRow>();
                int index = after != null && after.Parent == group ? group.Rows.IndexOf(after) + 1 : group.Rows.Count;
                TableRow first = null, last = null;
                foreach (var row in rows)
                {
                    var copy = (TableRow)Markup.XamlReader.Load(new MemoryStream(row.Value));
                    group.Rows.Insert(index++, copy);
                    if (first == null) first = copy;
                    last = copy;
                }
                return new TextRange(first.ElementStart, last.ElementEnd);
            }
            var range = new TextRange(position, position);
            range.Load(new MemoryStream(xamlData), DataFormats.Xaml);
            return range;
        }

        /// <summary>Inserts a block (a section with a table, say) at the position.</summary>
        public static void Insert(this TextPointer position, Block block, Block unused)
        {
            Paragraph paragraph = position.Paragraph;
            if (paragraph != null)
                paragraph.SiblingBlocks.InsertAfter(paragraph, block);
            else
                position.GetDocument().Blocks.Add(block);
        }

        /// <summary>Starts a new page at the position's paragraph.</summary>
        public static void InsertPageBreak(this TextPointer position)
        {
            Paragraph paragraph = position.Paragraph ?? position.InsertParagraphBreak().Paragraph;
            if (paragraph != null)
            {
                TextPointer next = position.InsertParagraphBreak();
                if (next.Paragraph != null) next.Paragraph.BreakPageBefore = true;
            }
        }

        #endregion

        #region Tables

        public static TableCell GetTableCell(this TextPointer tp)
        {
            return tp == null ? null : tp.FindParent<TableCell>();
        }

        public static TableRow GetRow(this TableCell cell)
        {
            return cell.Parent as TableRow;
        }

        /// <summary>Adds an empty row (with as many cells) above or below the row at the position.</summary>
        public static TableRow AddRow(this TextPointer tp, AddRowMethod method)
        {
            TableRow row = tp.FindParent<TableRow>();
            if (row == null) return null;
            TableRowGroup group = row.GetRowGroup();
            var newRow = new TableRow();
            foreach (TableCell cell in row.Cells)
            {
                var newCell = new TableCell(new Paragraph()) { ColumnSpan = cell.ColumnSpan, BorderBrush = cell.BorderBrush, BorderThickness = cell.BorderThickness };
                newRow.Cells.Add(newCell);
            }
            int index = group.Rows.IndexOf(row);
            group.Rows.Insert(method == AddRowMethod.Above ? index : index + 1, newRow);
            return newRow;
        }

        /// <summary>Adds a column to the left or right of the cell's column, with a cell in every row.</summary>
        public static TableColumn AddColumn(this TableCell cell, AddColumnMethod method)
        {
            TableRow row = cell.GetRow();
            Table table = row.GetTable();
            int columnIndex = ColumnIndex(cell);
            int insertAt = method == AddColumnMethod.AtLeft ? columnIndex : columnIndex + cell.ColumnSpan;
            var column = new TableColumn();
            table.Columns.Insert(Math.Min(insertAt, table.Columns.Count), column);
            foreach (TableRowGroup group in table.RowGroups)
                foreach (TableRow r in group.Rows)
                {
                    int at = 0, position = 0;
                    while (at < r.Cells.Count && position + r.Cells[at].ColumnSpan <= insertAt)
                        position += r.Cells[at++].ColumnSpan;
                    r.Cells.Insert(at, new TableCell(new Paragraph()) { BorderBrush = cell.BorderBrush, BorderThickness = cell.BorderThickness });
                }
            return column;
        }

        public static Table GetTable(this TableCell cell)
        {
            return cell.GetRow().GetTable();
        }

        /// <summary>The index of the cell's first column in its table (spans counted).</summary>
        public static int GetColumnIndex(this TableCell cell)
        {
            return ColumnIndex(cell);
        }

        /// <summary>The rectangle the cell's content covers in its RichTextBox.</summary>
        public static Rect GetBounds(this TableCell cell)
        {
            return new TextRange(cell.ContentStart, cell.ContentEnd).GetBounds();
        }

        static int ColumnIndex(TableCell cell)
        {
            int index = 0;
            foreach (TableCell c in cell.GetRow().Cells)
            {
                if (c == cell) break;
                index += c.ColumnSpan;
            }
            return index;
        }

        /// <summary>The column's width: its absolute width, else its share of the table's width.</summary>
        public static double GetWidth(this TableColumn column)
        {
            if (column.Width.IsAbsolute) return column.Width.Value;
            var table = LogicalTreeHelper.GetParent(column) as Table;
            FlowDocument document = table == null ? null : table.ContentStart.GetDocument();
            if (document == null || table.Columns.Count == 0) return 0;
            double width = document.PageWidth - document.PagePadding.Left - document.PagePadding.Right;
            foreach (TableColumn c in table.Columns)
                if (c != column && c.Width.IsAbsolute) width -= c.Width.Value;
            int relative = table.Columns.Count(c => !c.Width.IsAbsolute);
            return relative == 0 ? 0 : width / relative;
        }

        /// <summary>The table cells the selection touches.</summary>
        public static List<TableCell> GetTableCells(this TextRange selection)
        {
            var cells = new List<TableCell>();
            TableCell startCell = selection.Start.GetTableCell();
            if (startCell != null) cells.Add(startCell);
            foreach (object element in selection.EnumerateElements())
                if (element is TableCell cell && !cells.Contains(cell)) cells.Add(cell);
            TableCell endCell = selection.End.GetTableCell();
            if (endCell != null && !cells.Contains(endCell)) cells.Add(endCell);
            return cells;
        }

        /// <summary>Deletes the table rows the range touches; false when it touches none.</summary>
        public static bool DeleteRows(this TextRange range)
        {
            var rows = range.GetTableCells().Select(c => c.GetRow()).Distinct().ToList();
            if (rows.Count == 0) return false;
            foreach (TableRow row in rows)
                row.GetRowGroup().Rows.Remove(row);
            return true;
        }

        /// <summary>Deletes the columns of the cells the selection touches, with their cells in every row.</summary>
        public static bool DeleteColumns(this TextRange selection)
        {
            var cells = selection.GetTableCells();
            if (cells.Count == 0) return false;
            Table table = cells[0].GetRow().GetTable();
            var columns = cells.Select(ColumnIndex).Distinct().OrderByDescending(i => i).ToList();
            foreach (int columnIndex in columns)
            {
                foreach (TableRowGroup group in table.RowGroups)
                    foreach (TableRow row in group.Rows)
                    {
                        int position = 0;
                        foreach (TableCell c in row.Cells.ToList())
                        {
                            if (columnIndex >= position && columnIndex < position + c.ColumnSpan)
                            {
                                if (c.ColumnSpan > 1) c.ColumnSpan--; else row.Cells.Remove(c);
                                break;
                            }
                            position += c.ColumnSpan;
                        }
                    }
                if (columnIndex < table.Columns.Count) table.Columns.RemoveAt(columnIndex);
            }
            return true;
        }

        /// <summary>Merges the selected cells of each row into the first of them.</summary>
        public static void MergeCells(this TextRange selection)
        {
            foreach (var rowCells in selection.GetTableCells().GroupBy(c => c.GetRow()))
            {
                TableCell first = rowCells.First();
                foreach (TableCell cell in rowCells.Skip(1))
                {
                    first.ColumnSpan += cell.ColumnSpan;
                    foreach (Block block in cell.Blocks.ToList())
                    {
                        cell.Blocks.Remove(block);
                        first.Blocks.Add(block);
                    }
                    rowCells.Key.Cells.Remove(cell);
                }
            }
        }

        /// <summary>Gives the cells thin black borders on the named sides (Inner: between cells).</summary>
        public static void SetBorders(this List<TableCell> cells, TableBorders borders)
        {
            foreach (TableCell cell in cells)
            {
                cell.BorderBrush = Brushes.Black;
                bool inner = (borders & TableBorders.Inner) != 0;
                cell.BorderThickness = new Thickness(
                    (borders & TableBorders.Left) != 0 || inner ? 0.5 : 0,
                    (borders & TableBorders.Top) != 0 || inner ? 0.5 : 0,
                    (borders & TableBorders.Right) != 0 || inner ? 0.5 : 0,
                    (borders & TableBorders.Bottom) != 0 || inner ? 0.5 : 0);
            }
        }

        /// <summary>The rectangle the selection covers in its RichTextBox.</summary>
        public static Rect GetBounds(this TextRange selection)
        {
            Rect start = selection.Start.GetCharacterRect(LogicalDirection.Forward);
            Rect end = selection.End.GetCharacterRect(LogicalDirection.Backward);
            if (start.IsEmpty) return end;
            if (end.IsEmpty) return start;
            start.Union(end);
            return start;
        }

        #endregion
    }

    /// <summary>
    /// Table helpers of the XML Spreadsheet paste.
    /// </summary>
    public static class Table_ExternalMethods
    {
        /// <summary>
        /// Where two neighbouring cells both draw the border between them, the second one's is
        /// dropped, so the line is not drawn twice as thick.
        /// </summary>
        public static void RemoveRedundantCellBorders(Table table)
        {
            TableRow previous = null;
            foreach (TableRowGroup group in table.RowGroups)
                foreach (TableRow row in group.Rows)
                {
                    for (int i = 1; i < row.Cells.Count; i++)
                    {
                        TableCell left = row.Cells[i - 1], right = row.Cells[i];
                        if (left.BorderThickness.Right > 0 && right.BorderThickness.Left > 0)
                            right.BorderThickness = new Thickness(0, right.BorderThickness.Top, right.BorderThickness.Right, right.BorderThickness.Bottom);
                    }
                    if (previous != null)
                        for (int i = 0; i < row.Cells.Count && i < previous.Cells.Count; i++)
                        {
                            TableCell above = previous.Cells[i], cell = row.Cells[i];
                            if (above.BorderThickness.Bottom > 0 && cell.BorderThickness.Top > 0)
                                cell.BorderThickness = new Thickness(cell.BorderThickness.Left, 0, cell.BorderThickness.Right, cell.BorderThickness.Bottom);
                        }
                    previous = row;
                }
        }
    }
}
