using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using Special.Gui;

namespace Alnotor.GlyphDesigner {
	/// <summary>
	///   Делает выделение строк в видимом редакторе
	/// </summary>
	public class RowSelector : Glyph {
		private XRTableRow row;
		private GlyphDesignerPage designPage;

		/// <summary>
		/// Параметры выделения строки
		/// </summary>
		public RowSelector(XRTableRow row, GlyphDesignerPage designPage) {
			this.row = row;
			this.designPage = designPage;
		}

		/// <summary>
		///   Параметры строки, какая выделена в редакторе
		/// </summary>
		public XRTableRow Row {
			get { return row;}
		}
		
		/// <summary>
		///   Какой редактор под курсором
		/// </summary>
		public GlyphDesignerPage DesignPage {
			get { return designPage;}
		}

		/// <inheritdoc />
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			// The selection is dropped first, so the row becomes the only selected item.
			designPage.SelectionService.DropSelection();

			designPage.SelectionService.Select(row);
		}

		/// <inheritdoc />
		protected override void OnPaint(RenderingPaintEventArgs e) {
			// The fill is drawn before the base paint, so the base drawing lands on top of it.
			e.Surface.FillRectangle(new Special.Drawing.Brush(System.Drawing.Color.BlueViolet), this.Bounds);
			base.OnPaint (e);
		}
	}
}
