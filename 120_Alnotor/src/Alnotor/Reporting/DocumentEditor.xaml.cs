/*
 * A WPF user control for editing a report template's FlowDocument. Setting ReportTemplate, which
 * the constructor does, swaps the edited document and rebuilds the repetitive-range highlights and
 * list entries. It also applies the page size and clears the unsaved-changes flag. Text edits,
 * zoom, paper size and preference changes all go through UpdateDocumentArrangement and
 * ArrangeHighlightedTextRanges to keep the page, the overlay and the ranges aligned. Mouse
 * overrides handle dragging table column separators and the right-click cell menu. The shared
 * haveUnsavedChanges flag drives the Save command, the close prompt and IChangeTracking.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.ComponentModel;
using System.Reflection;
using System.Xml.Linq;
using System.Printing;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Alnotor.Barcoding;
using Alnotor.Reporting.Barcoding.BarcodesFormSettings;

namespace Alnotor.Reporting {
    public partial class DocumentEditor : UserControl, IChangeTracking {

        /// <summary>
        /// Receives the serialized template and the range source paths in
        /// PrintingToServer_Executed. It must be assigned from outside before that command runs.
        /// </summary>
        public IPrintToServerXamlLabel PrintToServerXamlLabel { get; set; }

        /// <summary>
        /// A command definition carrying a display name, a command name, this owner type and a pack
        /// URI for its toolbar icon.
        /// </summary>
        public static RoutedUICommandEx PaperSize = new RoutedUICommandEx("Параметры страницы", "PaperSize", typeof(DocumentEditor), "pack://application:,,,/Alnotor.Reporting;Component/Icons/papersize.png");

        public DocumentEditor() {

            // The server-printing element starts hidden and only SetPrintToSercerVisible shows it.
            InitializeComponent();
            tbPrintingToServer.Visibility = System.Windows.Visibility.Hidden;

            // Any property change reported by the inner editor marks the template as modified.
            documentEditor.PropertyChanged += new PropertyChangedEventHandler(documentEditor_PropertyChanged);
            documentEditor.PreviewMouseMove += new MouseEventHandler(documentEditor_PreviewMouseMove);

            // The handlers are attached before this assignment, so OnReportTemplateChanged runs
            // once for the editor's own document. Its Parent is already documentEditor, so no
            // detach happens, and the flag ends up false.
            ReportTemplate = new FlowDocumentReportTemplate(documentEditor.Document);

            // The print target defaults to the inner editor.
            PrintCommandTarget = documentEditor;
        }
        /// <summary>
        /// This is the only shown place that makes the server-printing element visible.
        /// </summary>
        public void SetPrintToSercerVisible() {
            tbPrintingToServer.Visibility = System.Windows.Visibility.Visible;
        }

        void documentEditor_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            haveUnsavedChanges = true;
        }

        void documentEditor_PreviewMouseMove(object sender, MouseEventArgs e) {
        }

        /// <summary>
        /// Backed by ReportProperty, so setting it from code or a binding always goes through
        /// OnReportTemplateChanged.
        /// </summary>
        public FlowDocumentReportTemplate ReportTemplate {
            get { return GetValue(ReportProperty) as FlowDocumentReportTemplate; }
            set { SetValue(ReportProperty, value); }
        }
        /// <summary>
        /// Registered with a null default and a static change callback that forwards to the
        /// instance method below.
        /// </summary>
        public static DependencyProperty ReportProperty = DependencyProperty.Register("ReportTemplate", typeof(FlowDocumentReportTemplate), typeof(DocumentEditor), new FrameworkPropertyMetadata(null, DocumentEditor.OnReportTemplateChanged));

        static void OnReportTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ((DocumentEditor)d).OnReportTemplateChanged(e);
        }
        /// <summary>
        /// Loads a template into the editor. It detaches the document from any other RichTextBox,
        /// rebuilds the range controls and selects the matching paper size. It then assigns the
        /// document and its page size and re-lays out the page. A null template gets a fresh empty
        /// document instead.
        /// </summary>
        void OnReportTemplateChanged(DependencyPropertyChangedEventArgs e) {

            if (ReportTemplate == null) {
                documentEditor.Document = new FlowDocument();
            }
            else if (ReportTemplate != null) {
                // При повторном OpenFile, если у второго Document был родитель, кинется InvalidOperationException
                if (ReportTemplate.Document.Parent is RichTextBox && ReportTemplate.Document.Parent != documentEditor) {
                    (ReportTemplate.Document.Parent as RichTextBox).Document = new FlowDocument();
                }

                // Old highlights and list entries are removed before the new template's ranges are
                // added, so the overlay and the list always mirror the current template only.
                ClearRepetitiveRangeControls();
                foreach (var rr in ReportTemplate.RepetitiveRanges) {
                    CreateRepetitiveRangeControls(rr);
                }

                // IndexOf returns -1 when the template's size is not in the list, which clears the
                // selection. Setting the index can raise PaperSize_SelectionChanged, which is why
                // the flag is reset at the end.
                paperSizeCombo.SelectedIndex = paperSizeCombo.Items.IndexOf(ReportTemplate.PageMediaSize);

                // The highlights created above were placed using the editor's selection at that
                // moment. ArrangeHighlightedTextRanges below re-places them over their real ranges
                // once this document is shown.
                documentEditor.Document = ReportTemplate.Document;
                // Width and Height are nullable on PageMediaSize, and Value throws if either is
                // missing, so the template must supply both.
                documentEditor.Document.PageWidth = ReportTemplate.PageMediaSize.Width.Value;
                documentEditor.Document.PageHeight = ReportTemplate.PageMediaSize.Height.Value;
            }
            else {
                documentEditor.Document = new FlowDocument();
            }
            UpdateDocumentArrangement();
            ArrangeHighlightedTextRanges();
            // Cleared last because the combo selection, the document swap and the property changes
            // above can all set the flag while a template is only being loaded.
            haveUnsavedChanges = false;
        }

        /// <summary>
        /// A dependency property with a null default. The constructor points it at the inner
        /// editor.
        /// </summary>
        public IInputElement PrintCommandTarget {
            get { return GetValue(PrintCommandTargetProperty) as IInputElement; }
            set { SetValue(PrintCommandTargetProperty, value); }
        }
        public static DependencyProperty PrintCommandTargetProperty = DependencyProperty.Register("PrintCommandTarget", typeof(IInputElement), typeof(DocumentEditor), new FrameworkPropertyMetadata(null));

        #region FWE_Methods
        #region Control
        /// <summary>
        /// Walks up the visual tree one parent at a time until it reaches a Window. It returns null
        /// when the root is reached without finding one.
        /// </summary>
        public static Window FindParentWindow(DependencyObject child)
        {
            DependencyObject parentObject = VisualTreeHelper.GetParent(child);

            //check if the parent matches the type we're looking for
            if (parentObject == null) return null;

            Window parent = parentObject as Window;
            if (parent != null)
                return parent;
            else
                return FindParentWindow(parentObject);
        }
        #endregion

        /// <summary>
        /// Shows the selected barcode's context menu on a mouse press, but only when the press
        /// lands inside that barcode. A press outside its actual size gets a message box instead.
        /// </summary>
        private void CheckMouseDownBarcodeControl(MouseButtonEventArgs e) {
            var mayBeRichTextBoxEx = FrameworkElement_ExternalMethods.FindParent<RichTextBoxEx>(e.OriginalSource as DependencyObject);
            if (mayBeRichTextBoxEx == null)
                return;

            // Only the barcode already selected in the RichTextBoxEx is checked, not whatever
            // element was clicked.
            var bc = mayBeRichTextBoxEx.SelectedBarcodeControl;
            if (bc == null)
                return;

            // Compares the point in the barcode's own coordinates with its actual size. For a 100
            // by 40 barcode, a point at (120, 10) is outside and triggers the message.
            var point = e.GetPosition(bc);
            var sizeActual = bc.GetActualSize();
            if (point.X < 0 || point.X > sizeActual.Width || point.Y < 0 || point.Y > sizeActual.Height) {
                MessageBox.Show("Вы щелкнули правой кнопкой мыши по невыбранному элементу");
                return;
            }
            // The menu is placed in window coordinates, so the point is measured again relative to
            // the parent window.
            var window = FindParentWindow(this); ;
            point = e.GetPosition(window);
            // The event is marked handled only when a menu was actually created, so the default
            // handling still runs otherwise.
            if (bc.CreateContextMenu(window, point)) {
                e.Handled = true;
            }
        }

        #endregion

        #region Variables
        /// <summary>
        /// Row and cell under the last right-click on a table cell. They are the targets for the
        /// row, column and span commands.
        /// </summary>
        TableRow selectedRow;
        TableCell selectedCell;
        /// <summary>
        /// Separator index and table found under the pointer by DetectHighlightedColumnSeparator. A
        /// left press while these are set starts a column resize.
        /// </summary>
        int? hoveredSeparatorIndex;
        Table hoveredTable;
        /// <summary>
        /// True after any edit. It is reset by loading a template or by a successful Save.
        /// </summary>
        bool haveUnsavedChanges;
        #endregion
        #region Methods
        /// <summary>
        /// The row is cleared on every press, so row commands stay disabled unless this press is a
        /// right-click on a cell.
        /// </summary>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e) {
            selectedRow = null;
            if (e.ChangedButton == MouseButton.Left) {
                // A left press over a detected separator starts a drag. The columns on both sides
                // of the separator are recorded, along with the starting X position.
                if (hoveredSeparatorIndex.HasValue) {
                    editingSeparatorIndex = hoveredSeparatorIndex;
                    // Separator n needs columns n and n+1 to exist. With two declared columns and
                    // separator index 1, one column is added, so indexes 1 and 2 are valid below.
                    while (hoveredSeparatorIndex.Value >= hoveredTable.Columns.Count - 1) {
                        hoveredTable.Columns.Add(new TableColumn());
                    }

                    leftEditingColumn = hoveredTable.Columns[hoveredSeparatorIndex.Value];
                    rightEditingColumn = hoveredTable.Columns[hoveredSeparatorIndex.Value + 1];
                    mouseDownX = e.GetPosition(hoveredTable).X;

                    tableColumnsResizeGrip.Visibility = Visibility.Visible;
                    // Mouse capture keeps the drag receiving moves and the release even if the
                    // pointer leaves the control. OnPreviewMouseUp releases it.
                    CaptureMouse();
                }
            }
            else if (e.ChangedButton == MouseButton.Right) {
                // A right-click inside a table cell records that cell and its row, then opens the
                // resource context menu. It marks the event handled so the editor's own menu does
                // not open.
                var cell = FrameworkElement_ExternalMethods.FindParent<TableCell>(e.OriginalSource as DependencyObject);
                if (cell != null) {
                    documentEditor.GetPositionFromPoint(e.GetPosition(documentEditor), true);
                    selectedCell = cell;
                    selectedRow = cell.GetRow();
                    InvalidateVisual();
                    var contextMenu = FindResource("TableCellContextMenu") as ContextMenu;
                    contextMenu.IsOpen = true;
                    e.Handled = true;
                }
            }

            base.OnPreviewMouseDown(e);
        }

        /// <summary>
        /// Right-clicks on a table cell are also marked handled in the bubbling phase, matching the
        /// preview handling above.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e) {

            if (e.ChangedButton == MouseButton.Right) {
                var cell = FrameworkElement_ExternalMethods.FindParent<TableCell>(e.OriginalSource as DependencyObject);
                if (cell != null) {
                    e.Handled = true;
                }
            }

            base.OnMouseDown(e);
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e) {
            base.OnPreviewMouseMove(e);
        }
        #endregion

        #region Table Row Column Editor --- Интерактивный процесс по редактированию ширины столбцов через курсор

        /// <summary>
        /// Определяет разделитель столбцов таблицы, над которым находится курсор
        /// </summary>
        bool DetectHighlightedColumnSeparator(MouseEventArgs e) {

            // Pointer positions outside the editor's rendered area never count as a separator.
            Point whereAmI = e.GetPosition(documentEditor);
            if (whereAmI.X < 0 || whereAmI.Y < 0 ||
                whereAmI.X > documentEditor.RenderSize.Width || whereAmI.Y > documentEditor.RenderSize.Height) {
                return false;
            }

            // The cell is looked up from the text position nearest the pointer.
            var cell = documentEditor.GetPositionFromPoint(whereAmI, true).GetTableCell();
            if (cell != null) {
                int columnIndex = cell.GetColumnIndex();
                var rowCellsCount = cell.GetRow().Cells.Count;
                // The last cell in a row has no separator to its right that can be dragged, so it
                // is skipped entirely.
                if (columnIndex < rowCellsCount - 1) {
                    var bounds = cell.GetBounds();
                    var point = e.GetPosition(cell);

                    // The event is marked handled for any cell that is not the last one, even when
                    // the pointer turns out not to be near an edge.
                    e.Handled = true;
                    // Within 5 units of the left edge of any cell except the first, the separator
                    // to its left is chosen. For a cell at index 2, that gives separator 1.
                    if (point.X - bounds.Left < 5 && columnIndex > 0) {
                        hoveredSeparatorIndex = cell.GetColumnIndex() - 1;
                        hoveredTable = cell.GetTable();
                        return true;
                    }
                    else if (bounds.Right - point.X < 5) {
                        hoveredSeparatorIndex = cell.GetColumnIndex();
                        hoveredTable = cell.GetTable();
                        return true;
                    }
                }
            }

            // No separator found, so a left press will not start a resize.
            hoveredSeparatorIndex = null;
            hoveredTable = null;
            return false;
        }
        /// <summary>
        /// Width in units of the pointer zone around a separator. The minimum column width constant
        /// is set equal to it.
        /// </summary>
        const int columnResizeCursorSpan = 5;
        const int columnResizeMinimumWidth = columnResizeCursorSpan;

        int? editingSeparatorIndex;
        TableColumn leftEditingColumn;
        TableColumn rightEditingColumn;
        /// <summary>
        /// Width shift applied on release. It is added to the left column and subtracted from the
        /// right, so their combined width stays the same.
        /// </summary>
        double columnsWidthChange;
        double mouseDownX;
        /// <summary>
        /// Ends a column drag and commits the new widths inside one change block, so the edit
        /// becomes a single undo step.
        /// </summary>
        protected override void OnPreviewMouseUp(MouseButtonEventArgs e) {
            if (editingSeparatorIndex.HasValue) {
                // Capture is released and the editing index cleared first, so a later release does
                // not commit again.
                ReleaseMouseCapture();
                editingSeparatorIndex = null;
                tableColumnsResizeGrip.Visibility = Visibility.Hidden;

                using (documentEditor.DeclareChangeBlock()) {
                    // Each absolute width is recorded for undo and then set. With left 100, right
                    // 80 and a change of 20, the columns become 120 and 60.
                    if (leftEditingColumn.Width.IsAbsolute) {
                        documentEditor.AddPropertyChange(leftEditingColumn, typeof(TableColumn).GetProperty("Width"), new GridLength(leftEditingColumn.Width.Value + columnsWidthChange));
                        leftEditingColumn.Width = new GridLength(leftEditingColumn.Width.Value + columnsWidthChange);
                    }
                    if (rightEditingColumn.Width.IsAbsolute) {
                        documentEditor.AddPropertyChange(rightEditingColumn, typeof(TableColumn).GetProperty("Width"), new GridLength(rightEditingColumn.Width.Value - columnsWidthChange));
                        rightEditingColumn.Width = new GridLength(rightEditingColumn.Width.Value - columnsWidthChange);
                    }
                    // When neither width is absolute, the left column becomes Auto. The right
                    // column gets its current width, as returned by GetWidth, minus the change.
                    if (!leftEditingColumn.Width.IsAbsolute && !rightEditingColumn.Width.IsAbsolute) {
                        documentEditor.AddPropertyChange(leftEditingColumn, typeof(TableColumn).GetProperty("Width"), new GridLength(1, GridUnitType.Auto));
                        documentEditor.AddPropertyChange(rightEditingColumn, typeof(TableColumn).GetProperty("Width"), new GridLength(rightEditingColumn.GetWidth() - columnsWidthChange));
                        leftEditingColumn.Width = new GridLength(1, GridUnitType.Auto);
                        rightEditingColumn.Width = new GridLength(rightEditingColumn.GetWidth() - columnsWidthChange);
                    }
                }
                // Any override cursor set during the drag is removed.
                Mouse.OverrideCursor = null;
            }
            base.OnPreviewMouseUp(e);
        }
        #endregion
        #region Events
        private void pageBorder_PreviewMouseWheel(object sender, MouseWheelEventArgs e) {
        }

        void documentEditor_SelectionChanged(object sender, RoutedEventArgs e) {
        }

        /// <summary>
        /// Each listed range adjusts its stored offsets to the text change before the highlights
        /// are re-placed. This keeps them covering the same text after insertions or deletions.
        /// </summary>
        private void documentEditor_TextChanged(object sender, TextChangedEventArgs e) {

            // The null check covers text changes raised before the named list exists. Every item
            // must be a FlowDocumentReportRange, because the loop casts each one.
            if (rightStackPanel != null) {
                foreach (FlowDocumentReportRange rr in rightStackPanel.Items) {
                    rr.UpdateOffsets(e);
                }
            }
            haveUnsavedChanges = true;
            UpdateDocumentArrangement();
            ArrangeHighlightedTextRanges();

        }

        /// <summary>
        /// Places each range highlight over the rectangle the editor reports for its range.
        /// Children of any other type on the overlay are left where they are.
        /// </summary>
        void ArrangeHighlightedTextRanges() {
            if (transparancy != null) {
                foreach (var o in transparancy.Children) {
                    var fdrrh = o as FlowDocumentReportRangeHighlight;
                    if (fdrrh != null) {
                        var bounds = documentEditor.GetRectangleForTextRange(fdrrh.ReportRange);
                        transparancy.Arrange(fdrrh, bounds);
                    }
                }
            }
        }

        /// <summary>
        /// When focus is about to move to a combo box item, focus is sent back to the previous
        /// element and the change is marked handled.
        /// </summary>
        protected override void OnPreviewLostKeyboardFocus(KeyboardFocusChangedEventArgs e) {
            if (e.NewFocus is ComboBoxItem) {
                e.OldFocus.Focus();
                e.Handled = true;
            }
            base.OnPreviewLostKeyboardFocus(e);
        }


        private void zoomSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            UpdateDocumentArrangement();
        }

        /// <summary>
        /// Applies the zoom and page padding, then sizes the page container, the overlay and the
        /// line selection bar to the page width.
        /// </summary>
        void UpdateDocumentArrangement() {
            // Named elements can still be null if this runs while the XAML is loading, for example
            // from the slider's ValueChanged.
            if (zoomSlider == null || documentEditor == null) {
                return;
            }

            // The slider value is used as a uniform scale factor, where 1 means 100 percent.
            zoomTransform.ScaleX = zoomSlider.Value;
            zoomTransform.ScaleY = zoomSlider.Value;
            if (documentEditor.Document != null && ReportTemplate != null) {
                documentEditor.Document.PagePadding = ReportTemplate.PagePadding;
            }

            // A FlowDocument's PageWidth is NaN when unset. Sizing stops here, and the paper
            // height is not updated either.
            if (double.IsNaN(documentEditor.Document.PageWidth)) {
                return;
            }

            gridDocument.Width = documentEditor.Document.PageWidth;
            transparancy.Width = documentEditor.Document.PageWidth;
            // Shifts the selection bar left by the page width plus 40. With a width of 794, the
            // left margin is -834.
            linesSelectionBar.Margin = new Thickness(-documentEditor.Document.PageWidth - 40, 0, 0, 0);

            UpdatePaperPageHeight();
        }

        /// <summary>
        /// The paper is as tall as the document's page height or the editor's BottomLineHeight,
        /// whichever is larger. The editor takes that same height. With a page of 1123 and a bottom
        /// line at 1500, both become 1500.
        /// </summary>
        void UpdatePaperPageHeight() {
            if (documentEditor != null && documentEditor.Document != null && !double.IsNaN(documentEditor.Document.PageWidth)) {
                paperPage.PageWidth = documentEditor.Document.PageWidth;
            }

            if (documentEditor.Document != null && documentEditor.BottomLineHeight < documentEditor.Document.PageHeight) {
                paperPage.PageHeight = documentEditor.Document.PageHeight;
            }
            else {
                paperPage.PageHeight = documentEditor.BottomLineHeight;
            }
            documentEditor.Height = paperPage.PageHeight;
        }

        /// <summary>
        /// Runs layout once the XAML is initialized, because slider changes during loading hit the
        /// null guard.
        /// </summary>
        protected override void OnInitialized(EventArgs e) {
            base.OnInitialized(e);

            UpdateDocumentArrangement();
        }
        #endregion

        #region Actions 
        private void InsertBarcode_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;   
        }

        /// <summary>
        /// Makes EAN13 the selected symbology inside a change block, so it can be undone as a
        /// single step.
        /// </summary>
        private void InsertBarcode_Executed(object sender, ExecutedRoutedEventArgs e) {
            using (documentEditor.DeclareChangeBlock()) {
                documentEditor.SelectedBarcodeSymbologyType = BarcodeSymbologyType.EAN13;
            }
        }


        bool linesSelectionBarMouseIsDown;
        /// <summary>
        /// A left press selects the line under the pointer and focuses the editor. It also captures
        /// the mouse, so drag moves keep arriving outside the bar.
        /// </summary>
        private void linesSelectionBar_MouseDown(object sender, MouseButtonEventArgs e) {
            if (e.ChangedButton == MouseButton.Left) {
                linesSelectionBarMouseIsDown = true;
                linesSelectionPt1 = e.GetPosition(documentEditor);
                documentEditor.SelectLine(linesSelectionPt1);
                documentEditor.Focus();
                linesSelectionBar.CaptureMouse();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Anchor and current points of a line-selection drag, both in editor coordinates.
        /// </summary>
        Point linesSelectionPt1;
        Point linesSelectionPt2;
        /// <summary>
        /// While the button is held, the selection spans every line from the anchor point to the
        /// current point.
        /// </summary>
        private void linesSelectionBar_MouseMove(object sender, MouseEventArgs e) {
            if (linesSelectionBarMouseIsDown) {
                linesSelectionPt2 = e.GetPosition(documentEditor);
                documentEditor.SelectLine(linesSelectionPt1, linesSelectionPt2);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Ends the line drag and releases the capture taken on press.
        /// </summary>
        private void linesSelectionBar_MouseUp(object sender, MouseButtonEventArgs e) {
            if (e.ChangedButton == MouseButton.Left) {
                linesSelectionBarMouseIsDown = false;
                linesSelectionBar.ReleaseMouseCapture();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Enabled only after a right-click on a table cell has set selectedRow.
        /// </summary>
        private void AddRowAbove_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = selectedRow != null;
            e.Handled = true;
        }

        /// <summary>
        /// Inserts a row above the right-clicked row within one change block. This relies on
        /// selectedRow set by OnPreviewMouseDown.
        /// </summary>
        private void AddRowAbove_Executed(object sender, ExecutedRoutedEventArgs e) {
            using (documentEditor.DeclareChangeBlock()) {
                selectedRow.ElementStart.AddRow(AddRowMethod.Above);
            }
        }

        private void AddRowAbove_Click(object sender, RoutedEventArgs e) {
            using (documentEditor.DeclareChangeBlock()) {
                selectedRow.ElementStart.AddRow(AddRowMethod.Above);
            }
        }

        private void AddRowBelow_Click(object sender, RoutedEventArgs e) {
            using (documentEditor.DeclareChangeBlock()) {
                selectedRow.ElementStart.AddRow(AddRowMethod.Below);
            }
        }

        /// <summary>
        /// Acts on the current selection, not on the right-clicked row.
        /// </summary>
        private void DeleteRows_Click(object sender, RoutedEventArgs e) {
            documentEditor.Selection.DeleteRows();
        }

        private void toggleBullets_Click(object sender, RoutedEventArgs e) {
            toggleBulletsPopup.IsOpen = true;
        }

        /// <summary>
        /// Applies the chosen list marker style to the selection, closes the popup and returns
        /// focus to the editor. A cleared selection removes the markers.
        /// </summary>
        private void toggleBulletsList_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            using (documentEditor.DeclareChangeBlock()) {
                if (toggleBulletsList.SelectedItem == null) {
                    documentEditor.SelectedTextMarkerStyle = TextMarkerStyle.None;
                }
                else {
                    documentEditor.SelectedTextMarkerStyle = (TextMarkerStyle)toggleBulletsList.SelectedItem;
                }
                toggleBulletsPopup.IsOpen = false;
                documentEditor.Focus();
            }
        }

        private void toggleNumbering_Click(object sender, RoutedEventArgs e) {
            toggleNumberingPopup.IsOpen = true;
        }

        private void toggleNumberingList_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            using (documentEditor.DeclareChangeBlock()) {
                if (toggleNumberingList.SelectedItem == null) {
                    documentEditor.SelectedTextMarkerStyle = TextMarkerStyle.None;
                }
                else {
                    documentEditor.SelectedTextMarkerStyle = (TextMarkerStyle)toggleNumberingList.SelectedItem;
                }
                toggleNumberingPopup.IsOpen = false;
                documentEditor.Focus();
            }
        }


        /// <summary>
        /// A repetitive range can only be made from a non-empty selection.
        /// </summary>
        private void CreateRepetitiveRange_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = !documentEditor.Selection.IsEmpty;
        }

        /// <summary>
        /// The new range goes into the template first, then gets a highlight and a list entry. The
        /// template list and the two UI lists stay paired this way.
        /// </summary>
        private void CreateRepetitiveRange_Executed(object sender, ExecutedRoutedEventArgs e) {
            var rr = new FlowDocumentReportRange(documentEditor.Selection);
            ReportTemplate.RepetitiveRanges.Add(rr);
            CreateRepetitiveRangeControls(rr);
            haveUnsavedChanges = true;
            e.Handled = true;
        }

        /// <summary>
        /// Adds a highlight for the range to the overlay and lists the range in the right panel.
        /// The first placement uses the current selection's bounds.
        /// </summary>
        void CreateRepetitiveRangeControls(FlowDocumentReportRange rr) {
            var hl = new FlowDocumentReportRangeHighlight();
            hl.ReportRange = rr;
            transparancy.Children.Add(hl);
            transparancy.Arrange(hl, documentEditor.Selection.GetBounds());
            rightStackPanel.Items.Add(rr);
        }

        /// <summary>
        /// Removes the range from the template and from both UI lists, and marks the template
        /// modified.
        /// </summary>
        void DeleteRepetitiveRange(FlowDocumentReportRange rr) {
            ReportTemplate.RepetitiveRanges.Remove(rr);
            DeleteRepetitiveRangeControls(rr);
            haveUnsavedChanges = true;
        }

        /// <summary>
        /// Removes the first highlight bound to this range, then the list entry.
        /// </summary>
        void DeleteRepetitiveRangeControls(FlowDocumentReportRange rr) {
            foreach (var o in transparancy.Children) {
                var hlr = o as FlowDocumentReportRangeHighlight;
                if (hlr != null && hlr.ReportRange == rr) {
                    // The loop breaks right after removing, so it never continues enumerating the
                    // collection it just changed.
                    transparancy.Children.Remove(hlr);
                    break;
                }
            }
            rightStackPanel.Items.Remove(rr);
        }

        void ClearRepetitiveRangeControls() {
            // ToList copies the highlights first, so removing them does not alter the collection
            // being enumerated.
            foreach (var hlr in transparancy.Children.OfType<FlowDocumentReportRangeHighlight>().ToList()) {
                transparancy.Children.Remove(hlr);
            }
            rightStackPanel.Items.Clear();
        }

        /// <summary>
        /// Selecting a listed range selects its text in the editor and focuses the editor.
        /// </summary>
        private void rightStackPanel_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            documentEditor.Select(rightStackPanel.SelectedItem as FlowDocumentReportRange);
            documentEditor.Focus();
        }

        private void Button_Click(object sender, RoutedEventArgs e) {
        }

        /// <summary>
        /// Layout and highlights are refreshed once the editor is loaded and has real sizes.
        /// </summary>
        private void documentEditor_Loaded(object sender, RoutedEventArgs e) {
            UpdateDocumentArrangement();
            ArrangeHighlightedTextRanges();
        }

        private void Save_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = haveUnsavedChanges;
        }

        private void Save_Executed(object sender, ExecutedRoutedEventArgs e) {
            Save();
        }

        /// <summary>
        /// Saves the template. With no file name, it asks through the SaveFileDialog resource. When
        /// a user template folder is configured, an existing name is redirected into that folder.
        /// </summary>
        public void Save() {
            var fileName = ReportTemplate.FileName;
            if (fileName.IsEmptyOrNull()) {
                var dialog = this.FindResource<Microsoft.Win32.SaveFileDialog>("SaveFileDialog");
                // Cancelling the dialog returns without saving and leaves the unsaved flag set.
                if (dialog.ShowDialog() == false) {
                    return;
                }
                fileName = dialog.FileName;
            }
            else if (!string.IsNullOrEmpty(FlowDocumentReportTemplateDescriptor.UserDefinedTemplateFolder)) {
                // Only the file name is kept and combined with the folder. For example, a template
                // at a\b\r.xaml with folder t is saved to t\r.xaml.
                fileName = Path.GetFileName(fileName);
                fileName = Path.Combine(FlowDocumentReportTemplateDescriptor.UserDefinedTemplateFolder, fileName);
            }

            // The flag is cleared only after SaveAs returns. Close_Executed reads the flag to tell
            // whether saving worked.
            try {
                ReportTemplate.SaveAs(fileName);
                haveUnsavedChanges = false;
            }
            catch (Exception error) {
                // Errors are shown with the exception type as the title and are not rethrown.
                MessageBox.Show(error.Message, error.GetType().ToString());
            }
        }

        /// <summary>
        /// Delete removes the selected range from the template, the overlay and the list.
        /// </summary>
        private void rightStackPanel_KeyDown(object sender, KeyEventArgs e) {
            if (rightStackPanel.SelectedItem != null && e.Key == Key.Delete) {
                FlowDocumentReportRange selectedRR = rightStackPanel.SelectedItem as FlowDocumentReportRange;
                DeleteRepetitiveRange(selectedRR);
                e.Handled = true;
            }
        }

        #region Table

        /// <summary>
        /// Adds a column next to the right-clicked cell. This relies on selectedCell set by
        /// OnPreviewMouseDown.
        /// </summary>
        private void AddColumnLeft_Click(object sender, RoutedEventArgs e) {
            using (documentEditor.DeclareChangeBlock()) {
                selectedCell.AddColumn(AddColumnMethod.AtLeft);
            }
        }

        private void AddColumnRight_Click(object sender, RoutedEventArgs e) {
            using (documentEditor.DeclareChangeBlock()) {
                selectedCell.AddColumn(AddColumnMethod.AtRight);
            }
        }

        private void DeleteColumns_Click(object sender, RoutedEventArgs e) {
            documentEditor.Selection.DeleteColumns();
        }

        private void toggleTableBorder_Click(object sender, RoutedEventArgs e) {
            toggleTableBorderPopup.IsOpen = true;
        }

        /// <summary>
        /// A border choice is a routed command executed with this control as the target. The popup
        /// closes whatever was chosen.
        /// </summary>
        private void toggleTableBorderList_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (toggleTableBorderList.SelectedItem is RoutedCommand) {
                (toggleTableBorderList.SelectedItem as RoutedCommand).Execute(null, this);
            }
            toggleTableBorderPopup.IsOpen = false;
        }
        #endregion // Table

        private void PaperSize_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        private void PaperSize_Executed(object sender, ExecutedRoutedEventArgs e) {

        }

        /// <summary>
        /// Applies the chosen paper size to the template and the page, re-lays out the page and
        /// marks the template modified. A null selection does nothing.
        /// </summary>
        private void PaperSize_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            var selected = (sender as ComboBox).SelectedItem as PageMediaSizeItem;
            if (selected == null)
                return;

            if (documentEditor != null && documentEditor.Document != null) {
                ReportTemplate.PageMediaSizeName = selected.MediaSize;
                documentEditor.Document.PageWidth = selected.Width;
                documentEditor.Document.PageHeight = selected.Height;
                UpdateDocumentArrangement();
                ArrangeHighlightedTextRanges();
                haveUnsavedChanges = true;
            }
        }

        #region BarcodeSettings
        /// <summary>
        /// Number of consecutive enum values, starting at QRCode, for which the settings panel is
        /// shown.
        /// </summary>
        const int zintSymbologyCount = 12;

        /// <summary>
        /// The visibility is assigned only when it actually differs from the current value.
        /// </summary>
        private void SetVisible(UIElement control, Visibility visibility) {
            if (control.Visibility != visibility) {
                control.Visibility = visibility;
            }
        }

        private void SetVisibleBtSetting() {
            SetVisible(spZintPanel, Visibility.Visible);
            SetVisible(btBarcodeSettings, Visibility.Visible);
        }

        /// <summary>
        /// Shows the panel and settings button for types in the range QRCode to QRCode + 12,
        /// exclusive, and collapses the panel otherwise. This depends on the enum's declared order.
        /// </summary>
        private void CheckZintPanel(BarcodeSymbologyType barcodeType) {
            if (barcodeType >= BarcodeSymbologyType.QRCode && barcodeType < BarcodeSymbologyType.QRCode + zintSymbologyCount) {
                SetVisibleBtSetting();
                return;
            }
            SetVisible(spZintPanel, Visibility.Collapsed);
        }

        /// <summary>
        /// The combo box items are BarcodeSymbologyType values, unboxed directly.
        /// </summary>
        private void BarcodeSymbologyTypes_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            var barcodeType = (BarcodeSymbologyType)(sender as ComboBox).SelectedItem;
            CheckZintPanel(barcodeType);
        }

        /// <summary>
        /// Re-points the range to the editor's current selection, then re-places the highlights.
        /// </summary>
        private void FlowDocumentReportRangeControl_SetNewReportRange(object sender, EventArgs e) {
            (sender as FlowDocumentReportRangeControl).ReportRange.SetRange(documentEditor.Selection);
            ArrangeHighlightedTextRanges();
            haveUnsavedChanges = true;
        }

       
        /// <summary>
        /// Enter commits the typed text to the selected barcode. Leaving the box does the same in
        /// UIElement_OnLostKeyboardFocus.
        /// </summary>
        private void barcodeText_KeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Return) {
                documentEditor.SelectedBarcodeText = barcodeText.Text;
            }
        }

        
        private void demoBarcodeText_KeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Return) {
                documentEditor.SelectedDemoBarcodeText = demoBarcodeText.Text;
            }
        }
        #endregion

        private void Close_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        /// <summary>
        /// With unsaved changes, Yes saves and closes only if the save cleared the flag. No closes
        /// without saving, and Cancel leaves the editor open. The close command is sent to the
        /// parent element.
        /// </summary>
        private void Close_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {

            if (haveUnsavedChanges) {
                switch (MessageBox.Show("Изменения не сохранены.  Сохранить?", "Подтверждение выхода.", MessageBoxButton.YesNoCancel)) {
                    case MessageBoxResult.Yes:
                        Save();
                        // A cancelled dialog or a failed save keeps the flag set, so the editor
                        // stays open.
                        if (!haveUnsavedChanges) {
                            ApplicationCommands.Close.Execute(null, Parent as IInputElement);
                        }
                        break;

                    case MessageBoxResult.No:
                        ApplicationCommands.Close.Execute(null, Parent as IInputElement);
                        break;
                }
            }
            else {
                ApplicationCommands.Close.Execute(null, Parent as IInputElement);
            }
            e.Handled = true;
        }

        private void Print_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            e.CanExecute = ReportTemplate != null;
        }

        /// <summary>
        /// Enabled only when a template is set, per Print_CanExecute.
        /// </summary>
        private void Print_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            ReportTemplate.PrintFlowDocumentReportTemplate();
        }

        /// <summary>
        /// The template is marked modified only when the dialog returns true. The paper size and
        /// layout are refreshed either way.
        /// </summary>
        private void PrintingPreferences_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            var dlg = new FlowDocumentReportTemplatePreferencesDialog();
            dlg.ReportTemplate = ReportTemplate;
            if (dlg.ShowDialog() == true) {
                haveUnsavedChanges = true;
            }

            // Re-reads the template's media size into the combo box, since the dialog may have
            // changed it.
            paperSizeCombo.SelectedIndex = paperSizeCombo.Items.IndexOf(ReportTemplate.PageMediaSize);
            UpdateDocumentArrangement();
            ArrangeHighlightedTextRanges();
        }

        /// <summary>
        /// Serializes the template, resets the label, registers each range's source path and then
        /// prints. Clear runs first so paths from an earlier print are not kept.
        /// </summary>
        private void PrintingToServer_Executed(object sender, ExecutedRoutedEventArgs e) {
            var xmlTemplate = ReportTemplate.AsString();
            PrintToServerXamlLabel.Clear();

            foreach (FlowDocumentReportRange rr in ReportTemplate.RepetitiveRanges) {
                PrintToServerXamlLabel.AddCollectionProperty(rr.SourcePath);
            }
            PrintToServerXamlLabel.Print(xmlTemplate);

        }

        /// <summary>
        /// Requires a right-clicked cell, but widens every table cell in the selection by one
        /// column.
        /// </summary>
        private void IncreaseColumnSpan_Click(object sender, RoutedEventArgs e) {

            if (selectedCell != null) {
                using (documentEditor.DeclareChangeBlock()) {
                    foreach (var cell in documentEditor.Selection.GetTableCells()) {
                        cell.ColumnSpan++;
                    }
                }
            }
        }

        /// <summary>
        /// Runs only if the right-clicked cell spans more than one column. Each selected cell is
        /// decremented only while its span is above 1, so no span drops below 1.
        /// </summary>
        private void DecreaseColumnSpan_Click(object sender, RoutedEventArgs e) {
            if ((selectedCell != null) && (selectedCell.ColumnSpan > 1)) {
                foreach (var cell in documentEditor.Selection.GetTableCells()) {
                    if (cell.ColumnSpan > 1) {
                        cell.ColumnSpan--;
                    }
                }
            }
        }

        /// <summary>
        /// Enabled only while the inner editor itself holds keyboard focus.
        /// </summary>
        private void InsertBageBreak_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = documentEditor.IsFocused;
        }

        /// <summary>
        /// Inserts a page break at the caret inside one change block.
        /// </summary>
        private void InsertBageBreak_Executed(object sender, ExecutedRoutedEventArgs e) {
            using (documentEditor.DeclareChangeBlock()) {
                documentEditor.CaretPosition.InsertPageBreak();

            }
        }

        private void Button_Click_1(object sender, RoutedEventArgs e) {
        }

        private void Button_Click_2(object sender, RoutedEventArgs e) {
            documentEditor.Selection.MergeCells();
        }
        #endregion // Action

        #region Interface IChangeTracking
        // Сделано для того, чтобы DocumentEditor можно было сохранить
        // в файл в любой момент, даже если файл не редактировался. т.е. фальшивый признак.
        void IChangeTracking.AcceptChanges() {
            haveUnsavedChanges = true;
        }
        /// <summary>
        /// Reports the same flag that the Save command and the close prompt use.
        /// </summary>
        bool IChangeTracking.IsChanged { get { return haveUnsavedChanges; } }
        #endregion
        #region NewBranchColumns

        private void InsertTable_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = documentEditor.IsFocused;
        }

        /// <summary>
        /// Builds a 3 by 3 table with zero cell spacing and borders on every cell. It wraps the
        /// table in a section and inserts it at the caret as one undoable change.
        /// </summary>
        private void InsertTable_Executed(object sender, ExecutedRoutedEventArgs e) {
            using (documentEditor.DeclareChangeBlock()) {
                //Create new table
                var section = new Section();
                var table = new Table();
                var column1 = new TableColumn();
                var column2 = new TableColumn();
                var column3 = new TableColumn();
                var rowGroup = new TableRowGroup();
                var row1 = new TableRow();
                var row2 = new TableRow();
                var row3 = new TableRow();

                // Uses the editor control's padding, not the document's PagePadding. With a page
                // width of 816 and zero padding, each of the first two columns gets 272.
                var documentLengthWithoutMargins =
                    documentEditor.Document.PageWidth - documentEditor.Padding.Left - documentEditor.Padding.Right;

                //Set the size of the Columns
                column1.Width = new GridLength(documentLengthWithoutMargins / 3);
                column2.Width = new GridLength(documentLengthWithoutMargins / 3);

                //Put Columns and Rows together
                table.Columns.Add(column1);
                table.Columns.Add(column2);
                table.Columns.Add(column3); // Оставляем пустой, т.к. иначе ломается xml

                row1.Cells.Add(new TableCell());
                row1.Cells.Add(new TableCell());
                row1.Cells.Add(new TableCell());

                row2.Cells.Add(new TableCell());
                row2.Cells.Add(new TableCell());
                row2.Cells.Add(new TableCell());

                row3.Cells.Add(new TableCell());
                row3.Cells.Add(new TableCell());
                row3.Cells.Add(new TableCell());

                rowGroup.Rows.Add(row1);
                rowGroup.Rows.Add(row2);
                rowGroup.Rows.Add(row3);

                table.RowGroups.Add(rowGroup);

                //Insert Table
                section.Blocks.Add(table);

                table.CellSpacing = 0;

                // Collects all nine cells so the borders are set in a single call.
                var borderedTablesCells = new List<TableCell>();
                foreach (TableRow row in rowGroup.Rows)
                    foreach (TableCell cell in row.Cells)
                        borderedTablesCells.Add(cell);
                borderedTablesCells.SetBorders(TableBorders.All);

                // The section is inserted only after the table is fully built.
                documentEditor.CaretPosition.Insert(section, null);
            }
        }


        /// <summary>
        /// Opens the settings window for the selected barcode next to the settings button. Nothing
        /// happens when no barcode is selected.
        /// </summary>
        private void btBarcodeSettings_Click(object sender, RoutedEventArgs e) {
            var barcode = documentEditor.SelectedBarcodeControl;
            if (barcode == null) {
                return;
            }
            var window = FindParentWindow(this);
            // The button's top-left corner, translated into parent-window coordinates, is used as
            // the form's position.
            var point = btBarcodeSettings.TranslatePoint(new Point(0.0, 0.0), window);
            var barcodeType = (BarcodeSymbologyType)barcodeSymbologyTypes.SelectedItem;
            // QRCode, DataMatrix and Aztec use a modeless QrModeSettingForm owned by the parent
            // window.
            switch (barcodeType) {
                case BarcodeSymbologyType.QRCode:
                case BarcodeSymbologyType.DataMatrix:
                case BarcodeSymbologyType.Aztec:
                    var form = new QrModeSettingForm(barcode);
                    form.Owner = window;
                    form.WindowStartupLocation = WindowStartupLocation.Manual;
                    form.Left = point.X;
                    form.Top = point.Y;
                    form.Show();
                    break;
                // Other types open settings only when the barcode's symbology is a ZIntBarcodes.
                // Otherwise nothing is shown.
                default:
                    var barcodeSymbology = barcode.BarcodeSymbology as ZIntBarcodes;
                    if (barcodeSymbology == null)
                        return;
                    barcodeSymbology.ShowWindowsSetting(window, point, barcode);
                    break;
            }
        }

        /// <summary>
        /// Commits the text of whichever barcode box lost focus, so edits apply without pressing
        /// Enter.
        /// </summary>
        private void UIElement_OnLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            if (sender == barcodeText)
                documentEditor.SelectedBarcodeText = barcodeText.Text;
            else if (sender == demoBarcodeText)
                documentEditor.SelectedDemoBarcodeText = demoBarcodeText.Text;
        }
        #endregion // NewBranchColumns
    }
}
