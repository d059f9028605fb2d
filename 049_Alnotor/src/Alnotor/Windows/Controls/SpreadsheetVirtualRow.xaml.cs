/*
 * One row of a virtualised spreadsheet view. It draws cell text straight onto its DrawingContext
 * and creates child SpreadsheetVirtualCell elements only for columns that have a data template.
 * Assigning SpreadsheetRow swaps the DataContext and schedules a redraw. Each render first
 * refreshes the templated cells, then draws text for the remaining visible columns, skipping the
 * cell being edited. Mouse handlers on the row header Border share drag fields: pressing selects
 * the row, and moving with the button held extends the selection through the view while capturing
 * the mouse.
 */
namespace Alnotor.Windows.Controls
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Media;
	using System.Windows.Controls;
	using System.Windows.Input;
	using Alnotor.Windows.Controls;

	public partial class SpreadsheetVirtualRow : UserControl
	{
		static Random rand = new Random ();

		SpreadsheetVirtualView view;
		/// <summary>
		/// The underlying Row object of the last assignment. A new wrapper with the same Index and
		/// the same Row is ignored, so no redraw happens.
		/// </summary>
		object spreadsheetRowOldValue;

		Rect bounds;

		public SpreadsheetVirtualRow (SpreadsheetVirtualView view)
			: base ()
		{
			InitializeComponent ();
			this.view = view;
		}

		public SpreadsheetVirtualView View {
			get { return view; }
		}

		public SpreadsheetRow SpreadsheetRow {
			get { return DataContext as SpreadsheetRow; }
			set
			{
				if (DataContext == value) 
					return;

				if (SpreadsheetRow != null && value != null)
					if (SpreadsheetRow.Index == value.Index)
						if (spreadsheetRowOldValue == value.Row)
							return;

				spreadsheetRowOldValue = value.Row;
				DataContext = value;
				InvalidateVisual ();
			}
		}

		/// <summary>
		/// Needs the template applied. The getter reads the actual width, but the setter only sets
		/// a minimum, so the two can differ.
		/// </summary>
		public double RowIndexBoxWidth {
			get { return ((FrameworkElement)Template.FindName ("rowIndexBox", this)).ActualWidth; }
			set { ((FrameworkElement)Template.FindName ("rowIndexBox", this)).MinWidth = value; }
		}

		/// <summary>
		/// Pool of template cells reused across renders and matched by column index. Cells are only
		/// collapsed, never removed.
		/// </summary>
		List<SpreadsheetVirtualCell> virtualCells = new List<SpreadsheetVirtualCell> ();

		/// <summary>
		/// Hides the non-virtual UIElement.Arrange to record the row's rectangle for rendering.
		/// Calls made through a base-typed reference skip this recording.
		/// </summary>
		public void Arrange (Rect rect)
		{
			bounds = rect;
			base.Arrange (rect);
		}

		public new Rect Bounds {
			get { return bounds; }
		}

		public void InvalidateTemplatedVirtualCells ()
		{
			// Rows with no data row, or past the last data row, show no templated cells.
			if (SpreadsheetRow == null || SpreadsheetRow.Index > SpreadsheetRow.Spreadsheet.LastDataSourceRowIndex) {
				foreach (var c in virtualCells)
					c.Visibility = Visibility.Collapsed;
				return;
			}

			Spreadsheet spreadsheet = SpreadsheetRow.Spreadsheet;
			SpreadsheetVirtualViewTransparency tr = ((SpreadsheetVirtualViewTransparency)Template.FindName ("transparency", this));

			SpreadsheetVirtualCell virtualCell;
			int i;
			DataTemplate template;

			foreach (var c in SpreadsheetRow.Spreadsheet.virtualView.virtualColumns) {
				virtualCell = virtualCells.Find (a => a.SpreadsheetCell.ColumnIndex == c.SpreadsheetColumn.Index);
				if (c.Visibility == Visibility.Visible) {
					i = spreadsheet.GetDataSourceColumnIndex (c.SpreadsheetColumn.Index);
					// View columns beyond the defined columns have no definition and are skipped.
					if (!(i < spreadsheet.ColumnDefinitions.Count))
						continue;

					template = spreadsheet.ColumnDefinitions [i].CellTemplate;
					// A column's own template wins. Otherwise the selector picks one based on the
					// cell's data, and columns with neither get no cell.
					if (template == null)
						if (spreadsheet.CellTemplateSelector != null)
							template = spreadsheet.CellTemplateSelector.SelectTemplate (
								spreadsheet.GetDataAt (SpreadsheetRow.Index, c.SpreadsheetColumn.Index), this);
					if (template == null)
						continue;

					if (virtualCell == null) {
						virtualCell = new SpreadsheetVirtualCell (spreadsheet);
						tr.Children.Add (virtualCell);
						virtualCells.Add (virtualCell);
					}

					virtualCell.SpreadsheetCell = new SpreadsheetCell (spreadsheet, SpreadsheetRow.Index, c.SpreadsheetColumn.Index);
					virtualCell.Visibility = Visibility.Visible;
					virtualCell.ContentTemplate = template;
					virtualCell.Content = virtualCell.DataContext;
					virtualCell.SpreadsheetCell.Invalidate ();

					// Moves the column's left edge left by the row index box width and spans the
					// full row height. For example, a column at 150 with a 40-wide box lands at
					// 110.
					virtualCell.Arrange (new Rect (c.Bounds.Left- RowIndexBoxWidth, 0, c.Bounds.Width, bounds.Height));
					virtualCell.InvalidateVisual ();
				}
			}

			// Second pass: collapses pooled cells whose column has left the view or is no longer
			// visible.
			foreach (SpreadsheetVirtualCell vcell in virtualCells) {
				var c = spreadsheet.virtualView.virtualColumns.Find (a => a.SpreadsheetColumn.Index == vcell.SpreadsheetCell.ColumnIndex);

				if (c == null || c.Visibility != Visibility.Visible)
					vcell.Visibility = Visibility.Collapsed;
			}
		}

		void Border_MouseLeftButtonDown (object sender, MouseButtonEventArgs e)
		{
			var border = (Border)sender;
			leftMouseButtonDown = true;

			selectionFromY = e.GetPosition (view).Y;
			selectionRowIndex = SpreadsheetRow.Index;

			SpreadsheetRow.Spreadsheet.Selection.SelectRow (SpreadsheetRow.Index, SelectionAction.AutoDetermine);
		}

		void Border_MouseMove (object sender, MouseEventArgs e)
		{
			if (!leftMouseButtonDown)
				return;
			Border cell = (Border)sender;

			var p = e.GetPosition (view);
			view.SelectRows (selectionRowIndex, p.Y);

			if (!cell.IsMouseCaptured)
				cell.CaptureMouse ();
		}

		protected override void OnRender (DrawingContext dc)
		{
			// Rows whose data is not presented are drawn at 35% opacity.
			if (SpreadsheetRow != null && SpreadsheetRow.IsDataPresented)
				Opacity = 1;
			else
				Opacity = 0.35;

			InvalidateTemplatedVirtualCells ();

			if (Background != null && Background != Brushes.Transparent)
				dc.DrawRectangle (Background, null, new Rect (0, 0, ActualWidth, ActualHeight));

			// Text is drawn only for rows within the data range. A disabled spreadsheet draws all
			// text gray, while an enabled one uses each cell's own foreground.
			if (SpreadsheetRow != null && SpreadsheetRow.Index <= view.spreadsheet.LastDataSourceRowIndex) {
				Brush foreground;

				if (view.spreadsheet.IsEnabled)
					foreground = Foreground;
				else
					foreground = Brushes.Gray;

				CellIndex highlightedIndex = view.spreadsheet.HighlightedFoundCellIndex;

				Typeface typeface = new Typeface (view.spreadsheet.FontFamily, view.spreadsheet.FontStyle, view.spreadsheet.FontWeight, view.spreadsheet.FontStretch);

				int i = -1;
				foreach (SpreadsheetVirtualColumn c in view.virtualColumns) {
					++i;

					if (c.Visibility == Visibility.Visible) {

						// The cell currently being edited is not drawn here.
						if (view.EditingCell != null)
							if (view.EditingCell.RowIndex == SpreadsheetRow.Index
								&& view.EditingCell.ColumnIndex == c.SpreadsheetColumn.Index)
								continue;

						// X is relative to the row's left edge and Y is always 0. When there is
						// room, the rectangle shrinks by 4 horizontally and 1 vertically on each
						// side, so 100×20 becomes 92×18 at offset (4,1).
						Rect rect = new Rect (c.Bounds.Left - bounds.Left,
							                    bounds.Top - bounds.Top,
							                    c.Bounds.Width,
							                    bounds.Height);

						if (rect.Width > 8 && rect.Height > 2)
							rect.Inflate (-4, -1);

						if (view.spreadsheet.IsEnabled)
							foreground = view.spreadsheet.GetCellForeground (SpreadsheetRow.Index, c.SpreadsheetColumn.Index);

						int columnDataSourceIndex = view.spreadsheet.GetDataSourceColumnIndex (c.SpreadsheetColumn.Index);
						// Columns with a template, whether from the definition or the selector via
						// the cell pool, are drawn by their virtual cell, not as text.
						if (view.spreadsheet.ColumnDefinitions.Count > columnDataSourceIndex)
							if (view.spreadsheet.ColumnDefinitions [columnDataSourceIndex].CellTemplate != null)
								continue;

						bool hasColumnsCell = false;
						foreach (var vcell in virtualCells)
							if (vcell.SpreadsheetCell.ColumnIndex == c.SpreadsheetColumn.Index)
								if (vcell.ContentTemplate != null) {
									hasColumnsCell = true;
									break;
								}

						if (hasColumnsCell)
							continue;

						string text = view.spreadsheet.GetFormattedDataAt (SpreadsheetRow.Index,
							              c.SpreadsheetColumn.Index);

						if (String.IsNullOrEmpty (text))
							continue;

						var formattedText = new FormattedText (text,
							                    CultureInfo.InvariantCulture,
							                    FlowDirection.LeftToRight,
							                    typeface,
							                    FontSize,
							                    foreground);

						formattedText.MaxTextWidth = rect.Width;
						formattedText.MaxTextHeight = rect.Height;
						formattedText.Trimming = TextTrimming.CharacterEllipsis;
						formattedText.TextAlignment = view.spreadsheet.GetColumnAlignment (c.SpreadsheetColumn.Index);

						// Centres the text vertically. With rect top 1, height 18 and text height
						// 14, the text is drawn at y = 1 + (18 − 14)/2 = 3.
						Point p = new Point (rect.Left, rect.Top + (rect.Height - formattedText.Height) / 2);
						// For the highlighted found cell, a LightSteelBlue band is painted behind
						// the matched span, but only if start and length fall inside the text. Any
						// exception is swallowed so the text is still drawn.
						if (highlightedIndex.RowIndex == SpreadsheetRow.Index && highlightedIndex.ColumnIndex == c.SpreadsheetColumn.Index) {
							try {
								if (formattedText.Text != null)
									if (view.spreadsheet.HighlightedFoundCellSelectionStart >= 0
										&& view.spreadsheet.HighlightedFoundCellSelectionLength > 0
										&& view.spreadsheet.HighlightedFoundCellSelectionStart + view.spreadsheet.HighlightedFoundCellSelectionLength <= formattedText.Text.Length) {
										var geometry = formattedText.BuildHighlightGeometry (p,
											view.spreadsheet.HighlightedFoundCellSelectionStart,
											view.spreadsheet.HighlightedFoundCellSelectionLength);

										dc.DrawGeometry (Brushes.LightSteelBlue, null, geometry);
									}
							}
							catch {
							}
						}

						dc.DrawText (formattedText, p);

					}

				}
			
			}

			base.OnRender (dc);
		}

		/// <summary>
		/// Drag state shared by the mouse-down, mouse-move and mouse-up handlers on the header
		/// border.
		/// </summary>
		bool leftMouseButtonDown;
		double selectionFromY;
		int selectionRowIndex;

		/// <summary>
		/// Ends the drag and releases the capture taken in Border_MouseMove.
		/// </summary>
		void Border_MouseLeftButtonUp (object sender, MouseButtonEventArgs e)
		{
			Border cell = (Border)sender;
			leftMouseButtonDown = false;
			cell.ReleaseMouseCapture ();
			base.OnMouseLeftButtonUp (e);
		}
	}
}
