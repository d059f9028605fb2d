/*
 * Turns an XML Spreadsheet string into WPF flow-document tables at a text pointer.
 * InsertXMLSpreadsheet registers the workbook classes with the serializer, deserializes the
 * string, and builds one Table per worksheet with ExpandedColumnCount columns. Cells are placed by
 * a running 1-based column counter, with spacer cells for skipped columns and a queue of blocks
 * left by cells merged down from the row above. The ApplyStyle overloads copy font, border and
 * alignment settings from the sheet's styles. Each table is inserted right after the pointer's
 * paragraph, so the first sheet's table ends up last; without a paragraph, tables are appended to
 * the document.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Alnotor.Xml;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Globalization;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;

namespace System.Windows.Documents
{
    public static class TextPointer_ExternalMethods_XMLSpreadsheet
    {
	    public static TextRange InsertXMLSpreadsheet(this TextPointer tp, string xml)
		{
			// Every class reached while reading a workbook is registered with the type provider
			// before Deserialize runs.
			var serializer = new XmlSerializer() {UseUpperCaseAttributeNames = true};
			serializer.TypeProvider.Add(typeof(Microsoft.XMLSpreadsheet.Workbook));
			serializer.TypeProvider.Add(typeof(Microsoft.XMLSpreadsheet.Style));
			serializer.TypeProvider.Add(typeof(Microsoft.XMLSpreadsheet.Alignment));
			serializer.TypeProvider.Add(typeof(Microsoft.XMLSpreadsheet.Border));
			serializer.TypeProvider.Add(typeof(Microsoft.XMLSpreadsheet.Font));
			serializer.TypeProvider.Add(typeof(Microsoft.XMLSpreadsheet.NumberFormat));
			serializer.TypeProvider.Add(typeof(Microsoft.XMLSpreadsheet.Worksheet));
			serializer.TypeProvider.Add(typeof(Microsoft.XMLSpreadsheet.Table));
			serializer.TypeProvider.Add(typeof(Microsoft.XMLSpreadsheet.Row));
			serializer.TypeProvider.Add(typeof(Microsoft.XMLSpreadsheet.Cell));
			serializer.TypeProvider.Add(typeof(Microsoft.XMLSpreadsheet.CellData));
			var workbook = (Microsoft.XMLSpreadsheet.Workbook) serializer.Deserialize(xml);

			TextPointer resultStart = null;
			TextPointer resultEnd = null;
			var doc = tp.GetDocument();
			var parentTextBox = tp.Parent as TextBoxBase;
			foreach (var sheet in workbook.Worksheets)
			{
				// One column's width, used later to judge how many columns unwrapped text needs.
				// It is the text box width, or the page width when the pointer is not in a text
				// box, minus the horizontal padding, split evenly. Example: 600 wide with 50
				// padding per side and 5 columns gives 100.
				double columnWidth;
				if (parentTextBox != null)
					columnWidth = (((double) parentTextBox.ActualWidth - doc.PagePadding.Left - doc.PagePadding.Right) / sheet.Table.ExpandedColumnCount);
				else
					columnWidth = ((doc.PageWidth - doc.PagePadding.Left - doc.PagePadding.Right) / sheet.Table.ExpandedColumnCount);
				// Padding wider than the box yields zero or a negative width, and 5 keeps the
				// later division positive.
				if (columnWidth <= 0)
					columnWidth = 5;
				var dtable = new Table();
				var drow_group = new TableRowGroup();
				for (var columnI = 0; columnI < sheet.Table.ExpandedColumnCount; columnI++)
				{
					dtable.Columns.Add(new TableColumn());
					if (sheet.Table.DefaultColumnWidth > 0)
						dtable.Columns[columnI].Width = new GridLength(sheet.Table.DefaultColumnWidth);
				}
				// The first column switches to automatic width even when a default width was just
				// set.
				if (sheet.Table.ExpandedColumnCount > 0)
					dtable.Columns[0].Width = new GridLength(1, GridUnitType.Auto);
				dtable.CellSpacing = 0;
				dtable.RowGroups.Add(drow_group);
				if (sheet.Table.StyleID != null)
				{
					var tableStyle = workbook.Styles[sheet.Table.StyleID];
					if (tableStyle != null)
						ApplyStyle(dtable, tableStyle);
				}
				// Holds one list per pending row. spanBlocks[0] holds the merged-down cells
				// reaching into the row being built and is dropped when that row ends; the row's
				// own merged-down cells are appended.
				var spanBlocks = new List<List<SpanBlock>>();
				foreach (var srow in sheet.Table.Rows)
				{
					var drow = new TableRow();
					var currentColumn = 0;
					var newSpans = new List<SpanBlock>();
					foreach (var scell in srow.Cells)
					{
						var dcell = new TableCell();
						// currentColumn becomes this cell's 1-based column. After the cell is
						// added, the counter moves to the last column the cell covers.
						currentColumn++;
						Microsoft.XMLSpreadsheet.Style cellStyle = null;
						if (scell.StyleID != null)
						{
							cellStyle = workbook.Styles[scell.StyleID];
							if (cellStyle != null)
								ApplyStyle(dcell, cellStyle);
						}
						if (srow.Height != 0)
							dcell.LineHeight = srow.Height;
						if (scell.Data != null)
							dcell.Blocks.Add(new Paragraph(new Run(scell.Data.Value)));
						if (scell.MergeAcross > 0)
							dcell.ColumnSpan = scell.MergeAcross + 1;
						// Records the start column and width so that spacers in the next row skip
						// this cell. Length is the span already set from MergeAcross.
						if (scell.MergeDown > 0)
						{
							dcell.RowSpan = scell.MergeDown + 1;
							if (scell.Index != 0)
								newSpans.Insert(0, new SpanBlock() {Left = scell.Index, Length = dcell.ColumnSpan});
							else
								newSpans.Insert(0, new SpanBlock() {Left = currentColumn, Length = dcell.ColumnSpan});
						}
						// A gap before an explicit Index is filled by one spacer cell. Example: a
						// first cell with Index 4 moves the counter from 1 to 2, adds a 3-column
						// spacer and ends at 4. If the pending row has a block with Left 3 and
						// Length 1, the spacer shrinks to 2, the counter jumps to 4 and the test
						// runs again.
						repeat:
						if (scell.Index > currentColumn)
						{
							var spacer = new TableCell();
							currentColumn++;
							spacer.ColumnSpan = scell.Index - currentColumn + 1;
							drow.Cells.Add(spacer);
							if (spanBlocks.Count > 0)
								foreach (var span in spanBlocks[0])
									if ((span.Left > currentColumn) && (span.Left < currentColumn + spacer.ColumnSpan))
									{
										spacer.ColumnSpan = span.Left - currentColumn + 1;
										currentColumn = span.Left + span.Length;
										goto repeat;
									}
							currentColumn += spacer.ColumnSpan - 1;
						}
						else
						{
							// An Index behind the counter trims the previous cell by the overlap
							// but keeps it at least one column wide. Example: span 3, counter 5
							// and Index 3 remove 2, leaving 1.
							if ((scell.Index > 0) && (scell.Index < currentColumn) && (drow.Cells.Count > 0))
							{
								var cellsToRemove = currentColumn - scell.Index;
								if (drow.Cells[drow.Cells.Count - 1].ColumnSpan - (cellsToRemove) < 1)
									cellsToRemove = drow.Cells[drow.Cells.Count - 1].ColumnSpan - 1;
								drow.Cells[drow.Cells.Count - 1].ColumnSpan -= cellsToRemove;
							}
						}
						// A missing style or alignment counts as 0 for both the wrap flag and the
						// horizontal alignment.
						var wrapText = (cellStyle == null ? 0 : (cellStyle.Alignment == null ? 0 : cellStyle.Alignment.WrapText));
						var cellAlign = (Microsoft.XMLSpreadsheet.HorizontalAlignment)(cellStyle == null ? 0 : (cellStyle.Alignment == null ? 0 : (int) cellStyle.Alignment.Horizontal));
						if (scell.Data != null && wrapText == 0)
						{
							// Unwrapped text is measured in the cell's own font. Example: text
							// 230.4 wide with 100-wide columns needs ceil(231 / 100) = 3, capped
							// so that the value plus currentColumn stays within the column count.
							var ft = new FormattedText(scell.Data.Value, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(dcell.FontFamily, dcell.FontStyle, dcell.FontWeight, dcell.FontStretch), dcell.FontSize, dcell.Foreground);
							int mergeAcross = (int) Math.Ceiling(Math.Ceiling(ft.Width)/columnWidth);
							if ((mergeAcross + currentColumn) > sheet.Table.ExpandedColumnCount)
								mergeAcross = sheet.Table.ExpandedColumnCount - currentColumn;
							if (mergeAcross > (scell.MergeAcross + 1))
							{
								// Right-aligned text grows leftward. The previous cell gives up as
								// many as mergeAcross columns while keeping one, and the counter
								// moves back by the same amount.
								if ((drow.Cells.Count > 0) && (cellAlign == Microsoft.XMLSpreadsheet.HorizontalAlignment.Right))
								{
									int cellsToRemove;
									if (drow.Cells[drow.Cells.Count - 1].ColumnSpan - (mergeAcross) < 1)
										cellsToRemove = drow.Cells[drow.Cells.Count - 1].ColumnSpan - 1;
									else
										cellsToRemove = mergeAcross;
									drow.Cells[drow.Cells.Count - 1].ColumnSpan -= cellsToRemove;
									currentColumn -= cellsToRemove;
								}
								// Example: MergeAcross 0 with 3 columns needed passes the check
								// against 1 and sets the span to 4.
								dcell.ColumnSpan = Math.Max(dcell.ColumnSpan, mergeAcross + 1);
							}
						}
						drow.Cells.Add(dcell);
						currentColumn += dcell.ColumnSpan - 1;
					}
					// Pads the row to the full column count; with 5 columns and a counter of 3, a
					// 2-column cell is added.
					if (currentColumn < sheet.Table.ExpandedColumnCount)
					{
						var bonusCell = new TableCell();
						bonusCell.ColumnSpan = sheet.Table.ExpandedColumnCount - currentColumn;
						drow.Cells.Add(bonusCell);
					}
					if (spanBlocks.Count > 0)
						spanBlocks.RemoveAt(0);
					if (newSpans.Count > 0)
						spanBlocks.Add(newSpans);
					drow_group.Rows.Add(drow);
				}
				Table_ExternalMethods.RemoveRedundantCellBorders(dtable);
				if (tp.Paragraph != null)
				{
					tp.Paragraph.SiblingBlocks.InsertAfter(tp.Paragraph, dtable);
				}
				else
				{
					doc.Blocks.Add(dtable);
				}
				if (resultStart == null) resultStart = dtable.ContentStart;
				resultEnd = dtable.ContentEnd;
			}
			// With no worksheets, both ends stay null and the range collapses to tp.
			return new TextRange(resultStart ?? tp, resultEnd ?? tp);
		}

	    /// <summary>
	    /// Only the font name and a positive size reach the table; all other style parts are
	    /// applied per cell.
	    /// </summary>
	    private static void ApplyStyle(Table dtable, Microsoft.XMLSpreadsheet.Style tableStyle)
	    {
		    if (tableStyle.Font != null)
		    {
			    if (tableStyle.Font.FontName != null)
				    dtable.FontFamily = new System.Windows.Media.FontFamily(tableStyle.Font.FontName);
			    if (tableStyle.Font.Size > 0)
				    dtable.FontSize = tableStyle.Font.Size;
		    }
	    }

	    /// <summary>
	    /// Stores the column where a merged-down cell starts and the number of columns it covers.
	    /// </summary>
	    class SpanBlock
		{
			public int Left;
			public int Length;
		}

		/// <summary>
		/// Any border sets a black brush. Each listed side gets its Weight, unlisted sides stay 0,
		/// and a later entry for the same side overwrites an earlier one. Font family and size are
		/// set together, only when Size is positive.
		/// </summary>
		private static void ApplyStyle(TableCell dcell, Microsoft.XMLSpreadsheet.Style style)
		{
			if (style.Borders.Count > 0)
			{
				dcell.BorderBrush = System.Windows.Media.Brushes.Black;
				var thickness = new Thickness();
				foreach (var sborder in style.Borders)
				{
					switch (sborder.Position)
					{
						case Microsoft.XMLSpreadsheet.BorderPosition.Left:
							thickness.Left = sborder.Weight;
							break;
						case Microsoft.XMLSpreadsheet.BorderPosition.Right:
							thickness.Right = sborder.Weight;
							break;
						case Microsoft.XMLSpreadsheet.BorderPosition.Top:
							thickness.Top = sborder.Weight;
							break;
						case Microsoft.XMLSpreadsheet.BorderPosition.Bottom:
							thickness.Bottom = sborder.Weight;
							break;
					}
				}
				dcell.BorderThickness = thickness;
			}
			if (style.Font != null)
				if (style.Font.Size > 0)
				{
					dcell.FontFamily = new System.Windows.Media.FontFamily(style.Font.FontName);
					dcell.FontSize = style.Font.Size;
				}
			if (style.Alignment != null)
				dcell.TextAlignment = style.Alignment.GetTextAlignment();
		}
	}



	/// <summary>
	/// Wraps an object whose non-public Start and End properties are read by reflection on every
	/// access. A value that is not a TextPointer comes back as null.
	/// </summary>
	public class TextSegment
	{
		private object textSegment;
		internal TextSegment(object textSegment)
		{
			this.textSegment = textSegment;
		}
		public TextPointer Start { get { return (textSegment.GetType().GetProperty("Start", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(textSegment, null) as TextPointer); } }
		public TextPointer End { get { return (textSegment.GetType().GetProperty("End", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(textSegment, null) as TextPointer); } }
	}
}
