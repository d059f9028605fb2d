/*
 * A report table control that shows either a two-row design preview, with column titles over their
 * formats, or one row per data item rendered through each column's format template.
 * GetColumnsWidth turns the column definitions into pixel widths, and BuildTable, FillTable and
 * ResizeTable all lay cells out by position from those widths. The host glyph must be set, through
 * the constructor or SetHostGlyph, before building, filling or drawing, because each of those
 * touches it. Columns are saved and loaded with the report layout. DrawGraphics paints the table
 * onto a supplied Graphics at the page's position.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DevExpress.XtraReports.UI;
using System.Collections;
using DevExpress.XtraPrinting;
using Alnotor.GlyphDesigner.LabelDesign;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;

namespace Alnotor.GlyphDesigner
{
    public class TableXRControl : DevExpress.XtraReports.UI.XRTable, IPageControl
    {
        public TableXRControl(TableGlyph hostGlyph)
		{
			this.hostGlyph = hostGlyph;
			this.Borders = BorderSide.All;
			this.ParentStyleUsing.UseBackColor = true;
			this.ParentStyleUsing.UseBorderColor = false;
			this.ParentStyleUsing.UseBorders = false;
			this.ParentStyleUsing.UseBorderWidth = false;
			this.ParentStyleUsing.UseFont = false;
			this.ParentStyleUsing.UseForeColor = false;
			this.ParentStyleUsing.UseTextAlignment = false;
		}

		/// <summary>
		/// Leaves hostGlyph null until SetHostGlyph is called, and applies none of the border or
		/// style settings of the other constructor.
		/// </summary>
		public TableXRControl()
		{
		}

		internal void SetHostGlyph(TableGlyph hostGlyph)
		{
			this.hostGlyph = hostGlyph;
		}

		private TableGlyph hostGlyph = null;

		/// <summary>
		/// The page panel is the glyph's grandparent; this is null if that parent is not a
		/// PageTransformPanel.
		/// </summary>
		private PageTransformPanel PagePanel
		{
			get
			{
				return hostGlyph.Parent.Parent as PageTransformPanel;
			}
		}

		ItemsColumnCollection columns = new ItemsColumnCollection();
		public ItemsColumnCollection Columns
		{
			get { return this.columns; }
		}

		/// <summary>
		/// Pixel columns keep their fixed width, and percentage columns share what remains. For
		/// example, Width 500 with columns 100px, 50% and 50% gives (500-100)*50/100 = 200 for each
		/// percentage column. With no columns, a single full-width top-left column is used but is
		/// not added to Columns.
		/// </summary>
		void GetColumnsWidth(out int[] columnWidths, out ItemsColumnCollection localColumns)
		{
			int i = 0;
			int width = this.Width;
			if (columns.Count == 0)
			{
				localColumns = new ItemsColumnCollection();
				var column = new ItemsColumn();
				column.Align = DevExpress.XtraPrinting.TextAlignment.TopLeft;
				column.Width = new Length(100, LengthUnits.Percents);
				localColumns.Add(column);
				columnWidths = new int[] { width };
				return;
			}
			int totPercents = columns.GetTotalPercents();
			int totPixels = columns.GetTotalPixels();
			localColumns = columns;
			columnWidths = new int[columns.Count];
			foreach (ItemsColumn column in columns)
			{
				if (column.Width.Units == LengthUnits.Percents)
				{
					// Multiplying before dividing keeps integer truncation to a single step.
					columnWidths[i] = (width - totPixels) * column.Width.Value / totPercents;
				}
				else
				{
					columnWidths[i] = column.Width.Value;
				}
				++i;
			}
		}

		public void BuildTable()
		{
			this.Rows.Clear();
			var headerRow = new XRTableRow();
			var groupRow = new XRTableRow();
			// The two rows split the table height, so an odd height loses one pixel.
			headerRow.Height = groupRow.Height = this.Height / 2;
			int[] columnWidths;
			ItemsColumnCollection localColumns;
			GetColumnsWidth(out columnWidths, out localColumns);
			for(int i = 0; i < localColumns.Count; ++i)
			{
				var column = localColumns[i];
				int width = columnWidths[i];
				var headerCell = new XRTableCell();
				headerCell.Text = column.Title;
				headerCell.TextAlignment = column.Align;
				headerCell.Width = width;
				headerRow.Cells.Add(headerCell);
				var groupCell = new XRTableCell();
				groupCell.Text = column.Format;
				groupCell.TextAlignment = column.Align;
				groupCell.Width = width;
				groupRow.Cells.Add(groupCell);
			}
			this.Rows.Add(headerRow);
			this.Rows.Add(groupRow);
			// Repaints the glyph so the rebuilt rows are shown.
			this.hostGlyph.Invalidate();
		}

		/// <summary>
		/// Keeps only the first existing row and appends one row per item. A value that is not
		/// enumerable is treated as a one-item list.
		/// </summary>
		public void FillTable(object data)
		{
			if (data == null) return;
			if (!(data is IEnumerable))
			{
				data = new object[] { data };
			}
			const int defaultHeight = 50;
			// Every new row copies the height of the last row as it stood before trimming, or 50
			// if the table had no rows.
			int rowsInitialHeight = this.Rows.Count > 0 ? this.Rows[this.Rows.Count - 1].Height : defaultHeight;

			while (this.Rows.Count > 1)
			{
				this.Rows.RemoveAt(this.Rows.Count - 1);
			}
			// Counts the kept first row at that same copied height.
			int gridHeight = this.Rows.Count > 0 ? rowsInitialHeight : 0;
			int[] columnWidths;
			ItemsColumnCollection localColumns;
			GetColumnsWidth(out columnWidths, out localColumns);
			foreach (var obj in (IEnumerable)data)
			{
				var row = new XRTableRow();
				row.Height = rowsInitialHeight;
				int totPixels = 0;
				for (int i = 0; i < localColumns.Count; ++i)
				{
					var column = localColumns[i];
					var cell = new XRTableCell();
					cell.TextAlignment = column.Align;
					cell.Width = columnWidths[i];
					string text;
					// Each cell's text is the column's format template applied to the current
					// item.
					text = DataBinder.ProcessTemplate(obj, column.Format);
					cell.Text = text;
					row.Cells.Add(cell);
					totPixels += cell.Width;
				}
				this.Rows.Add(row);
				gridHeight += rowsInitialHeight;
			}
			// Every row, including the kept first row, ends with an extra zero-width cell.
			foreach (XRTableRow row in this.Rows)
			{
				var cell = new XRTableCell();
				cell.Width = 0;
				row.Cells.Add(cell);
			}
			{
				// An empty row is appended last and is not counted in gridHeight.
				var dummyRow = new XRTableRow();
				this.Rows.Add(dummyRow);
			}

			// The glyph is resized to match. For example, a first row plus three items at 25
			// pixels each gives 100.
			this.Height = gridHeight;
			this.hostGlyph.Height = this.Height;
		}

		private void ResizeTable()
		{
			int[] columnWidths;
			ItemsColumnCollection localColumns;
			GetColumnsWidth(out columnWidths, out localColumns);
			this.SuspendLayout();
			for (int i = 0; i < localColumns.Count; ++i)
			{
				int width = columnWidths[i];
				foreach (XRTableRow row in this.Rows)
				{
					// ResizeTable indexes by column position; rows with fewer cells than
					// columns, such as the trailing empty row, are skipped at that position.
					if (i < row.Cells.Count)
						row.Cells[i].Width = width;
				}
			}
			this.ResumeLayout();
		}

		/// <summary>
		/// Column widths are reapplied before the base class handles the size change.
		/// </summary>
		protected override void OnSizeChanged(ChangeEventArgs e)
		{
			this.ResizeTable();
			base.OnSizeChanged(e);
		}

		protected override void SerializeProperties(DevExpress.XtraReports.Serialization.XRSerializer serializer)
		{
			base.SerializeProperties(serializer);
			serializer.SerializeValue("Columns", this.columns);
		}

		protected override void DeserializeProperties(DevExpress.XtraReports.Serialization.XRSerializer serializer)
		{
			base.DeserializeProperties(serializer);
			// Falls back to an empty collection when the layout holds no "Columns" value.
			this.columns = serializer.DeserializeValue("Columns", typeof(ItemsColumnCollection), new ItemsColumnCollection()) as ItemsColumnCollection;
		}

		public void DrawGraphics(Graphics g)
		{
			// Restoring in finally returns the caller's clip, unit, scale and transform even if
			// drawing throws.
			GraphicsState gs = g.Save();
			try
			{
				g.ResetClip();
				// The view data and its pixel bounds are read through reflection from XRControl
				// members.
				var mi = typeof(XRControl).GetMethod("GetViewData", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				ControlViewData viewData = mi.Invoke(this, null) as ControlViewData;
				var pib = typeof(ControlViewData).GetProperty("PixelBounds", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				System.Drawing.Rectangle clientRect = (System.Drawing.Rectangle)pib.GetValue(viewData, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, null, System.Globalization.CultureInfo.InvariantCulture);
				// This is the ratio of control width to on-screen pixel width. For example, a
				// width of 300 drawn over 600 pixels gives 0.5.
				float scale = (float)this.Size.Width / (float)clientRect.Width;
				Point pagePoint = PagePanel.ToVisiblePoint(hostGlyph.Parent.Location);
				// Initialise document coordinates
				float x = DevExpress.XtraPrinting.GraphicsUnitConverter.PixelToDoc(pagePoint.X-2) / scale;
				float y = DevExpress.XtraPrinting.GraphicsUnitConverter.PixelToDoc(pagePoint.Y-2) / scale;
				g.PageUnit = GraphicsUnit.Document;
				g.PageScale = scale;

				// Translate to the required coordinates
				Matrix transform = g.Transform;
				// Keeps the existing rotation and scale elements but replaces the translation with
				// the computed origin.
				g.Transform = new Matrix(transform.Elements[0], transform.Elements[1], transform.Elements[2], transform.Elements[3],
					x, y);
				GdiGraphics gdi = new GdiGraphics(g);

				SizeF doSize = DevExpress.XtraPrinting.GraphicsUnitConverter.Convert(clientRect.Size, GraphicsDpi.Pixel, GraphicsDpi.Document);
				var method = typeof(XRControl).GetMethod("OnDrawContent", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				// The font is converted from points to pixels so its size matches the
				// document-unit drawing.
				float fontSize = DevExpress.XtraPrinting.GraphicsUnitConverter.Convert(viewData.Font.Size, GraphicsUnit.Point, GraphicsUnit.Pixel);
				viewData.Style.Font = new Font(viewData.Font.FontFamily, fontSize, viewData.Font.Style, GraphicsUnit.Pixel);
				method.Invoke(this, new object[] { gdi, new RectangleF(0, 0, doSize.Width, doSize.Height), viewData });
			}
			finally
			{
				g.Restore(gs);
			}
		}
	}
}
