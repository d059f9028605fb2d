/*
 * Puts a table control on the designer surface as a glyph. A new glyph is 650 by 120, and its
 * control starts with two columns of 50 percent each and a built table. Loading sets this glyph as
 * the host on the table control, and rendering runs under a lock.
 */
using System.IO;
using System.Drawing.Design;
using System.Drawing;
using MultiLang;
using Special.Collections;
using Special.Design;
using Special.Gui;
using DevExpress.XtraReports.UI;
using ActionResult = System.Windows.Forms.DialogResult;

namespace Alnotor.GlyphDesigner {
	/// <summary>
	/// Таблица
	/// </summary>
	public class TableGlyph : Alnotor.GlyphDesigner.LabelDesign.DevXGlyph {
		#region Public members
		/// <summary>
		/// Конструктор
		/// </summary>
		public TableGlyph() {
			Size = new Size(650, 120);
		}
		
		/// <summary>
		/// Элемент управления таблицы
		/// </summary>
		public TableXRControl Table { get { return XrControl as TableXRControl; } }
		#endregion

		#region Protected members override

		/// <summary>
		/// Создать
		/// </summary>
		protected override XRControl CreateXRControl() {
			var table = new TableXRControl(this);
			
			var column1 = new ItemsColumn();
			column1.Title = TR.Translate("BLLxug-64", "Column 1");
			column1.Width = new Length(50, LengthUnits.Percents);
			table.Columns.Add(column1);
			
			var column2 = new ItemsColumn();
			column2.Title = TR.Translate("BLLxuw-65", "Column 2");
			column2.Width = new Length(50, LengthUnits.Percents);
			table.Columns.Add(column2);
			
			// The table is built after both columns are added, so its layout reflects them.
			table.BuildTable();
			
			return table;
		}

		/// <inheritdoc />
		public override void Load(Stream stream) {
			base.Load(stream);

			// Table is read after base.Load, so the host glyph is set on the control the load left
			// in place.
			Table.SetHostGlyph(this);
		}

		/// <inheritdoc />
		protected override void Render(RenderingPaintEventArgs e) {
			lock (LockForRender)
				base.Render(e);
		}

		#endregion
	}
}
